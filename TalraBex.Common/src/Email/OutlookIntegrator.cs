using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using TalraBex.Common.Exceptions.Email;
using TalraBex.Language;
using Microsoft.Win32;
using TalraBex.Utils.Trace;
using OBTAFEN.Integration;


namespace TalraBex.Common.Email
{
	using MessageBox = System.Windows.Forms.MessageBox;
	/// <summary>
	/// Outlook integrator for interfacing to the basic features of Outlook.
	/// </summary>
	public class OutlookIntegrator : IEmailIntegratorBase, IDisposable
	{
		#region Constants
		// MAPI error codes
		public const uint MAPI_E_USER_CANCEL = 0x80040113;
		public const uint MAPI_E_NOT_FOUND = 0x8004010F;
		public const uint MAPI_E_INVALID_ENTRYID = 0x80040107;

		// MAPI property identifiers
		public const uint PR_GIVEN_NAME = 0x3A06001F;
		public const uint PR_MIDDLE_NAME = 0x3A44001F;
		public const uint PR_SURNAME = 0x3A11001F;
		public const uint PR_BUSINESS_FAX_NUMBER = 0x3A24001F;
		public const uint PR_BUSINESS_TELEPHONE_NUMBER = 0x3A08001F;
		public const uint PR_COMPANY_NAME = 0x3A16001F;
		public const uint PR_HOME_TELEPHONE_NUMBER = 0x3A09001F;
		public const uint PR_MOBILE_TELEPHONE_NUMBER = 0x3A1C001F;
		public const uint PR_POSTAL_ADDRESS = 0x3A15001F;
		public const uint PR_POSTAL_CODE = 0x3A2A001F;
		public const uint PR_TITLE = 0x3A17001F;
		public const uint PR_DEPARTMENT_NAME = 0x3A18001F;
		public const uint PR_SMTP = 0x39FE001F;
		// Types
		public const int PT_LONG = 3;
		#endregion

		#region Private Fields
		/// <summary>
		/// The Outlook application and namespace exist only between the outermost start and end of
		/// a task.
		/// </summary>
		private ApplicationClass mOutlookApp;
		private NameSpace mNameSpace;
		private bool mDisposed;
		/// <summary>
		/// Nesting count of open tasks. Zero means no Outlook session is held.
		/// </summary>
		private int mTaskDepth;
		private string mUserIdentifier = "";
			
		/// <summary>
		/// The GUID and id identify the named property written when a calendar label is requested.
		/// </summary>
		public const string LABEL_PROP_SET_GUID   = "{00062002-0000-0000-C000-000000000046}";
		public const uint LABEL_PROP_ID = 0x8214;
		public const int LABEL_VALUE = 9; 

		#endregion
		#region Construction

		/// <summary>
		/// Outlook integrator construction.
		/// </summary>
		public OutlookIntegrator()
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.OutlookIntegrator() - Start");

			// Construction only sets up the wrapper's auth key. Outlook itself is started later,
			// by the first InitialiseOnTaskStart.
			Type classType = GetTypeFromProgID("OBTAFEN.Integration.RDOSession");
			RDOSession rdoSession = (RDOSession)Activator.CreateInstance(classType);
			try
			{
				rdoSession.AuthKey = "xyzzy";
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				// May not be a problem... it's just that the key can only be set once per instance of the rdoses.dll
				rdoSession.AuthKey = "pugPig"; // no "" option :-(
				rdoSession.AuthKey = ""; // use up "pugPig"
				// If the first assignment throws, the assignments in this catch run in the order
				// shown before the key is set again. That second attempt is not guarded.
				rdoSession.AuthKey = "xyzzy";
			}
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.OutlookIntegrator() - End");
		}

		/// <summary>
		/// The wrapper class registered under a ProgID. Where there is no COM registry (Mono), the
		/// wrapper assembly's class of that full name.
		/// </summary>
		private static Type GetTypeFromProgID(string xiProgID)
		{
			Type lType = null;
			try
			{
				lType = Type.GetTypeFromProgID(xiProgID);
			}
			catch (NotImplementedException)
			{
			}
			return lType ?? typeof(RDOSession).Assembly.GetType(xiProgID);
		}

		#endregion
		#region IEmailIntegratorBase Members

		/// <summary>
		/// Add task to task list.
		/// </summary>
		/// <param name="xiTitle">Task title.</param>
		/// <param name="xiDescription">Description.</param>
		/// <param name="xiDueDate">Due date and time.</param>
		/// <param name="xiStatus">Status of task.</param>
		/// <param name="xiEntryID">Current entry ID, empty string if none.</param>
		/// <param name="xiUpdateExistingEntry">Update existing entry if true, create new entry if false.</param>
		/// <returns>New or updated entry ID.</returns>
		public string AddToTaskList(string xiTitle, string xiDescription, DateTime xiDueDate, eStatus xiStatus,
			string xiEntryID, bool xiUpdateExistingEntry)
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.AddToTaskList() - Start");
			// Stays empty when Outlook is unavailable or no task item was obtained.
			string lEntryId = "";
			
			InitialiseOnTaskStart();

			if (mOutlookApp!=null)
			{
				object lOutlookTask=null;
				
				// Check to see if there is an existing email
				// If there is update it as appropriate
				if (xiEntryID!=null && xiEntryID.Length>0 && EntryExists(xiEntryID, OlDefaultFolders.olFolderTasks))
				{
					lOutlookTask = mNameSpace.GetItemFromID(xiEntryID, mNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderTasks).StoreID);
				}

				// When an update is requested but the entry is not found, no task is created and
				// an empty id is returned.
				if ((lOutlookTask==null)&&(!xiUpdateExistingEntry))
				{
					lOutlookTask = mOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem);
				}

				// Fill in task details in outlook - note safe
				if (lOutlookTask is TaskItem)
				{
					((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).StartDate = xiDueDate;
					((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).DueDate = xiDueDate;
					((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).Subject = xiTitle;
					switch(xiStatus)
					{
						case eStatus.NotStarted:
							((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).Status = OlTaskStatus.olTaskNotStarted;
							break;
						case eStatus.InProgress:
							((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).Status = OlTaskStatus.olTaskInProgress;
							break;
						case eStatus.Completed:
							((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).Status = OlTaskStatus.olTaskComplete;
							break;
						default:
							((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).Status = OlTaskStatus.olTaskNotStarted;
							break;
					}
				
					// The description is written and the task sent through the wrapper item. The
					// entry id is read from the Outlook item afterwards.
					Type classType = GetTypeFromProgID("OBTAFEN.Integration.SafeTaskItem");
					SafeTaskItem safeTaskItem = (SafeTaskItem)Activator.CreateInstance(classType);
					safeTaskItem.AuthKey = "xyzzy";
					safeTaskItem.Item = lOutlookTask;
					safeTaskItem.Body = xiDescription;
					safeTaskItem.Send();
					lEntryId = ((Microsoft.Office.Interop.Outlook.TaskItem)lOutlookTask).EntryID;
				}

			}			

			TidyUpOnTaskEnd(false);

			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.AddToTaskList() - End");
			return lEntryId;
		}

		/// <summary>
		/// Add new or update existing outlook calendar item.
		/// </summary>
		/// <param name="xiTitle">Title</param>
		/// <param name="xiDescription">Description</param>
		/// <param name="xiCategoryName">Either label or category of entry</param>
		/// <param name="xiDueDate">Time entry takes place.</param>
		/// <param name="xiDuration">Length of entry.</param>
		/// <param name="xiReminderTime">Number of minutes before entry that reminder is given.</param>
		/// <param name="xiSetLabel">Whether to set calendar labels (if possible).</param>
		/// <param name="xiEntryID">Entry to update; blank if no entry.</param>
		/// <returns>Entry ID of new or updated entry</returns>

        public string AddToCalendar(string xiTitle, string xiDescription, string xiCategoryName, 
                                    DateTime xiDueDate, TimeSpan xiDuration, int xiReminderTime, 
                                    bool xiSetLabel, string xiEntryID)
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.AddToCalendar() - Start");
			InitialiseOnTaskStart();

			string lEntryId = "";
			bool lEntryUpdated = false;
			if (mOutlookApp!=null)
			{
				object lOutlookCalendarEntry=null;
				
				// Check to see if there is an existing email
				// If there is update it as appropriate
				if (xiEntryID!=null && xiEntryID.Length>0 && EntryExists(xiEntryID, OlDefaultFolders.olFolderCalendar))
				{
					try
					{
						lOutlookCalendarEntry = mNameSpace.GetItemFromID(xiEntryID, mNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).StoreID);
					}
					catch(System.Runtime.InteropServices.COMException)
					{
						TidyUpOnTaskEnd(false);
						InitialiseOnTaskStart();
						// Otherwise there was some kind of error - extracting item; so we treat it like there isn't already an entry
					}
				}

				// An id that is empty, not found or failed to load leads to a new appointment. A
				// loaded item marks the call as an update.
				if (lOutlookCalendarEntry==null)
				{
					lOutlookCalendarEntry = mOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem);
				}
				else
				{
					lEntryUpdated = true;
				}

				// Fill in calendar details
				if (lOutlookCalendarEntry is AppointmentItem)
				{
					// Only set date once for each entry.
					if (((AppointmentItem)lOutlookCalendarEntry).Start.Day!=xiDueDate.Day
                    ||  ((AppointmentItem)lOutlookCalendarEntry).Start.Month!=xiDueDate.Month
                    ||  ((AppointmentItem)lOutlookCalendarEntry).Start.Year!=xiDueDate.Year)
					{
						((AppointmentItem)lOutlookCalendarEntry).Start = xiDueDate;
						// Only set duration when entry is created
						if (!lEntryUpdated)
						{
							((AppointmentItem)lOutlookCalendarEntry).Duration = (int)xiDuration.TotalMinutes;
						}
					}
					// A zero duration clears the all-day flag. Start and duration are set above
					// only when the stored start falls on a different calendar day from the new
					// date. Duration is set only on a new entry, so an updated entry keeps its
					// length.
					if (xiDuration.TotalMinutes == 0)
					{
						((AppointmentItem)lOutlookCalendarEntry).AllDayEvent= false;
					}
					((AppointmentItem)lOutlookCalendarEntry).Subject = xiTitle;
					((AppointmentItem)lOutlookCalendarEntry).Categories = xiCategoryName;
					((AppointmentItem)lOutlookCalendarEntry).ReminderMinutesBeforeStart = xiReminderTime;

					// The body and the send go through the wrapper item rather than the Outlook
					// item directly.
					Type classType = GetTypeFromProgID("OBTAFEN.Integration.SafeAppointmentItem");
					SafeAppointmentItem safeAppointmentItem = (SafeAppointmentItem)Activator.CreateInstance(classType);
					safeAppointmentItem.AuthKey = "xyzzy";
					safeAppointmentItem.Item = lOutlookCalendarEntry;
					string lTitle;
					int lIndex;
					if (safeAppointmentItem.Body!=null&&safeAppointmentItem.Body.Length>0)
					{
						// If its a repeat meeting, we should have already put a shortened version of the description in the body
						// so just put the part after the shortened version in.
						lTitle = xiDescription;
						// The description's first line is treated as the shortened text already in
						// the body. The +2 below assumes a two-character newline. For
						// "Short\r\nRest", the index is 5 and the substring from 7 is "Rest".
						lIndex = lTitle.IndexOf(System.Environment.NewLine);
						if (lIndex!=-1&&lIndex+2<lTitle.Length)
						{
							lTitle = lTitle.Substring(lIndex+2);
						}
						// The full description is appended only when that remainder is not already
						// in the body, so repeated updates do not add the same text again.
						if (safeAppointmentItem.Body.IndexOf(lTitle)<0)
						{
							safeAppointmentItem.Body+=System.Environment.NewLine;
							safeAppointmentItem.Body+=xiDescription;
						}
					}
					else
					{
						// An empty or null body takes the whole description.
						safeAppointmentItem.Body=xiDescription;
					}
					safeAppointmentItem.Send();

					if (xiSetLabel)
					{
						int lReturnedId1;
						// Looks up the tag of the named property from the GUID and id in the
						// constants. The tag is then ORed with PT_LONG so the value is written as
						// a long.
						lReturnedId1 = safeAppointmentItem.GetIDsFromNames(LABEL_PROP_SET_GUID, LABEL_PROP_ID);
						lReturnedId1 = lReturnedId1 | PT_LONG;
						// The appointment is saved again below through the Outlook item after the
						// field is written. The subject is reassigned to itself before that save.
						safeAppointmentItem.set_Fields(lReturnedId1, LABEL_VALUE);
						// Now resave the appointment
						((AppointmentItem)lOutlookCalendarEntry).Subject = ((AppointmentItem)lOutlookCalendarEntry).Subject;
						((AppointmentItem)lOutlookCalendarEntry).Save();
					}
					lEntryId = ((AppointmentItem)lOutlookCalendarEntry).EntryID;
				}
			}

			TidyUpOnTaskEnd(false);
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.AddToCalendar() - End");
			return lEntryId;
		}
		
		/// <summary>
		/// Invite to meeting.
		/// </summary>
		/// <param name="xiAttendees">List of email addresses of invitees.</param>
		/// <param name="xiStartTime">Start time of meeting.</param>
		/// <param name="xiEndTime">End time of meeting.</param>
		/// <param name="xiSubject">Subject of meeting / appointment.</param>
		/// <param name="xiDescription">Description of meeting / appointment.</param>
		public void InviteToMeeting(string[] xiAttendees, DateTime xiStartTime, DateTime xiEndTime,
			string xiSubject, string xiDescription)
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.InviteToMeeting() - Start");
			InitialiseOnTaskStart();

			if (mOutlookApp!=null)
			{
				object lOutlookMeeting=null;
				lOutlookMeeting = mOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem);
				if (lOutlookMeeting is AppointmentItem)
				{
					Type classType = GetTypeFromProgID("OBTAFEN.Integration.RDOSession");
					RDOSession rdoSession = (RDOSession)Activator.CreateInstance(classType);
					rdoSession.AuthKey = "xyzzy";
					// The wrapper session is attached to the namespace's MAPI object so it
					// resolves names against the same logged-on profile.
					rdoSession.MAPIOBJECT = mNameSpace.MAPIOBJECT;
					((AppointmentItem)lOutlookMeeting).Start=xiStartTime;
					((AppointmentItem)lOutlookMeeting).Duration=(int)xiEndTime.Subtract(xiStartTime).TotalMinutes;
					((AppointmentItem)lOutlookMeeting).Subject=xiSubject;

					Type classType2 = GetTypeFromProgID("OBTAFEN.Integration.SafeAppointmentItem");
					SafeAppointmentItem safeAppointmentItem = (SafeAppointmentItem)Activator.CreateInstance(classType2);
					safeAppointmentItem.AuthKey = "xyzzy";
					safeAppointmentItem.Item = lOutlookMeeting;
					

					foreach(string lAttendee in xiAttendees)
					{
						RDOAddressEntry lAddressEntry = null;
						try
						{ // Use the faster method whereever possible
							lAddressEntry = rdoSession.AddressBook.ResolveName(lAttendee,true,0); 
						}
						catch (System.Runtime.InteropServices.COMException exception)
						{
							// -2147221229 is 0x80040113 as a signed int. A cancelled resolution
							// skips that attendee, and any other error propagates.
							if (exception.ErrorCode == -2147221229)
							{
								// 0x80040113 : MAPI_E_USER_CANCEL
								lAddressEntry=null;
							}
							else
							{
								throw;
							}
						}
						if (lAddressEntry!=null)
						{
							// Attendees are added by their resolved display name, not the raw
							// address passed in.
							safeAppointmentItem.Recipients.Add(lAddressEntry.Name);
						}
					}
					safeAppointmentItem.Body=xiDescription;
					safeAppointmentItem.Send();
				}
			}
			TidyUpOnTaskEnd(false);
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.InviteToMeeting() - End");
		}

		/// <summary>
		/// Delete task or calednar item by id.
		/// If id not matching either, treated as no-op.
		/// </summary>
		/// <param name="xiEntryID">ID to delete.</param>
		public void DeleteItemByID(string xiEntryID)
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.DeleteItemByID() - Start");
			InitialiseOnTaskStart();
			if (mOutlookApp!=null)
			{
				object lOutlookItem=null;
				// The calendar is checked first, then tasks. An id found in neither is a no-op.
				if (EntryExists(xiEntryID, OlDefaultFolders.olFolderCalendar))
				{
					lOutlookItem = mNameSpace.GetItemFromID(xiEntryID, mNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).StoreID);
				}
				else if (EntryExists(xiEntryID, OlDefaultFolders.olFolderTasks))
				{
					lOutlookItem = mNameSpace.GetItemFromID(xiEntryID, mNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderTasks).StoreID);
				}
				if (lOutlookItem!=null)
				{
					if (lOutlookItem is AppointmentItem)
					{
						((AppointmentItem)lOutlookItem).Delete();
					}
					else if (lOutlookItem is TaskItem)
					{
						((TaskItem)lOutlookItem).Delete();
					}
				}
			}

			TidyUpOnTaskEnd(false);
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.DeleteItemByID() - End");
		}

		/// <summary>
		/// Determine whether entry exists.
		/// </summary>
		/// <param name="xiEntryID">Entry ID to test.</param>
		/// <param name="xiFolder">Folder to test in.</param>
		/// <returns>True if exists, fals if not (or not ormal folder).</returns>
		private bool EntryExists(string xiEntryID, OlDefaultFolders xiFolder)
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.EntryExists() - Start");
			bool lExists=false;
			
			InitialiseOnTaskStart();
			
			if (mOutlookApp!=null)
			{
				Type classType = GetTypeFromProgID("OBTAFEN.Integration.RDOSession");
				RDOSession rdoSession = (RDOSession)Activator.CreateInstance(classType);
				rdoSession.AuthKey = "xyzzy";
				rdoSession.MAPIOBJECT = mNameSpace.MAPIOBJECT;
				try
				{
					// Item appears to exist - check it is of the right type too
					MAPIFolder lFolder = mNameSpace.GetDefaultFolder(xiFolder);
					MAPIFolder lRootFolder = mNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
					// Looks the item up in the store of the requested default folder.
					RDOMail mail = rdoSession.GetMessageFromID(xiEntryID, lFolder.StoreID); // note no crash if root folder fed in
					RDOFolder workingFolder = mail.Parent as RDOFolder;
					// An item counts as existing only when its parent folder has the same name as
					// the requested default folder. A parent that is not an RDOFolder also counts
					// as existing.
					if (workingFolder!=null && workingFolder.Name!=lFolder.Name)
					{
						lExists = false;
					}
					else
					{
						lExists = true;
					}
				}
				catch (System.Runtime.InteropServices.COMException exception)
				{
					if (exception.ErrorCode==-2147221233 || exception.ErrorCode==-2147221241)
					{ 
						// 0x8004010F : MAPI_E_NOT_FOUND
						// 0x80040107 : MAPI_E_INVALID_ENTRYID
						// The item has nothing to open
						lExists=false;
					}
					else
					{
						// Forces a shutdown and resets the depth to 0 before rethrowing, because
						// the callers have no tidy-up step that runs once the exception leaves
						// them.
						TidyUpOnTaskEnd(true);
						throw;
					}
				}
			}

			TidyUpOnTaskEnd(false);
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.EntryExists() - End");
			return lExists;
		}

		/// <summary>
		/// Import contacts from oultlook address book.
		/// </summary>
		/// <returns>Array of outlook contact info structs.</returns>
		public ArrayList ImportContactsFromAddressBook()
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.ImportContactsFromAddressBook() - Start");
			ArrayList lList = new ArrayList();
			InitialiseOnTaskStart();

			if (mOutlookApp!=null)
			{
				Type classType = GetTypeFromProgID("OBTAFEN.Integration.RDOSession");
				RDOSession rdoSession = (RDOSession)Activator.CreateInstance(classType);
				rdoSession.AuthKey = "xyzzy";
				rdoSession.MAPIOBJECT = mNameSpace.MAPIOBJECT;
				RDORecipients lRecipients=null;
				try
				{
					lRecipients = rdoSession.AddressBook.ShowAddressBook(
                        null, StringCache.Instance["ECRS_SelectPeoples"], false,
                        true, 1,
                        StringCache.Instance["ECRS_ImportContactsFromAddressBook"], null, null, null);
				}
				catch(System.Runtime.InteropServices.COMException exception)
				{
					// A cancel returns an empty list. Other COM errors show a message and also
					// return an empty list.
					if (exception.ErrorCode==-2147221229)
					{ // 0x80040113 : MAPI_E_USER_CANCEL - user cancelled
						lRecipients = null;
					} 
					else
					{ // Cselected "new Outlook Contacts" but none are set up
						MessageBox.Show( StringCache.Instance["ECRS_UnableToView"], StringCache.Instance["ECRS_OutlookContacts"]);
					}
				}
				if (lRecipients!=null)
				{
					foreach (RDORecipient lRecipient in lRecipients)
					{
						ContactImport lClientInfo = new ContactImport();
						lClientInfo.EmailAddress = lRecipient.Address;
						string lTempString = "";
						
						// Each field is copied only when the property comes back as a string,
						// otherwise the default is kept. The name joins given, middle and surname
						// with single spaces: given "Ann", no middle name and surname "Lee" give
						// "Ann Lee".
						object lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_GIVEN_NAME);
						if (lNameInGARROVELFormat is string)
						{
							lTempString = (string)lNameInGARROVELFormat;
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_MIDDLE_NAME);
						if (lNameInGARROVELFormat is string)
						{
							if (lTempString.Length>0)
							{
								lTempString+=" ";
							}
							lTempString +=  (string)lNameInGARROVELFormat;
						}
						
						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_SURNAME);
						if (lNameInGARROVELFormat is string)
						{
							if (lTempString.Length>0)
							{
								lTempString+=" ";
							}
							lTempString +=  (string)lNameInGARROVELFormat;
						}
						lClientInfo.Name = lTempString;
						
						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_POSTAL_ADDRESS);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.BusinessAddress = (string)lNameInGARROVELFormat; ;
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_BUSINESS_FAX_NUMBER);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.BusinessFax = (string)lNameInGARROVELFormat; 
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_HOME_TELEPHONE_NUMBER);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.HomePhone = (string)lNameInGARROVELFormat; 
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_MOBILE_TELEPHONE_NUMBER);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.MobilePhone = (string)lNameInGARROVELFormat; 
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_BUSINESS_TELEPHONE_NUMBER);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.OfficePhone = (string)lNameInGARROVELFormat; 
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_DEPARTMENT_NAME);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.Department= (string)lNameInGARROVELFormat; 
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_TITLE);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.JobTitle = (string)lNameInGARROVELFormat; 
						}

						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_COMPANY_NAME);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.Company = (string)lNameInGARROVELFormat; 
						}

						// When present, the SMTP address replaces the recipient address set
						// earlier.
						lNameInGARROVELFormat = lRecipient.AddressEntry.get_Fields(PR_SMTP);
						if (lNameInGARROVELFormat is string)
						{
							lClientInfo.EmailAddress = (string)lNameInGARROVELFormat; 
						}
						lList.Add(lClientInfo);
					}
				}
			}

			TidyUpOnTaskEnd(false);
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.ImportContactsFromAddressBook() - End");
			return lList;
		}

		/// <summary>
		/// Get user ID property.
		/// </summary>
		public string UserIdentifier
		{
			get
			{
				// An empty string means the identifier has not been fetched yet. If the lookup
				// itself returns "", it is fetched again on every access.
				if (mUserIdentifier=="") // Becomes "" when due to be obtained
				{
					// Update cached version
					InitialiseOnTaskStart();
					mUserIdentifier = UpdateUserID();
					TidyUpOnTaskEnd(false);
				}
				return mUserIdentifier;
			}
		}

		/// <summary>
		/// Load user's Outlook identifier for their ID.
		/// </summary>
		/// <returns>User's identifier.</returns>
		private string UpdateUserID()
		{
			string lId = "";
			if (mOutlookApp!=null)
			{
				Type classType = GetTypeFromProgID("OBTAFEN.Integration.RDOSession");
				RDOSession rdoSession = (RDOSession)Activator.CreateInstance(classType);
				rdoSession.AuthKey = "xyzzy";
				rdoSession.MAPIOBJECT = mNameSpace.MAPIOBJECT;
				// Stays empty when Outlook is unavailable.
				lId = rdoSession.CurrentUser.Address;
			}
			return lId;
		}

		/// <summary>
		/// Test for presence of Outlook.
		/// </summary>
		public static eOfficeVersion OutlookPresent
		{
			get
			{
				RegistryKey lKey =  Registry.LocalMachine.OpenSubKey(@"SOFTWARE");
				if (lKey != null)
				{
					RegistryKey lMsKey = lKey.OpenSubKey(@"Microsoft");
					if (lMsKey != null)
					{
						RegistryKey lOfficeKey = lMsKey.OpenSubKey(@"Office");
						if (lOfficeKey != null)
						{
							RegistryKey lOutlookKey = lOfficeKey.OpenSubKey(@"Outlook");
							if (lOutlookKey != null)
							{
								// Known display names map directly to a version.
								switch(Convert.ToString(lOutlookKey.GetValue("")))
								{
									case "Outlook":
										return eOfficeVersion.Office2000;
									case "Outlook 2002":
										return eOfficeVersion.Office2002;
									case "Outlook 2003":
										return eOfficeVersion.Office2003;
									case "Outlook 2007":
										return eOfficeVersion.Office2007;
									case "Outlook 2010":
										return eOfficeVersion.Office2010;
								}
								// Newer version not formally released?
								if (Convert.ToString(lOutlookKey.GetValue("")).StartsWith("Outlook 10.0"))
								{
									string lVersionString=lOutlookKey.GetValue("").ToString();
									string[] lVersionSplit1 = lVersionString.Split('.');
									if (lVersionSplit1.Length>2)
									{
										try 
										{
											int lMinorVersion = int.Parse(lVersionSplit1[2]);
											if (lMinorVersion>14)
											{
												return eOfficeVersion.OfficeFuture;
											}
										}
										catch (System.Exception)
										{
											// Just ignore and move on
										}
									}
								}
							}
						}
					}
				}
				// Also returned when any key along the path is missing.
				return eOfficeVersion.None;
			}
		}

		/// <summary>
		/// Tidy up handler.
		/// </summary>
		private void HandleShutdown()
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.HandleShutdown() - Start");
			// Ensure Outlook is cleaned up
			if (mNameSpace!=null)
			{
				if (mNameSpace.Session != null)
				{
					mNameSpace.Logoff();
				}
			}
			// Cleared even when logoff was skipped, so the next outermost start gets a fresh
			// namespace.
			mNameSpace = null;
			
			if (mOutlookApp!=null)
			{
				// Quits only when no Outlook windows are open, so a session the user has open is
				// not closed.
				if (mOutlookApp.Explorers.Count == 0 && mOutlookApp.Inspectors.Count == 0)
				{
					mOutlookApp.Quit();
				}
			}
			mOutlookApp = null;
			// Two collect-and-wait passes, so wrappers that are no longer referenced get finalised
			// and release their COM references before this method returns.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.HandleShutdown() - End");
		}

		/// <summary>
		/// Tidy up event handler for execution sections of
		/// code.
		/// </summary>
		/// <param name="xiForceTidyUp">Whether to tidy up irrespective of nest depth.</param>
		public void TidyUpOnTaskEnd(bool xiForceTidyUp)
		{
			// Each public operation pairs InitialiseOnTaskStart with TidyUpOnTaskEnd, and Outlook
			// is shut down only when the outermost pair closes. Nested calls keep the session
			// open: AddToTaskList takes the depth to 1, its EntryExists call takes it to 2 and
			// back to 1, and the final tidy-up reaches 0 and shuts down.
			if (((--mTaskDepth)==0)||xiForceTidyUp)
			{
				HandleShutdown();
				mTaskDepth=0;
			}
			// Keeps the depth from going below zero when calls are unbalanced. After a forced
			// tidy-up resets the depth to 0, the outer caller's later decrement would otherwise
			// leave -1, and the next start would then never reach 1.
			if (mTaskDepth<0)
			{
				mTaskDepth=0;
			}
		}

		/// <summary>
		/// Initialisation event handler for execution sections of
		/// code.
		/// </summary>
		public void InitialiseOnTaskStart()
		{
			mTaskDepth++;

			try
			{
				// Only the outermost start creates the Outlook objects. Nested starts only raise
				// the depth.
				if (mTaskDepth==1)
				{
					InitialiseOutlook();
				}
			}
			catch(System.Exception xiException)
			{
				// Releases any objects created before the failure.
				HandleShutdown();
				// Undoes the increment so the next attempt starts again at depth 1 and initialises
				// again.
				mTaskDepth--;
				throw new ConnectionFailedException(eExceptionSeverity.Minor, StringCache.Instance["ECRS_FailedToManageToInitialiseOutlook"], xiException);
			}

		}

		/// <summary>
		/// Initialises Outlook olbjects.
		/// </summary>
		private void InitialiseOutlook()
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.InitialiseOutlook() - Start");
			// Initialise outlook
			if (mOutlookApp==null)
			{
				mOutlookApp = new ApplicationClass();
			}
			if (mNameSpace==null)
			{
				mNameSpace = mOutlookApp.GetNamespace("MAPI");
				mNameSpace.Logon(null, null, true, true);
				// The returned value is not stored here. The identifier is cached only through the
				// property.
				UpdateUserID();
			}
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.InitialiseOutlook() - End");
		}

		/// <summary>
		/// Return name of given email address.
		/// </summary>
		/// <param name="xiEmailAddress">Email address.</param>
		/// <returns>name of user at given address.</returns>
		public string NameFromEmailAddress(string xiEmailAddress)
		{
			string lString = null;
			
			InitialiseOnTaskStart();
			if (mOutlookApp!=null)
			{
				Type classType = GetTypeFromProgID("OBTAFEN.Integration.RDOSession");
				RDOSession rdoSession = (RDOSession)Activator.CreateInstance(classType);
				rdoSession.AuthKey = "xyzzy";
				rdoSession.MAPIOBJECT = mNameSpace.MAPIOBJECT;
				RDOAddressEntry lAddressBookEntry = null;
				try
				{
					// A blank address skips the lookup and returns null.
					if (xiEmailAddress.Trim()!="")
					{
						lAddressBookEntry = rdoSession.AddressBook.ResolveName(xiEmailAddress,false,null);
					}
				}
				catch (System.Runtime.InteropServices.COMException exception)
				{
					if (exception.ErrorCode==-2147221233 && exception.ErrorCode!=-2147221229) 
					{ 
						// 0x8004010F : MAPI_E_NOT_FOUND
						lAddressBookEntry = null;
					}
				}
				if (lAddressBookEntry!=null)
				{
					string lNoPrefix = lAddressBookEntry.Name;
					// Returns the name only when it differs from the address passed in, otherwise
					// null. Null is also returned when the address is not resolved.
					if (lNoPrefix!=xiEmailAddress)
					{
						lString = lNoPrefix;
					}
				}
			}
			TidyUpOnTaskEnd(false);
			return lString;
		}

		/// <summary>
		/// Destroy all objects.
		/// </summary>
		public void Dispose()
		{
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.Dispose() - Start");
			if(!mDisposed)
			{
				// Set before shutting down, so a second Dispose does nothing.
				mDisposed=true;
				HandleShutdown();
			}
			Trace.Write(eTraceLevel.COM, "OutlookIntegrator.Dispose() - End");
		}
		#endregion
	}
}
