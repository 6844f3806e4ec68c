/*
 * Attaches an Enabled flag to a property; it may be applied several times per property and is not
 * inherited.
 */
using System;

namespace TalraBex.DataModel
{
	[AttributeUsage( AttributeTargets.Property, AllowMultiple = true, Inherited = false )]
	public sealed class PasteToExistingObjectAttribute : Attribute
	{
		#region Public properties

		public readonly bool Enabled;

		#endregion


		#region Constructors

		public PasteToExistingObjectAttribute( bool xiEnabled )
		{
			Enabled = xiEnabled;
		}

		#endregion
	}
}
