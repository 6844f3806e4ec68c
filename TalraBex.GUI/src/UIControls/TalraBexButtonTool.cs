/*
 * Extends the toolbar ButtonTool so that its enabled state follows application state and a license
 * flag, and adds a per-button store of named values. Callers register rules with
 * StoreApplicationStateValue. Each time ApplicationStateChanged is raised, it reads the registered
 * properties from the ApplicationStateManager singleton and enables the button only if every rule
 * passes and the license is valid. Toolbar clicks reach ButtonClicked through ToolClick; it leaves
 * multi-select mode and then raises the button's own OnClick event. While menu layout is
 * suspended, the change is not applied here but handed to the manager.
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
    /// Summary description for TalraBexButtonTool.
    /// </summary>
    [Serializable]
    public class TalraBexButtonTool : ButtonTool, ITalraBexUIControl
    {
        /// <summary>
        /// Holds free-form values keyed by name; StoreAttributeValue writes them and
        /// RetrieveAttributeValue reads them.
        /// </summary>
        Hashtable mInfoStore;
        /// <summary>
        /// Maps each PropertyInfo of ApplicationStateManager to a Pair of (allowed values array,
        /// Operator), which ApplicationStateChanged evaluates.
        /// </summary>
        Hashtable mApplicationStateValues;

        event EventHandler mOnClick;
        bool mValidLicense;

        public TalraBexButtonTool(String xiCaption) : base(xiCaption)
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.TalraBexButtonTool()" );

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();
            mValidLicense = true;

            // Hooks the toolbar click so that ButtonClicked can forward it to OnClick subscribers.
            this.ToolClick += new ToolClickEventHandler( ButtonClicked );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexButtonTool.TalraBexButtonTool()" );
        }

        #region ISerializable Members

        /// <summary>
        /// The deserialization constructor creates empty stores and hooks ToolClick again, so the
        /// button starts with no stored attributes and no state rules.
        /// </summary>
        protected TalraBexButtonTool( SerializationInfo info, StreamingContext context ) : base(info, context)
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.TalraBexButtonTool()" );

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();

            this.ToolClick += new ToolClickEventHandler( ButtonClicked );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexButtonTool.TalraBexButtonTool()" );
        }

        #endregion

        #region ITalraBexUIControl Members

        /// <summary>
        /// Method allows data to be stored against a TalraBexButtonTool
        /// </summary>
        public void StoreAttributeValue( String xiInfoName, Object xiInfoValue )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.StoreAttributeValue()" );

            // Hashtable.Add throws ArgumentException if the name is already stored, so each name
            // can be stored only once.
            mInfoStore.Add( xiInfoName, xiInfoValue );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexButtonTool.StoreAttributeValue()" );
        }
        /// <summary>
        /// Method allows data to be retrieved for a TalraBexButtonTool
        /// </summary>
        public Object RetrieveAttributeValue( String xiInfoName )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.RetrieveAttributeValue()" );
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexButtonTool.RetrieveAttributeValue()" );

            // A name that was never stored returns null rather than throwing.
            return mInfoStore[ xiInfoName ];
        }

        public void StoreApplicationStateValue( PropertyInfo xiPropertyInfo
                                              , Object[] xiValues
                                              , TalraBex.Controller.ApplicationStateManager.Operator xiOperator )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.StoreApplicationStateValue" );


            Pair lValues = new Pair( xiValues, xiOperator );
            // Only one rule is allowed per property: registering the same PropertyInfo twice
            // throws from Hashtable.Add.
            mApplicationStateValues.Add( xiPropertyInfo, lValues );

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: TalraBexButtonTool.StoreApplicationStateValue" );
        }

     
        /// <summary>
        /// All rules must pass, and the scan stops at the first rule that fails. EQUALS needs the
        /// current value to be in the list, NOT_EQUALS needs it to be absent, and AND needs a
        /// nonzero bitwise overlap with at least one listed value. For example, a current value of
        /// 6 checked with AND against {1, 4} gives 6&amp;1=0 and then 6&amp;4=4, so the rule
        /// passes. With no rules registered the state counts as valid, and any other operator value
        /// is ignored.
        /// </summary>
        public void ApplicationStateChanged( object sender, EventArgs e )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.ApplicationStateChanged()" );
            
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

                // The value is read by reflection from the singleton, so the property must be a
                // non-indexed instance property of ApplicationStateManager.
                lNewValue = info.GetValue( TalraBex.Controller.ApplicationStateManager.Instance, null );

                // Array.IndexOf compares with Equals, so a listed value only matches if it has the
                // same boxed type as the property value.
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
                    // The AND rule starts out failing, so an empty value list makes it fail; the
                    // current value and every listed value must unbox as int, or the cast throws.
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
            
            // Enabled is written only when the computed result differs from the current state.
            if( ( lValid && mValidLicense ) != this.SharedProps.Enabled )
            {
                // Locking the manager instance makes this suspended check and update run one at a
                // time with any other code that locks the same singleton.
                lock( TalraBex.Controller.ApplicationStateManager.Instance )
                {
                    if ( TalraBex.Controller.ApplicationStateManager.Instance.MenuLayoutSuspended )
                    {
                        // While layout is suspended, Enabled is left unchanged and this handler is
                        // passed to AddToolForLayout instead.
                        TalraBex.Controller.ApplicationStateManager.Instance.AddToolForLayout( new EventHandler( this.ApplicationStateChanged ) );
                    }
                    else
                    {
                        this.SharedProps.Enabled = lValid && mValidLicense;
                    }
                }
            }

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: TalraBexButtonTool.ApplicationStateChanged()" );
        }
        
        #endregion

        public void ButtonClicked( object sender, ToolClickEventArgs e )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexButtonTool.ButtonClicked()" );

            // A click in multi-select mode first switches the application back to normal mode,
            // then raises OnClick.
            if( TalraBex.Controller.ApplicationStateManager.Instance.CurrentMode == TalraBex.Controller.eApplicationMode.MULTISELECT )
            {
                TalraBex.Controller.ApplicationStateManager.Instance.ChangeToNormalMode();
            }

            if( mOnClick != null )
            {
                mOnClick( this, e );
            }
            
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexButtonTool.ButtonClicked()" );
        }

        public bool ValidLicense
        {
            get{ return mValidLicense; }
            set
            {
                mValidLicense = value;
                // Setting the license to false disables the button at once; setting it back to
                // true does not re-enable it until ApplicationStateChanged runs again.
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
