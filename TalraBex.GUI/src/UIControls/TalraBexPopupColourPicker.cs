/*
 * Extends the toolbar colour picker so that OnClick subscribers hear only of a real colour change:
 * the selected colour is recorded when the drop-down opens and compared when it closes. It also
 * keeps two tables filled from outside, named attribute values and application-state conditions.
 * ApplicationStateChanged checks those conditions against ApplicationStateManager.Instance and,
 * combined with the license flag, decides whether the tool is enabled. Both constructors attach
 * the same drop-down handlers, so change detection also works for deserialized instances.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using TalraBex.Utils.Trace;
using System.Collections;
using TalraBex.Controller;

namespace TalraBex.GUI.UIControls
{
	// Wrapper around PopupColorPickerTool that raises OnClick only when the
	// selected colour has actually changed.
	[Serializable]
	public class TalraBexPopupColourPicker : PopupColorPickerTool, ITalraBexUIControl
	{
		private Hashtable mInfoStore;
        /// <summary>
        /// Keyed by a PropertyInfo of ApplicationStateManager; each value is a Pair holding the
        /// value array (First) and the Operator (Second).
        /// </summary>
        private Hashtable mApplicationStateValues;
		/// <summary>
		/// Backing delegate for OnClick; it stays null until someone subscribes.
		/// </summary>
		private EventHandler mClickHandler;
		/// <summary>
		/// Colour recorded when the drop-down last opened; it is compared at close-up.
		/// </summary>
		private System.Drawing.Color mCurrentDropDownColour;
        private bool mValidLicense;

		public TalraBexPopupColourPicker(string xiCaption):base(xiCaption)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.TalraBexPopupColourPicker()");
			mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();
            // Starting licensed lets ApplicationStateChanged enable the tool from its conditions
            // alone.
            mValidLicense = true;

			this.BeforeToolDropdown += new BeforeToolDropdownEventHandler(TalraBexPopupColourPicker_BeforeToolDropdown);
			this.AfterToolCloseup += new ToolDropdownEventHandler(TalraBexPopupColourPicker_AfterToolCloseup);
            Trace.Write(eTraceLevel.DEBUG, "Exit : TalraBexPopupColourPicker.TalraBexPopupColourPicker()");
		}

		/// <summary>
		/// Deserialization leaves the license flag unset.
		/// </summary>
		protected TalraBexPopupColourPicker(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.TalraBexPopupColourPicker()");
			// mValidLicense keeps its default of false here, so ApplicationStateChanged keeps the
			// tool disabled until ValidLicense is set to true.
			mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();

			this.BeforeToolDropdown += new BeforeToolDropdownEventHandler(TalraBexPopupColourPicker_BeforeToolDropdown);
			this.AfterToolCloseup += new ToolDropdownEventHandler(TalraBexPopupColourPicker_AfterToolCloseup);
            Trace.Write(eTraceLevel.DEBUG, "Exit : TalraBexPopupColourPicker.TalraBexPopupColourPicker()");
		}

		#region ITalraBexUIControl Members

		/// <summary>
		///  Stores an attribute of this tool with the specified name.</summary>
		/// <param name="xiInfoName">Name of attribute.</param>
		/// <param name="xiInfoValue">Value of attribute</param>
		public void StoreAttributeValue(string xiInfoName, object xiInfoValue)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.StoreAttributeValue()");
			// Hashtable.Add throws ArgumentException if the name is already stored, so each name
			// can be stored only once per tool.
			mInfoStore.Add(xiInfoName, xiInfoValue);
            Trace.Write(eTraceLevel.DEBUG, "Exit : TalraBexPopupColourPicker.StoreAttributeValue()");
		}

		/// <summary>
		///  Returns the value of the named attribute.</summary>
		/// <param name="xiInfoName">Name of attribute.</param>
		///	<returns>Attribute value</returns>
		public object RetrieveAttributeValue(string xiInfoName)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.RetrieveAttributeValue()");
            Trace.Write(eTraceLevel.DEBUG, "Exit : TalraBexPopupColourPicker.RetrieveAttributeValue()");
            // A name that was never stored returns null rather than throwing.
            return mInfoStore[xiInfoName];
		}

        public void StoreApplicationStateValue(System.Reflection.PropertyInfo xiPropertyInfo, object[] xiValues, ApplicationStateManager.Operator xiOperator)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.StoreApplicationStateValue");
            Common.Pair lApplicationStateValue = new Common.Pair(xiValues, xiOperator);
            // Only one condition can be held per property; a second one for the same PropertyInfo
            // makes Hashtable.Add throw ArgumentException.
            mApplicationStateValues.Add(xiPropertyInfo, lApplicationStateValue);
            Trace.Write(eTraceLevel.DEBUG, "Exit: TalraBexPopupColourPicker.StoreApplicationStateValue");
        }

		#endregion

		#region Delegate event handlers

        /// <summary>
        /// Enabled only when every stored condition holds; the first failing condition stops the
        /// check. With no conditions the tool stays enabled, subject to the license.
        /// </summary>
        public void ApplicationStateChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.ApplicationStateChanged()");
            bool lEnabled = true;
            object[] lValues = null;
            object lCurrentValue = null;
            ApplicationStateManager.Operator lOperator;
            foreach (System.Reflection.PropertyInfo lPropertyInfo in mApplicationStateValues.Keys)
            {
                Common.Pair lValueOperatorPair = (Common.Pair)mApplicationStateValues[lPropertyInfo];
                lValues = (object[])lValueOperatorPair.First;
                lOperator = (ApplicationStateManager.Operator)lValueOperatorPair.Second;

                // Reads the property's current value from the singleton through reflection each
                // time the state changes.
                lCurrentValue = lPropertyInfo.GetValue(ApplicationStateManager.Instance, null);

                // Array.IndexOf matches with Equals, so a boxed current value matches an equal
                // boxed value of the same type.
                bool lContains = (Array.IndexOf(lValues, lCurrentValue) >= 0);

                // Operators other than IsIn, IsNotIn and HasFlags add no restriction and leave
                // lEnabled unchanged.
                if ((lOperator == ApplicationStateManager.Operator.IsIn) && (!lContains))
                {
                    lEnabled = false;
                    break;
                }
                else if (lOperator == ApplicationStateManager.Operator.IsNotIn)
                {
                    if (lContains)
                    {
                        lEnabled = false;
                        break;
                    }
                }
                else if (lOperator == ApplicationStateManager.Operator.HasFlags)
                {
                    // HasFlags passes when any listed flag shares a bit with the current value.
                    // For example, current 6 with flags {1, 4} fails on 1 (6&1=0) and passes on 4
                    // (6&4=4).
                    lEnabled = false;
                    foreach (object lFlagValue in lValues)
                    {
                        if (((int)lCurrentValue & (int)lFlagValue) != 0)
                        {
                            lEnabled = true;
                            break;
                        }
                    }

                    if (!lEnabled)
                    {
                        break;
                    }
                }
            }

            // Enabled is written only when it would change, so repeated state events with no
            // effect leave the tool untouched.
            if ((lEnabled & mValidLicense) != this.SharedProps.Enabled)
            {
                this.SharedProps.Enabled = lEnabled & mValidLicense;
            }
            Trace.Write(eTraceLevel.DEBUG, "Exit: TalraBexPopupColourPicker.ApplicationStateChanged()");
        }


		/// <summary>
		/// Trigerred before the Color tool's drop down is shown.
		/// </summary>
		/// <param name="sender">Event Sender (this)</param>
		/// <param name="e">Event Args</param>
		void TalraBexPopupColourPicker_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
		{
            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.TalraBexPopupColourPicker_BeforeToolDropdown()");
			// The recording happens before the user can pick, so close-up can tell a real change
			// from simply opening and closing the drop-down.
			this.mCurrentDropDownColour = base.SelectedColor;
            Trace.Write(eTraceLevel.DEBUG, "Exit : TalraBexPopupColourPicker.TalraBexPopupColourPicker_BeforeToolDropdown()");
		}

		 /// <summary>
		 /// Trigerred when the Color tool's drop down is dismissed.
		 ///</summary>
		 /// <param name="sender">Event Sender (this)</param>
		 /// <param name="e">Event Args</param>
		 void TalraBexPopupColourPicker_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
		{

            Trace.Write(eTraceLevel.DEBUG, "Entry: TalraBexPopupColourPicker.TalraBexPopupColourPicker_AfterToolCloseup()");
			// Has anyone subscribed to the click
			if(this.mClickHandler is EventHandler)
			{
				// Has the color actually been selected
				if(base.SelectedColor != mCurrentDropDownColour)
				{
					// Subscribers are called only from close-up and only when the colour differs
					// from the recorded one; choosing the colour already shown raises nothing.
					this.mClickHandler(this, new EventArgs());
				}
			}
            Trace.Write(eTraceLevel.DEBUG, "Exit : TalraBexPopupColourPicker.TalraBexPopupColourPicker_AfterToolCloseup()");
		}

		
		#endregion

        #region ITalraBexUIControl Members public properties


        public bool ValidLicense
        {
            get
            {
                return mValidLicense;
            }
            set
            {
                mValidLicense = value;
                // Clearing the license disables the tool at once. Setting it back to true does not
                // re-enable the tool until the next ApplicationStateChanged call.
                if (!mValidLicense)
                {
                    this.SharedProps.Enabled = false;
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler OnClick
        {
            // Custom accessors store subscribers in mClickHandler so the close-up handler can call
            // them directly; Synchronized locks the instance while a subscriber is added or
            // removed.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mClickHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mClickHandler -= value; }
        }

        #endregion
    }
}
