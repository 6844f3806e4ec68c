using System.ComponentModel;
using System.Drawing;

using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline.Data
{
	/// <summary>
	/// Encapsulates a ILOG Activity 
	/// </summary>
	public class ILOGActivityGroup : SimpleActivity, ITimelineItem
	{
        #region Private Members
		/// <summary>
		/// Am I a Baseline version of an activity group
		/// </summary>
		private bool mIsBaseline;

		/// <summary>
		/// Our underlying model data object
		/// </summary>
		protected IActivityGroupRO mActivityGroup;

		/// <summary>
		/// The Hidden field.
		/// </summary>
		protected bool mHidden;

		/// <summary>
		/// Whether child events should be moved along with this activity group
		/// </summary>
		protected bool mMoveChildEvents;

		/// <summary>
		/// The delta by which child events are moved
		/// </summary>
		protected int mChildEventMoveDelta;

		/// <summary>
		/// Colour of the activity group
		/// </summary>
		protected Color mAGColour = CustomSettings.Colours.ActivityGroup;

		/// <summary>
		/// Text colour of the activity group
		/// </summary>
		protected Color mAGTextColour = CustomSettings.Colours.GetSuitableTextColour(CustomSettings.Colours.ActivityGroup);
        #endregion

		#region Constructors
		/// <summary>
		/// Constructs <c>ILOGActivityGroup</c>
		/// </summary>
		/// <param name="model"><see cref="SimpleGanttModel" /> which this ActivityGroup is to belong to</param>
		/// <param name="xiIsBaseline">Whether this row is a Baseline row</param>
		protected internal ILOGActivityGroup(SimpleGanttModel model, bool xiIsBaseline) : base(model)
		{
			// AllowSummary is turned off for every group, and the baseline flag is fixed at
			// construction, though IsBaseline can still change it later.
			this.AllowSummary = false;
			this.mIsBaseline = xiIsBaseline;
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets whether to hide this <c>ILOGActivityGroup</c>.
		/// </summary>
		/// <value>
		/// Whether to hide this <c>ILOGActivityGroup</c>.
		/// </value>
		/// <remarks>
		/// Setting <c>hidden</c> to true hides this element.
		/// Its descendants are automatically hidden also.
		/// </remarks>
		/// <seealso cref="IActivity.Hidden">Next in inherited list</seealso>
		/// <seealso cref="IActivity.HiddenHasDefaultValue" />
		/// <seealso cref="IActivity.SetHidden" />
		/// <seealso cref="IActivity.IsHidden" />
		[System.Xml.Serialization.XmlAttribute("hidden"), DefaultValue(-1)]
		public bool Hidden
		{
			get
			{
				return this.mHidden;
			}
			set
			{
				// Setting the same value does nothing, so no changing or changed events are
				// raised.
				if (Hidden == value)
					return;
                
				ActivitiesChangeEventArgs e = new ActivitiesChangeEventArgs(
					this, "Hidden", value, this.mHidden);

				// Listeners may cancel the change or replace the value; the value actually stored
				// is read back from e.Value.
				this.OnActivityChanging(e);

				if (e.Cancel)
					return;
            
				// If a listener puts a non-bool into e.Value, this cast throws
				// InvalidCastException.
				this.mHidden = (bool)e.Value;
                
				this.OnActivityChanged(e);
			}
		}


		/// <summary>
		/// Used when dragging activity groups to set whether child events should be moved.
		/// The new position value is found from the property ChildEventMoveDelta 
		/// (as this Activity Group's start variable will already have been set, thus 
		/// invalidating the delta calculation)
		/// </summary>
		public bool MoveChildEvents
		{
			get
			{
				return this.mMoveChildEvents;
			}
			set
			{
				this.mMoveChildEvents = value;
			}
		}

		/// <summary>
		/// Used to store the old position of an activity group when a move operation is
		/// performed. This is used when moving all events
		/// in this Activity Group by the same number of days.
		/// </summary>
		public int ChildEventMoveDelta
		{
			get
			{
				return this.mChildEventMoveDelta;
			}
			set
			{
				this.mChildEventMoveDelta = value;
			}
		}

		/// <summary>
		/// Gets or sets the colour of this <c>ILOGActivityGroup</c>.
		/// Setting it also picks a suitable text colour.
		/// </summary>
		public Color Colour
		{
			get
			{
				return this.mAGColour;
			} 
			set
			{
				this.mAGColour = value;
				// Setting Colour also overwrites any TextColour set explicitly before; to keep a
				// custom text colour, set TextColour after Colour.
				this.mAGTextColour = CustomSettings.Colours.GetSuitableTextColour(value);
			} 
		}

		/// <summary>
		/// The underlying Activity Group business object
		/// </summary>
		public IActivityGroupRO DataItem
		{
			get
			{
				return this.mActivityGroup;
			}
			set
			{
				this.mActivityGroup = value;
			}
		}

		/// <summary>
		/// See <see cref="DataItem" />. Implementation of <see cref="ITimelineItem.DataItem" />
		/// </summary>
		IProjectDataObjectBaseRO ITimelineItem.DataItem
		{
			get
			{
				return this.mActivityGroup;
			}
		}

		/// <summary>
		/// The text colour to use for this <c>ILOGActivityGroup</c>
		/// </summary>
		public Color TextColour
		{
			get
			{
				return this.mAGTextColour;
			}
			set
			{
				this.mAGTextColour = value;
			}
		}		

		/// <summary>
		/// Get's the tooltip text to display for the activity group
		/// </summary>
		public string ToolTipText
		{
			get
			{
				Trace.Write(eTraceLevel.INFORMATION, "Get the property ToolTipText");
				
				string lDateFormat = DateFormat.GetSystemDateFormat().Format;
				string lName = this.Name;
				string lStart, lEnd, lContact, lStatus, lTemplate;

				// Get the data we want to display in the tooltip
				lStart = StartTime.Date.ToString(lDateFormat);
				lEnd = EndTime.Date.ToString(lDateFormat);
				lContact = "";

				// DataItem must be set before reading the tooltip; otherwise this dereference
				// throws NullReferenceException.
				if(this.DataItem.ResponsibleContact!=null)
				{
					lContact = this.DataItem.ResponsibleContact.Name;
				}
				
				// Status
				lStatus = null;
				// Statuses not listed here leave lStatus null, and string.Format shows a null
				// argument as empty.
				switch(this.DataItem.Status)
				{
					case eStatus.NOT_STARTED:
					case eStatus.NA:
						lStatus = StringCache.Instance["StatusNotStartedText"];
						break;
                    
					case eStatus.IN_PROGRESS:
						lStatus = StringCache.Instance["StatusInProgressText"];
						break;
                    
					case eStatus.COMPLETED:
						lStatus = StringCache.Instance["StatusCompletedText"];
						break;
                    
					case eStatus.WAITING:
						lStatus = StringCache.Instance["StatusWaitingText"];
						break;
                    
					case eStatus.DEFERRED:
						lStatus = StringCache.Instance["StatusDeferredText"];
						break;
				}
				
				lTemplate = StringCache.Instance["TimelineActivityGroupToolTipFormat"];

				// Return the tooltip string
				return string.Format(lTemplate, lName, lStart, lEnd, lContact, lStatus, (int)(this.EndTime - this.StartTime).TotalDays + 1);
			}
		}
        #endregion

		#region ITimelineItem Members

		/// <summary>
		/// Gets or sets whether this Activity Group is a baseline one
		/// </summary>
		public bool IsBaseline
		{
			get
			{
				return this.mIsBaseline;
			}
			set
			{
				this.mIsBaseline = value;
			}

		}

		#endregion
    }
}
