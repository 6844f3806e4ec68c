// Stand-in for the RDO session and safe item classes that TalraBex.Common creates late-bound by
// ProgID. There is no COM here, so these are plain classes whose full names are their ProgIDs.
// They work on the Outlook stand-in's in-memory store (Microsoft.Office.Interop.Outlook), which is
// what the session's MAPIOBJECT hands them. Failures come back as COMException with the MAPI code.
namespace OBTAFEN.Integration
{
    using System.Collections;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Outlook;

    internal sealed class MAPICodes
    {
        public const int MAPI_E_NOT_FOUND = unchecked((int)0x8004010F);
        public const int MAPI_E_USER_CANCEL = unchecked((int)0x80040113);
    }

    [ProgId("OBTAFEN.Integration.RDOSession")]
    public class RDOSession
    {
        private NameSpace mNameSpace;

        public string AuthKey;

        /// <summary>The logged-on MAPI session to work on: the Outlook namespace's MAPIOBJECT.</summary>
        public object MAPIOBJECT
        {
            get { return mNameSpace; }
            set { mNameSpace = (NameSpace)value; }
        }

        public RDOAddressBook AddressBook
        {
            get { return new RDOAddressBook(mNameSpace); }
        }

        public RDOAddressEntry CurrentUser
        {
            get { return new RDOAddressEntry(mNameSpace.CurrentUser); }
        }

        /// <summary>Opens a saved item by entry id; throws MAPI_E_NOT_FOUND when no folder holds it.</summary>
        public RDOMail GetMessageFromID(string EntryIDMessage, object EntryIDStore)
        {
            return new RDOMail((OutlookItem)mNameSpace.GetItemFromID(EntryIDMessage, EntryIDStore));
        }
    }

    /// <summary>A message in a folder of the store.</summary>
    public class RDOMail
    {
        private OutlookItem mItem;

        public RDOMail(OutlookItem xiItem)
        {
            mItem = xiItem;
        }

        /// <summary>The folder that holds the message.</summary>
        public object Parent
        {
            get { return new StoreFolder(mItem.Parent); }
        }

        private class StoreFolder : RDOFolder
        {
            private MAPIFolder mFolder;

            public StoreFolder(MAPIFolder xiFolder)
            {
                mFolder = xiFolder;
            }

            public string Name { get { return mFolder.Name; } }
        }
    }

    /// <summary>An address book entry and its MAPI properties.</summary>
    public class RDOAddressEntry
    {
        private Microsoft.Office.Interop.Outlook.AddressEntry mEntry;

        public RDOAddressEntry(Microsoft.Office.Interop.Outlook.AddressEntry xiEntry)
        {
            mEntry = xiEntry;
        }

        public string Name { get { return mEntry.Name; } }
        public string Address { get { return mEntry.Address; } }

        /// <summary>The property with that tag, or null when the entry does not have it.</summary>
        public object get_Fields(uint PropTag)
        {
            return mEntry.Fields[PropTag];
        }
    }

    public class RDOAddressBook
    {
        private NameSpace mNameSpace;

        public RDOAddressBook(NameSpace xiNameSpace)
        {
            mNameSpace = xiNameSpace;
        }

        /// <summary>
        /// Finds the entry whose name or address matches. An unknown SMTP address resolves to a
        /// one-off entry; anything else is not found, or cancelled where a dialog was asked for,
        /// since this stand-in shows none.
        /// </summary>
        public RDOAddressEntry ResolveName(string Name, bool ShowDialog, object ParentWndHandle)
        {
            foreach (Microsoft.Office.Interop.Outlook.AddressEntry lEntry in mNameSpace.AddressEntries)
            {
                if (string.Compare(lEntry.Name, Name, true) == 0 || string.Compare(lEntry.Address, Name, true) == 0)
                {
                    return new RDOAddressEntry(lEntry);
                }
            }
            if (Name.IndexOf('@') > 0)
            {
                return new RDOAddressEntry(new Microsoft.Office.Interop.Outlook.AddressEntry(Name, Name));
            }
            throw new COMException("The name could not be resolved", ShowDialog ? MAPICodes.MAPI_E_USER_CANCEL : MAPICodes.MAPI_E_NOT_FOUND);
        }

        /// <summary>
        /// The address book dialog. This stand-in shows none: every entry of the address book counts
        /// as chosen (only the first when OneAddress), and an empty book is a cancel.
        /// </summary>
        public RDORecipients ShowAddressBook(object AddressLists, string Title, bool OneAddress, bool ForceResolution,
            int RecipLists, string ToLabel, object CcLabel, object BccLabel, object ParentWindow)
        {
            if (mNameSpace.AddressEntries.Count == 0)
            {
                throw new COMException("No address chosen", MAPICodes.MAPI_E_USER_CANCEL);
            }
            ChosenRecipients lRecipients = new ChosenRecipients();
            foreach (Microsoft.Office.Interop.Outlook.AddressEntry lEntry in mNameSpace.AddressEntries)
            {
                lRecipients.Add(new ChosenRecipient(new RDOAddressEntry(lEntry)));
                if (OneAddress)
                {
                    break;
                }
            }
            return lRecipients;
        }

        private class ChosenRecipients : ArrayList, RDORecipients
        {
        }

        private class ChosenRecipient : RDORecipient
        {
            private RDOAddressEntry mEntry;

            public ChosenRecipient(RDOAddressEntry xiEntry)
            {
                mEntry = xiEntry;
            }

            public string Address { get { return mEntry.Address; } }
            public RDOAddressEntry AddressEntry { get { return mEntry; } }
        }
    }

    /// <summary>Reads and writes an Outlook item's body, properties and recipients, and sends it.</summary>
    public class SafeItem
    {
        private static Hashtable sNamedProperties = new Hashtable();

        public string AuthKey;
        public object Item;

        public string Body
        {
            get { return ((OutlookItem)Item).Body; }
            set { ((OutlookItem)Item).Body = value; }
        }

        /// <summary>Sending stores the item in its folder.</summary>
        public void Send()
        {
            ((OutlookItem)Item).Save();
        }

        /// <summary>The property tag (id in the high word) of a named property, the same each time it is asked.</summary>
        public int GetIDsFromNames(string GUID, uint ID)
        {
            lock (sNamedProperties)
            {
                string lName = GUID.ToUpper() + "/" + ID;
                if (!sNamedProperties.ContainsKey(lName))
                {
                    sNamedProperties[lName] = 0x8000 + sNamedProperties.Count;
                }
                return (int)sNamedProperties[lName] << 16;
            }
        }

        public void set_Fields(int PropTag, object Value)
        {
            ((OutlookItem)Item).Fields[PropTag] = Value;
        }
    }

    [ProgId("OBTAFEN.Integration.SafeTaskItem")]
    public class SafeTaskItem : SafeItem
    {
    }

    [ProgId("OBTAFEN.Integration.SafeAppointmentItem")]
    public class SafeAppointmentItem : SafeItem
    {
        public Recipients Recipients
        {
            get { return ((AppointmentItem)Item).Recipients; }
        }
    }
}
