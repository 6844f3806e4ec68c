using System;

namespace Infragistics.Win.UltraWinSchedule.Serialization
{
	/// <summary>
	/// Custom Binder that maps serialized schedule types to the
	/// currently loaded schedule assembly.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
		/// <summary>
		/// Controls the binding of a serialized object to a type.
		/// </summary>
		/// <param name="assemblyName">Specifies the assembly name of the serialized object. </param>
		/// <param name="typeName">Specifies the type name of the serialized object.</param>
		/// <returns>The type the serialized object is bound to.</returns>
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Only names that start with the schedule product prefix are redirected; everything
			// else, including a null name, is handled by the base binder.
			if (assemblyName == null || !assemblyName.StartsWith(AssemblyRef.AssemblyProduct))
				return base.BindToType (assemblyName, typeName);

			Type bindedType = null;

			try
			{
				// The requested assembly name is replaced with the loaded assembly's full name, so
				// data saved by another build of the assembly still binds to the types loaded now.
				assemblyName = typeof(UltraCalendarInfo).Assembly.FullName;
			}
			catch
			{
				assemblyName = AssemblyRef.BinderAssemblyName;
			}

			bindedType = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

			// When the type is not found in the loaded assembly, the base binder is called, but it
			// receives the rewritten assembly name, not the one from the data.
			if (bindedType == null)
				return base.BindToType (assemblyName, typeName);

			return bindedType;
		}
	}
}
