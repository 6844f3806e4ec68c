using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.Email
{
    /// <summary>
    /// This class is used to interface with the outlook interface and send emails.
    /// </summary>
    public class EmailManager
    {
        #region MAPI

        /// <summary>
        /// This is the C# equivalent to the MapiFileDesc C++ structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiFileDesc
        {
            /// <summary>
            /// The field order and types must follow the native structure exactly, because the
            /// layout is sequential and the mail client reads the fields by position.
            /// </summary>
            public int      mReserved;
            public int      mFlags;
            public int      mPosition;
            public string   mPath;
            public string   mName;
            public IntPtr   mType;
        }

        /// <summary>
        /// This is the C# equivalent to the MapiMessage C++ structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiMessage
        {
            /// <summary>
            /// The field order must match the native message structure. The count fields pair with
            /// the pointer that follows each of them.
            /// </summary>
            public int      mReserved;
            public string   mSubject;
            public string   mNoteText;
            public string   mMessageType;
            public string   mDateReceived;
            public string   mConversationID;
            public int      mFlags;
            public IntPtr   mOriginator;
            public int      mRecipCount;
            public IntPtr   mRecips;
            public int      mFileCount;
            public IntPtr   mFiles;
        }

        /// <summary>
        /// This is the C# equivalent to the MapiRecipDesc C++ structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiRecipDesc
        {
            /// <summary>
            /// The field order must match the native recipient structure. This same layout is used
            /// for the originator and for every entry in the recipient array.
            /// </summary>
            public int      mReserved;
            public int      mRecipClass;
            public string   mName;
            public string   mAddress;
            public int      mIDSize;
            public IntPtr   mEntryID;
        }

        // flags
        private const int MAPI_LOGON_UI		    = 0x00000001;
        private const int MAPI_PASSWORD_UI		= 0x00020000;
        private const int MAPI_NEW_SESSION		= 0x00000002;
        private const int MAPI_FORCE_DOWNLOAD	= 0x00001000;
        private const int MAPI_SEND_DIALOGUE	= 0x00000008;
        private const int MAPI_ORIG = 0;
        private const int MAPI_TO	= 1;
        private const int MAPI_CC	= 2;
        private const int MAPI_BCC	= 3;

        /// <summary>
        /// This is the C# import declaration for the MAPILogon function.
        /// </summary>
        /// <param name="xiHWnd">The window handle.</param>
        /// <param name="xiProfileName">The profile name.</param>
        /// <param name="xiPassword">The password.</param>
        /// <param name="xiFlags">the session flags.</param>
        /// <param name="xiReserved">reserved.</param>
        /// <param name="xiSession">the session IntPtr.</param>
        /// <returns></returns>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = false)]
        private static extern int MAPILogon(
            IntPtr xiHWnd, 
            string xiProfileName, 
            string xiPassword, 
            int xiFlags, 
            int xiReserved,
            ref IntPtr xiSession);

        /// <summary>
        /// This is the C# import declaration for the MAPILogoff function.
        /// </summary>
        /// <param name="xiSession">The session.</param>
        /// <param name="xiHWnd">The window handle.</param>
        /// <param name="xiFlags">the session flags.</param>
        /// <param name="xiReserved">reserved.</param>
        /// <returns></returns>
        [DllImport("MAPI32.DLL", SetLastError = false, ExactSpelling = false)]
        private static extern int MAPILogoff(
            IntPtr xiSession, 
            IntPtr xiHWnd, 
            int xiFlags, 
            int xiReserved);

        /// <summary>
        /// This is the C# import declaration for the MAPISendMail function.
        /// </summary>
        /// <param name="xiSession">The session.</param>
        /// <param name="xiHWnd">The window handle.</param>
        /// <param name="xiMessage">The email message.</param>
        /// <param name="xiFlags">the session flags.</param>
        /// <param name="xiReserved">reserved.</param>
        /// <returns></returns>
        [DllImport("MAPI32.DLL", SetLastError = false, ExactSpelling = false)]
        private static extern int MAPISendMail(
            IntPtr xiSession,
            IntPtr xiHWnd, 
            MapiMessage xiMessage, 
            int xiFlags, 
            int xiReserved);

        /// <summary>
        /// This is the C# import declaration for the MAPIResolveName function.
        /// </summary>
        /// <param name="xiSession">The session.</param>
        /// <param name="xiHWnd">The window handle.</param>
        /// <param name="xiName">The display name.</param>
        /// <param name="xiFlags">the session flags.</param>
        /// <param name="xiReserved">reserved.</param>
        /// <param name="xiAddressEntry">The email entry.</param>
        /// <returns></returns>
        [DllImport("MAPI32.DLL", SetLastError = false, ExactSpelling = false)]
        private static extern int MAPIResolveName(
            IntPtr xiSession,
            IntPtr xiHWnd, 
            string xiName, 
            int xiFlags, 
            int xiReserved,
            out MapiRecipDesc xiAddressEntry);

        #endregion

        private static EmailManager mInstance;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private EmailManager()
        {
            Trace.Write( eTraceLevel.FUNCTION, "EmailManager.EmailManager() - Entry");
            Trace.Write( eTraceLevel.FUNCTION, "EmailManager.EmailManager() - Exit");
        }

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static EmailManager Instance
        {
            get
            {
                Trace.Write( eTraceLevel.VERBOSE, "EmailManager.Instance() - PROPERTY GET.");
                // The instance is created lazily the first time this property is read.
                if( mInstance == null )
                {
                    mInstance = new EmailManager();
                }// fi

                return mInstance;
            }// PROPERTY GET CLOSE
        }

        /// <summary>
        /// Sends an email.
        /// </summary>
        /// <param name="xiToEmailAddress">The email address to send to.</param>
        /// <param name="xiCCEmailAddress">The email address to cc.</param>
        /// <param name="xiAttachments">The attachments.</param>
        /// <param name="xiSubject">The subject.</param>
        /// <param name="xiBody">The message body.</param>
        /// <param name="xiForceSend">If true, send automatically.  Else display send window.</param>
        public void SendMail( 
            string xiToEmailAddress, 
            string xiCCEmailAddress, 
            string[] xiAttachments, 
            string xiSubject, 
            string xiBody, 
            bool xiForceSend)
        {
            Trace.Write( eTraceLevel.FUNCTION, "EmailManager.SendMail() - Entry");
            IntPtr lSession = System.IntPtr.Zero;

            // MAPI_LOGON_UI lets the client prompt for a profile when needed. If no session comes
            // back, the whole method does nothing and reports nothing to the caller.
            MAPILogon( System.IntPtr.Zero, null, null, MAPI_LOGON_UI, 0, ref lSession);

            if( lSession != System.IntPtr.Zero)
            {
                ArrayList lRecipientsList = new ArrayList();

                MapiRecipDesc lRecipDescPtr = new MapiRecipDesc();

                // The display name takes precedence. If the lookup returns null or an empty
                // string, the raw address string is used as the name instead.
                string lName = EmailIntegrationManager.Instance.NameFromEmailAddress( xiToEmailAddress);
                if( lName != null && lName.Length > 0)
                {
                    lRecipientsList.Add( CreateRecipient( lName, null, false));
                }
                else
                {
                    lRecipientsList.Add( CreateRecipient( xiToEmailAddress, null, false));
                }// fi

                // The copy recipient is optional. A null or empty string adds no second entry, so
                // the recipient count stays at one.
                if( xiCCEmailAddress != null && xiCCEmailAddress.Length > 0)
                {
                    lName = EmailIntegrationManager.Instance.NameFromEmailAddress( xiCCEmailAddress);
                    if( lName != null && lName.Length > 0)
                    {
                        lRecipientsList.Add( CreateRecipient( lName, null, true));
                    }
                    else
                    {
                        lRecipientsList.Add( CreateRecipient( xiCCEmailAddress, null, true));
                    }// fi
                }// fi

                MapiMessage xiMessage = new MapiMessage();
                xiMessage.mSubject = xiSubject;

                xiMessage.mNoteText = xiBody;
                xiMessage.mOriginator = CreateSender();
                xiMessage.mRecips = AllocRecipients( lRecipientsList);
                xiMessage.mFiles = CreateAttachments( xiAttachments);
                // This count must match the number of entries placed in mRecips, because both the
                // mail client and the freeing loop below rely on it.
                xiMessage.mRecipCount = lRecipientsList.Count;
                if( xiAttachments != null)
                {
                    // An empty array gives a count of zero. In that case CreateAttachments also
                    // returns IntPtr.Zero, so the count and the pointer stay in agreement.
                    xiMessage.mFileCount = xiAttachments.Length;
                }
                else
                {
                    xiMessage.mFileCount = 0;
                }// fi

                if( xiForceSend == true)
                {
                    // A flags value of zero sends the message without showing a window.
                    MAPISendMail( lSession, IntPtr.Zero, xiMessage, 0,  0);
                }
                else
                {
                    // MAPI_SEND_DIALOGUE opens the client's send window so the user can edit the
                    // message before sending.
                    MAPISendMail( lSession, IntPtr.Zero, xiMessage, MAPI_SEND_DIALOGUE,  0);
                }// fi

                // Free memory here...
                Type lType = typeof( MapiRecipDesc);
                int lSizeMailRecipient = Marshal.SizeOf(lType);

                if (xiMessage.mOriginator != IntPtr.Zero)
                {
                    // The originator's strings are null, but DestroyStructure still runs so that
                    // this path matches how the recipient entries are freed.
                    Marshal.DestroyStructure(xiMessage.mOriginator, lType);
                    Marshal.FreeHGlobal(xiMessage.mOriginator);
                }

                if (xiMessage.mRecips != IntPtr.Zero)
                {
                    // Each entry is destroyed before the block is freed. DestroyStructure releases
                    // the strings that StructureToPtr allocated for every entry, and those string
                    // pointers live inside the block, so freeing the block first would leak them.
                    // The walk uses mRecipCount, so it must equal the number of entries
                    // AllocRecipients wrote.
                    Int64 lPtr = (Int64)xiMessage.mRecips;

                    for (int iRecipNdx = 0; iRecipNdx < xiMessage.mRecipCount; iRecipNdx++)
                    {
                        Marshal.DestroyStructure((IntPtr)lPtr, lType);
                        lPtr += lSizeMailRecipient;
                    }
                    Marshal.FreeHGlobal(xiMessage.mRecips);
                }

                if (xiMessage.mFiles != IntPtr.Zero)
                {
                    Type lType2 = typeof( MapiFileDesc);
                    int lSizeMailFileDesc = Marshal.SizeOf( lType2);

                    // The same rule applies to attachments. Each MapiFileDesc's path and name
                    // strings are released before the array itself is freed, and the walk trusts
                    // mFileCount.
                    Int64 lPtr = (Int64)xiMessage.mFiles;
                    for (int iFileNdx = 0; iFileNdx < xiMessage.mFileCount; iFileNdx++)
                    {
                        Marshal.DestroyStructure( (IntPtr)lPtr, lType2);
                        lPtr += lSizeMailFileDesc;
                    }
                    Marshal.FreeHGlobal(xiMessage.mFiles);
                }

                // The session is closed only after all unmanaged memory has been released.
                MAPILogoff(lSession, IntPtr.Zero, 0, 0);
            } // fi

            Trace.Write( eTraceLevel.FUNCTION, "EmailManager.SendMail() - Exit");
        }

        /// <summary>
        /// Used to create the MapiFileDesc entries from the string attachments array.
        /// </summary>
        /// <param name="xiAttachments">The attachment input.</param>
        /// <returns>The Interop pointer.</returns>
        private IntPtr CreateAttachments( string[] xiAttachments)
        {
            Trace.Write( eTraceLevel.FUNCTION, "EmailManager.SendMail() - Entry");

            IntPtr lReturn = IntPtr.Zero;

            if( xiAttachments != null && xiAttachments.Length > 0)
            {
                Type lType = typeof( MapiFileDesc);
                int lSize = Marshal.SizeOf(lType);
                // The attachments form one contiguous array of MapiFileDesc entries. For example,
                // three attachments of size S take 3*S bytes, and entry i starts at lReturn + i*S.
                lReturn = Marshal.AllocHGlobal( xiAttachments.Length * lSize);
                MapiFileDesc lAttachment = new MapiFileDesc();

                // A position of -1 asks the mail client not to place the attachment inside the
                // body text. Every entry shares this value because the same object is reused.
                lAttachment.mPosition = -1;

                // A single object is reused for every attachment. StructureToPtr copies its
                // current fields into the block on each pass, so changing the object afterwards
                // does not alter entries already written.
                long lPtr = (long)lReturn;  // Keep the start pointer the same.  Increment a new pointer.
                for (int iAttachmentNdx = 0; iAttachmentNdx < xiAttachments.Length; iAttachmentNdx++)
                {
                    string AttachmentString = xiAttachments[iAttachmentNdx];
                    lAttachment.mName = System.IO.Path.GetFileName( AttachmentString);
                    lAttachment.mPath = AttachmentString;

                    // fDeleteOld is false because the block is freshly allocated and holds no
                    // earlier strings to release.
                    Marshal.StructureToPtr( lAttachment, (IntPtr)lPtr, false);
                    lPtr += lSize;
                }// rof
            }// fi

            Trace.Write( eTraceLevel.FUNCTION, "EmailManager.SendMail() - Exit");
            return lReturn;
        }

        /// <summary>
        /// Used to create the sender MapiRecipDesc.
        /// </summary>
        /// <returns>The IntPtr that the MapiRecipDesc was written into.</returns>
      private IntPtr CreateSender()
      {
        Trace.Write( eTraceLevel.FUNCTION, "EmailManager.CreateSender() - Entry");
        MapiRecipDesc lRecipDescPtr = new MapiRecipDesc(); // the pointer to the recipient.

        // Only the recipient class is set. Every other field stays zero or null, which leaves the
        // mail client to choose the sender.
        lRecipDescPtr.mRecipClass = MAPI_ORIG;

        Type lRecipDescType = typeof(MapiRecipDesc);
        int lRecipDescSize = Marshal.SizeOf(lRecipDescType);

        IntPtr lRecipDescBuffer = Marshal.AllocHGlobal( lRecipDescSize);
        // The buffer comes straight from AllocHGlobal, so there is no old content to destroy. The
        // caller owns the buffer and must free it with DestroyStructure followed by FreeHGlobal.
        Marshal.StructureToPtr( lRecipDescPtr, lRecipDescBuffer, false);
        Trace.Write( eTraceLevel.FUNCTION, "EmailManager.CreateSender() - Exit");
        return lRecipDescBuffer;
      }

        /// <summary>
        /// Used to create a recipient.
        /// </summary>
        /// <param name="xiName">The recipient name.</param>
        /// <param name="xiAddr">The recipient email address.</param>
        /// <param name="xiCC">If true, do the cc instead of the to.</param>
        /// <returns>The created recipient.</returns>
        private MapiRecipDesc CreateRecipient(string xiName, string xiAddr, bool xiCC)
        {
            MapiRecipDesc lRecipDescPtr = new MapiRecipDesc(); // the pointer to the recipient.

            if( xiCC == true)
            {
                lRecipDescPtr.mRecipClass = MAPI_CC;
            }
            else
            {
                lRecipDescPtr.mRecipClass = MAPI_TO;
            }// fi
            
            // The name is stored with an extra '\0' after its text, so the marshalled string ends
            // with two terminators. The address is always null here, so only the name is handed to
            // the mail client.
            lRecipDescPtr.mName = xiName + '\0'; 
            lRecipDescPtr.mAddress = xiAddr;

            return lRecipDescPtr;
        }

        /// <summary>
        /// Used to allocate the recipients.
        /// </summary>
        /// <param name="xiRecipients">The recipients.</param>
        /// <returns>The recipients Interp pointer.</returns>
        private IntPtr AllocRecipients( ArrayList xiRecipients)
        {
            IntPtr lReturn = IntPtr.Zero;
            // For a null or empty list the method returns IntPtr.Zero, and the freeing code skips
            // it.
            if ( xiRecipients != null && xiRecipients.Count > 0)
            {
                Type lRecipDescType = typeof(MapiRecipDesc);
                int lRecipDescSize = Marshal.SizeOf(lRecipDescType);

                // The recipients are written as one contiguous array. With a To and a CC recipient
                // of size S, the block is 2*S bytes and the CC entry starts at offset S.
                lReturn = Marshal.AllocHGlobal( xiRecipients.Count * lRecipDescSize);

                long lPtr = (long)lReturn;
                for (int iRecipNdx = 0; iRecipNdx < xiRecipients.Count; iRecipNdx++)
                {
                    // Here too fDeleteOld is false, for the same reason: the memory is new. Every
                    // element of the list must be a MapiRecipDesc; any other type becomes null
                    // through the 'as' cast.
                    Marshal.StructureToPtr( xiRecipients[iRecipNdx] as MapiRecipDesc, (IntPtr)lPtr, false);
                    lPtr += lRecipDescSize;
                }
            }// fi

            return lReturn;
        }
    } // Close class

} // Close namespace
