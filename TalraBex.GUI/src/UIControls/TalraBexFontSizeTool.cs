/*
 * Font-size combo tool for an Infragistics toolbar that offers a fixed list of sizes, lets only
 * digits be typed, and raises FontSizeChanged when an edit ends on a different integer size.
 * Entering edit mode records the starting size and the current view selection, falling back to the
 * loaded project when nothing is selected; listeners read that through OriginalSelection. Callers
 * register property conditions with StoreApplicationStateValue, and each ApplicationStateChanged
 * call checks them against the ApplicationStateManager singleton and combines the result with
 * ValidLicense to enable or disable the tool.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.DataModel;
using static TalraBex.Constants;
using TalraBex.Controller;
using TalraBex.ViewController;
using TalraBex.Common;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace TalraBex.GUI.UIControls
{
    [Serializable]
    public class TalraBexFontSizeTool : Infragistics.Win.UltraWinToolbars.ComboBoxTool, ITalraBexUIControl
    {
        /// <summary>
        /// Named values kept by StoreAttributeValue and read by RetrieveAttributeValue.
        /// </summary>
        private Hashtable mInfoStore;
        /// <summary>
        /// Maps each application-state property to a Pair of its allowed values and the operator
        /// used to test them.
        /// </summary>
        private Hashtable mApplicationStateValues;
        /// <summary>
        /// Integer size at the start of the current edit, compared on exit.
        /// </summary>
        private int mOriginalValue;
        private IProjectDataObjectBaseRO[] mOriginalSelection;
        /// <summary>
        /// Starts false, so the tool stays disabled until ValidLicense is set true and
        /// ApplicationStateChanged runs.
        /// </summary>
        private bool mValidLicense;

        public TalraBexFontSizeTool(string xiCaption)
            : base(xiCaption)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.TalraBexFontSizeTool()");

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();

            ValueList vl = new ValueList();
            // Iterates over a copy of the shared size table.
            int[] iFontSizes = (int[])TalraBex.Constants.Settings.Application.DISPLAY_FONT_SIZES_INTS.Clone();
            ValueListItem newValueList;

            foreach (int iFontSize in iFontSizes)
            {
                newValueList = new ValueListItem();
                newValueList.DataValue = iFontSize;
                newValueList.DisplayText = iFontSize.ToString();
                vl.ValueListItems.Add(newValueList);
            }

            ValueList = vl;
            // Initial size when the tool is built in code.
            this.Value = 10;
            this.DropDownStyle = DropDownStyle.DropDown;
            ToolKeyPress += new ToolKeyPressEventHandler(TalraBexComboBoxTool_ToolKeyPress);
            BeforeToolEnterEditMode += new BeforeToolEnterEditModeEventHandler(TalraBexFontSizeTool_BeforeToolEnterEditMode);
            AfterToolExitEditMode += new AfterToolExitEditModeEventHandler(TalraBexFontSizeTool_AfterToolExitEditMode);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit : TalraBexFontSizeTool.TalraBexFontSizeTool()");
        }

        /// <summary>
        /// Unlike the public constructor, this one builds no value list and sets no default value;
        /// it only re-creates the two empty stores and reattaches the three handlers.
        /// </summary>
        protected TalraBexFontSizeTool(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.TalraBexFontSizeTool()");

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();

            ToolKeyPress += new ToolKeyPressEventHandler(TalraBexComboBoxTool_ToolKeyPress);
            BeforeToolEnterEditMode += new BeforeToolEnterEditModeEventHandler(TalraBexFontSizeTool_BeforeToolEnterEditMode);
            AfterToolExitEditMode += new AfterToolExitEditModeEventHandler(TalraBexFontSizeTool_AfterToolExitEditMode);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit : TalraBexFontSizeTool.TalraBexFontSizeTool()");
        }

        #region ITalraBexUIControl Members

        public void StoreAttributeValue(string xiInfoName, object xiInfoValue)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.StoreAttributeValue()");

            // Hashtable.Add throws if the name was already stored, so each name can be stored
            // once.
            mInfoStore.Add(xiInfoName, xiInfoValue);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit : TalraBexFontSizeTool.StoreAttributeValue()");
        }

        public object RetrieveAttributeValue(string xiInfoName)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.RetrieveAttributeValue()");
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit : TalraBexFontSizeTool.RetrieveAttributeValue()");

            // A name never stored yields null.
            return mInfoStore[xiInfoName];
        }
        public void StoreApplicationStateValue(System.Reflection.PropertyInfo xiPropertyInfo, Object[] xiValues, ApplicationStateManager.Operator xiOperator)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.StoreApplicationStateValue");

            Pair valueInfo = new Pair(xiValues, xiOperator);
            // The PropertyInfo is the key, so registering the same property twice throws.
            mApplicationStateValues.Add(xiPropertyInfo, valueInfo);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit: TalraBexFontSizeTool.StoreApplicationStateValue");
        }

        public void ApplicationStateChanged(object sender, EventArgs e)
        {
            // Check the state of the application and react accordingly.
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.ApplicationStateChanged()");
            bool controlEnabled = true;
            Object[] propertyValues = null;
            Pair valueInfo;
            ApplicationStateManager.Operator condition;
            Object iterationValue = null;
            bool containsProperty;

            // And needs the current value to be one of the listed values. Not needs it to be none
            // of them. A failing And, Not or Or stops the loop and disables the control.
            foreach (PropertyInfo iteration in mApplicationStateValues.Keys)
            {
                valueInfo = mApplicationStateValues[iteration] as Pair;
                propertyValues = valueInfo.First as Object[];
                condition = (ApplicationStateManager.Operator)valueInfo.Second;

                // The property is read from the ApplicationStateManager singleton, not from this
                // tool.
                iterationValue = iteration.GetValue(ApplicationStateManager.Instance, null);
                // IndexOf compares with Equals, so boxed values match by value.
                containsProperty = Array.IndexOf(propertyValues, iterationValue) >= 0;

                if (condition == ApplicationStateManager.Operator.And && !containsProperty)
                {
                    controlEnabled = false;
                    break;
                }

                if (condition == ApplicationStateManager.Operator.Not)
                {
                    if (containsProperty)
                    {
                        controlEnabled = false;
                        break;
                    }
                }

                // Or passes when any listed flag shares a bit with the current value. Example:
                // current value 6 and flag 2 give 6 & 2 = 2, so the tool stays enabled; flags 1
                // and 8 alone would disable it.
                if (condition == ApplicationStateManager.Operator.Or)
                {
                    controlEnabled = false;
                    foreach (object flag in propertyValues)
                    {
                        if (((int)iterationValue & ((int)flag)) != 0)
                        {
                            controlEnabled = true;
                            break;
                        }
                    }

                    if (!controlEnabled)
                    {
                        break;
                    }
                }
            }

            // The tool is enabled only when every condition passes and the license is valid;
            // Enabled is written only when the result differs from its current value.
            if ((controlEnabled & mValidLicense) != SharedProps.Enabled)
            {
                SharedProps.Enabled = controlEnabled & mValidLicense;
            }

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit: TalraBexFontSizeTool.ApplicationStateChanged()");
        }


        public event EventHandler FontSizeChanged;

        public IProjectDataObjectBaseRO[] OriginalSelection
        {
            get
            {
                return mOriginalSelection;
            }
        }

        private void TalraBexFontSizeTool_BeforeToolEnterEditMode(object sender, BeforeToolEnterEditModeEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.TalraBexFontSizeTool_BeforeToolEnterEditMode()");

            // The size at edit start is the baseline for the change test on exit. Text that does
            // not parse as an integer gives a baseline of 0.
            int.TryParse(Text, out mOriginalValue);

            // Save the original selection.
            mOriginalSelection = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);

            // If nothing is selected and the application is in a valid state, select the project.
            if (mOriginalSelection == null || mOriginalSelection[0] == null)
            {
                // Without a loaded project the empty or null selection is left as it is.
                if (ApplicationStateManager.Instance.ProjectLoaded)
                {
                    // The project stands in as the target when the view has nothing selected.
                    mOriginalSelection = new IProjectDataObjectBaseRO[] { Interface.Instance.CurrentProject };
                }
            }

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Exit : TalraBexFontSizeTool.TalraBexFontSizeTool_BeforeToolEnterEditMode()");
        }

        private void TalraBexFontSizeTool_AfterToolExitEditMode(object sender, AfterToolExitEditModeEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.TalraBexFontSizeTool_AfterToolExitEditMode()");

            int value;
            // Example: with a baseline of 10, ending the edit on "12" raises FontSizeChanged,
            // while "10" or text that is not an integer raises nothing.
            if (int.TryParse(Text, out value) && value != mOriginalValue)
            {
                if (FontSizeChanged!=null) FontSizeChanged(this, new EventArgs());
            }

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.VERBOSE, "Entry: TalraBexFontSizeTool.TalraBexFontSizeTool_AfterToolExitEditMode()");
        }

        public bool ValidLicense
        {
            get
            {
                return mValidLicense;
            }

            set
            {
                mValidLicense = value;

                // Setting true does not enable the tool here; that waits for the next
                // ApplicationStateChanged call.
                if (!mValidLicense)
                {
                    SharedProps.Enabled = false;
                }
            }
        }

        #endregion

        private void TalraBexComboBoxTool_ToolKeyPress(object sender, ToolKeyPressEventArgs e)
        {
            // Only digits, backspace and Enter get through; marking any other key handled stops it
            // from reaching the text.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '\b' && e.KeyChar != '\r')
            {
                e.Handled = true;
            }
        }
    }
}
