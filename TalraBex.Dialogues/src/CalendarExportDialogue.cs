/*
 * A dialogue that lets the user choose project key events, activity group start and end dates, and
 * activity group meetings and milestones, and copies the chosen ones into the user's calendar
 * through EmailIntegrationManager. The constructor caches each activity group's position in
 * timeline order. Initialise fills the filter combo boxes. From then on, every change to a type
 * checkbox, a filter or the status radio buttons rebuilds the list through UpdateList. SaveChanges
 * exports each checked row, can delete calendar entries recorded for deleted project items, and
 * writes the returned entry IDs back through one group of update commands. The nested ListItem
 * carries each row's data object and sort key, and ListItemComparer orders rows by group position,
 * then by kind and date.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using TalraBex.Common;
using TalraBex.Common.Email;
using TalraBex.Common.MessageBox;
using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Misc;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues
{
    /// <Summary>
    /// CalendarExportDialogue
    /// </Summary>
    public class CalendarExportDialogue : SinglePageDialogueBase
    {
        /// <summary>
        /// Shares its group box with radStatusNotComplete, so only one of the two can be chosen.
        /// When the Not complete option is chosen, UpdateList drops finished events and completed
        /// groups.
        /// </summary>
        private System.Windows.Forms.RadioButton radStatusAny;
        private System.Windows.Forms.RadioButton radStatusNotComplete;
        private System.Windows.Forms.CheckBox chkKeyMilestones;
        private System.Windows.Forms.CheckBox chkAGStartDates;
        private System.Windows.Forms.CheckBox chkAGEndDates;
        private System.Windows.Forms.CheckBox chkAGMeetings;
        private System.Windows.Forms.CheckBox chkAGMilestones;
        private System.Windows.Forms.ComboBox cbxAGFilter;
        private System.Windows.Forms.ComboBox cbxResponsibleFilter;
        private System.Windows.Forms.GroupBox grpItemsToExport;
        private System.Windows.Forms.GroupBox grpDeletedItems;
        /// <summary>
        /// If this is checked when SaveChanges runs, every calendar entry listed in the project's
        /// DeletedItemEntryIDs is deleted, and that list is then emptied.
        /// </summary>
        private System.Windows.Forms.CheckBox chkRemovedDeleted;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.Label lblStatus;
        /// <summary>
        /// Each row's Value is a ListItem. SaveChanges exports the checked rows, and UpdateList
        /// rebuilds every row whenever a filter or type checkbox changes.
        /// </summary>
        private TalraBex.ControlLib.Misc.UltraCheckedListView listItemsToExport;
        private System.Windows.Forms.CheckBox chkKeyMeetings;
        private System.Windows.Forms.Label lblDescriptiveText;
        private System.Windows.Forms.Label lblListBoxDescriptiveText;
        private System.Windows.Forms.Label lblAGFilter;
        private System.Windows.Forms.Label lblResponsible;
        private System.Windows.Forms.GroupBox grpSelection;
        private System.Windows.Forms.Label lblVirusWarning;

        /// <summary>
        /// Private component container
        /// </summary>
        private System.ComponentModel.Container components;

        // Cache of AG ID to sorted index lookups (Outlook items need to be sorted by their AG order by virture of their actual date.
        private Hashtable mAGIDToSortedIndex;

        /// <summary>
        /// Basic public constructor
        /// </summary>
        public CalendarExportDialogue()
        {
            // Reads the current project during construction, so Interface.Instance.CurrentProject
            // must already be set before the dialogue is created.
            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.CalendarExportDialogue() - Entering constructor");

            // InitializeComponent has to run first, because the handler wiring and text
            // assignments below need the controls it creates.
            InitializeComponent();

            mAGIDToSortedIndex = new Hashtable();

            // Every type checkbox and both filter combo boxes rebuild the list at once. Only
            // radStatusAny is hooked, and that is enough: choosing either radio button changes
            // radStatusAny's Checked state, so its CheckedChanged fires in both directions.
            chkKeyMeetings.CheckedChanged += new EventHandler(UpdateList);
            chkKeyMilestones.CheckedChanged += new EventHandler(UpdateList);
            chkAGStartDates.CheckedChanged += new EventHandler(UpdateList);
            chkAGEndDates.CheckedChanged += new EventHandler(UpdateList);
            chkAGMeetings.CheckedChanged += new EventHandler(UpdateList);
            chkAGMilestones.CheckedChanged += new EventHandler(UpdateList);
            cbxAGFilter.SelectedIndexChanged += new EventHandler(UpdateList);
            cbxResponsibleFilter.SelectedIndexChanged += new EventHandler(UpdateList);
            radStatusAny.CheckedChanged += new EventHandler(UpdateList);

            // Strings
            grpDeletedItems.Text = StringCache.Instance.GetString(2024);
            // These texts replace the designer texts set in InitializeComponent. String 2065 is
            // also used as the first entry of both filter combo boxes in Initialise.
            grpFilters.Text = StringCache.Instance.GetString(2025);
            grpItemsToExport.Text = StringCache.Instance.GetString(2026);
            grpSelection.Text = StringCache.Instance.GetString(2027);

            lblBlurb.Text = StringCache.Instance.GetString(2028);
            lblListBoxDescriptiveText.Text = StringCache.Instance.GetString(2029);
            lblAGFilter.Text = StringCache.Instance.GetString(2030);
            lblResponsible.Text = StringCache.Instance.GetString(2031);
            lblStatus.Text = StringCache.Instance.GetString(2032);
            radStatusAny.Text = StringCache.Instance.GetString(2065);
            radStatusNotComplete.Text = StringCache.Instance.GetString(2033);
            chkAGEndDates.Text = StringCache.Instance.GetString(2034);
            chkAGStartDates.Text = StringCache.Instance.GetString(2035);
            chkAGMeetings.Text = StringCache.Instance.GetString(2036);
            chkAGMilestones.Text = StringCache.Instance.GetString(2037);
            chkKeyMeetings.Text = StringCache.Instance.GetString(2038);
            chkKeyMilestones.Text = StringCache.Instance.GetString(2039);
            lblVirusWarning.Text = StringCache.Instance.GetString(2040);

            // Sort the activity groups and store index in cache
            Type type = typeof(ActivityGroup);

            // Sorting on the groups' automatic order (their timeline order) sets the order in which
            // activity groups appear in the export list.
            GenericPropertyComparer genericPropertyComparerAG = new GenericPropertyComparer(type, new PropertyInfo[]{ typeof(ActivityGroup).GetProperty("TimelineRowOrder")}, true);
            TalraBexCollectionComparer activityGroupComparer = new TalraBexCollectionComparer(eRelationship.NONE, genericPropertyComparerAG, null);
            IActivityGroupCollectionRO sortedActivityGroupCollection = TalraBex.DataModel.Interface.Instance.CurrentProject.ActivityGroups.Sort(activityGroupComparer);

            // Each group gets its position in timeline order, starting at 0. For three groups with
            // TimelineRowOrder 5, 2 and 9, the table maps them to 1, 0 and 2. That index becomes
            // ListItem.AGSortOrder, so rows are grouped by timeline position rather than by date.
            int i = 0;
            foreach (IActivityGroupRO activityGroup in sortedActivityGroupCollection)
            {
                // Hashtable.Add throws ArgumentException if two groups share an Id. The table is
                // filled only here, so the lookups in UpdateList expect every group to exist at
                // construction time. A missing Id returns null, which the (int) casts there cannot
                // unbox.
                mAGIDToSortedIndex.Add(activityGroup.Id, i++);
            }

            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.CalendarExportDialogue() - Exiting constructor");
        }


        /// <summary>
        /// Returns help for this dialogue
        /// </summary>
        public override string GetHelpString()
        {
            // The help text is a single StringCache entry, 2041, with nothing added from the
            // current project.
            return StringCache.Instance.GetString(2041);
        }

        /// <summary>
        /// Initialises the dialogue
        /// </summary>
        public void Initialise()
        {
            // Fills both filter combo boxes and selects their defaults. Setting SelectedIndex and
            // radStatusAny.Checked raises the handlers wired in the constructor, so the list is
            // rebuilt here as well.
            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.Initialise() - Entering method");

            // Fill in comboboxes
            cbxAGFilter.Items.Clear();
            // Clearing first lets Initialise be called more than once without duplicating entries.
            cbxResponsibleFilter.Items.Clear();

            // Index 0 is a plain string, not an activity group. In UpdateList the 'as
            // IActivityGroupRO' cast therefore returns null for it, and no group filter is
            // applied.
            cbxAGFilter.Items.Add(StringCache.Instance.GetString(2065));

            foreach( IActivityGroupRO activityGroup in Interface.Instance.CurrentProject.ActivityGroups )
            {
                // PPActivityGroup holds the events that UpdateList lists as key events, which have
                // their own checkboxes, so it is left out of the group filter.
                if ( !activityGroup.Equals( Interface.Instance.CurrentProject.PPActivityGroup) )
                {
                    // The group object itself is stored, and the combo box shows its ToString
                    // text. UpdateList can then compare the selection with each group through
                    // Equals.
                    cbxAGFilter.Items.Add( activityGroup );
                }
            }

            cbxAGFilter.SelectedIndex = 0;

            // Same pattern as the group filter: the string at index 0 means any contact, and
            // contacts are stored as objects so UpdateList can compare them with Equals.
            cbxResponsibleFilter.Items.Add(StringCache.Instance.GetString(2065));

            foreach( IContactRO contact in Interface.Instance.CurrentProject.Contacts )
            {
                cbxResponsibleFilter.Items.Add( contact );
            }

            cbxResponsibleFilter.SelectedIndex = 0;

            // Any status is the default. If it was already checked, no CheckedChanged fires, and
            // the rebuild comes from the combo box selections above.
            radStatusAny.Checked = true;

            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.Initialise() - Exiting method");
        }

        /// <summary>
        /// Updates the list of items to export
        /// </summary>
        private void UpdateList(object sender, EventArgs e)
        {
            // Rebuilds every row from scratch. It remembers which rows the user had unchecked,
            // clears the list, and gathers rows for each ticked item type that passes the group,
            // responsible and status filters. It then sorts them and adds them back.
            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.UpdateList() - Entering method");

            // Determine filters
            IActivityGroupRO activityGroupFilter = cbxAGFilter.SelectedItem as IActivityGroupRO;
            // A null filter, from the first 'any' entry or an empty combo box, lets every group or
            // contact through.
            IContactRO responsibleFilter = cbxResponsibleFilter.SelectedItem as IContactRO;

            // Get previously checked items
            ArrayList alreadyExported = new ArrayList();
            // These lists hold the data objects of rows that were unchecked before the rebuild.
            // Events go in one list, and group start and end rows in separate lists, because one
            // group can appear as both a start row and an end row.
            ArrayList alreadyExportedAGStarts = new ArrayList();
            ArrayList alreadyExportedAGEnds = new ArrayList();
            // Collects every new row, whatever its check state, until the rows are sorted and
            // added to the list.
            ArrayList uncheckedItems = new ArrayList();

            for (int i=0; i<listItemsToExport.Items.Count; ++i)
            {
                // Only rows the user has unchecked are recorded, so after the rebuild any row not
                // found in these lists starts checked. For example, if a group's start row was
                // unchecked, it goes to alreadyExportedAGStarts and comes back unchecked, while
                // that group's end row stays checked.
                if (!listItemsToExport.CheckedItems.Contains(listItemsToExport.Items[i]) && listItemsToExport.Items[i].Value is ListItem)
                {
                    ListItem listItem = (ListItem) listItemsToExport.Items[i].Value;

                    if (listItem.DataObject is IEventRO)
                    {
                        alreadyExported.Add(listItem.DataObject);
                    }
                    else if (listItem.DataObject is IActivityGroupRO && listItem.IsStartDate)
                    {
                        alreadyExportedAGStarts.Add(listItem.DataObject);
                    }
                    else if (listItem.DataObject is IActivityGroupRO && !listItem.IsStartDate)
                    {
                        alreadyExportedAGEnds.Add(listItem.DataObject);
                    }
                }
            }

            // Clear list
            listItemsToExport.Items.Clear();

            // Key dates
            if( chkKeyMeetings.Checked || chkKeyMilestones.Checked )
            {
                // Key events are the events of PPActivityGroup. Their rows get AGSortOrder
                // int.MinValue, so the comparer places them before every activity group row.
                foreach( IEventRO keyEvent in Interface.Instance.CurrentProject.PPActivityGroup.Events )
                {
                    // Status filter
                    if( !radStatusNotComplete.Checked || ( radStatusNotComplete.Checked && keyEvent.Status != eStatus.COMPLETE && keyEvent.Status != eStatus.CANCELLED && keyEvent.Status != eStatus.PARTIALLY_COMPLETE ) )
                    {
                        // Responsible filter
                        if( responsibleFilter == null || responsibleFilter.Equals( keyEvent.ResponsibleContact ) )
                        {
                            // Mark as checked if is already exported
                            bool uncheck = true;
                            // 'uncheck' is passed as ListItem's checked argument. It stays true
                            // for new or previously checked rows and becomes false only for rows
                            // the user had unchecked.
                            if ( alreadyExported.Contains( keyEvent ) )
                            {
                                uncheck = false;
                            }

                            // Add to control as per filter
                            if( keyEvent.EventType == eEventType.MEETING && chkKeyMeetings.Checked )
                            {
                                // The row text comes from format 2042. It is filled with the type
                                // label, the description, the due date in the system date format
                                // and the responsible contact's name, which is empty when there is
                                // no contact.
                                uncheckedItems.Add(
                                    new ListItem(
                                        string.Format( StringCache.Instance.GetString(2042), StringCache.Instance.GetString(2043), keyEvent.DescriptionText, keyEvent.DueDate.ToString(DateFormat.GetSystemDateFormat().Format), keyEvent.ResponsibleContact != null ? keyEvent.ResponsibleContact.Name : "" ),
                                        keyEvent,
                                        false,
                                        keyEvent.DueDate,
                                        uncheck,
                                        int.MinValue
                                    )  
                                );
                            }

                            // An event whose type is neither meeting nor milestone matches neither
                            // test, so it gets no row.
                            if( keyEvent.EventType == eEventType.MILESTONE && chkKeyMilestones.Checked )
                            {
                                uncheckedItems.Add(
                                    new ListItem(
                                        string.Format( StringCache.Instance.GetString(2042), StringCache.Instance.GetString(2046), keyEvent.DescriptionText, keyEvent.DueDate.ToString(DateFormat.GetSystemDateFormat().Format), keyEvent.ResponsibleContact != null ? keyEvent.ResponsibleContact.Name : "" ),
                                        keyEvent, 
                                        false, 
                                        keyEvent.DueDate,
                                        uncheck,
                                        int.MinValue
                                    )  
                                );
                            }
                        }
                    }
                }
            }

            // Activity group dates
            if( chkAGStartDates.Checked || chkAGEndDates.Checked || chkAGMeetings.Checked || chkAGMilestones.Checked )
            {
                // Groups arrive here in the project's own order. The displayed order comes from
                // the sort at the end, which uses the cached timeline index.
                foreach( IActivityGroupRO activityGroup in Interface.Instance.CurrentProject.ActivityGroups )
                {
                    // PPActivityGroup is skipped because its events are already listed as key
                    // events above.
                    if ( !activityGroup.Equals( Interface.Instance.CurrentProject.PPActivityGroup) )
                    {
                        if ( activityGroupFilter == null || activityGroupFilter.Equals( activityGroup ) )
                        {
                            // AG StartDate
                            bool uncheck = true;
                            // The start row follows the same rules as the end row below, but its
                            // rebuilt check state comes from alreadyExportedAGStarts.
                            if ( chkAGStartDates.Checked )
                            {
                                // Mark as checked if is already exported
                                if ( alreadyExportedAGStarts.Contains( activityGroup ) )
                                {
                                    uncheck = false;
                                }

                                // Status filter
                                if( !radStatusNotComplete.Checked || ( radStatusNotComplete.Checked && activityGroup.Status != eStatus.COMPLETE ) )
                                {
                                    // Responsible filter
                                    if( responsibleFilter == null || responsibleFilter.Equals( activityGroup.ResponsibleContact ) )
                                    {
                                        // For groups, the Not complete option excludes only
                                        // COMPLETE, whereas for events it also excludes CANCELLED
                                        // and PARTIALLY_COMPLETE. The true argument marks a start
                                        // row, and the group's timeline index is the sort key.
                                        uncheckedItems.Add(
                                            new ListItem(
                                                string.Format( StringCache.Instance.GetString(2042), StringCache.Instance.GetString(2047), activityGroup.Title, activityGroup.StartDate.ToString(DateFormat.GetSystemDateFormat().Format), activityGroup.ResponsibleContact, mAGIDToSortedIndex[ activityGroup.Id ] ),
                                                activityGroup,
                                                true,
                                                activityGroup.StartDate,
                                                uncheck,
                                                (int) mAGIDToSortedIndex[ activityGroup.Id ]
                                            )
                                        );
                                    }
                                }
                            }

                            // AG End Date
                            if ( chkAGEndDates.Checked )
                            {
                                // Reset because the start-date block may have set it to false for
                                // this group.
                                uncheck = true;

                                // Mark as checked if is already exported
                                if ( alreadyExportedAGEnds.Contains( activityGroup ) )
                                {
                                    uncheck = false;
                                }

                                // Status filter
                                if( !radStatusNotComplete.Checked || ( radStatusNotComplete.Checked && activityGroup.Status != eStatus.COMPLETE ) )
                                {
                                    // Responsible filter
                                    if( responsibleFilter == null || responsibleFilter.Equals( activityGroup.ResponsibleContact ) )
                                    {
                                        // The false argument marks an end row, and
                                        // ListItemComparer uses this to place the row after the
                                        // group's events.
                                        uncheckedItems.Add(
                                            new ListItem(
                                                string.Format( StringCache.Instance.GetString(2042), StringCache.Instance.GetString(2048), activityGroup.Title, activityGroup.EndDate.ToString(DateFormat.GetSystemDateFormat().Format), activityGroup.ResponsibleContact ),
                                                activityGroup,
                                                false,
                                                activityGroup.EndDate,
                                                uncheck,
                                                (int) mAGIDToSortedIndex[ activityGroup.Id ]
                                            )  
                                        );
                                    }
                                }
                            }

                            // AG Meetings and Milestones
                            if( chkAGMeetings.Checked || chkAGMilestones.Checked )
                            {
                                // Events are read from the group's own Events, but their sort key
                                // is looked up through ev.SubActivityGroup.ActivityGroup. That
                                // link must lead to a group present in mAGIDToSortedIndex.
                                foreach( IEventRO ev in activityGroup.Events )
                                {
                                    // Status filter
                                    if( !radStatusNotComplete.Checked || ( radStatusNotComplete.Checked && ev.Status != eStatus.COMPLETE && ev.Status != eStatus.CANCELLED && ev.Status != eStatus.PARTIALLY_COMPLETE ) )
                                    {
                                        // Responsible filter
                                        if( responsibleFilter == null || responsibleFilter.Equals( ev.ResponsibleContact ) )
                                        {
                                            // Mark as checked if is already exported
                                            uncheck = true;
                                            // 'uncheck' is reset for each event, so one unchecked
                                            // event does not leave the next one unchecked.
                                            if ( alreadyExported.Contains( ev ) )
                                            {
                                                uncheck = false;
                                            }

                                            if ( ev.EventType == eEventType.MILESTONE && chkAGMilestones.Checked )
                                            {
                                                // Same text layout as key events, with label 2049
                                                // for milestones and 2050 for the meetings below.
                                                uncheckedItems.Add(
                                                    new ListItem(
                                                        string.Format( StringCache.Instance.GetString(2042), StringCache.Instance.GetString(2049), ev.DescriptionText, ev.DueDate.ToString(DateFormat.GetSystemDateFormat().Format), ev.ResponsibleContact != null ? ev.ResponsibleContact.Name : "" ),
                                                        ev,
                                                        false,
                                                        ev.DueDate,
                                                        uncheck,
                                                        (int) mAGIDToSortedIndex[ ev.SubActivityGroup.ActivityGroup.Id ]
                                                    )
                                                );
                                            } else if ( ev.EventType == eEventType.MEETING && chkAGMeetings.Checked )
                                            {
                                                uncheckedItems.Add(
                                                    new ListItem(
                                                        string.Format( StringCache.Instance.GetString(2042), StringCache.Instance.GetString(2050), ev.DescriptionText, ev.DueDate.ToString(DateFormat.GetSystemDateFormat().Format), ev.ResponsibleContact != null ? ev.ResponsibleContact.Name : "" ),
                                                        ev,
                                                        false,
                                                        ev.DueDate,
                                                        uncheck,
                                                        (int) mAGIDToSortedIndex[ ev.SubActivityGroup.ActivityGroup.Id ]
                                                    )  
                                                );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // Handle previous losing checked
            if( uncheckedItems.Count > 0 )
            {
                // StableSort keeps rows that compare equal in the order they were added. Take one
                // group with index 0 that has a start row, a milestone due on day 3, a meeting due
                // on day 5 and an end row. The result is start, meeting, milestone, end, because
                // meetings sort before milestones whatever their dates.
                ArrayList items = StableSort.Sort( uncheckedItems, new ListItemComparer() );

                foreach ( object obj in items ) 
			    {
			        if ( obj is ListItem )
			        {
                        // The ListItem itself becomes the row's Value. This is how SaveChanges and
                        // the next UpdateList get the data object back from a row.
                        UltraListViewItem item = new UltraListViewItem( obj, null );
                        this.listItemsToExport.Items.Add( item );
                        // The check state comes from the ListItem, so a row the user had unchecked
                        // before the rebuild stays unchecked.
                        item.CheckState = ((ListItem)obj).Checked
                            ? CheckState.Checked
                            : CheckState.Unchecked;
                    }
                }
            }
        }

        /// <summary>
        /// Saves dialogue changes
        /// </summary>
        public override void SaveChanges()
        {
            // Exports each checked row to the calendar and collects one update command per
            // exported row. Entry IDs are written back only for rows whose export returned an ID.
            ArrayList commands = new ArrayList();
            // Set to false at the first export that returns no entry ID. The finally block uses it
            // to choose which message to show.
            bool success = true;

            // Start with integration
            EmailIntegrationManager.Instance.StartIntegrationTask();

            // StartIntegrationTask is called before the try and EndIntegrationTask in the finally,
            // so the integration task is ended even when an export or a command throws.
            try
            {
                // Now actually export items
                foreach( object obj in this.listItemsToExport.CheckedItems )
                {
                    if ( obj is UltraListViewItem )
                    {
                        UltraListViewItem item = (UltraListViewItem) obj;

                        // Work out item details
                        string calendarSubject = "";
                        string calendarBody = "";
                        string entryIDStore = null; // IMPORTANT - this is where each user stores their entryID
                        // These defaults stay in place if the data object is neither an event nor
                        // a group: an empty subject and body, reminder 0, DateFormat.GlobalMinDate
                        // and zero duration.
                        int reminder = 0;
                        DateTime date = DateFormat.GlobalMinDate;
                        TimeSpan duration = new TimeSpan( 0, 0, 0 );

                        if ( item.Value is ListItem && ((ListItem) item.Value).DataObject != null)
                        {
                            if ( ((ListItem) item.Value).DataObject is IEventRO )
                            {
                                IEventRO keyEvent = (IEventRO) ((ListItem) item.Value).DataObject;

                                string eventTypeString = "";
                                string itemDescriptionString = "";
                                // Key events are recognised by belonging to PPActivityGroup and
                                // use labels 2046 and 2043 with their own description. Other
                                // events use labels 2050 and 2049, and their description is
                                // prefixed with the group's title and string 2051.
                                if ( keyEvent.SubActivityGroup.ActivityGroup == Interface.Instance.CurrentProject.PPActivityGroup )
                                {
                                    if ( keyEvent.EventType == eEventType.MILESTONE )
                                    {
                                        eventTypeString = StringCache.Instance.GetString(2046);
                                    }
                                    else if ( keyEvent.EventType == eEventType.MEETING )
                                    {
                                        eventTypeString = StringCache.Instance.GetString(2043);
                                    }

                                    itemDescriptionString = keyEvent.DescriptionText;
                                }
                                else
                                {
                                    if ( keyEvent.EventType == eEventType.MEETING )
                                    {
                                        eventTypeString = StringCache.Instance.GetString(2050);
                                    }
                                    else if ( keyEvent.EventType == eEventType.MILESTONE )
                                    {
                                        eventTypeString = StringCache.Instance.GetString(2049);
                                    }

                                    itemDescriptionString = keyEvent.SubActivityGroup.ActivityGroup.Title + StringCache.Instance.GetString(2051) + keyEvent.DescriptionText + "'";
                                }

                                // Subject format 2052 takes the project title, the type label and
                                // the description. The body records the current time and date of
                                // the export, along with the contact name, Involved and Comment.
                                calendarSubject = string.Format( StringCache.Instance.GetString(2052), Interface.Instance.CurrentProject.Title, eventTypeString, itemDescriptionString );
                                calendarBody = string.Format( StringCache.Instance.GetString(2055), System.DateTime.Now.ToShortTimeString() + StringCache.Instance.GetString(2056) + System.DateTime.Now.ToShortDateString(), keyEvent.ResponsibleContact != null ? keyEvent.ResponsibleContact.Name : "", keyEvent.Involved, keyEvent.Comment );
                                if ( keyEvent.EventType == eEventType.MEETING )
                                {
                                    // Meetings start nine hours after DueDate and last one hour,
                                    // so a due date at midnight gives an entry from 09:00 to
                                    // 10:00. DueDate is not truncated to its date first, so any
                                    // time of day it carries is kept and added to.
                                    date = keyEvent.DueDate.AddHours(9);
                                    duration = new TimeSpan( 1, 0, 0 );

                                    reminder = CustomSettings.Application.MeetingReminder;
                                }
                                else if ( keyEvent.EventType == eEventType.MILESTONE )
                                {
                                    // Milestones are zero-length entries eight hours after
                                    // DueDate, which gives 08:00 for a midnight due date.
                                    date = keyEvent.DueDate.AddHours(8);
                                    duration = new TimeSpan( 0, 0, 0 );

                                    reminder = CustomSettings.Application.MilestoneReminder;
                                }

                                // The current user's previously stored entry ID for this event is
                                // passed to AddToCalendar together with the new details.
                                entryIDStore = keyEvent.CurrentUserEntryID;
                            }
                            else if ( ((ListItem) item.Value).DataObject is IActivityGroupRO )
                            {
                                IActivityGroupRO ag = (IActivityGroupRO) ((ListItem) item.Value).DataObject;

                                // Group rows share body format 2013. Only the start or end choice
                                // below changes the subject, time, reminder and stored entry ID.
                                calendarBody = string.Format( StringCache.Instance.GetString(2013), System.DateTime.Now.ToShortTimeString() + StringCache.Instance.GetString(2056) + System.DateTime.Now.ToShortDateString(), ag.ResponsibleContact.Name );
                                if ( ((ListItem) item.Value).IsStartDate )
                                {
                                    // Start rows are placed eight hours after StartDate, the same
                                    // offset as milestones.
                                    date = ag.StartDate.AddHours(8);
                                    reminder = CustomSettings.Application.AGStartReminder;
                                    entryIDStore = ag.CurrentUserStartEntryID;
                                    calendarSubject = string.Format( StringCache.Instance.GetString(2060), Interface.Instance.CurrentProject.Title, ag.Title ); 
                                }
                                else
                                {
                                    // End rows use EndDate.Date, which drops any time of day, plus
                                    // 18 hours, so they always land at 18:00 on the end day.
                                    date = ag.EndDate.Date.AddHours(18);
                                    reminder = CustomSettings.Application.AGEndReminder;
                                    entryIDStore = ag.CurrentUserEndEntryID;
                                    calendarSubject = string.Format( StringCache.Instance.GetString(2062), Interface.Instance.CurrentProject.Title, ag.Title ); 
                                }

                                // Both kinds of group row are zero-length entries.
                                duration = new TimeSpan( 0, 0, 0 );
                            }

                            // AddToCalendar returns the calendar item's entry ID, and a null or
                            // empty result counts as a failure.
                            string newEntryID = EmailIntegrationManager.Instance.AddToCalendar(calendarSubject, calendarBody, Interface.Instance.CurrentProject.Title, date, duration, reminder, Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport, entryIDStore);
                            if( newEntryID == null || newEntryID.Length == 0 )
                            {
                                // The break leaves only the export loop. Rows already exported
                                // still have their update commands run and the deleted-items step
                                // still runs, but the remaining checked rows are not exported.
                                success = false;
                                break;
                            }

                            if ( ((ListItem) item.Value).DataObject is IEventRO )
                            {
                                // The command records the user and the new entry ID on the event.
                                // It is only collected here and runs later with the others.
                                commands.Add( UpdateEventPropertiesAfterExport( ((ListItem) item.Value).DataObject as IEventRO, newEntryID ) );
                            }
                            else if ( ((ListItem) item.Value).DataObject is IActivityGroupRO )
                            {
                                commands.Add( UpdateAGPropertiesAfterExport( ((ListItem) item.Value).DataObject as IActivityGroupRO, newEntryID, ((ListItem) item.Value).IsStartDate ) );
                            }
                        }
                    }
                }

                // Deal with removed items update
                if (chkRemovedDeleted.Checked)
                {
                    // Delete all outlook items for the recorded entryIDs
                    if ( Interface.Instance.CurrentProject.DeletedItemEntryIDs != null )
                    {
                        // Each stored ID is passed to DeleteItemByID once. The stored list is
                        // cleared by the command built below, after this loop.
                        foreach( string entryID in Interface.Instance.CurrentProject.DeletedItemEntryIDs )
                        {
                            EmailIntegrationManager.Instance.DeleteItemByID( entryID );
                        }
                    }

                    // Update project properties
                    ListDictionary properties = new ListDictionary();
                    // DeletedItemEntryIDs is set to an empty array, not null, through an
                    // UpdateCommand that runs together with the export commands.
                    properties.Add( Interface.Instance.CurrentProject.GetType().GetProperty( "DeletedItemEntryIDs" ), new string[0] );
                    UpdateCommand command = new UpdateCommand( Interface.Instance.CurrentProject, properties );
                    commands.Add( command );
                }

                // Execute the commands
                if ( commands.Count > 0 )
                {
                    // All updates go through CommandManager as one CommandGroup, so this export's
                    // project changes are applied together. Nothing runs when no row was exported
                    // and the deleted-items box is clear.
                    CommandGroup commandGroup = new CommandGroup( commands );
                    CommandManager.Instance.ExecuteCommand( commandGroup );
                }
            }
            finally
            {
                // The message depends only on success. Both messages use the same suppression key,
                // SuppressExportEntryIDWarning.
                if ( !success )
                {
                    // At least one entryID failed

                    // Show messagebox with error
                    SuppressibleMessageBox suppressibleDialog = new SuppressibleMessageBox(
                        StringCache.Instance.GetString(1380),
                        StringCache.Instance.GetString(2063), 
                        MessageBoxButtons.OK,
                        new DialogResult[] { DialogResult.OK },
                        DialogResult.OK,
                        "SuppressExportEntryIDWarning" );
                    suppressibleDialog.Show();
                }
                else
                {
                    // Shown whenever no export returned an empty ID, including when no row was
                    // checked at all.
                    SuppressibleMessageBox suppressibleDialog = new SuppressibleMessageBox(
                                                                    StringCache.Instance.GetString(2008),
                                                                    StringCache.Instance.GetString(2064),
                                                                    MessageBoxButtons.OK,
                                                                    new DialogResult[] { DialogResult.OK },
                                                                    DialogResult.OK,
                                                                    "SuppressExportEntryIDWarning");
                    suppressibleDialog.Show();
                }

                // Stop integration
                EmailIntegrationManager.Instance.EndIntegrationTask();
            }
        }

        /// <summary>
        /// Updates the the event properties after an export
        /// </summary>
        /// <param name="xiObject">The event to update</param>
        private UpdateCommand UpdateEventPropertiesAfterExport(
            IProjectDataObjectBaseRO xiObject,
            string           xiEntryID )
        {
            // Builds an UpdateCommand without running it. The command adds the current user to the
            // event's WriteResponsibles and maps the user to the new entry ID in WriteEntryIDs.
            // Both properties are found by name through reflection on the object's runtime type,
            // so that type needs both of them.
            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.UpdateEventPropertiesAfterExport() - Entering method");

            ListDictionary propertyDict = new ListDictionary();

            // Get the write properties
            string[] writeResponsibles = (string[]) xiObject.GetType().GetProperty( "WriteResponsibles" ).GetValue( xiObject, null );
            // GetValue's result is cast directly, so WriteEntryIDs must be a
            // TalraBexNameValueCollection or null.
            TalraBexNameValueCollection writeEntryIDs = (TalraBexNameValueCollection) xiObject.GetType().GetProperty( "WriteEntryIDs" ).GetValue( xiObject, null );

            // Go through and add in as necessary if needed
            string[] newWriteResponsibles = null;
            // A null or empty list becomes a one-element list holding only the current user.
            if ( writeResponsibles == null || writeResponsibles.Length == 0 )
            {
                string[] newArray = new string[1];
                newArray[0] = EmailIntegrationManager.Instance.UserIdentifier;
                newWriteResponsibles = newArray;
            }
            else
            {
                // When users already exist, the current user is appended only if absent. For
                // ['a','b'] and user 'c' the new list is ['a','b','c']. For user 'a',
                // newWriteResponsibles stays null and WriteResponsibles is left out of the update.
                bool alreadyExists = false;
                foreach ( string user in writeResponsibles )
                {
                    if ( user == EmailIntegrationManager.Instance.UserIdentifier )
                    {
                        alreadyExists = true;
                        break;
                    }
                }

                if ( !alreadyExists )
                {
                    newWriteResponsibles = new string[ writeResponsibles.Length + 1 ];
                    for ( int i = 0; i < writeResponsibles.Length; i++ )
                    {
                        newWriteResponsibles[i] = writeResponsibles[i];
                    }

                    newWriteResponsibles[writeResponsibles.Length] = EmailIntegrationManager.Instance.UserIdentifier;
                }
            }

            // A missing collection is created so the entry ID can always be recorded.
            if ( writeEntryIDs == null )
            {
                writeEntryIDs = new TalraBexNameValueCollection();
            }
            // Each user keeps one entry ID per event: an existing key is overwritten with the new
            // ID, and otherwise a new pair is added.
            if ( writeEntryIDs.ContainsKey( EmailIntegrationManager.Instance.UserIdentifier ) )
            {
                writeEntryIDs[ EmailIntegrationManager.Instance.UserIdentifier ] = xiEntryID;
            }
            else
            {
                writeEntryIDs.Add( EmailIntegrationManager.Instance.UserIdentifier, xiEntryID );
            }

            // Build this into the dictionary of properties to be updated if needed
            if ( newWriteResponsibles != null )
            {
                propertyDict.Add( xiObject.GetType().GetProperty( "WriteResponsibles" ), newWriteResponsibles );
            }
            // WriteEntryIDs is always part of the update, even when the responsibles list is
            // unchanged.
            propertyDict.Add( xiObject.GetType().GetProperty( "WriteEntryIDs" ), writeEntryIDs );

            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.UpdateEventPropertiesAfterExport() - Exiting method");

            return new UpdateCommand( xiObject, propertyDict );
        }

        /// <summary>
        /// Updates the the AG properties after an export
        /// </summary>
        /// <param name="xiObject">The AG to update</param>
        private UpdateCommand UpdateAGPropertiesAfterExport(
            IProjectDataObjectBaseRO xiObject,
            string xiEntryID,
            bool xiIsStartDate)
        {
            // Works like UpdateEventPropertiesAfterExport, except that a group keeps separate
            // start and end lists. xiIsStartDate picks which pair of properties is read and
            // updated.
            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.UpdateEventPropertiesAfterExport() - Entering method");

            ListDictionary propertyDict = new ListDictionary();

            // Get the write properties
            PropertyInfo property = null;
            PropertyInfo propertyEntryIDs = null;

            // True selects WriteStartResponsibles and WriteStartEntryIDs, and false selects the
            // End pair. A group's start row and end row therefore record their entry IDs
            // separately.
            if ( xiIsStartDate )
            {
                property = xiObject.GetType().GetProperty( "WriteStartResponsibles" );
                propertyEntryIDs = xiObject.GetType().GetProperty( "WriteStartEntryIDs" );
            }
            else
            {
                property = xiObject.GetType().GetProperty( "WriteEndResponsibles" );
                propertyEntryIDs = xiObject.GetType().GetProperty( "WriteEndEntryIDs" );
            }

            // Both properties must exist on the runtime type, because a null PropertyInfo from
            // GetProperty would throw at GetValue.
            string[] writeResponsibles = (string[]) property.GetValue( xiObject, null );
            TalraBexNameValueCollection writeEntryIDs = (TalraBexNameValueCollection) propertyEntryIDs.GetValue( xiObject, null );

            // Go through and add in as necessary if needed
            string[] newWriteResponsibles = null;
            // From here the steps match the event version: add the user if absent, then set or add
            // the user's entry ID.
            if ( writeResponsibles == null || writeResponsibles.Length == 0 )
            {
                string[] newArray = new string[1];
                newArray[0] = EmailIntegrationManager.Instance.UserIdentifier;
                newWriteResponsibles = newArray;
            }
            else
            {
                bool alreadyExists = false;
                foreach ( string user in writeResponsibles )
                {
                    if ( user == EmailIntegrationManager.Instance.UserIdentifier )
                    {
                        alreadyExists = true;
                        break;
                    }
                }

                if ( !alreadyExists )
                {
                    newWriteResponsibles = new string[ writeResponsibles.Length + 1 ];
                    for ( int i = 0; i < writeResponsibles.Length; i++ )
                    {
                        newWriteResponsibles[i] = writeResponsibles[i];
                    }

                    newWriteResponsibles[writeResponsibles.Length] = EmailIntegrationManager.Instance.UserIdentifier;
                }
            }

            if ( writeEntryIDs == null )
            {
                writeEntryIDs = new TalraBexNameValueCollection();
            }
            if ( writeEntryIDs.ContainsKey( EmailIntegrationManager.Instance.UserIdentifier ) )
            {
                writeEntryIDs[ EmailIntegrationManager.Instance.UserIdentifier ] = xiEntryID;
            }
            else
            {
                writeEntryIDs.Add( EmailIntegrationManager.Instance.UserIdentifier, xiEntryID );
            }

            // Build this into the dictionary of properties to be updated if needed
            if ( newWriteResponsibles != null )
            {
                propertyDict.Add( property, newWriteResponsibles );
            }
            // Keyed by the PropertyInfo objects chosen above, so the UpdateCommand writes to the
            // start or end properties that match the row.
            propertyDict.Add( propertyEntryIDs, writeEntryIDs );

            Trace.Write(eTraceLevel.VERBOSE, "CalendarExportDialogue.UpdateEventPropertiesAfterExport() - Exiting method");

            return new UpdateCommand( xiObject, propertyDict );
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, and the base class then releases
            // the rest.
            if (disposing && components != null) 
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Creates and lays out the controls. The constructor overwrites most Text values set here
        /// with StringCache strings. lblBlurb, pnlContents, ControlsPanel and the OK and Cancel
        /// buttons are not declared in this class, so only their size, position and tab order are
        /// set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblVirusWarning = new System.Windows.Forms.Label();
            this.grpSelection = new System.Windows.Forms.GroupBox();
            this.lblListBoxDescriptiveText = new System.Windows.Forms.Label();
            this.listItemsToExport = new TalraBex.ControlLib.Misc.UltraCheckedListView();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.radStatusNotComplete = new System.Windows.Forms.RadioButton();
            this.radStatusAny = new System.Windows.Forms.RadioButton();
            this.cbxResponsibleFilter = new System.Windows.Forms.ComboBox();
            this.cbxAGFilter = new System.Windows.Forms.ComboBox();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.lblAGFilter = new System.Windows.Forms.Label();
            this.grpDeletedItems = new System.Windows.Forms.GroupBox();
            this.chkRemovedDeleted = new System.Windows.Forms.CheckBox();
            this.grpItemsToExport = new System.Windows.Forms.GroupBox();
            this.chkKeyMeetings = new System.Windows.Forms.CheckBox();
            this.chkKeyMilestones = new System.Windows.Forms.CheckBox();
            this.chkAGEndDates = new System.Windows.Forms.CheckBox();
            this.chkAGMilestones = new System.Windows.Forms.CheckBox();
            this.chkAGMeetings = new System.Windows.Forms.CheckBox();
            this.chkAGStartDates = new System.Windows.Forms.CheckBox();
            this.pnlContents.SuspendLayout();
            this.ControlsPanel.SuspendLayout();
            this.grpSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listItemsToExport)).BeginInit();
            this.grpFilters.SuspendLayout();
            this.grpDeletedItems.SuspendLayout();
            this.grpItemsToExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBlurb
            // 
            this.lblBlurb.Name = "lblBlurb";
            this.lblBlurb.Size = new System.Drawing.Size(622, 44);
            // 
            // pnlContents
            // 
            this.pnlContents.Name = "pnlContents";
            this.pnlContents.Size = new System.Drawing.Size(634, 464);
            // 
            // lblFootnote
            // 
            this.lblFootnote.Location = new System.Drawing.Point(14, 534);
            this.lblFootnote.Name = "lblFootnote";
            this.lblFootnote.Size = new System.Drawing.Size(510, 16);
            // 
            // lblFootnoteCaption
            // 
            this.lblFootnoteCaption.Location = new System.Drawing.Point(0, 544);
            this.lblFootnoteCaption.Name = "lblFootnoteCaption";
            this.lblFootnoteCaption.Size = new System.Drawing.Size(546, 1);
            // 
            // ControlsPanel
            // 
            this.ControlsPanel.Controls.Add(this.lblVirusWarning);
            this.ControlsPanel.Controls.Add(this.grpSelection);
            this.ControlsPanel.Controls.Add(this.grpFilters);
            this.ControlsPanel.Controls.Add(this.grpDeletedItems);
            this.ControlsPanel.Controls.Add(this.grpItemsToExport);
            this.ControlsPanel.Location = new System.Drawing.Point(0, 52);
            this.ControlsPanel.Name = "ControlsPanel";
            this.ControlsPanel.Size = new System.Drawing.Size(634, 410);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(564, 480);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 24);
            this.btnCancel.TabIndex = 18;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(476, 480);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 24);
            this.btnOK.TabIndex = 19;
            // 
            // lblVirusWarning
            // 
            this.lblVirusWarning.Location = new System.Drawing.Point(8, 7);
            this.lblVirusWarning.Name = "lblVirusWarning";
            this.lblVirusWarning.Size = new System.Drawing.Size(592, 23);
            this.lblVirusWarning.TabIndex = 27;
            // 
            // grpSelection
            // 
            this.grpSelection.Controls.Add(this.lblListBoxDescriptiveText);
            this.grpSelection.Controls.Add(this.listItemsToExport);
            this.grpSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpSelection.Location = new System.Drawing.Point(250, 39);
            this.grpSelection.Name = "grpSelection";
            this.grpSelection.Size = new System.Drawing.Size(376, 360);
            this.grpSelection.TabIndex = 26;
            this.grpSelection.TabStop = false;
            this.grpSelection.Text = "Items to export";
            // 
            // lblListBoxDescriptiveText
            // 
            this.lblListBoxDescriptiveText.Location = new System.Drawing.Point(8, 24);
            this.lblListBoxDescriptiveText.Name = "lblListBoxDescriptiveText";
            this.lblListBoxDescriptiveText.Size = new System.Drawing.Size(360, 23);
            this.lblListBoxDescriptiveText.TabIndex = 8;
            this.lblListBoxDescriptiveText.Text = "Please select the items that you would like to export to your calendar";
            // 
            // listItemsToExport
            // 
            this.listItemsToExport.Location = new System.Drawing.Point(8, 48);
            this.listItemsToExport.Name = "listItemsToExport";
            this.listItemsToExport.Size = new System.Drawing.Size(360, 304);
            this.listItemsToExport.TabIndex = 17;
            this.listItemsToExport.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listItemsToExport.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.listItemsToExport.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            this.listItemsToExport.ViewSettingsList.MultiColumn = false;
            // 
            // grpFilters
            // 
            this.grpFilters.Controls.Add(this.lblStatus);
            this.grpFilters.Controls.Add(this.radStatusNotComplete);
            this.grpFilters.Controls.Add(this.radStatusAny);
            this.grpFilters.Controls.Add(this.cbxResponsibleFilter);
            this.grpFilters.Controls.Add(this.cbxAGFilter);
            this.grpFilters.Controls.Add(this.lblResponsible);
            this.grpFilters.Controls.Add(this.lblAGFilter);
            this.grpFilters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpFilters.Location = new System.Drawing.Point(10, 215);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Size = new System.Drawing.Size(232, 128);
            this.grpFilters.TabIndex = 23;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Item filters";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(8, 64);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(100, 16);
            this.lblStatus.TabIndex = 15;
            this.lblStatus.Text = "Status";
            // 
            // radStatusNotComplete
            // 
            this.radStatusNotComplete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radStatusNotComplete.Location = new System.Drawing.Point(24, 96);
            this.radStatusNotComplete.Name = "radStatusNotComplete";
            this.radStatusNotComplete.Size = new System.Drawing.Size(128, 16);
            this.radStatusNotComplete.TabIndex = 17;
            this.radStatusNotComplete.Text = "Not complete only";
            // 
            // radStatusAny
            // 
            this.radStatusAny.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radStatusAny.Location = new System.Drawing.Point(24, 80);
            this.radStatusAny.Name = "radStatusAny";
            this.radStatusAny.Size = new System.Drawing.Size(128, 16);
            this.radStatusAny.TabIndex = 16;
            this.radStatusAny.Text = "Any";
            // 
            // cbxResponsibleFilter
            // 
            this.cbxResponsibleFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxResponsibleFilter.Location = new System.Drawing.Point(96, 40);
            this.cbxResponsibleFilter.Name = "cbxResponsibleFilter";
            this.cbxResponsibleFilter.Size = new System.Drawing.Size(121, 21);
            this.cbxResponsibleFilter.TabIndex = 12;
            // 
            // cbxAGFilter
            // 
            this.cbxAGFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAGFilter.Location = new System.Drawing.Point(96, 16);
            this.cbxAGFilter.Name = "cbxAGFilter";
            this.cbxAGFilter.Size = new System.Drawing.Size(121, 21);
            this.cbxAGFilter.TabIndex = 10;
            // 
            // lblResponsible
            // 
            this.lblResponsible.Location = new System.Drawing.Point(8, 40);
            this.lblResponsible.Name = "lblResponsible";
            this.lblResponsible.Size = new System.Drawing.Size(88, 16);
            this.lblResponsible.TabIndex = 11;
            this.lblResponsible.Text = "Responsible";
            // 
            // lblAGFilter
            // 
            this.lblAGFilter.Location = new System.Drawing.Point(8, 16);
            this.lblAGFilter.Name = "lblAGFilter";
            this.lblAGFilter.Size = new System.Drawing.Size(88, 16);
            this.lblAGFilter.TabIndex = 9;
            this.lblAGFilter.Text = "Activity group";
            // 
            // grpDeletedItems
            // 
            this.grpDeletedItems.Controls.Add(this.chkRemovedDeleted);
            this.grpDeletedItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDeletedItems.Location = new System.Drawing.Point(10, 351);
            this.grpDeletedItems.Name = "grpDeletedItems";
            this.grpDeletedItems.Size = new System.Drawing.Size(232, 48);
            this.grpDeletedItems.TabIndex = 25;
            this.grpDeletedItems.TabStop = false;
            this.grpDeletedItems.Text = "Deleted items";
            // 
            // chkRemovedDeleted
            // 
            this.chkRemovedDeleted.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkRemovedDeleted.Location = new System.Drawing.Point(8, 16);
            this.chkRemovedDeleted.Name = "chkRemovedDeleted";
            this.chkRemovedDeleted.Size = new System.Drawing.Size(216, 24);
            this.chkRemovedDeleted.TabIndex = 16;
            this.chkRemovedDeleted.Text = "Remove deleted items from calendar";
            // 
            // grpItemsToExport
            // 
            this.grpItemsToExport.Controls.Add(this.chkKeyMeetings);
            this.grpItemsToExport.Controls.Add(this.chkKeyMilestones);
            this.grpItemsToExport.Controls.Add(this.chkAGEndDates);
            this.grpItemsToExport.Controls.Add(this.chkAGMilestones);
            this.grpItemsToExport.Controls.Add(this.chkAGMeetings);
            this.grpItemsToExport.Controls.Add(this.chkAGStartDates);
            this.grpItemsToExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpItemsToExport.Location = new System.Drawing.Point(10, 39);
            this.grpItemsToExport.Name = "grpItemsToExport";
            this.grpItemsToExport.Size = new System.Drawing.Size(232, 168);
            this.grpItemsToExport.TabIndex = 22;
            this.grpItemsToExport.TabStop = false;
            this.grpItemsToExport.Text = "Types of items to export";
            // 
            // chkKeyMeetings
            // 
            this.chkKeyMeetings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkKeyMeetings.Location = new System.Drawing.Point(8, 16);
            this.chkKeyMeetings.Name = "chkKeyMeetings";
            this.chkKeyMeetings.TabIndex = 2;
            this.chkKeyMeetings.Text = "Key event meetings";
            // 
            // chkKeyMilestones
            // 
            this.chkKeyMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkKeyMilestones.Location = new System.Drawing.Point(8, 40);
            this.chkKeyMilestones.Name = "chkKeyMilestones";
            this.chkKeyMilestones.TabIndex = 3;
            this.chkKeyMilestones.Text = "Key event milestones";
            // 
            // chkAGEndDates
            // 
            this.chkAGEndDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAGEndDates.Location = new System.Drawing.Point(8, 88);
            this.chkAGEndDates.Name = "chkAGEndDates";
            this.chkAGEndDates.Size = new System.Drawing.Size(160, 24);
            this.chkAGEndDates.TabIndex = 5;
            this.chkAGEndDates.Text = "Activity group end dates";
            // 
            // chkAGMilestones
            // 
            this.chkAGMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAGMilestones.Location = new System.Drawing.Point(8, 136);
            this.chkAGMilestones.Name = "chkAGMilestones";
            this.chkAGMilestones.Size = new System.Drawing.Size(168, 24);
            this.chkAGMilestones.TabIndex = 7;
            this.chkAGMilestones.Text = "Activity group milestones";
            // 
            // chkAGMeetings
            // 
            this.chkAGMeetings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAGMeetings.Location = new System.Drawing.Point(8, 112);
            this.chkAGMeetings.Name = "chkAGMeetings";
            this.chkAGMeetings.Size = new System.Drawing.Size(168, 24);
            this.chkAGMeetings.TabIndex = 6;
            this.chkAGMeetings.Text = "Activity group meetings";
            // 
            // chkAGStartDates
            // 
            this.chkAGStartDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAGStartDates.Location = new System.Drawing.Point(8, 64);
            this.chkAGStartDates.Name = "chkAGStartDates";
            this.chkAGStartDates.Size = new System.Drawing.Size(160, 24);
            this.chkAGStartDates.TabIndex = 4;
            this.chkAGStartDates.Text = "Activity group start dates";
            // 
            // CalendarExportDialogue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(652, 526);
            this.Name = "CalendarExportDialogue";
            this.Text = "Export to calendar";
            this.pnlContents.ResumeLayout(false);
            this.ControlsPanel.ResumeLayout(false);
            this.grpSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listItemsToExport)).EndInit();
            this.grpFilters.ResumeLayout(false);
            this.grpDeletedItems.ResumeLayout(false);
            this.grpItemsToExport.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <Summary>
        /// Item for use in listview corresponding to context of the listview data
        /// </Summary>
        private class ListItem
        {
            // OBJECT OWNERSHIP
            //
            // -None-
            //
            // ------------------------------------------------------------------------------------------------------------

            private bool mChecked;
            private DateTime mDate;
            /// <summary>
            /// True only for group start rows; event rows and group end rows pass false.
            /// </summary>
            private bool mIsStartDate;
            private string mText;
            /// <summary>
            /// The event or activity group behind the row. SaveChanges and UpdateList branch on its
            /// runtime type.
            /// </summary>
            private IProjectDataObjectBaseRO mDataObject;
            /// <summary>
            /// The group's timeline index from mAGIDToSortedIndex, or int.MinValue for key events
            /// so they sort first.
            /// </summary>
            private int mAGSortOrder;

            /// <Summary>
            /// Basic public constructor
            /// </Summary>
            /// <param name="xiText">The text to be displayed in list</param>
            /// <param name="xiDataObject">The actual data object represented by this item</param>
            /// <param name="xiIsStartDate">Whether this corresponds to a start date or not (sometimes needed due to context)</param>
            /// <param name="xiDate">The date</param>
            /// <param name="xiChecked">Whether the Item is checked</param>
            /// <param name="xiAGSortOrder">The activity group sort order</param>
            public ListItem(string xiText, IProjectDataObjectBaseRO xiDataObject, bool xiIsStartDate, DateTime xiDate, bool xiChecked, int xiAGSortOrder )
            {
                // All values are fixed here. The row's check state can change in the list, but
                // mChecked keeps the state the row was created with.
                mText = xiText;
                mDataObject = xiDataObject;
                mIsStartDate = xiIsStartDate;
                mDate = xiDate;
                mChecked = xiChecked;
                mAGSortOrder = xiAGSortOrder;
            }

            /// <Summary>
            /// The text to display in the window
            /// </Summary>
            public override string ToString()
            {
                // Returns the text built from format 2042 in UpdateList, which becomes the row's
                // label in the list.
                return mText;
            }

            /// <Summary>
            /// The data object represented by this item
            /// </Summary>
            public IProjectDataObjectBaseRO DataObject
            {
                get
                {
                    return mDataObject;
                }
            }

            /// <Summary>
            /// Whether this item represents a start date or not
            /// </Summary>
            public bool IsStartDate
            {
                get
                {
                    return mIsStartDate;
                }
            }

            /// <Summary>
            /// The date of this item
            /// </Summary>
            public DateTime Date
            {
                get
                {
                    return mDate;
                }
            }

            /// <Summary>
            /// Is this item checked?
            /// </Summary>
            public bool Checked
            {
                get
                {
                    // Read only when the row is added to the list. Later changes by the user are
                    // read from the list's CheckedItems instead.
                    return mChecked;
                }
            }

            /// <summary>
            /// The primary sort key in ListItemComparer.
            /// </summary>
            public int AGSortOrder
            {
                get
                {
                    return mAGSortOrder;
                }
            }
        }

        /// <summary>
        /// Orders rows by AGSortOrder. Within one group it puts the start row first and the end row
        /// last, meetings before milestones, and events of the same type by due date. Arguments
        /// that are not ListItems compare as equal.
        /// </summary>
        private class ListItemComparer : IComparer
        {
            public ListItemComparer()
            {
            }

            public int Compare(object xiFirst, object xiSecond)
            {
                int result = 0;

                // Put both into the same AG group, then sort by date of individual items
                if ( xiFirst is ListItem && xiSecond is ListItem )
                {
                    // Key events all share int.MinValue, so they form one block ahead of every
                    // group.
                    int firstAGSortOrder = ((ListItem) xiFirst).AGSortOrder;
                    int secondAGSortOrder = ((ListItem) xiSecond).AGSortOrder;

                    if ( firstAGSortOrder < secondAGSortOrder )
                    {
                        result = -1;
                    }
                    else if ( firstAGSortOrder > secondAGSortOrder )
                    {
                        result = 1;
                    }
                    else
                    {
                        // First put all AG items in there, start dates then end dates, then do by item
                        ListItem firstItem = (ListItem) xiFirst;
                        ListItem secondItem = (ListItem) xiSecond;

                        // Group rows are decided before event types are examined: a start row
                        // sorts before everything else in its group, and an end row after
                        // everything else.
                        if ( firstItem.DataObject is IActivityGroupRO )
                        {
                            if ( firstItem.IsStartDate )
                            {
                                result = -1;
                            }
                            else
                            {
                                result = 1;
                            }
                        }
                        else if ( secondItem.DataObject is IActivityGroupRO )
                        {
                            // Mirrors the branch above for the second argument, so swapping the
                            // arguments flips the sign.
                            if ( secondItem.IsStartDate )
                            {
                                result = 1;
                            }
                            else
                            {
                                result = -1;
                            }
                        }
                        else
                        {
                            // Neither row is a group, so both data objects are cast to IEventRO.
                            IEventRO firstEvent = (IEventRO) firstItem.DataObject;
                            IEventRO secondEvent = (IEventRO) secondItem.DataObject;

                            // A meeting sorts before any non-meeting and a milestone after any
                            // non-milestone, while two meetings or two milestones fall through to
                            // DueDate. So a meeting due on day 5 still comes before a milestone
                            // due on day 3.
                            if ( firstEvent.EventType == eEventType.MEETING && secondEvent.EventType != eEventType.MEETING )
                            {
                                result = -1;
                            }
                            else if ( firstEvent.EventType == eEventType.MILESTONE && secondEvent.EventType != eEventType.MILESTONE )
                            {
                                result = 1;
                            }
                            else
                            {
                                // DateTime.CompareTo gives zero for equal due dates, and
                                // StableSort then keeps such rows in their original order.
                                result = firstEvent.DueDate.CompareTo( secondEvent.DueDate );
                            }
                        }
                    }
                }

                // Else just return zero
                return result;
            }
        }
    }
}
