// Stand-in for Infragistics' UltraWinSchedule: the base of the appointments/notes data bindings
// (DataBindingsBase), the adapter and item contracts it works through and the conversion helpers of
// Infragistics.Win.UltraWinDataBinding, written from UltraWinSchedule's DataBindingsBase.cs. Plain work: a data
// source and member are resolved to a list; its items are turned into activities through
// DataBoundItemCreator, and bound values are read with the property descriptors of the named members.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataBinding;

namespace Infragistics.Win.UltraWinSchedule
{
	internal partial interface IDataBoundItem
	{
		/// <summary>Reads the item's values from its list object; false when they are not usable.</summary>
		bool DirtyItem( bool readAll );
		int ListIndex { get; set; }
		object ListObject { get; }
	}

	internal abstract partial class DataBoundItemsBase : IEnumerable
	{
		public abstract void DirtyList( bool dirtyEveryItem );
		public abstract void Clear();
		public abstract int Add( object value );
		public abstract int Count { get; }
		public abstract void RemoveAt( int index );
		public abstract object this[ int index ] { get; }
		public abstract IEnumerator GetEnumerator();
	}

	public abstract partial class DataBindingsBase
	{
		private UltraCalendarInfo ownerCalendarInfo;
		private string[] propertyNames;
		private PropertyDescriptor[] propertyDescriptors;
		private object dataSource;
		private string dataMember = string.Empty;

		internal DataBindingsBase( UltraCalendarInfo ownerCalendarInfo, int propertyCount )
		{
			this.ownerCalendarInfo = ownerCalendarInfo;
			this.propertyNames = new string[ propertyCount ];
			this.propertyDescriptors = new PropertyDescriptor[ propertyCount ];
		}

		internal UltraCalendarInfo OwnerCalendarInfo { get { return this.ownerCalendarInfo; } }

		/// <summary>The member names bound to each property slot.</summary>
		internal string[] PropertyNames { get { return this.propertyNames; } }

		internal abstract DataBoundItemsBase ItemList { get; }

		protected abstract PropertyDescriptor ItemPropertyDescriptorCreator( Type type, string name );

		internal abstract IDataBoundItem DataBoundItemCreator( int listIndex, object listObject, out bool isValidItem );

		/// <summary>Called when the data source is taken away: the bound items go.</summary>
		internal protected virtual void OnDataSourceRemoved()
		{
		}

		/// <summary>The list (or list source) the activities are read from.</summary>
		[DefaultValue( null )]
		[AttributeProvider( typeof( IListSource ) )]
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				if ( this.dataSource == value )
					return;
				this.dataSource = value;
				this.Reload();
			}
		}

		/// <summary>The member of the data source that holds the list.</summary>
		[DefaultValue( "" )]
		public string DataMember
		{
			get { return this.dataMember; }
			set
			{
				value = value == null ? string.Empty : value;
				if ( this.dataMember == value )
					return;
				this.dataMember = value;
				this.Reload();
			}
		}

		/// <summary>Sets the data source and member together and reads the list.</summary>
		public void SetDataBinding( object dataSource, string dataMember )
		{
			this.dataSource = dataSource;
			this.dataMember = dataMember == null ? string.Empty : dataMember;
			this.Reload();
		}

		/// <summary>The items of the bound list, or null when there is no data source.</summary>
		private IList GetList()
		{
			if ( this.dataSource == null )
				return null;
			return ListBindingHelper.GetList( this.dataSource, this.dataMember ) as IList;
		}

		/// <summary>Finds the property descriptors of the bound member names.</summary>
		internal void InitializePropertyDescriptors()
		{
			PropertyDescriptorCollection properties = this.dataSource == null ? null : ListBindingHelper.GetListItemProperties( this.dataSource, this.dataMember, null );
			for ( int i = 0; i < this.propertyNames.Length; i++ )
			{
				string name = this.propertyNames[ i ];
				this.propertyDescriptors[ i ] = properties == null || name == null || name.Length == 0 ? null : properties.Find( name, true );
			}
		}

		/// <summary>The value of the slot's bound member on the list object; false when the slot is not bound.</summary>
		internal bool GetBoundValue( int slot, object listObject, out object value )
		{
			value = null;
			if ( slot < 0 || slot >= this.propertyDescriptors.Length || listObject == null )
				return false;
			PropertyDescriptor descriptor = this.propertyDescriptors[ slot ];
			if ( descriptor == null )
				return false;
			value = descriptor.GetValue( listObject );
			return true;
		}

		/// <summary>Replaces the bound items with those made from the list.</summary>
		private void Reload()
		{
			this.InitializePropertyDescriptors();
			DataBoundItemsBase items = this.ItemList;
			IList list = this.GetList();
			if ( list == null )
			{
				this.OnDataSourceRemoved();
				return;
			}

			items.Clear();
			for ( int i = 0; i < list.Count; i++ )
			{
				bool isValidItem;
				IDataBoundItem item = this.DataBoundItemCreator( i, list[ i ], out isValidItem );
				if ( isValidItem )
					items.Add( item );
			}
			items.DirtyList( false );
		}

		public override bool ShouldSerialize()
		{
			return this.dataSource != null || this.dataMember.Length > 0;
		}

		public override void Reset()
		{
			this.dataMember = string.Empty;
			this.DataSource = null;
		}
	}

	public partial class UltraCalendarInfo
	{
		private AppointmentsDataBinding dataBindingsForAppointments;
		private NotesDataBinding dataBindingsForNotes;

		/// <summary>The binding of the appointments to a data source.</summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppointmentsDataBinding DataBindingsForAppointments
		{
			get
			{
				if ( this.dataBindingsForAppointments == null )
					this.dataBindingsForAppointments = new AppointmentsDataBinding( this );
				return this.dataBindingsForAppointments;
			}
		}

		/// <summary>The binding of the notes to a data source.</summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public NotesDataBinding DataBindingsForNotes
		{
			get
			{
				if ( this.dataBindingsForNotes == null )
					this.dataBindingsForNotes = new NotesDataBinding( this );
				return this.dataBindingsForNotes;
			}
		}
	}
}

namespace Infragistics.Win.UltraWinDataBinding
{
	internal static partial class DataBindingUtils
	{
		/// <summary>The property name of a "Member.Prop" path: the part after the last dot.</summary>
		internal static string StripMember( string name )
		{
			if ( name == null )
				return null;
			int dot = name.LastIndexOf( '.' );
			return dot < 0 ? name : name.Substring( dot + 1 );
		}

		/// <summary>Converts the value to the destination type; a text is parsed with the format and provider
		/// when given, else with the culture. succeeded tells whether the conversion worked (the value is
		/// returned unchanged when it did not).</summary>
		internal static object DataBindConvert( object source, Type destinationType, CultureInfo culture, string format, IFormatProvider provider, out bool succeeded )
		{
			succeeded = true;
			if ( source == null || source is DBNull || destinationType.IsInstanceOfType( source ) )
				return source;

			try
			{
				string text = source as string;
				if ( text != null && destinationType == typeof( DateTime ) )
				{
					IFormatProvider formatProvider = provider != null ? provider : culture;
					if ( format != null && format.Length > 0 )
						return DateTime.ParseExact( text, format, formatProvider );
					return DateTime.Parse( text, formatProvider );
				}
				if ( destinationType == typeof( string ) && source is IFormattable )
					return ( (IFormattable)source ).ToString( format, provider != null ? provider : culture );
				return Convert.ChangeType( source, destinationType, culture );
			}
			catch ( FormatException )
			{
			}
			catch ( InvalidCastException )
			{
			}
			succeeded = false;
			return source;
		}
	}
}
