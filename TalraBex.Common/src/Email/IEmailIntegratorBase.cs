using System;
using System.Collections;
using TalraBex.Common;
using System.Windows.Forms;

namespace TalraBex.Common.Email
{
    /// <summary>
    /// Contract for the e-mail, calendar and task back end; implementations are disposable and are
    /// tidied up through TidyUpOnTaskEnd.
    /// </summary>
    public interface IEmailIntegratorBase : IDisposable
    {
        /// <summary>
        /// Returns an entry ID that can later be passed to DeleteItemByID or used to update the
        /// same entry.
        /// </summary>
        string AddToTaskList(string xiTitle, string xiDescription, DateTime xiDueDate, eStatus xiStatus, string xiEntryID, bool xiUpdateExistingEntry);
        string AddToCalendar(string xiTitle, string xiDescription, string xiCategoryName, DateTime xiDueDate, TimeSpan xiDuration, int xiReminderTime, bool xiSetLabel, string xiEntryID);
        void DeleteItemByID(string xiEntryID);
        ArrayList ImportContactsFromAddressBook();
        void InviteToMeeting(string[] xiAttendees, DateTime xiStartTime, DateTime xiEndTime, string xiSubject, string xiDescription);
        string NameFromEmailAddress(string xiName);
        string UserIdentifier { get; }
        // call this at the end of the task to tidy up after initialising
        void TidyUpOnTaskEnd(bool xiForceTidyUp);
        // call this when the OLI starts
        void InitialiseOnTaskStart();

    }
}
