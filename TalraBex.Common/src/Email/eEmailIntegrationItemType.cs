namespace TalraBex.Common.Email
{
    /// <summary>
    /// Tells apart the two kinds of item the integrator writes: task list entries and calendar
    /// appointments.
    /// </summary>
    public enum eEmailIntegrationItemType
    {
        TaskListItem,
        Appointment
    }
}
