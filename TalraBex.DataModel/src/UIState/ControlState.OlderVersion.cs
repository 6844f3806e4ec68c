using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using TalraBex.Utils.Trace;
using TalraBex.Common;


namespace TalraBex.DataModel.UIState
{
    /// <summary>
    /// This is the base class used to hold UI state information. Indications of UI state are stored here so that information can be stored, and then reloaded into the UI display again at a later date. This information includes things like the control type, its size, its font and the sort order.
    /// </summary>

    [Serializable()]
    [XmlType("ControlState")]
    public partial class ControlState
    {

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// 
        /// <remarks>
        /// 
        /// </remarks>

        public ControlState()
        {
            Trace.Write(eTraceLevel.LOW, "ControlState.ControlState: Entered");
            Trace.Write(eTraceLevel.LOW, "ControlState.ControlState: Exited");
        }

        #endregion

        #region Attributes

        protected eControlType mControlType;
        /// <summary>
        /// A Size is a struct, so until set this is 0 x 0 rather than null.
        /// </summary>
        protected Size mSize;
        protected TalraBexFont mControlTalraBexFont = null;
        /// <summary>
        /// Binary serialization skips the Font, so after deserialization this is null until set
        /// again; ControlTalraBexFont is the field that carries font data through serialization.
        /// </summary>
        [NonSerialized]
        protected Font mControlFont = null;
        protected TalraBexCollectionComparer[] mSortOrder;

		#endregion

		#region Accessors

		/// <summary>
        /// This a GridControlState.ControlType
		/// </summary>
		/// <value></value>

		/// <remarks>
        /// This specifies the type of control upon which the state information is based e.g. Actions, Issues etc.
		/// </remarks>

        public eControlType ControlType
        {
			get
			{
				// Getters trace at LOWEST and setters at MEDIUM, so reads can be filtered out
				// separately from changes.
				Trace.Write(eTraceLevel.LOWEST, "ControlState.ControlType - get: Entered");
                Trace.Write(eTraceLevel.LOWEST, "ControlState.ControlType - get: Exited");
                return mControlType;
			} 
            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "ControlState.ControlType - set: Entered");
                // Setting the type raises no change event, unlike the other setters.
                mControlType = value;
              }
        }

        /// <summary>
        /// Gets and Sets the size of the Control.
        /// </summary>
        /// <value>
        /// The size of the control to store.
        /// </value>
        /// <remarks>
        /// The size of the control is sotred in this object to allow for strongly typed seralisation.
        /// </remarks>

        public Size Size
        {
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "ControlState.Size - get: Entered");
                Trace.Write(eTraceLevel.LOWEST, "ControlState.Size - get: Exited");
                return mSize;
			} 
			set
			{
				Trace.Write(eTraceLevel.MEDIUM, "ControlState.Size - set: Entered");
				// The change is reported before the new value is stored, so the field still holds
				// the old value while that call runs.
				ChangeEventFire("Size", mSize, value);
                mSize = value;
               }
        }
        
        /// <summary>
        /// This is a TalraBexCollectionComparer[]
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// These are kept in synch with the view.
        /// </remarks>
        
        public virtual TalraBexCollectionComparer[] SortOrder
		{
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "ControlState.SortOrder - get: Entered");
                Trace.Write(eTraceLevel.LOWEST, "ControlState.SortOrder - get: Exited");
                return mSortOrder;
			} 
            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "ControlState.SortOrder - set: Entered");
				// The old value is passed while the field still holds it, so the array is stored
				// by reference: later changes to the caller's array show through here.
				ChangeEventFire("SortOrder", mSortOrder, value);
                mSortOrder = value;
			}
        }

        /// <summary>
        /// Replaces the sort order without calling ChangeEventFire, unlike the SortOrder setter.
        /// </summary>
        public virtual void ChangeUserDefinedSortState(TalraBexCollectionComparer[] xiNewSortOrder)
        {
            mSortOrder = xiNewSortOrder;
        }

        /// <summary>
        /// Gets and Sets the Control Font.
        /// </summary>
        /// <value>
        /// The Control Font to store.
        /// </value>
        /// <remarks>
        /// The Control's Font is stored in this object to allow for strongly typed seralisation.
        /// </remarks>

        public virtual Font ControlFont
        {
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "ControlState.ControlFont - get: Entered");
                Trace.Write(eTraceLevel.LOWEST, "ControlState.ControlFont - get: Exited");
                return mControlFont;
			} 
			set
			{
				Trace.Write(eTraceLevel.MEDIUM, "ControlState.ControlFont - set: Entered");
				// The name passed matches the property name, as in the other setters.
				ChangeEventFire("ControlFont", mControlFont, value);
                mControlFont = value;
			}
        }

        /// <summary>
        /// This a TalraBexFont
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// no remarks defined.
        /// </remarks>
        
        public virtual TalraBexFont ControlTalraBexFont
        {
			get
			{
				Trace.Write(eTraceLevel.LOWEST, "ControlState.ControlTalraBexFont - get: Entered");
                Trace.Write(eTraceLevel.LOWEST, "ControlState.ControlTalraBexFont - get: Exited");
                return mControlTalraBexFont;
			} 
            set
			{
				Trace.Write(eTraceLevel.MEDIUM, "ControlState.ControlTalraBexFont - set: Entered");
				ChangeEventFire("ControlTalraBexFont", mControlTalraBexFont, value);
                mControlTalraBexFont = value;
			}
        }

		#endregion

    }
}
