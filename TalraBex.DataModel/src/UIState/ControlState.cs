namespace TalraBex.DataModel.UIState 
{
	using System;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.Windows.Forms;

	using TalraBex.DataModel.Filters;
	using TalraBex.DataModel;
	using TalraBex.Utils.Trace;

	using _garrovel_EncryptedStringManager = TalraBex.DataModel.Resources;

	/// <summary>
	/// ControlState represents the visual state of a single control.
	/// </summary>
	[Serializable]
	[XmlType("ControlState")]
	public abstract class ControlState : ControlStateBase
	{
		/// <summary>
		/// ControlState constructor.
		/// </summary>
		protected ControlState()
		{
		}

		/// <summary>
		/// Returns the ControlType for the Control that is represented by this ControlState instance.
		/// </summary>
		public virtual eControlType ControlType
		{
			get
			{
				// No setter exists in this class, so the value stays at the default of
				// eControlType unless a derived class assigns the field.
				return mControlType;
			}
		}

		/// <summary>
		/// Height of the control as a ratio of the containing panel height.
		/// </summary>
		public virtual float HeightRatio
		{
			get
			{
				return mHeightRatio;
			}
			set
			{
				// The old value is captured before assignment so listeners receive both; the event
				// fires on every set, even when the new value equals the old one.
				float oldValue = mHeightRatio;
				mHeightRatio = value;
				// The property name passed to listeners comes from the string manager rather than
				// a literal, so handlers must compare against the same looked-up name.
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_HEIGHT_RATIO_PROPERTY"), oldValue, value);
			}
		}
		/// <summary>
		/// Width of the control as a ratio of the containing panel width.
		/// </summary>
		public virtual float WidthRatio
		{
			get
			{
				return mWidthRatio;
			}
			set
			{
				float oldValue = mWidthRatio;
				mWidthRatio = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_WIDTH_RATIO_PROPERTY"), oldValue, value);
			}
		}
		/// <summary>
		/// Distance of the top of the control from the top of the containing panel as a ratio 
		/// of the containing panel height.
		/// </summary>
		public virtual float TopRatio
		{
			get
			{
				return mTopRatio;
			}
			set
			{
				// No range check is made, so a ratio outside zero to one is stored and passed on
				// to listeners unchanged.
				float oldValue = mTopRatio;
				mTopRatio = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_TOP_RATIO_PROPERTY"), oldValue, value);
			}
		}

		/// <summary>
		/// Distance of the left-hand side of the control from the left-hand side of the containing 
		/// panel as a ratio of the containing panel width.
		/// </summary>
		public virtual float LeftRatio
		{
			get
			{
				return mLeftRatio;
			}
			set
			{
				float oldValue = mLeftRatio;
				mLeftRatio = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_LEFT_RATIO_PROPERTY"), oldValue, value);
			}
		}

		/// <summary>
		/// Font used by the control.
		/// </summary>
		public virtual Font ControlFont
		{
			get
			{
				// Every read of the font is traced at DETAILED level, so frequent reads add trace
				// output.
				Trace.Write(eTraceLevel.DETAILED, _garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_UsingControlFontText"));
				return mControlFont;
			}
			set
			{
				Trace.Write(eTraceLevel.INFORM, _garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_ApplyingControlFontText"));
				// Only the reference is swapped; the old Font object is handed to listeners as it
				// was and is not disposed here.
				Font oldValue = mControlFont;
				mControlFont = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_FONT_PROPERTY"), oldValue, value);
			}
		}

		/// <summary>
		/// Font colour used by the control.
		/// </summary>
		public virtual Color ControlFontColour
		{
			get
			{
				// Reads of the colour are traced at VERBOSE level, unlike the font getter, which
				// uses DETAILED.
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_UsingFontColourText"));
				return mControlFontColour;
			}
			set
			{
				Trace.Write(eTraceLevel.INFORM, _garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_ApplyingFontColourText"));
				// Color is a value type, so the old value given to listeners is a separate copy
				// unaffected by the assignment.
				Color oldValue = mControlFontColour;
				mControlFontColour = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_FONT_COLOUR_PROPERTY"), oldValue, value);
			}
		}

		/// <summary>
		/// Attaches a <see cref="TalraBexCollectionFilter"/> to filter the Collection that this<see cref="ControlState"/> is attached to.
		/// </summary>
		/// <param name="xiFilter"><see cref="TalraBexCollectionFilter"/> object to attach to this <see cref="ControlState"/>.</param>
		public virtual void AddFilter(TalraBexCollectionFilter xiFilter)
		{
			// Despite the name, only one filter is held: a new filter replaces the previous one,
			// and passing null detaches the current filter while still firing the event.
			TalraBexCollectionFilter oldValue = mFilters;
			mFilters = xiFilter;
			ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_FILTER_PROPERTY"), oldValue, xiFilter);
		}

		/// <summary>
		/// Returns the <see cref="TalraBexCollectionFilter"/> object attached to a <see cref="ControlState"/>.
		/// </summary>
		public virtual TalraBexCollectionFilter Filter
		{
			get
			{
				// Filter is read-only; AddFilter is the only way shown to change it.
				return mFilters;
			}
		}

		/// <summary>
		/// Sort order to be applied when displaying the associated Collection within this control.
		/// </summary>
		public virtual TalraBexCollectionComparer[] SortOrder
		{
			get
			{
				return mSortOrder;
			}
			set
			{
				// The array reference is replaced as a whole; altering elements of the existing
				// array in place changes the sort order without any event.
				TalraBexCollectionComparer[] oldValue = mSortOrder;
				mSortOrder = value;
				ChangeEventFire(_garrovel_EncryptedStringManager.GetString("TalraBex_DataModel_UIState_SORTORDER_PROPERTY"), oldValue, value);
			}
		}

		/// <summary>
		/// Backing store for the HeightRatio property.
		/// </summary>
		protected float mHeightRatio;
		/// <summary>
		/// Backing store for the WidthRatio property.
		/// </summary>
		protected float mWidthRatio;
		/// <summary>
		/// Backing store for the TopRatio property.
		/// </summary>
		protected float mTopRatio;

		/// <summary>
		/// Backing store for the LeftRatio property.
		/// </summary>
		protected float mLeftRatio;

		/// <summary>
		/// Backing store for the ControlFont property.
		/// </summary>
		protected Font mControlFont;
		/// <summary>
		/// Backing store for the ControlFontColour property.
		/// </summary>
		protected Color mControlFontColour;

		/// <summary>
		/// Backing store for the ControlType property.
		/// </summary>
		protected eControlType mControlType;

		/// <summary>
		/// Filter assigned to the data in this control.
		/// </summary>
		protected TalraBexCollectionFilter mFilters;

		/// <summary>
		/// List of field sorts to apply when displaying the associated <see cref="TalraBexCollection"/>.
		/// </summary>
		protected TalraBexCollectionComparer[] mSortOrder;

	}
}
