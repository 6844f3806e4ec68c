using System;
using System.Collections;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Interface for the root collections that own the data objects
	/// </summary>
	public interface ITalraBexRootCollection
	{
		/// <summary>
		/// The caller supplies the Guid, so the item's identity is fixed before it is created.
		/// </summary>
		ProjectDataObjectBase CreateItem( System.Guid xiGuid );

		IDictionary DestroyItem( ProjectDataObjectBase xiItemToDestroy );

		int Add( ProjectDataObjectBase xiItem );
	}
}
