using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using static TalraBex.Constants;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// DataObjectBase class contains a GUID to identify the instance of object, and
	/// DataObjectTable class that maintains all the data objects in the DataModel.
	/// This class needs to hold the mapping for this object of name<->relationship<->reference_ID
	/// </summary>
	public interface IProjectDataObjectBaseRO
	{
		// This is the Id object, that uniquely identifies this object WITHIN a specific
		// program/session - this is the primary key for the object when it is stored in our
		// containing object table
		int Id
		{
			get;
		}
	

		/// <summary>
		/// Getter/setter for the OnValueChanged delegate
		/// </summary>
		DataObjectBase.ValueChangedEventHandler OnValueChanged
		{ get; set; }

		/// <summary>
		/// Getter/setter for the OnObjectDestroyed delegate
		/// </summary>
		DataObjectBase.ObjectDestroyedEventHandler OnObjectDestroyed
		{ get; set; }

		PropertyInfo GetMatchingProperty( eRelationship xiRelationship );

	}
}
