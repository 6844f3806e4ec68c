#region Using directives
using System;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// Object representing a keyboard action associated with the drop down list.
	/// </summary>
	public class KeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Constructor for a KeyActionMapping
		/// </summary>
		/// <param name="keyCode">Standard windows keyCode, a press of the key will initiate the active action if all constraints are met.</param>
		/// <param name="actionCode">The action to perform.</param>
		/// <param name="stateDisallowed">States in which this action is not allowed.</param>
		/// <param name="stateRequired">States in which this action is allowed.</param>
		/// <param name="specialKeysDisallowed">Special Key combinations which this action will not process.</param>
		/// <param name="specialKeysRequired">Special Key combinations in which this action will be processed.</param>
		public KeyActionMapping(Keys keyCode, CalendarComboAction actionCode, CalendarComboState stateDisallowed, CalendarComboState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired) : 
			base (keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
		{
		}

		/// <summary>
		/// The ComboEditActionCode
		/// </summary>
		public new CalendarComboAction ActionCode
		{
			get
			{
				// The base class stores the action untyped; this cast assumes it was set through
				// this typed class or holds a CalendarComboAction value.
				return (CalendarComboAction)base.ActionCode;
			}
			set
			{
				base.ActionCode = value;
			}
		}

		/// <summary>
		/// StateDisallowed
		/// </summary>
		public new CalendarComboState StateDisallowed
		{
			get
			{
				// States are stored as long in the base class; the cast back relies on the value
				// having come from a CalendarComboState.
				return (CalendarComboState)base.StateDisallowed;
			}
			set
			{
				base.StateDisallowed = (long)value;
			}
		}

		/// <summary>
		/// StateRequired
		/// </summary>
		public new CalendarComboState StateRequired
		{
			get
			{
				return (CalendarComboState)base.StateRequired;
			}
			set
			{
				// The value is widened to long in the same way as in the constructor, so flags set
				// through the property and through the constructor compare alike.
				base.StateRequired = (long)value;
			}
		}
	}
}
