using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Reflection;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using TalraBex.Common;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.GUI.UIControls
{
    /// <summary>
    /// A drop-down menu of the main menu, the toolbars or the context menu. Like the other tools it
    /// stores named attribute values and follows its ApplicationState rules: while a rule fails the
    /// whole menu is disabled.
    /// </summary>
    [Serializable]
    public class TalraBexPopupMenuTool : PopupMenuTool, ITalraBexUIControl
    {
        Hashtable mInfoStore;
        /// <summary>
        /// Maps a state property to a pair holding its accepted values and a comparison operator.
        /// Every rule must pass for the menu to be enabled.
        /// </summary>
        Hashtable mApplicationStateValues;

        bool mValidLicense;

        public TalraBexPopupMenuTool(String xiCaption) : base(xiCaption)
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexPopupMenuTool.TalraBexPopupMenuTool()" );

            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();
            mValidLicense = true;

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit : TalraBexPopupMenuTool.TalraBexPopupMenuTool()" );
        }

        protected TalraBexPopupMenuTool( SerializationInfo info, StreamingContext context ) : base(info, context)
        {
            mInfoStore = new Hashtable();
            mApplicationStateValues = new Hashtable();
            mValidLicense = true;
        }

        #region ITalraBexUIControl Members

        public void StoreAttributeValue( String xiInfoName, Object xiInfoValue )
        {
            mInfoStore.Add( xiInfoName, xiInfoValue );
        }

        public Object RetrieveAttributeValue( String xiInfoName )
        {
            return mInfoStore[ xiInfoName ];
        }

        public void StoreApplicationStateValue( PropertyInfo xiPropertyInfo
                                              , Object[] xiValues
                                              , TalraBex.Controller.ApplicationStateManager.Operator xiOperator )
        {
            mApplicationStateValues.Add( xiPropertyInfo, new Pair( xiValues, xiOperator ) );
        }

        /// <summary>
        /// Rechecks every stored rule against the state manager's current values, with the same
        /// operators as the button tools.
        /// </summary>
        public void ApplicationStateChanged( object sender, EventArgs e )
        {
            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Entry: TalraBexPopupMenuTool.ApplicationStateChanged()" );

            bool lValid = true;

            foreach ( PropertyInfo info in mApplicationStateValues.Keys )
            {
                Pair lSearchValues = mApplicationStateValues[ info ] as Pair;
                Object[] lCurrentValues = lSearchValues.First as Object[];
                TalraBex.Controller.ApplicationStateManager.Operator lOperator = (TalraBex.Controller.ApplicationStateManager.Operator) lSearchValues.Second;

                Object lNewValue = info.GetValue( TalraBex.Controller.ApplicationStateManager.Instance, null );
                bool lFound = Array.IndexOf( lCurrentValues, lNewValue ) >= 0;

                if ( lOperator == TalraBex.Controller.ApplicationStateManager.Operator.EQUALS && !lFound )
                {
                    lValid = false;
                    break;
                }
                else if ( lOperator == TalraBex.Controller.ApplicationStateManager.Operator.NOT_EQUALS && lFound )
                {
                    lValid = false;
                    break;
                }
                else if ( lOperator == TalraBex.Controller.ApplicationStateManager.Operator.AND )
                {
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

            if( ( lValid && mValidLicense ) != this.SharedProps.Enabled )
            {
                lock( TalraBex.Controller.ApplicationStateManager.Instance )
                {
                    if ( TalraBex.Controller.ApplicationStateManager.Instance.MenuLayoutSuspended )
                    {
                        TalraBex.Controller.ApplicationStateManager.Instance.AddToolForLayout( new EventHandler( this.ApplicationStateChanged ) );
                    }
                    else
                    {
                        this.SharedProps.Enabled = lValid && mValidLicense;
                    }
                }
            }

            Trace.Trace.Write( TalraBex.Utils.Trace.eTraceLevel.FLOW, "Exit: TalraBexPopupMenuTool.ApplicationStateChanged()" );
        }

        public bool ValidLicense
        {
            set
            {
                mValidLicense = value;
                if( !mValidLicense )
                {
                    this.SharedProps.Enabled = false;
                }
            }
        }

        #endregion
    }
}
