/*
 * Gives the rest of the program one lazily created shared object that forwards task, calendar,
 * meeting, contact and name requests to an IEmailIntegratorBase. The private constructor tries to
 * create that integrator as an OutlookIntegrator. If creation throws a COMException the integrator
 * stays null, and every forwarding member then does nothing and returns null or an empty string.
 * AddToCalendar and DeleteItemByID also absorb COMExceptions: for every code but one they show a
 * localized message and ask the integrator to tidy up. Dispose releases the integrator once, after
 * which the object behaves as if no client were present.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.Email
{
	using MessageBox = System.Windows.Forms.MessageBox;
	/// <summary>
	/// Summary description for EmailIntegrator.
	/// </summary>
	public class EmailIntegrationManager : IDisposable
	{
		/// <summary>
		/// Set on the first Instance read and never cleared here, so after Dispose, Instance keeps
		/// returning the same object, now without an integrator.
		/// </summary>
		private static EmailIntegrationManager mInstance;
		private IEmailIntegratorBase mEmailIntegrator;
		
		private EmailIntegrationManager():
			base()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: Instance start");
			try
			{
				// Only COMException is caught; any other exception from the constructor escapes
				// through Instance and leaves mInstance null.
				mEmailIntegrator = new OutlookIntegrator();
			}
			catch(COMException)
			{
				//No email client integration installed or enable, we'll catch this 
				//and cut off the email integration course.
				mEmailIntegrator = null;
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: Instance end");
		}

		public static EmailIntegrationManager Instance
		{
			get
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY_EXIT, "EmailIntegrationManager: Instance Get");
				if (mInstance == null)
				{
					mInstance = new EmailIntegrationManager();
				}
				return (mInstance);
			}
		}

		/// <summary>
		/// Tests for the shared object without creating it, so no attempt is made to start the mail
		/// client integration.
		/// </summary>
		public static bool Instantiated
		{
			get
			{
				return (mInstance != null);
			}
		}
		public void StartIntegrationTask()
		{
			if (mEmailIntegrator != null)
			{
				mEmailIntegrator.InitialiseOnTaskStart();
			}
		}

		/// <summary>
		/// Passes false to TidyUpOnTaskEnd, whereas the COM error paths below pass true.
		/// </summary>
		public void EndIntegrationTask()
		{
			if (mEmailIntegrator != null)
			{
				mEmailIntegrator.TidyUpOnTaskEnd(false);
			}
		}

		/// <summary>
		/// Returns the integrator's entry object, or null when there is no integrator; unlike
		/// AddToCalendar, COM errors here are not caught.
		/// </summary>
		public object AddToTaskList(string xiTitle, string xiDescription,  DateTime xiDueDate, eStatus xiStatus, string xiEntryID, bool xiUpdateExistingEntry)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: AddToTaskList: entry");
			object lTaskListEntry = null;
			if (mEmailIntegrator != null)
			{
				lTaskListEntry = mEmailIntegrator.AddToTaskList(xiTitle,xiDescription,xiDueDate,xiStatus, xiEntryID, xiUpdateExistingEntry);
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: AddToTaskList: exit");
			return (lTaskListEntry);
		}

		/// <summary>
		/// Returns the new entry id, or null when there is no integrator or the call raised a
		/// COMException, which never escapes.
		/// </summary>
		public string AddToCalendar(string xiTitle, string xiDescription, string xiCategoryName, DateTime xiDueDate, TimeSpan xiDuration, int xiReminderTime, bool xiSetLabel, string xiEntryID)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: AddToCalendar: entry");
			string lEntryID = null;
			if (mEmailIntegrator != null)
			{
                try
                {
                    lEntryID = mEmailIntegrator.AddToCalendar(xiTitle, xiDescription, xiCategoryName, xiDueDate, xiDuration, xiReminderTime, xiSetLabel, xiEntryID);
                }
                catch (System.Runtime.InteropServices.COMException exp)
                {
                    // This one error code is passed over with no message and no tidy-up; any other
                    // code gets both.
                    if (exp.ErrorCode != -2147221229)
                    {
                        MessageBox.Show(StringCache.Instance["ERRINTEGRATE_OUTLOOK_REMOVED"], StringCache.Instance["ERRINTEGRATE_OUTLOOK_CAPTION"]);
                        // The integrator stays assigned after the tidy-up, so later calls are
                        // still forwarded to it.
                        mEmailIntegrator.TidyUpOnTaskEnd(true);
                    }
                }
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: AddToCalendar: exit");
			return (lEntryID);
		}

		public void InviteToMeeting(string[] xiAttendees, DateTime xiStartDate, DateTime xiEndDate, string xiSubject, string xiDescription)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: InviteToMeeting: entry");
			if (mEmailIntegrator != null)
			{
				mEmailIntegrator.InviteToMeeting(xiAttendees, xiStartDate, xiEndDate, xiSubject, xiDescription);
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: InviteToMeeting: exit");
		}

		public void DeleteItemByID(string xiEntryID)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: DeleteItemByID: entry");

            // The try also covers the null check, and errors get the same handling as in
            // AddToCalendar.
            try
            {
                if (mEmailIntegrator != null)
                {
                    mEmailIntegrator.DeleteItemByID(xiEntryID);
                }
            }
            catch (System.Runtime.InteropServices.COMException exp)
            {
                if (exp.ErrorCode != -2147221229)
                {
                    MessageBox.Show(StringCache.Instance["ERRINTEGRATE_OUTLOOK_REMOVED"], StringCache.Instance["ERRINTEGRATE_OUTLOOK_CAPTION"]);
                    mEmailIntegrator.TidyUpOnTaskEnd(true);
                }
            }

            Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: DeleteItemByID: exit");
		}

		public ArrayList ImportContactsFromAddressBook()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: ImportContactsFromAddressBook: entry");
			ArrayList lContacts = null;
			if (mEmailIntegrator != null)
			{
                lContacts = mEmailIntegrator.ImportContactsFromAddressBook();
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: ImportContactsFromAddressBook: exit");
			return (lContacts);
		}

		public string NameFromEmailAddress(string xiEmailAddress)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: NameFromEmailAddress: entry");
			string lName = null;
			if (mEmailIntegrator != null)
			{
				lName = mEmailIntegrator.NameFromEmailAddress(xiEmailAddress);
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: NameFromEmailAddress: exit");
			return (lName);
		}
		 
		/// <summary>
		/// Yields an empty string rather than null when there is no integrator, unlike
		/// NameFromEmailAddress.
		/// </summary>
		public string UserIdentifier
		{
			get
			{
				string lUserIdentifier = "";
				if (mEmailIntegrator != null)
				{
					lUserIdentifier = mEmailIntegrator.UserIdentifier;
				}
				return (lUserIdentifier);
			}
		}

		/// <summary>
		/// Reads the static OutlookIntegrator.OutlookPresent rather than this object's integrator,
		/// so a failed creation or a Dispose does not change the answer.
		/// </summary>
		public static bool CalendarPresent
		{
			get
			{
				return (OutlookIntegrator.OutlookPresent != eOfficeVersion.None);
			}
		}

		public static bool MailPresent
		{
			get
			{
				return (OutlookIntegrator.OutlookPresent != eOfficeVersion.None);
			}
		}

		public void Dispose()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "EmailIntegrationManager: Dispose: entry");

            // The flag makes every Dispose call after the first do nothing.
            if (!mAlreadyDisposed)
            {
                mAlreadyDisposed = true;

                if (mEmailIntegrator != null)
                {
                    mEmailIntegrator.Dispose();
                    mEmailIntegrator = null;
                }
            }

			Trace.Write(eTraceLevel.METHOD_EXIT, "EmailIntegrationManager: Dispose: exit");
		}

        private bool mAlreadyDisposed = false;
	}
}
