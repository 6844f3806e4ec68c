/*
 * Builds the day view's default table of key-to-action entries and gives typed access to it.
 * LoadDefaultMappings creates 36 UltraDayViewKeyActionMapping entries, each pairing a key and an
 * UltraDayViewAction with two UltraDayViewState masks and, for some, special-key arguments, then
 * hands them one at a time to the base Add. CreateActionStateMappingsCollection builds a second,
 * per-action table that pairs each action with two long masks and holds no keys. The indexer and
 * GetEnumerator both call VerifyMappingsAreLoaded before touching the list, and the nested
 * enumerator narrows the base enumerator's Current to the mapping type so that foreach yields
 * typed entries.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Collections;

using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win.UltraWinSchedule
{

    /// <summary>
    /// A strongly typed collection of <see cref="UltraDayViewKeyActionMapping"/> instances.
    /// </summary>
	public class UltraDayViewKeyActionMappings : KeyActionMappingsBase
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="UltraDayViewKeyActionMappings"/> class.
        /// </summary>
        public UltraDayViewKeyActionMappings()
            : base(75)
        {
        }

        /// <summary>
        /// Loads the default mappings into the receiver.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // Each entry passes, in order, a key, an action, a first state mask, a second state
            // mask and, in some entries, special-key arguments. Many keys share several entries,
            // so the masks and special keys are all that separate them: Right appears in 11
            // entries, and so does Left. For example, SameTimeSlotNextDay has three Right entries.
            // The first two have Grouping in the second mask and pass Shift and Ctrl in swapped
            // order. The third has Grouping in the first mask and no special-key arguments. Flags
            // inside one mask are combined with the bitwise or operator.
            UltraDayViewKeyActionMapping[] mappingsToAdd = new UltraDayViewKeyActionMapping[]
                {
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.SameTimeSlotsNextDayForSelectedAppointments, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping |
                                      UltraDayViewState.ActiveOwnerLocked,
                                      UltraDayViewState.AppointmentsSelected | 
                                      UltraDayViewState.NextDayIsInMinMaxRange),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.SameTimeSlotsPreviousDayForSelectedAppointments, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping |
                                      UltraDayViewState.ActiveOwnerLocked,
                                      UltraDayViewState.AppointmentsSelected | 
                                      UltraDayViewState.PreviousDayIsInMinMaxRange),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.SameTimeSlotNextDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected |
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.NextDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Shift, SpecialKeys.Ctrl),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.SameTimeSlotNextDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected |
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.NextDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Ctrl, SpecialKeys.Shift),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.SameTimeSlotNextDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping |
                                      UltraDayViewState.ActiveOwnerLocked,
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.NextDayIsInMinMaxRange),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.SameTimeSlotPreviousDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected |
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.PreviousDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Shift,
                                      SpecialKeys.Ctrl),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.SameTimeSlotPreviousDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected |
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.PreviousDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Ctrl, SpecialKeys.Shift),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.SameTimeSlotPreviousDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping |
                                      UltraDayViewState.ActiveOwnerLocked,
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.PreviousDayIsInMinMaxRange),
                new UltraDayViewKeyActionMapping( Keys.Up, 
                                      UltraDayViewAction.PreviousTimeSlot, 
                                      UltraDayViewState.AppointmentInEdit, 
                                      UltraDayViewState.TimeSlotSelected),
                new UltraDayViewKeyActionMapping( Keys.Up, 
                                      UltraDayViewAction.PreviousTimeSlotForFirstSelectedAppointment, 
                                      UltraDayViewState.AppointmentInEdit, 
                                      UltraDayViewState.AppointmentsSelected ),
                new UltraDayViewKeyActionMapping( Keys.Down,
                                      UltraDayViewAction.NextTimeSlot, 
                                      UltraDayViewState.AppointmentInEdit, 
                                      UltraDayViewState.TimeSlotSelected),
                new UltraDayViewKeyActionMapping( Keys.Down, 
                                      UltraDayViewAction.NextTimeSlotForLastSelectedAppointment, 
                                      UltraDayViewState.AppointmentInEdit, 
                                      UltraDayViewState.AppointmentsSelected ),
                new UltraDayViewKeyActionMapping( Keys.Home, 
                                      UltraDayViewAction.FirstWorkingHourTimeSlot, 
                                      UltraDayViewState.AppointmentInEdit),
                new UltraDayViewKeyActionMapping( Keys.End, 
                                      UltraDayViewAction.LastWorkingHourTimeSlot, 
                                      UltraDayViewState.AppointmentInEdit),
                new UltraDayViewKeyActionMapping( Keys.PageUp, 
                                      UltraDayViewAction.PageUp),
                new UltraDayViewKeyActionMapping( Keys.PageDown, 
                                      UltraDayViewAction.PageDown),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.NextVisibleDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Shift, SpecialKeys.Ctrl),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.NextVisibleDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Ctrl,
                                      SpecialKeys.Shift),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.NextVisibleDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.Grouping | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.PreviousVisibleDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Shift,
                                      SpecialKeys.Ctrl),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.PreviousVisibleDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.Ctrl,
                                      SpecialKeys.Shift),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.PreviousVisibleDay, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.Grouping | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected),
                new UltraDayViewKeyActionMapping( Keys.Delete, 
                                      UltraDayViewAction.DeleteSelectedAppointments, 
                                      UltraDayViewState.AppointmentInEdit, 
                                      UltraDayViewState.AppointmentsSelected),
                new UltraDayViewKeyActionMapping( Keys.Enter, 
                                      UltraDayViewAction.EndCurrentEditSaveChanges, 
                                      UltraDayViewState.None, 
                                      UltraDayViewState.AppointmentInEdit,
                                      SpecialKeys.All),
                new UltraDayViewKeyActionMapping( Keys.Escape, 
                                      UltraDayViewAction.EndCurrentEditDiscardChanges, 
                                      UltraDayViewState.None, 
                                      UltraDayViewState.AppointmentInEdit,
                                      SpecialKeys.All),
                new UltraDayViewKeyActionMapping( Keys.F2, 
                                      UltraDayViewAction.EnterEditMode, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.DraggingAppointments | 
                                      UltraDayViewState.ResizingAppointment, 
                                      UltraDayViewState.AppointmentsSelected,
                                      SpecialKeys.All),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.NextColumn, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.CtrlShift),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.NextColumn, 
                                      UltraDayViewState.AppointmentInEdit,
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping | 
                                      UltraDayViewState.ActiveOwnerLocked),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.PreviousColumn, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.CtrlShift),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.PreviousColumn, 
                                      UltraDayViewState.AppointmentInEdit,
                                      UltraDayViewState.VisibleDaySelected | 
                                      UltraDayViewState.Grouping | 
                                      UltraDayViewState.ActiveOwnerLocked),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.SameTimeSlotNextColumn, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected |
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.NextDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.CtrlShift),
                new UltraDayViewKeyActionMapping( Keys.Right, 
                                      UltraDayViewAction.SameTimeSlotNextColumn, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.NextDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping |
                                      UltraDayViewState.ActiveOwnerLocked),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.SameTimeSlotPreviousColumn, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected |
                                      UltraDayViewState.ActiveOwnerLocked, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.PreviousDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping,
                                      SpecialKeys.CtrlShift),
                new UltraDayViewKeyActionMapping( Keys.Left, 
                                      UltraDayViewAction.SameTimeSlotPreviousColumn, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.VisibleDaySelected, 
                                      UltraDayViewState.TimeSlotSelected | 
                                      UltraDayViewState.PreviousDayIsInMinMaxRange | 
                                      UltraDayViewState.Grouping |
                                      UltraDayViewState.ActiveOwnerLocked),
                new UltraDayViewKeyActionMapping( Keys.Enter, 
                                      UltraDayViewAction.CreateAppointmentAndEnterEditMode, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.DraggingAppointments | 
                                      UltraDayViewState.ResizingAppointment , 
                                      UltraDayViewState.TimeSlotSelected | 
                                         UltraDayViewState.AutoAppointmentCreate,
                                      SpecialKeys.All),
                new UltraDayViewKeyActionMapping( Keys.Enter, 
                                      UltraDayViewAction.CreateAppointmentAndEnterEditMode, 
                                      UltraDayViewState.AppointmentInEdit | 
                                      UltraDayViewState.DraggingAppointments | 
                                      UltraDayViewState.ResizingAppointment, 
                                      UltraDayViewState.VisibleDaySelected | 
                                         UltraDayViewState.AutoAppointmentCreate,
                                      SpecialKeys.All),

                };

            // Entries are handed to Add in array order, so the collection lists them in the order
            // written above, and entries that repeat a key and action, such as the three Right
            // entries for NextVisibleDay, are each added as separate items. This method removes
            // nothing first, so anything the collection already holds stays in place alongside
            // these entries. The plain NextVisibleDay entry keeps Grouping and ActiveOwnerLocked
            // in its first mask, while the plain NextColumn entry keeps both in its second mask,
            // so for Right with no special keys the side these two flags sit on is what separates
            // them.
            foreach (UltraDayViewKeyActionMapping mapping in mappingsToAdd)
                this.Add(mapping);
        }

        /// <summary>
        /// Returns or sets the specified <see cref="UltraDayViewAction"/> mapping.
        /// </summary>
        public UltraDayViewKeyActionMapping this[int index]
        {
            // Reads go through the base GetItem rather than indexing this.List directly, after the
            // load check below has run.
            get 
            {
                // The load check comes before the read, so the first indexed read on a collection
                // that has no entries yet runs against whatever VerifyMappingsAreLoaded leaves
                // behind, not against an empty list.
                VerifyMappingsAreLoaded();
                // The cast narrows the base's object result to the mapping type, and it throws
                // InvalidCastException if the slot holds any other type. Typed Add calls and this
                // indexer's setter are the paths shown that put items in, and both supply
                // UltraDayViewKeyActionMapping values.
                return (UltraDayViewKeyActionMapping)this.GetItem(index);
            }
            // The setter accepts only UltraDayViewKeyActionMapping, so through this path every
            // written slot keeps the type the getter's cast expects.
            set
            {
                // Running the load check before the write means an index set on a fresh collection
                // replaces a slot in the loaded table. It does not write into an empty list, and
                // it is not undone by a later load.
                VerifyMappingsAreLoaded();
                // Writing through this.List replaces the item at index in place, so the count and
                // the position of every other entry stay the same. No null or duplicate check is
                // made here before the value is stored.
                this.List[index] = value;
            }
        }


        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        public UltraDayViewKeyActionMappingEnumerator GetEnumerator()
        {
            // If no key action mappings are defined yet, then load the defaults now.
            this.VerifyMappingsAreLoaded();

            // Because this public method returns the typed enumerator, a foreach over the
            // collection binds to it by the C# enumerator pattern, and the loop variable comes
            // back as UltraDayViewKeyActionMapping through the nested Current. Each call creates a
            // new enumerator bound to this collection, so separate loops keep separate positions.
            return new UltraDayViewKeyActionMappingEnumerator(this);
        }

        /// <summary>
        /// Copies the elements of the collection to an array, starting at a particular array index.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from collection. The Array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        /// <exception cref="T:System.ArgumentException">The destination array is multidimensional -or- The number of elements in the source collection is greater than the available space from arrayIndex to the end of the destination array.</exception>		
        /// <exception cref="T:System.ArgumentNullException">array is null.</exception>		
        /// <exception cref="T:System.ArgumentOutOfRangeException">arrayIndex is less than 0.</exception>			
        public void CopyTo(UltraDayViewKeyActionMapping[] array, int index)
        {
            // The typed parameter only narrows what callers may pass. The copy itself is done
            // entirely by the base CopyTo, and the exceptions listed above come from there. Unlike
            // the indexer and GetEnumerator, this method makes no load check of its own before it
            // delegates.
            base.CopyTo(array, index);
        }

        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Override that returns the appropriate <see cref="KeyActionMappingsBase.ActionStateMappingsCollection"/> instance.
        /// </summary>
        /// <returns>The a specific typed <see cref="KeyActionMappingsBase.ActionStateMappingsCollection"/> instance.</returns>
        protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Each ActionStateMapping takes an action followed by two masks passed as long, so
            // every UltraDayViewState flag is cast to long before the flags are combined. A
            // literal 0 stands for a mask with no flags; PageUp and PageDown use 0 for both masks.
            // There are 24 entries, one per action, except CreateAppointmentAndEnterEditMode,
            // which has two: one with TimeSlotSelected in its second mask and one with
            // VisibleDaySelected. Grouping, ActiveOwnerLocked and AutoAppointmentCreate appear
            // only in the key mappings above, never here. The time-slot actions for the first and
            // last selected appointments add VisibleDaySelected to their first mask, which their
            // key mappings do not carry.
            return new ActionStateMappingsCollection( new KeyActionMappingsBase.ActionStateMapping[]
                    {
                        new ActionStateMapping( UltraDayViewAction.SameTimeSlotsNextDayForSelectedAppointments, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.AppointmentsSelected | (long)UltraDayViewState.NextDayIsInMinMaxRange ),
                        new ActionStateMapping( UltraDayViewAction.SameTimeSlotsPreviousDayForSelectedAppointments, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.PreviousDayIsInMinMaxRange | (long)UltraDayViewState.AppointmentsSelected ),
                        new ActionStateMapping( UltraDayViewAction.PreviousTimeSlotForFirstSelectedAppointment, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.AppointmentsSelected),
                        new ActionStateMapping( UltraDayViewAction.NextTimeSlotForLastSelectedAppointment, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.AppointmentsSelected),
                        new ActionStateMapping( UltraDayViewAction.SameTimeSlotNextDay, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.TimeSlotSelected),
                        new ActionStateMapping( UltraDayViewAction.SameTimeSlotPreviousDay, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.TimeSlotSelected),
                        new ActionStateMapping( UltraDayViewAction.PreviousTimeSlot, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                (long)UltraDayViewState.TimeSlotSelected),
                        new ActionStateMapping( UltraDayViewAction.NextTimeSlot, 
                                                (long)UltraDayViewState.AppointmentInEdit,
                                                (long)UltraDayViewState.TimeSlotSelected),
                        new ActionStateMapping( UltraDayViewAction.FirstWorkingHourTimeSlot, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                0),
                        new ActionStateMapping( UltraDayViewAction.LastWorkingHourTimeSlot, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                0),
                        new ActionStateMapping( UltraDayViewAction.PageUp,
                                                0, 
                                                0),
                        new ActionStateMapping( UltraDayViewAction.PageDown, 
                                                0, 
                                                0),
                        new ActionStateMapping( UltraDayViewAction.NextVisibleDay, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                (long)UltraDayViewState.VisibleDaySelected),
                        new ActionStateMapping( UltraDayViewAction.PreviousVisibleDay, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                (long)UltraDayViewState.VisibleDaySelected),
                        new ActionStateMapping( UltraDayViewAction.DeleteSelectedAppointments, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                (long)UltraDayViewState.AppointmentsSelected),
                        new ActionStateMapping( UltraDayViewAction.EndCurrentEditSaveChanges, 
                                                                               0, 
                                                                               (long)UltraDayViewState.AppointmentInEdit),
                        new ActionStateMapping( UltraDayViewAction.EndCurrentEditDiscardChanges, 
                                                                               0, 
                                                                               (long)UltraDayViewState.AppointmentInEdit),
                        new ActionStateMapping( UltraDayViewAction.EnterEditMode, 
                                                                               (long)UltraDayViewState.AppointmentInEdit | 
                                                                               (long)UltraDayViewState.DraggingAppointments | 
                                                                               (long)UltraDayViewState.ResizingAppointment , 
                                                                               (long)UltraDayViewState.AppointmentsSelected),
                        new ActionStateMapping( UltraDayViewAction.SameTimeSlotNextColumn, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.TimeSlotSelected),
                        new ActionStateMapping( UltraDayViewAction.SameTimeSlotPreviousColumn, 
                                                (long)UltraDayViewState.AppointmentInEdit | (long)UltraDayViewState.VisibleDaySelected, 
                                                (long)UltraDayViewState.TimeSlotSelected),
                        new ActionStateMapping( UltraDayViewAction.NextColumn, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                (long)UltraDayViewState.VisibleDaySelected),
                        new ActionStateMapping( UltraDayViewAction.PreviousColumn, 
                                                (long)UltraDayViewState.AppointmentInEdit, 
                                                (long)UltraDayViewState.VisibleDaySelected),
                        new ActionStateMapping( UltraDayViewAction.CreateAppointmentAndEnterEditMode, 
                                                                                (long)UltraDayViewState.AppointmentInEdit | 
                                                                                (long)UltraDayViewState.DraggingAppointments | 
                                                                                (long)UltraDayViewState.ResizingAppointment ,
                                                                                (long)UltraDayViewState.TimeSlotSelected ),
                        new ActionStateMapping( UltraDayViewAction.CreateAppointmentAndEnterEditMode, 
                                                                                (long)UltraDayViewState.AppointmentInEdit | 
                                                                                (long)UltraDayViewState.DraggingAppointments | 
                                                                                (long)UltraDayViewState.ResizingAppointment , 
                                                                                (long)UltraDayViewState.VisibleDaySelected ),

                    }
                );
        }

        #endregion CreateActionStateMappingsCollection

        #region UltraDayViewKeyActionMappingEnumerator


        /// <summary>
        /// A strongly typed enumerator that can iterate through a collection.
        /// </summary>
        public class UltraDayViewKeyActionMappingEnumerator : DisposableObjectEnumeratorBase
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="UltraDayViewKeyActionMappingEnumerator"/> class.
            /// </summary>
            /// <param name="mappings">The collection this enumerator will iterate.</param>
            public UltraDayViewKeyActionMappingEnumerator( UltraDayViewKeyActionMappings mappings )
                : base( mappings )
            {
            }

            #endregion Constructor

            #region Current

            /// <summary>
            /// Gets the current item.
            /// </summary>
            public UltraDayViewKeyActionMapping Current
            {
                // The cast through IEnumerator reaches the base class's non-generic Current, which
                // this property hides by name. Reading this.Current here would call this same
                // property again and recurse without end. The result is then narrowed to the
                // mapping type, so the cast throws InvalidCastException if the base yields an item
                // of any other type.
                get { return (UltraDayViewKeyActionMapping)((IEnumerator)this).Current; }
            }

            #endregion Current
        }

        #endregion UltraDayViewKeyActionMappingEnumerator
    }
}
