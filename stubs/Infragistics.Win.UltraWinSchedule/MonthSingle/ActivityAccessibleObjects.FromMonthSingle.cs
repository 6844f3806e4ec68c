// Stand-in for Infragistics' UltraWinSchedule: the accessible objects of appointments, holidays and
// notes that UltraMonthViewSingleBase.CreateAccessibilityInstance (.6.cs) builds for the activities list
// of a month or week view: (activity, control, parent, index). Each names its activity, reports
// whether it is selected and hands back its parent; written from that caller.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the accessible object of one activity in a view's activities list.</summary>
	public abstract class ActivityAccessibleObjectBase : AccessibleObjectWrapper
	{
		private Control control;
		private AccessibleObject parent;
		private int index;

		protected ActivityAccessibleObjectBase( Control control, AccessibleObject parent, int index )
		{
			this.control = control;
			this.parent = parent;
			this.index = index;
		}

		/// <summary>The text that names the activity.</summary>
		protected abstract string ActivityName { get; }

		/// <summary>True when the activity is selected.</summary>
		protected abstract bool IsActivitySelected { get; }

		/// <summary>The position of the activity in its parent's list.</summary>
		public int Index
		{
			get { return this.index; }
		}

		protected override Control GetMarshallingControl()
		{
			return this.control;
		}

		public override string Name
		{
			get { return this.ActivityName; }
			set { }
		}

		public override AccessibleRole Role
		{
			get { return AccessibleRole.ListItem; }
		}

		public override AccessibleObject Parent
		{
			get { return this.parent; }
		}

		public override AccessibleStates State
		{
			get
			{
				AccessibleStates state = AccessibleStates.Selectable;
				if ( this.IsActivitySelected )
					state |= AccessibleStates.Selected;
				return state;
			}
		}
	}

	public partial class Appointment
	{
		/// <summary>The accessible object of an appointment in a view's activities list.</summary>
		public class AppointmentAccessibleObject : ActivityAccessibleObjectBase
		{
			private Appointment appointment;

			public AppointmentAccessibleObject( Appointment appointment, Control control, AccessibleObject parent, int index )
				: base( control, parent, index )
			{
				this.appointment = appointment;
			}

			protected override string ActivityName { get { return this.appointment.Subject; } }

			protected override bool IsActivitySelected { get { return this.appointment.Selected; } }
		}
	}

	public partial class Holiday
	{
		/// <summary>The accessible object of a holiday in a view's activities list.</summary>
		public class HolidayAccessibleObject : ActivityAccessibleObjectBase
		{
			private Holiday holiday;

			public HolidayAccessibleObject( Holiday holiday, Control control, AccessibleObject parent, int index )
				: base( control, parent, index )
			{
				this.holiday = holiday;
			}

			protected override string ActivityName { get { return this.holiday.Name; } }

			protected override bool IsActivitySelected { get { return this.holiday.Selected; } }
		}
	}

	public partial class Note
	{
		/// <summary>The accessible object of a note in a view's activities list.</summary>
		public class NoteAccessibleObject : ActivityAccessibleObjectBase
		{
			private Note note;

			public NoteAccessibleObject( Note note, Control control, AccessibleObject parent, int index )
				: base( control, parent, index )
			{
				this.note = note;
			}

			protected override string ActivityName { get { return this.note.Description; } }

			protected override bool IsActivitySelected { get { return this.note.Selected; } }
		}
	}
}
