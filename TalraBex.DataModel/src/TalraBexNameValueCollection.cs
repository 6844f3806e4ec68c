/*
 * A name/value collection that adds an exact key lookup and can round-trip through XML. WriteXml
 * emits one TalraBexNameValueCollection element holding an Item with Key and Value per key;
 * ReadXml expects that element inside an enclosing one and rebuilds entries through Add.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TalraBex.DataModel
{
	[Serializable]
	public class TalraBexNameValueCollection : NameValueCollection, IXmlSerializable
	{
		#region Constructors

		public TalraBexNameValueCollection()
			: base()
		{
		}

		protected TalraBexNameValueCollection( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		#endregion


		#region Public methods

		/// <summary>
		/// Uses string ==, so matching is ordinal and case-sensitive, unlike the collection's own
		/// indexer comparer.
		/// </summary>
		public bool ContainsKey( string xiKey )
		{
			bool lResult = false;
			foreach ( string lKey in AllKeys )
			{
				if ( xiKey == lKey )
				{
					lResult = true;
					break;
				}
			}
			return lResult;
		}

		#endregion


		#region IXmlSerializable interface methods

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml( XmlReader xiReader )
		{
			// Moves past the enclosing element's start tag before testing whether the collection
			// element is empty.
			xiReader.Read();
			if ( !xiReader.IsEmptyElement )
			{
				xiReader.ReadStartElement( "TalraBexNameValueCollection" );
				while ( xiReader.NodeType != XmlNodeType.EndElement )
				{
					xiReader.ReadStartElement( "Item" );
					string lKey = xiReader.ReadElementString( "Key" );
					string lValue = xiReader.ReadElementString( "Value" );
					xiReader.ReadEndElement();
					// Skips whitespace so the loop test sees the next Item or the closing tag.
					xiReader.MoveToContent();
					this.Add( lKey, lValue );
				}
				xiReader.ReadEndElement();
			}
			else
			{
				xiReader.Read();
			}
			xiReader.ReadEndElement();
		}

		public void WriteXml( XmlWriter xiWriter )
		{
			xiWriter.WriteStartElement( "TalraBexNameValueCollection" );
			foreach ( string lKey in Keys )
			{
				// The indexer comma-joins several values, so they are written and read back as
				// one.
				string lValue = this[ lKey ];
				xiWriter.WriteStartElement( "Item" );
				xiWriter.WriteElementString( "Key", lKey );
				xiWriter.WriteElementString( "Value", lValue );
				xiWriter.WriteEndElement();
			}
			xiWriter.WriteEndElement();
		}

		#endregion
	}
}
