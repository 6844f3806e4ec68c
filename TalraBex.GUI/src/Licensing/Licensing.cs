/*
 * Enumerates licensing dialogue states for serial entry and web or phone activation, plus two
 * button layouts numbered from 1.
 */
namespace TalraBex.GUI.Licensing
{
    public enum eLicensingDialogueState
    {
        EnterSerialNumber,
        ActivationOptions,
        WebActivation,
        WebActivationFailed,
        PhoneActivation,
        WebActivationSucceeded
    }

    public enum eLicensingButtonLayout { OkOnRight = 1, ThreeButtons }
}
