using System;

namespace Infragistics.Win.UltraWinListView.Serialization
{
    /// <summary>
    /// Summary description for Binder.
    /// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
    {
        /// <summary>
        /// Maps the assemblyName and typeName to a single type and returns it.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly to map</param>
        /// <param name="typeName">The name of the type</param>
        /// <returns>The type that was resulting from the mapping.</returns>
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			// make sure this is our assembly namespace
			if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win.UltraWinListView"))
			{
				// if not pass off to the base class
				return base.BindToType(assemblyName, typeName);
			}

			System.Type returnType = null;
			// The loaded assembly's full name is preferred, so types saved under another version
			// of this assembly resolve to the loaded one.
			try
			{
				assemblyName = typeof(Infragistics.Win.UltraWinListView.UltraListView).Assembly.FullName;
			}
			catch
			{
				// make sure we have the correct assembly
				assemblyName =  "Infragistics.Win.UltraWinListView.v7.1";

			}
			
			// Builds an assembly-qualified name, "TypeName, AssemblyName", for Type.GetType.
			returnType = System.Type.GetType(String.Format("{0}, {1}",typeName, assemblyName));

			// if we couldn't find the type use the base binder
			if (returnType == null)
			{
				// Note that assemblyName has already been rewritten at this point, so the base
				// binder receives the rewritten name and not the one that was saved.
				return base.BindToType(assemblyName, typeName);
			}
			return returnType;
		}
    }
}
