// Stand-in for the Outlook interop types that TalraBex.Common calls (and that the RDO stand-in in
// OBTAFEN.Integration reads). Outlook is a host program that is not here: this stand-in keeps in
// memory, for the life of the process, the appointments, tasks and address entries that the
// program writes, and hands them back by entry id. No mail leaves the process.
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderTasks = 13
    }

    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olTaskItem = 3
    }

    public enum OlTaskStatus
    {
        olTaskNotStarted = 0,
        olTaskInProgress = 1,
        olTaskComplete = 2,
        olTaskWaiting = 3,
        olTaskDeferred = 4
    }

    public interface Application
    {
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        void Quit();
    }

    /// <summary>The Outlook application: items it creates go to its default folders when saved.</summary>
    public class ApplicationClass : Application
    {
        private Explorers mExplorers = new Explorers();
        private Inspectors mInspectors = new Inspectors();

        public NameSpace GetNamespace(string Type)
        {
            return new NameSpace();
        }

        public object CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olAppointmentItem:
                    return new AppointmentItem(NameSpace.Folder(OlDefaultFolders.olFolderCalendar));
                case OlItemType.olTaskItem:
                    return new TaskItem(NameSpace.Folder(OlDefaultFolders.olFolderTasks));
            }
            throw new COMException("Item type not held", unchecked((int)0x80040102));
        }

        public Explorers Explorers { get { return mExplorers; } }
        public Inspectors Inspectors { get { return mInspectors; } }

        public void Quit()
        {
        }
    }

    /// <summary>Open Outlook windows: none, as this stand-in shows none.</summary>
    public class Explorers : ArrayList
    {
    }

    public class Inspectors : ArrayList
    {
    }

    /// <summary>The MAPI namespace: the default folders of the one in-memory store.</summary>
    public class NameSpace
    {
        public const string DefaultStoreID = "OutlookStandInStore";
        private static Hashtable sFolders = new Hashtable();
        private static ArrayList sAddressEntries = new ArrayList();
        private static AddressEntry sCurrentUser = new AddressEntry(Environment.UserName, Environment.UserName + "@" + Environment.MachineName);
        private bool mLoggedOn;

        internal static MAPIFolder Folder(OlDefaultFolders xiFolder)
        {
            lock (sFolders)
            {
                MAPIFolder lFolder = (MAPIFolder)sFolders[xiFolder];
                if (lFolder == null)
                {
                    lFolder = new MAPIFolder(xiFolder.ToString().Substring("olFolder".Length), DefaultStoreID);
                    sFolders[xiFolder] = lFolder;
                }
                return lFolder;
            }
        }

        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
            mLoggedOn = true;
        }

        public void Logoff()
        {
            mLoggedOn = false;
        }

        /// <summary>The namespace itself while logged on.</summary>
        public NameSpace Session { get { return mLoggedOn ? this : null; } }

        /// <summary>The underlying MAPI session, handed to the RDO session.</summary>
        public object MAPIOBJECT { get { return this; } }

        public AddressEntry CurrentUser { get { return sCurrentUser; } }

        /// <summary>Entries of the address book, in the order they were added.</summary>
        public ArrayList AddressEntries { get { return sAddressEntries; } }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return Folder(FolderType);
        }

        /// <summary>Finds a saved item by its entry id in any folder of the store.</summary>
        public object GetItemFromID(string EntryIDItem, object EntryIDStore)
        {
            lock (sFolders)
            {
                foreach (MAPIFolder lFolder in sFolders.Values)
                {
                    foreach (OutlookItem lItem in lFolder.Items)
                    {
                        if (lItem.EntryID == EntryIDItem)
                        {
                            return lItem;
                        }
                    }
                }
            }
            // MAPI_E_NOT_FOUND
            throw new COMException("The item could not be found", unchecked((int)0x8004010F));
        }
    }

    public class MAPIFolder
    {
        private string mName;
        private string mStoreID;
        private ArrayList mItems = new ArrayList();

        public MAPIFolder(string xiName, string xiStoreID)
        {
            mName = xiName;
            mStoreID = xiStoreID;
        }

        public string Name { get { return mName; } }
        public string StoreID { get { return mStoreID; } }
        public ArrayList Items { get { return mItems; } }
    }

    /// <summary>An address book entry with its MAPI properties by tag.</summary>
    public class AddressEntry
    {
        private string mName;
        private string mAddress;
        private Hashtable mFields = new Hashtable();

        public AddressEntry(string xiName, string xiAddress)
        {
            mName = xiName;
            mAddress = xiAddress;
        }

        public string Name { get { return mName; } set { mName = value; } }
        public string Address { get { return mAddress; } set { mAddress = value; } }
        public Hashtable Fields { get { return mFields; } }
    }

    public class Recipient
    {
        private string mName;

        public Recipient(string xiName)
        {
            mName = xiName;
        }

        public string Name { get { return mName; } }
    }

    public class Recipients : ArrayList
    {
        public Recipient Add(string Name)
        {
            Recipient lRecipient = new Recipient(Name);
            base.Add(lRecipient);
            return lRecipient;
        }
    }

    /// <summary>What task and appointment items share: body, entry id given on first save, folder.</summary>
    public abstract class OutlookItem
    {
        private MAPIFolder mFolder;
        private string mEntryID = "";
        private Hashtable mFields = new Hashtable();

        protected OutlookItem(MAPIFolder xiFolder)
        {
            mFolder = xiFolder;
        }

        public string Subject;
        public string Body;

        public string EntryID { get { return mEntryID; } }

        /// <summary>MAPI properties written through a wrapper, by tag.</summary>
        public Hashtable Fields { get { return mFields; } }

        public MAPIFolder Parent { get { return mFolder; } }

        public void Save()
        {
            lock (mFolder.Items)
            {
                if (mEntryID == "")
                {
                    mEntryID = Guid.NewGuid().ToString("N").ToUpper();
                }
                if (!mFolder.Items.Contains(this))
                {
                    mFolder.Items.Add(this);
                }
            }
        }

        public void Delete()
        {
            lock (mFolder.Items)
            {
                mFolder.Items.Remove(this);
            }
        }
    }

    public class TaskItem : OutlookItem
    {
        public TaskItem(MAPIFolder xiFolder) : base(xiFolder)
        {
        }

        public DateTime StartDate;
        public DateTime DueDate;
        public OlTaskStatus Status;
    }

    public class AppointmentItem : OutlookItem
    {
        private Recipients mRecipients = new Recipients();

        public AppointmentItem(MAPIFolder xiFolder) : base(xiFolder)
        {
        }

        public DateTime Start;
        public int Duration;
        public bool AllDayEvent;
        public string Categories;
        public int ReminderMinutesBeforeStart;

        public Recipients Recipients { get { return mRecipients; } }
    }
}
