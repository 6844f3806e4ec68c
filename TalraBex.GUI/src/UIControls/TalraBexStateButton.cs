/*
 * Declares an attribute that attaches an event name to a field, and a toggle button built on
 * StateButtonTool whose enabled state follows application state and a license flag.
 * ApplicationStateChanged checks the rules registered with StoreApplicationStateValue against
 * ApplicationStateManager properties and enables the button only when all of them pass and the
 * license is valid. ToolClick is forwarded to the button's own OnClick, except while SetChecked is
 * changing the checked state in code. Enable changes are applied at once, with no check for
 * suspended layout and no lock.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using System.Reflection;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using TalraBex.Common;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// Attribute which specifies the name of the controlling event for the passed Tool
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TargetEventAttribute : Attribute
    {
        string mEventName;
        public string EventName
        {
            get { return mEventName; }
            set { mEventName = value; }
        }

        /// <summary>
        /// The name is stored exactly as given; nothing here checks that an event with that name
        /// exists.
        /// </summary>
        public TargetEventAttribute( string xiEventName )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TargetEventAttribute.TargetEventAttribute()" );

            mEventName = xiEventName;

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TargetEventAttribute.TargetEventAttribute()" );
        }
    }

    /// <summary>
    /// Summary description for TalraBexStateButton.
    /// </summary>
    [Serializable]
    public class TalraBexStateButton : StateButtonTool, ITalraBexUIControl
    {

        Hashtable mInfoStore;
        Hashtable mApplicationStateValues;

        event EventHandler mOnClick;
        /// <summary>
        /// A field initializer runs for every constructor, including the deserialization one, so
        /// the button counts as licensed until ValidLicense is set to false.
        /// </summary>
        bool mValidLicense = true;
       
        /// <summary>
        /// This flag is true only while SetChecked runs; ButtonClicked reads it to decide whether
        /// to raise OnClick.
        /// </summary>
        bool mSettingChecked;

        public TalraBexStateButton(String xiCaption) : base(xiCaption)
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.TalraBexStateButton()" );

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();
            
            // Hooks the toolbar click so that ButtonClicked can forward it to OnClick.
            this.ToolClick += new ToolClickEventHandler( ButtonClicked );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexStateButton.TalraBexStateButton()" );
        }
        
        #region ISerializable Members

        /// <summary>
        /// The deserialization constructor creates empty stores and hooks ToolClick again, so
        /// stored attributes and state rules start out empty.
        /// </summary>
        protected TalraBexStateButton( SerializationInfo info, StreamingContext context ) 
            : base(info, context)
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.TalraBexStateButton()" );

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();

            this.ToolClick += new ToolClickEventHandler( ButtonClicked );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexStateButton.TalraBexStateButton()" );
        }

        #endregion

        /// <summary>
        /// Method allows data to be stored against a TalraBexSateButton
        /// </summary>
        public void StoreAttributeValue( String xiInfoName, Object xiInfoValue )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.StoreAttributeValue()" );

            // Hashtable.Add throws ArgumentException on a duplicate name, so each name can be
            // stored only once.
            mInfoStore.Add( xiInfoName, xiInfoValue );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexStateButton.StoreAttributeValue()" );
        }
        /// <summary>
        /// Method allows data to be retrieved for a TalraBexSateButton
        /// </summary>
        public Object RetrieveAttributeValue( String xiInfoName )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.RetrieveAttributeValue()" );
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexStateButton.RetrieveAttributeValue()" );

            // A name that was never stored returns null.
            return mInfoStore[ xiInfoName ];
        }

        public void StoreApplicationStateValue( PropertyInfo xiPropertyInfo
                                              , Object[] xiValues
                                              , TalraBex.Controller.ApplicationStateManager.Operator xiOperator )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.StoreApplicationStateValue" );

            Pair lValues = new Pair( xiValues, xiOperator );
            // Registering the same PropertyInfo a second time throws, so each property has exactly
            // one rule.
            mApplicationStateValues.Add( xiPropertyInfo, lValues );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: TalraBexStateButton.StoreApplicationStateValue" );
        }

     
        /// <summary>
        /// The first failing rule makes the state invalid and stops the scan. EQUALS needs the
        /// current value to be in the list, NOT_EQUALS needs it to be absent, and AND needs a
        /// nonzero bitwise overlap with at least one listed value. For example, a value of 8
        /// checked with AND against {1, 2, 4} gives 0 each time, so the rule fails and the button
        /// is disabled. With no rules registered the state counts as valid.
        /// </summary>
        public void ApplicationStateChanged( object sender, EventArgs e )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.ApplicationStateChanged()" );
            
            bool lValid = true;
            Object[] lCurrentValues = null;
            Object lNewValue = null;
            TalraBex.Controller.ApplicationStateManager.Operator lOperator;
            Pair lSearchValues;
            bool lFound;
            
            foreach ( PropertyInfo info in mApplicationStateValues.Keys )
            {
                lSearchValues = mApplicationStateValues[ info ] as Pair;
                lCurrentValues = lSearchValues.First as Object[];
                lOperator = (TalraBex.Controller.ApplicationStateManager.Operator) lSearchValues.Second;

                // The property is read by reflection from the singleton, so it must be a
                // non-indexed instance property of ApplicationStateManager.
                lNewValue = info.GetValue( TalraBex.Controller.ApplicationStateManager.Instance, null );

                // Matching uses Equals, so a listed value must have the same boxed type as the
                // property value to count as found.
                lFound = Array.IndexOf( lCurrentValues, lNewValue ) >= 0;

                if ( lOperator == TalraBex.Controller.ApplicationStateManager.Operator.EQUALS && !lFound )
                {
                    lValid = false;
                    break;
                }
                else if ( lOperator == TalraBex.Controller.ApplicationStateManager.Operator.NOT_EQUALS )
                {
                    if ( lFound )
                    {
                        lValid = false;
                        break;
                    }
                }
                else if ( lOperator == TalraBex.Controller.ApplicationStateManager.Operator.AND )
                {
                    // The AND rule starts out failing, so an empty list makes it fail; both
                    // operands must unbox as int, or the cast throws.
                    lValid = false;
                    
                    foreach ( Object lVal in lCurrentValues )
                    {
                        if ( ((int)lNewValue & (int)lVal) != 0 )
                        {
                            lValid = true;
                            break;
                        }
                    }

                    if ( !lValid )
                    {
                        break;
                    }
                }
            }
            
            // Enabled is written only when the result would change it.
            if( ( lValid && mValidLicense ) != this.SharedProps.Enabled )
            {
                this.SharedProps.Enabled = lValid && mValidLicense;
            }

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: TalraBexStateButton.ApplicationStateChanged()" );
        }

        /// <summary>
        /// The flag is set around the assignment so that any ToolClick raised by changing Checked
        /// reaches ButtonClicked with the flag set and is not passed to OnClick.
        /// </summary>
        public void SetChecked( bool xiChecked )
        {
            mSettingChecked = true;
            this.Checked = xiChecked;
            mSettingChecked = false;
        }

        public void ButtonClicked( object sender, ToolClickEventArgs e )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexStateButton.ButtonClicked()" );

            // Clicks raised during SetChecked are dropped; any other click passes this button and
            // the toolbar's event arguments to OnClick.
            if( !mSettingChecked && mOnClick != null )
            {
                mOnClick( this, e );
            }
            
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexStateButton.ButtonClicked()" );
        }

        public bool ValidLicense
        {
            get{ return mValidLicense; }
            set
            {
                mValidLicense = value;

                // Setting the license to false disables the button immediately; setting it to true
                // leaves the button disabled until ApplicationStateChanged runs again.
                if( !mValidLicense )    
                {
                    this.SharedProps.Enabled = false;
                }
            }
        }

        #region Events

        /// <summary>
        /// These custom accessors forward to the private mOnClick field, so ButtonClicked can check
        /// it for null and invoke it directly.
        /// </summary>
        public event EventHandler OnClick
        {
            add{ mOnClick += value; }
            remove{ mOnClick -= value; }
        }

        #endregion
    }
}
