/*
 * Contract for GUI controls: they store and retrieve named attribute values and react to
 * application-state change events. They also record an application-state property with values and
 * an ApplicationStateManager operator, and accept a write-only license flag.
 */
using TalraBex.DataModel;
using System;
using TalraBex.Controller;

namespace TalraBex.GUI.UIControls
{
    public interface ITalraBexUIControl
    {
        void StoreAttributeValue(String xiInfoName, object xiInfoValue);

        object RetrieveAttributeValue(String xiInfoName);

        void ApplicationStateChanged(object sender, EventArgs e);

        void StoreApplicationStateValue(System.Reflection.PropertyInfo xiPropertyInfo, object[] xiValues, ApplicationStateManager.Operator xiOperator);

        bool ValidLicense { set; }

    }
}
