/*
 * Changes properties exactly as UpdateCommand does and overrides only ToString; its distinct type
 * is what the Project Status Report revert loop looks for on the undo stack, undoing this command
 * and then stopping.
 */
using System;
using System.Collections;
using System.Reflection;

namespace TalraBex.Commands
{
    [Serializable]
    public class UpdateReportSaveStateCommand : UpdateCommand
    {
        public UpdateReportSaveStateCommand(object xiObjectToChange, IDictionary xiPropertiesToChange, eUndoBehaviour xiUndoBehaviour) : base(xiObjectToChange, xiPropertiesToChange, xiUndoBehaviour)
        {
        }

        public UpdateReportSaveStateCommand(object xiObjectToChange, PropertyInfo xiProperty, object xiValue, eUndoBehaviour xiUndoBehaviour) : base(xiObjectToChange, xiProperty, xiValue, xiUndoBehaviour)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with eUndoBehaviour.Normal, matching the
        /// two-argument form of UpdateCommand.
        /// </summary>
        public UpdateReportSaveStateCommand(object xiObjectToChange, IDictionary xiPropertiesToChange) : this(xiObjectToChange, xiPropertiesToChange, eUndoBehaviour.Normal)
		{			
		}
		
		#region Overrides
		/// <summary>
		/// Provide a short description of this command.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Updated Project Status Report save state";
		}
		#endregion
	}
}
