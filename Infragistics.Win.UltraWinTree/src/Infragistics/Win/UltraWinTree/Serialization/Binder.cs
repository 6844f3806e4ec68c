using System;
using System.Reflection;

namespace Infragistics.Win.UltraWinTree.Serialization
{
	/// <summary>
	/// Serializer binder class for supporting Remoting.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The binder class is used to resolve types expected during deserialization. Types from the 
	/// <see cref="UltraTree"/> assembly are resolved against the currently loaded assembly; all other 
	/// types are resolved by the base binder.
	/// </para>
	/// </remarks>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
		/// <summary>
		/// Returns an object type for the type associated with the assembly information.
		/// </summary>
		/// <param name="assemblyName"></param>
		/// <param name="typeName"></param>
		/// <returns></returns>
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Names outside the tree assembly, and null names, go to the base binder unchanged.
			if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win.UltraWinTree"))
				return base.BindToType(assemblyName, typeName);

			Type ultraTreeType = null;
			try
			{
				// The serialized version may differ from the loaded one, so the type is bound
				// against the assembly actually loaded.
				assemblyName = typeof(UltraTree).Assembly.FullName;
			}
			catch
			{
				assemblyName = AssemblyRef.AssemblyName;
			}

			ultraTreeType = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			// If the type is not found, the base binder gets the replaced assembly name, not the
			// one passed in.
			if (ultraTreeType == null)
				return base.BindToType(assemblyName, typeName);
			else
				return ultraTreeType;
		}
	}
}
