using System;
using System.ComponentModel;
using System.Collections;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using Infragistics;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewColumnBase
	/// <summary>
	/// The UltraListViewColumnBase class contains properties about the column.
	/// </summary>
	[Serializable()]
	public abstract class UltraListViewColumnBase : KeyedSubObjectBase, ISelectableItem, IValueListsCollectionProvider
	{
		#region Constants

		internal const Sorting  defaultSorting = Sorting.None;
		internal const int		defaultVisiblePosition = -1;
		private const int		defaultWidth = -1;

		#endregion // Constants

		#region Constructors


		/// <summary>
		/// Initializes a new <see cref="UltraListViewColumnBase"/> instance.
		/// </summary>
		public UltraListViewColumnBase()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="UltraListViewColumnBase"/> instance with the specified key.
		/// </summary>
		/// <param name="key"></param>
		internal UltraListViewColumnBase(string key) : base ( key )
		{
		}
		#endregion // Constructors

		#region Properties


		#region AllowMoving

		/// <summary>
		/// Returns or sets whether a column's position in the header can be changed. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetAllowMoving"/>
		/// <seealso cref="ShouldSerializeAllowMoving"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_AllowMoving")]
		public DefaultableBoolean AllowMoving
		{
			get {  return this.allowMoving; }
			set 
			{ 
				if ( value != this.allowMoving )
				{
					this.allowMoving = value;		
					
					this.NotifyPropChange( PropertyIds.AllowMoving );
				}
			}
		}

		private DefaultableBoolean allowMoving = DefaultableBoolean.Default;

		/// <summary>
		/// Returns true if the AllowMoving property is not set to Default.
		/// </summary>
		/// <returns>True is the AllowMoving property is not set to Default.</returns>
		/// <seealso cref="AllowMoving"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowMoving()
		{
			return DefaultableBoolean.Default != this.allowMoving;
		}

		/// <summary>
		/// Resets the AllowMoving property to its default state.
		/// </summary>
		/// <seealso cref="AllowMoving"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowMoving()
		{
			this.AllowMoving = DefaultableBoolean.Default;
		}

		#endregion // AllowMoving
		
		#region AllowSizing

		/// <summary>
		/// Returns or sets whether the column is resizable. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetAllowSizing"/>
		/// <seealso cref="ShouldSerializeAllowSizing"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_AllowSizing")]
		public DefaultableBoolean AllowSizing
		{
			get {  return this.allowSizing; }
			set 
			{ 
				if ( value != this.allowSizing )
				{
					this.allowSizing = value;		
					
					this.NotifyPropChange( PropertyIds.AllowSizing );
				}
			}
		}

		private DefaultableBoolean allowSizing = DefaultableBoolean.Default;

		/// <summary>
		/// Returns true if the AllowSizing property is not set to Default.
		/// </summary>
		/// <returns>True is the AllowSizing property is not set to Default.</returns>
		/// <seealso cref="AllowSizing"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowSizing()
		{
			return DefaultableBoolean.Default != this.allowSizing;
		}

		/// <summary>
		/// Resets the AllowSizing property to its default state.
		/// </summary>
		/// <seealso cref="AllowSizing"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowSizing()
		{
			this.AllowSizing = DefaultableBoolean.Default;
		}

		#endregion // AllowSizing

		#region AllowSorting

		/// <summary>
		/// Returns or sets whether the column's items can be sorted by clicking on the column header during runtime. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetAllowSorting"/>
		/// <seealso cref="ShouldSerializeAllowSorting"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="ColumnHeaderClickedEventArgs"/>
		/// <seealso cref="Sorting"/>
		/// <seealso cref="ShowSortIndicators"/>
		/// <seealso cref="SortComparer"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="ColumnSortingEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorting"/>
		/// <seealso cref="ColumnSortedEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorted"/>
		/// <seealso cref="ListViewItemsCollection.Sort()"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_AllowSorting")]
		public DefaultableBoolean AllowSorting
		{
			get {  return this.allowSorting; }
			set 
			{ 
				if ( value != this.allowSorting )
				{
					this.allowSorting = value;		
					
					this.NotifyPropChange( PropertyIds.AllowSorting );
				}
			}
		}

		private DefaultableBoolean allowSorting = DefaultableBoolean.Default;

		/// <summary>
		/// Returns true if the AllowSorting property is not set to Default.
		/// </summary>
		/// <returns>True is the AllowSorting property is not set to Default.</returns>
		/// <seealso cref="AllowSorting"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowSorting()
		{
			return DefaultableBoolean.Default != this.allowSorting;
		}

		/// <summary>
		/// Resets the AllowSorting property to its default state.
		/// </summary>
		/// <seealso cref="AllowSorting"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowSorting()
		{
			this.AllowSorting = DefaultableBoolean.Default;
		}

		#endregion // AllowSorting		
	
		#region DataType

		/// <summary>
		/// Returns or sets the System.Type of the values this column contains. 
		/// </summary>
		/// <remarks>
		/// <p class="body">This is used when the EmbeddableEditor for this column is in edit mode. If the data displayed in the column can not be parsed by the editor, then the UltraListView.Columns.E.Invalid will fire.</p>
		/// </remarks>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetDataType"/>
		/// <seealso cref="ShouldSerializeDataType"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="FormatProvider"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewColumnEditorEventArgs"/>
		/// <seealso cref="UltraListView.ColumnClickingInEditMode"/>
		/// <seealso cref="UltraListView.InitializeColumnEditor"/>
		[ LocalizedDescription("UltraListViewColumnBase_P_DataType") ]
		[LocalizedCategory("LC_Behavior")]
		[Editor(typeof(Infragistics.Win.Design.DataTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public System.Type DataType
		{
			get 
			{
				return this.dataType;
			}
			set
			{
				if ( this.dataType != value )
				{
					// The datatype has to be one of the supported editors
					if ( value == null || false == this.VerifyEditor( this.SettingsResolved.Editor, value ) )
						throw new Exception( SR.GetString("UltraListViewColumnBase_Exception_DataTypeNotValid") );

					this.dataType = value;		
					
					this.NotifyPropChange( PropertyIds.DataType );
				}
			}
		}

		private System.Type dataType = typeof(object);

		private static readonly System.Type defaultDataType = typeof(object);

		/// <summary>
		/// Returns true if the DataType property has been set to a non-default value.
		/// </summary>
		/// <seealso cref="DataType"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeDataType()
		{
			return this.dataType != defaultDataType;
		}

		/// <summary>
		/// Resets the DataType property to its default value. If <b>null</b>, the default System.Type is used.
		/// </summary>
		/// <seealso cref="DataType"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDataType()
		{
			this.DataType = defaultDataType;
		}
		#endregion // DataType

		#region Editor
		/// <summary>
		/// Returns or sets the EmbeddableEditor used to display or edit a column's items contain. 
		/// </summary>
		/// <remarks>
		/// <p class="body">This is used when the EmbeddableEditor for this column is in edit mode, in order to be able to edit a cell directly within the cell. The calling application can also enable text editing in the list by using the UltraListView.ItemEditorEndEdit and  UltraListView.ItemEditorBeginEdit events.</p>
		/// </remarks>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetEditor"/>
		/// <seealso cref="ShouldSerializeEditor"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewColumnEditorEventArgs"/>
		/// <seealso cref="UltraListView.ColumnClickingInEditMode"/>
		/// <seealso cref="UltraListView.InitializeColumnEditor"/>
		/// <seealso cref="UltraListViewItem.EditorControl"/>
		/// <seealso cref="UltraListView.ItemEditorEndEdit"/>
		/// <seealso cref="UltraListView.ItemEditorBeginEdit"/>
		/// <seealso cref="UltraListView.PerformAction(UltraListViewAction)"/>
		[ LocalizedDescription("LD_P_UltraListViewColumnBase_Editor") ]
		[LocalizedCategory("LC_Behavior")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EmbeddableEditorBase Editor
		{
			get 
			{
				return this.editor;
			}
			set
			{
				if ( this.editor != value )
				{
					// The editor has to be null or support the current datatype
					if ( false == this.VerifyEditor( value, this.DataType ) )
						throw new Exception( SR.GetString("UltraListViewColumnBase_Exception_EditorNotValid") );

					this.editor = value;
					
					this.NotifyPropChange( PropertyIds.Editor );
				}
			}
		}

		private EmbeddableEditorBase	editor = null;

		/// <summary>
		/// Returns true if the Editor property has been set to a non-null value.
		/// </summary>
		/// <seealso cref="Editor"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEditor()
		{
			return this.editor != null;
		}

		/// <summary>
		/// Resets the Editor property to its default value.
		/// </summary>
		/// <seealso cref="Editor"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditor()
		{
			this.Editor = null;
		}
		#endregion // Editor

		#region EditorControl

		/// <summary>
		/// Returns or sets the UltraListView.ItemTextBox used to display or edit a column's items contain. 
		/// </summary>
		/// <remarks>
		/// <p class="body">This is used when the EmbeddableEditor for this column is in edit mode, in order to be able to edit a cell directly within the cell. The calling application can also enable text editing in the list by using the UltraListView.ItemEditorEndEdit and  UltraListView.ItemEditorBeginEdit events. Typically, the ItemTextBox is added by the VS designers, but if you do not use this then you will need to add an ItemTextBox to the UltraListView.EditorControlContainer prior to setting this property.</p>
		/// </remarks>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetEditorControl"/>
		/// <seealso cref="ShouldSerializeEditorControl"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewColumnEditorEventArgs"/>
		/// <seealso cref="UltraListView.ColumnClickingInEditMode"/>
		/// <seealso cref="UltraListView.InitializeColumnEditor"/>
		/// <seealso cref="UltraListViewItem.EditorControl"/>
		/// <seealso cref="UltraListView.ItemEditorEndEdit"/>
		/// <seealso cref="UltraListView.ItemEditorBeginEdit"/>
		/// <seealso cref="UltraListView.PerformAction(UltraListViewAction)"/>
		[ LocalizedDescription("UltraListViewColumnBase_P_EditorControl") ]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(EmbeddableEditorBase.EmbeddableEditorControlConverter))]
		public Control EditorControl
		{
			get
			{
				// The editor control is resolved lazily by name because after deserialization only
				// the name is known; the lookup waits until the owning control has finished
				// initializing and is not being disposed.
				if ( this.editorControl == null 
					&& this.editorControlName != null		
					&& this.Control != null 
					&& this.Control.Initializing == false
					&& this.Control.Disposing == false
					&& this.Control.IsDisposed == false )
				{
					try
					{
						// Search the editor control container recursively for the control name since the
						// control may be nested within another container.
						//
						Control containerToSearch = this.Control.EditorControlContainer;
						Control foundControl = null;

						// With no editor control container the name is still cleared below, so the
						// lookup is tried only once.
						if ( containerToSearch != null )
							foundControl = Utilities.FindContainedControlByName( containerToSearch, this.editorControlName );

						// A found control that does not implement IProvidesEmbeddableEditor is
						// ignored, but the name is cleared anyway, so a later getter call will not
						// search again.
						if ( foundControl is Infragistics.Win.IProvidesEmbeddableEditor )
							this.editorControl = foundControl;

						// Clearing the name ends the lazy lookup whether or not a match was found.
						this.editorControlName = null;
					}
					catch ( System.Security.SecurityException ) {}
				}

				return this.editorControl;
			}
			set 
			{
				if ( value != this.editorControl )
				{
					// The control must implement IProvidabcleEmbeddableEditor if it's not null.
					if ( value != null && false == value is IProvidesEmbeddableEditor )
						throw new ArgumentException( SR.GetString("LER_Exception_ControlMustImplementIProvidesEmbeddableEditor") );

					// The editor has to be null or support the current datatype, or the datatype must be
					// resettable to the editor
					if ( value != null )
					{
						IProvidesEmbeddableEditor editorProvider = value as IProvidesEmbeddableEditor;
						// The editor exposed by the control is checked against DataType the same
						// way as a directly assigned Editor.
						if ( false == this.VerifyEditor( editorProvider.Editor, this.DataType ) )
						{
                            throw new Exception(SR.GetString("UltraListViewColumnBase_Exception_EditorNotValid"));
						}
					}

					this.editorControl = value;
					// An explicit assignment replaces any pending name from deserialization so the
					// lazy lookup never overrides it.
					this.editorControlName = null;
					
					this.NotifyPropChange( PropertyIds.EditorControl );
				}
			}
		}

		private Control editorControl = null;
		private string editorControlName = null;

		/// <summary>
		/// Returns true if the EditorControl property has been set to a non-null value.
		/// </summary>
		/// <seealso cref="EditorControl"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeEditorControl()
		{
			return this.editorControl != null;
		}

		/// <summary>
		/// Resets the EditorControl property to its default value.
		/// </summary>
		/// <seealso cref="EditorControl"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEditorControl()
		{
			this.EditorControl = null;
		}
		#endregion // EditorControl

		#region Format

		/// <summary>
		/// Returns or sets the format used in formatting the values displayed in the column. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// <b>Format</b> allows the programmer to control the appearance of items by using any of the standard .Net format specifiers outlined in the <b>String.Format</b> method. For example, "C" to indicate the currency format, "E" for exponential, "d" for decimal, etc. When editing an item within a list, the programmer can control whether the format mask is applied by using the <b>Format</b> event. 
		/// </p>
		/// </remarks>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetFormat"/>
		/// <seealso cref="ShouldSerializeFormat"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewSubItem.FormattedText"/>
		/// <seealso cref="UltraListView.ColumnClickingInEditMode"/>
		/// <seealso cref="UltraListView.InitializeColumnEditor"/>
		/// <seealso cref="UltraListView.ItemEditorEndEdit"/>
		/// <seealso cref="UltraListView.ItemEditorBeginEdit"/>
		/// <seealso cref="UltraListView.PerformAction(UltraListViewAction)"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_Format")]
		public string Format
		{
			get {  
				// A null field is turned into an empty string on read, so Format never returns
				// null even after ResetFormat assigns null.
				if ( this.format == null)
					this.format = string.Empty;

				return this.format; 
			}
			set 
			{ 
				if ( value != this.format )
				{
					this.format = value;		
					
					this.NotifyPropChange( PropertyIds.Format );
				}
			}
		}

		private string format = string.Empty;

		/// <summary>
		/// Returns true if the Format property has been set to a non-default value.
		/// </summary>
		/// <seealso cref="Format"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeFormat()
		{
			// Null and empty are both treated as the default.
			return null != this.format && this.format.Length > 0;
		}

		/// <summary>
		/// Resets the Format property to its default value, <see cref="Infragistics.Win.UltraWinListView.UltraListViewColumnBase.Format"/>.
		/// </summary>
		/// <seealso cref="Format"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormat()
		{
			this.Format = null;
		}

		#endregion // Format

		#region FormatProvider
		
		/// <summary>
		/// Returns or sets the format provider used to apply specific formats to the values in the cells when they are formatted for display.
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetFormatProvider"/>
		/// <seealso cref="ShouldSerializeFormatProvider"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="FormatProvider"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListView.InitializeColumnEditor"/>
		/// <seealso cref="UltraListView.ItemEditorEndEdit"/>
		/// <seealso cref="UltraListView.ItemEditorBeginEdit"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_FormatProvider")]
		[TypeConverter(typeof(Infragistics.Win.FormatProviderTypeConverter))]
		[Editor(typeof(FormatProviderEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public System.IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
			set
			{
				if ( this.formatProvider != value )
				{
					this.formatProvider = value;

					this.NotifyPropChange( PropertyIds.FormatProvider );
				}
			}
		}

		private System.IFormatProvider formatProvider = null;

		/// <summary>
		/// Returns true if the FormatProvider property has been set to a non-null value.
		/// </summary>
		/// <seealso cref="FormatProvider"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeFormatProvider()
		{
			return this.formatProvider != null;
		}

		/// <summary>
		/// Resets the FormatProvider property to its default value.
		/// </summary>
		/// <seealso cref="FormatProvider"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormatProvider()
		{
			this.FormatProvider = null;
		}
		#endregion // FormatProvider

		#region HeaderAppearance

		/// <summary>
		/// Returns or sets the AppearanceBase object that controls the look of the column headers.
		/// </summary>
		/// <seealso cref="ResetHeaderAppearance"/>
		[LocalizedDescription("UltraListViewColumnBase_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				// The appearance holder is created on first access and hooked for sub-object
				// changes so appearance edits propagate as HeaderAppearance changes.
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The holder's collection is bound to the control's appearances once a control is
				// available, which may be later than creation.
				if ( null == this.headerAppearanceHolder.Collection &&
					 null != this.Control )
				{
					this.headerAppearanceHolder.Collection = this.Control.Appearances;
				}

				return this.headerAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if ( null == this.headerAppearanceHolder.Collection &&
					null != this.Control )
				{
					this.headerAppearanceHolder.Collection = this.Control.Appearances;
				}

				// A property change is raised only when the appearance actually differs.
				if ( value != this.headerAppearanceHolder.Appearance )
				{					
					this.headerAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.HeaderAppearance );
				}
			}
		}

		private AppearanceHolder headerAppearanceHolder = null;

		/// <summary>
		/// Returns true if the HeaderAppearance property has been set to a non-null value.
		/// </summary>
		/// <seealso cref="HeaderAppearance"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHeaderAppearance
		{
			get
			{
				return ( null != this.headerAppearanceHolder && this.headerAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if the HeaderAppearance property has been set to a non-null value.
		/// </summary>
		/// <returns>True if the HeaderAppearance property has been set to a non-null value.</returns>
		/// <seealso cref="HeaderAppearance"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeHeaderAppearance()
		{
			return this.HasHeaderAppearance && null != this.headerAppearanceHolder && this.headerAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Releases the HeaderAppearance object if it has one
		/// </summary>
		/// <seealso cref="HeaderAppearance"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHeaderAppearance()
		{
			// Nothing is raised when there is no appearance to reset.
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HeaderAppearance );
			}
		}
		#endregion //HeaderAppearance

		#region HeaderUIElement

        /// <summary>
        /// Returns the associated <see cref="UltraListViewColumnHeaderUIElement"/> that represents this column or null if there is no such element.
        /// </summary>
        public UltraListViewColumnHeaderUIElement HeaderUIElement
        {
            get
            {
                UltraListView control = this.Control;

                if (control == null)
                    return null;

                UIElement headerElement = control.UIElement;
                if (headerElement == null)
                    return null;

                return headerElement.GetDescendant(typeof(UltraListViewColumnHeaderUIElement), this) as UltraListViewColumnHeaderUIElement;
            }
        }
		#endregion HeaderUIElement

		#region NullText

		/// <summary>
		/// Returns or sets the value which will be displayed in items when the item is null. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetNullText"/>
		/// <seealso cref="ShouldSerializeNullText"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewSubItem.FormattedText"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_NullText")]
		public string NullText
		{
			get {  
				// NullText never returns null; null and empty are both treated as the default.
				if ( this.nullText == null)
					this.nullText = string.Empty;

				return this.nullText; 
			}
			set 
			{ 
				if ( value != this.nullText )
				{
					this.nullText = value;		
					
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		private string nullText = string.Empty;

		/// <summary>
		/// Returns true if the NullText property has been set to a non-default value.
		/// </summary>
		/// <seealso cref="NullText"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeNullText()
		{
			return null != this.nullText && this.nullText.Length > 0;
		}

		/// <summary>
		/// Resets the NullText property to its default value, <see cref="Infragistics.Win.UltraWinListView.UltraListViewColumnBase.NullText"/>.
		/// </summary>
		/// <seealso cref="NullText"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullText()
		{
			this.NullText = string.Empty;
		}
		#endregion // NullText

		#region ShowSortIndicators

		/// <summary>
		/// Returns or sets whether the sorting indicators should be displayed in the column header. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <remarks>
		/// </remarks>
		/// <seealso cref="ResetShowSortIndicators"/>
		/// <seealso cref="ShouldSerializeShowSortIndicators"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="ColumnHeaderClickedEventArgs"/>
		/// <seealso cref="Sorting"/>
		/// <seealso cref="ShowSortIndicators"/>
		/// <seealso cref="SortComparer"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="ColumnSortingEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorting"/>
		/// <seealso cref="ColumnSortedEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorted"/>
		/// <seealso cref="ListViewItemsCollection.Sort()"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_ShowSortIndicators")]
		public DefaultableBoolean ShowSortIndicators
		{
			get {  return this.showSortIndicators; }
			set 
			{ 
				if ( value != this.showSortIndicators )
				{
					this.showSortIndicators = value;		
					
					this.NotifyPropChange( PropertyIds.ShowSortIndicators );
				}
			}
		}

		private DefaultableBoolean showSortIndicators = DefaultableBoolean.Default;

		/// <summary>
		/// Returns true if the ShowSortIndicators property is not set to Default.
		/// </summary>
		/// <returns>True is the ShowSortIndicators property is not set to Default.</returns>
		/// <seealso cref="ShowSortIndicators"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeShowSortIndicators()
		{
			return DefaultableBoolean.Default != this.showSortIndicators;
		}

		/// <summary>
		/// Resets the ShowSortIndicators property to its default state.
		/// </summary>
		/// <seealso cref="ShowSortIndicators"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowSortIndicators()
		{
			this.ShowSortIndicators = DefaultableBoolean.Default;
		}
		#endregion // ShowSortIndicators

		#region SortComparer

		/// <summary>
		/// Returns or sets the IComparer to use to determine which column will be sorted first when they are sorted.
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetSortComparer"/>
		/// <seealso cref="ShouldSerializeSortComparer"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="ColumnHeaderClickedEventArgs"/>
		/// <seealso cref="Sorting"/>
		/// <seealso cref="ShowSortIndicators"/>
		/// <seealso cref="SortComparer"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="ColumnSortingEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorting"/>
		/// <seealso cref="ColumnSortedEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorted"/>
		/// <seealso cref="ListViewItemsCollection.Sort()"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IComparer SortComparer
		{
			get 
			{
				return this.sortComparer;
			}
			set
			{
				if (this.sortComparer != value)
				{
					this.sortComparer = value;

					// The extra null argument passes no nested change info.
					this.NotifyPropChange( PropertyIds.SortComparer, null );
				}
			}
		}

		private IComparer sortComparer = null;
	
		/// <summary>
		/// Returns true if the SortComparer property has been set to a non-null value.
		/// </summary>
		/// <seealso cref="SortComparer"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSortComparer()
		{
			return this.sortComparer != null;
		}

		/// <summary>
		/// Resets the SortComparer property to its default value.
		/// </summary>
		/// <seealso cref="SortComparer"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSortComparer()
		{
			this.SortComparer = null;
		}
		#endregion // SortComparer

		#region Sorting

		/// <summary>
		/// Returns or sets the sorting applied to this column.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Setting this property may clear any sorting applied to other columns.</p>
		/// </remarks>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <remarks>
		/// </remarks>
		/// <seealso cref="ResetSorting"/>
		/// <seealso cref="ShouldSerializeSorting"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="ColumnHeaderClickedEventArgs"/>
		/// <seealso cref="Sorting"/>
		/// <seealso cref="ShowSortIndicators"/>
		/// <seealso cref="SortComparer"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="ColumnSortingEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorting"/>
		/// <seealso cref="ColumnSortedEventArgs"/>
		/// <seealso cref="UltraListView.ColumnSorted"/>
		/// <seealso cref="ListViewItemsCollection.Sort()"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_Sorting")]
		public Sorting Sorting
		{
			get {  return this.sorting; }
			set 
			{ 
				if ( value != this.sorting )
				{
					this.SortHelper( value );
				}
			}
		}

		private Sorting sorting = Sorting.None;

		/// <summary>
		/// Returns true if the Sorting property has been set to a non-default value.
		/// </summary>
		/// <seealso cref="Sorting"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSorting()
		{
			return this.sorting != Sorting.None;
		}

		/// <summary>
		/// Resets the Sorting property to its default value, <see cref="Infragistics.Win.UltraWinListView.Sorting.None"/>.
		/// </summary>
		/// <seealso cref="Sorting"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSorting()
		{
			this.Sorting = Sorting.None;
		}
		#endregion // Sorting

		#region Text

		/// <summary>
		/// Returns or sets the text that will display in the column header. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetText"/>
		/// <seealso cref="ShouldSerializeText"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewSubItem.FormattedText"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListView.Columns"/>
		/// <seealso cref="ColumnEventArgs"/>
		[LocalizedDescription("UltraListViewColumnBase_P_Text")]
		[LocalizedCategory("LC_Behavior")]
		public string Text
		{
			get 
			{ 
				// Text never returns null; null and empty are both treated as the default.
				if (null == this.text)
					this.text = string.Empty; 

				return this.text; 
			}
			set
			{
				if ( value != this.text )
				{
					this.text = value;				
	
					this.NotifyPropChange(PropertyIds.Text);
				}
			}
		}

		private string text = string.Empty;

		/// <summary>
		/// Returns true if the Text property has been set to a non-default value.
		/// </summary>
		/// <seealso cref="Text"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeText()
		{
			return null != this.text && this.text.Length > 0;
		}

		/// <summary>
		/// Resets the Text property to its default value, <see cref="Infragistics.Win.UltraWinListView.UltraListViewColumnBase.Text"/>.
		/// </summary>
		/// <seealso cref="Text"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetText()
		{
			this.Text = string.Empty;
		}

		#endregion // Text

		#region TextResolved

		/// <summary>
		/// Returns the text for the column.
		/// </summary>
		/// <seealso cref="Text"/>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public string TextResolved
		{
			get
			{
				return this.SettingsResolved.Text;
			}
		}
		#endregion // TextResolved

		#region ValueList

		/// <summary>
		/// Specifies a ValueList to use for populating the valid values in a column when the column is put in edit mode.
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <remarks>
		/// </remarks>
		/// <seealso cref="ResetValueList"/>
		/// <seealso cref="ShouldSerializeValueList"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewColumnEditorEventArgs"/>
		/// <seealso cref="UltraListView.ColumnClickingInEditMode"/>
		/// <seealso cref="UltraListView.InitializeColumnEditor"/>
		/// <seealso cref="Infragistics.Win.ValueList"/>
		/// <seealso cref="Infragistics.Win.ValueList.ValueListItems"/>
		/// <seealso cref="Infragistics.Win.ValueListItemsCollection"/>
		/// <seealso cref="Infragistics.Win.ValueListItem"/>
		/// <seealso cref="ValueList"/>
		[ LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewColumnBase_P_ValueList")]
		[Editor(typeof(ValueListEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(IValueListTypeConverter))]
		public Infragistics.Win.IValueList ValueList
		{
			get
			{
				return this.valueList;
			}
			set
			{
				if ( this.valueList != value )
				{
					// Events are unhooked from the old list before it is replaced so it stops
					// forwarding changes to this column.
					this.HookValueListEvents( this.valueList, false );
					this.valueList = value;
					this.HookValueListEvents( this.valueList, true );

					this.NotifyPropChange( PropertyIds.ValueList );
				}
			}
		}

		private Infragistics.Win.IValueList valueList = null;

		/// <summary>
		/// Returns true if the ValueList property has been set to a non-null value.
		/// </summary>
		/// <seealso cref="ValueList"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeValueList()
		{
			return this.valueList != null;
		}

		/// <summary>
		/// Resets the ValueList property to its default value.
		/// </summary>
		/// <seealso cref="ValueList"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValueList()
		{
			this.ValueList = null;
		}

		internal void InitializeValueList( )
		{
			// Needs both a list and a control; a list that is not a ValueList gets no appearances
			// or hooks here.
			if ( null != this.valueList && null != this.Control )
			{
				ValueList valueList = this.valueList as ValueList;

				if ( null != valueList )
				{
					valueList.InitAppearances( this.Control.Appearances );
					// Hooking here again after the setter already hooked adds a second handler, so
					// each change may be forwarded more than once.
					this.HookValueListEvents( valueList, true );
				}
			}
		}

		private void HookValueListEvents( IValueList valueList, bool hook )
		{
			ValueList vl = valueList as ValueList;

			if ( null != vl )
			{
				if ( hook )
				{
					// hook to prop change events for the appearance
					vl.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnValueListChanged);
				}
				else
					vl.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnValueListChanged);
			}
		}

		private void OnValueListChanged( PropChangeInfo pci )
		{
			// The ValueList change is wrapped so listeners see it as a ValueList change on this
			// column, with the original change nested.
			PropChangeInfo pci2 = new PropChangeInfo( this, PropertyIds.ValueList, pci );
			this.OnSubObjectPropChanged( pci2 );
		}
		#endregion // ValueList

		#region VisiblePositionInDetailsView

		/// <summary>
		/// Returns or sets where the column is positioned in the header. 
		/// </summary>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetVisiblePositionInDetailsView"/>
		/// <seealso cref="ShouldSerializeVisiblePositionInDetailsView"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewSubItem.FormattedText"/>
		/// <seealso cref="UltraListView.Columns"/>
		/// <seealso cref="ColumnEventArgs"/>
		[LocalizedDescription("UltraListViewColumnBase_P_VisiblePositionInDetailsView")]
		[LocalizedCategory("LC_Behavior")]
		public int VisiblePositionInDetailsView
		{
			get {  return this.visiblePositionInDetailsView; }
			set 
			{ 
				if ( value != this.visiblePositionInDetailsView )
				{
					this.visiblePositionInDetailsView = value;		
					
					this.NotifyPropChange( PropertyIds.VisiblePositionInDetailsView );
				}
			}
		}

		/// <summary>
		/// -1 marks a position that was never set; ShouldSerializeVisiblePositionInDetailsView
		/// treats only -1 as default.
		/// </summary>
		private int visiblePositionInDetailsView = UltraListViewColumnBase.defaultVisiblePosition;

		/// <summary>
		/// Returns true if the VisiblePositionInDetailsView property is not set to default position.
		/// </summary>
		/// <returns>True is the VisiblePositionInDetailsView property is not set to default position.</returns>
		/// <seealso cref="VisiblePositionInDetailsView"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeVisiblePositionInDetailsView()
		{
			return UltraListViewColumnBase.defaultVisiblePosition != this.visiblePositionInDetailsView;
		}

		/// <summary>
		/// Resets the VisiblePositionInDetailsView property to default position.
		/// </summary>
		/// <seealso cref="VisiblePositionInDetailsView"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetVisiblePositionInDetailsView()
		{
			this.VisiblePositionInDetailsView = UltraListViewColumnBase.defaultVisiblePosition;
		}

		#endregion // VisiblePositionInDetailsView

		#region Width

		/// <summary>
		/// Returns or sets the width of the column. 
		/// </summary>
		/// <remarks>If the width is adjusted by the user's, then the <see cref="UltraListView.ColumnResized"/> event is fired after the user has resized the column. Any minimum or maximum width restrictions will be applied to the column prior to reporting the change to the <see cref="UltraListView.ColumnResized"/> event.</remarks>
		/// <value>The new value to set. If this value is the same as the current value, then no action is taken.</value>
		/// <seealso cref="ResetWidth"/>
		/// <seealso cref="ShouldSerializeWidth"/>
		/// <seealso cref="AllowMoving"/>
		/// <seealso cref="AllowSizing"/>
		/// <seealso cref="AllowSorting"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="Editor"/>
		/// <seealso cref="EditorControl"/>
		/// <seealso cref="Format"/>
		/// <seealso cref="NullText"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="Text"/>
		/// <seealso cref="MainColumn"/>
		/// <seealso cref="SubItemColumns"/>
		/// <seealso cref="UltraListViewSubItemColumn"/>
		/// <seealso cref="UltraListViewItem.SubItems"/>
		/// <seealso cref="UltraListViewSubItem.Value"/>
		/// <seealso cref="UltraListViewSubItem.FormattedText"/>
		/// <seealso cref="UltraListView.Columns"/>
		/// <seealso cref="ColumnEventArgs"/>
		/// <seealso cref="UltraListView.ColumnResized"/>
		[ LocalizedDescription("UltraListViewColumnBase_P_Width")]
		[LocalizedCategory("LC_Behavior")]
		public int Width
		{
			get {  return this.width; }
			set 
			{ 
				if ( value != this.width )
				{
					// The field is stored before ColumnResized fires so handlers read the new
					// width.
					this.width = value;
					
					UltraListView control = this.Control;

					if ( control != null )
					{
						// ColumnResized fires for any width change with an owning control,
						// including programmatic sets and ResetWidth, not only user resizing.
						ColumnResizedEventArgs e = new ColumnResizedEventArgs( this );
						control.EventManager.FireEvent(UltraListViewEventIds.ColumnResized, e);
					}

					this.NotifyPropChange( PropertyIds.Width );
				}
			}
		}

		/// <summary>
		/// -1 marks a width that was never set; ShouldSerializeWidth treats only -1 as default.
		/// </summary>
		private int width = UltraListViewColumnBase.defaultWidth;

		/// <summary>
		/// Returns true if the Width property is not set to default width.
		/// </summary>
		/// <returns>True is the Width property is not set to default width.</returns>
		/// <seealso cref="Width"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeWidth()
		{
			return UltraListViewColumnBase.defaultWidth != this.width;
		}

		/// <summary>
		/// Resets the Width property to default width.
		/// </summary>
		/// <seealso cref="Width"/>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetWidth()
		{
			this.Width = UltraListViewColumnBase.defaultWidth;
		}
		#endregion // Width

		#region SettingsResolved

		internal ColumnSettingsResolved SettingsResolved
		{
			get 
			{
				// Resolved settings are created once on first use and cached for the column's
				// lifetime.
				if ( null == this.settingsResolved )				
					this.settingsResolved = new ColumnSettingsResolved(this);

				return this.settingsResolved;
			}
		}

		private ColumnSettingsResolved settingsResolved = null;
		#endregion // SettingsResolved

		#region Column Header AccessibilityObect

		/// <summary>
		/// Gets the AccessibilityObject for this column's header
		/// </summary>
		/// <seealso cref="ColumnHeaderAccessibleObject"/>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				// Without an owning control null is returned and nothing is cached, so a later
				// call can still create the object.
				if (this.accessibilityObject == null)
				{
					UltraListView control = this.Control;

					if (control != null)
						this.accessibilityObject = control.CreateAccessibilityInstance(this);
				}

				return this.accessibilityObject;
			}
		}

		private AccessibleObject accessibilityObject = null;

		/// <summary>
		/// Encapsulates access to the accessibility information for a list's column header.
		/// </summary>
		public class ColumnHeaderAccessibleObject : AccessibleObjectWrapper
		{
			private UltraListViewColumnBase	column;

			/// <summary>
			/// Initializes a new <see cref="ColumnHeaderAccessibleObject"/>
			/// </summary>
			public ColumnHeaderAccessibleObject (UltraListViewColumnBase column)
			{
				if (column == null)
					throw new ArgumentNullException("column");

				this.column = column;
			}

			/// <summary>
			/// Gets the rectangle that represents the location of the column on the screen.
			/// </summary>
			/// <seealso cref="AccessibleObject.Bounds"/>
			public override Rectangle Bounds
			{
				get
				{
					// With no header element the bounds stay empty, and an empty rectangle makes
					// State report Offscreen.
					Rectangle bounds = Rectangle.Empty;
					UIElement headerElement = this.column.HeaderUIElement;

					if (headerElement != null)
						bounds = headerElement.Rect;

					Control control = this.column.Control;

					// Element bounds are in control client coordinates and are converted to screen
					// coordinates for accessibility clients.
					if (control != null)
						bounds = control.RectangleToScreen(bounds);

					return bounds;
				}
			}

			/// <summary>
			/// Gets a string that describes the default action of the object.
			/// </summary>
			/// <value>
			/// If this object supports a default action, then a String that describes the default action for the object. If not, null.
			/// </value>
			/// <seealso cref="AccessibleObject.DefaultAction"/>
			public override string DefaultAction
			{
				get
				{
					// The default action is offered only when the resolved settings allow sorting,
					// matching DoDefaultAction.
					if (this.Column.SettingsResolved.AllowSorting)
						return SR.GetString("Accessibility_DefaultAction_ColumnHeader_Sort");

					return null;
				}
			}

			/// <summary>
			/// Performs the default action associated with this accessible object.
			/// </summary>
			/// <seealso cref="AccessibleObject.DoDefaultAction"/>
			public override void DoDefaultAction()
			{
				// sorting is performed by the control so use that to dictate whether we
				// can do the action or not
				if (this.Column.SettingsResolved.AllowSorting)
					this.column.SortHelper();
			}

			/// <summary>
			/// Gets the AccessibleObject at the specified 0-based index
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public override AccessibleObject GetChild(int index)
			{
				return null;
			}

			/// <summary>
			/// Returns the number of children of this object.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				return 0;
			}

			/// <summary>
			/// Gets the control used for marshalling calls into the UI thread
			/// </summary>
			/// <seealso cref="AccessibleObjectWrapper.GetMarshallingControl"/>
			protected override Control GetMarshallingControl()
			{
				return this.column.Control;
			}

			/// <summary>
			/// Gets or sets the name of the accessible column header.
			/// </summary>
			/// <value>
			/// The name of the accessible column header.
			/// </value>
			/// <remarks>Unlike other implementations of AccessibleObject the name of a column will 
			/// be the text of the column header and will not describe the purpose of the column. 
			/// This is because the column simply represents a value and the 'purpose' of the
			/// column may vary for each item (i.e. when the columns are virtualized)</remarks>
			/// <seealso cref="AccessibleObjectWrapper.Name"/>
			public override string Name
			{
				get
				{
					// An explicitly set accessible name wins; an empty name falls back to the
					// resolved column text.
					string name = base.Name;

					if (name != null && name.Length > 0)
						return name;

					return this.column.TextResolved;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates from the current column header to the next column header
			/// </summary>
			/// <param name="navdir"></param>
			/// <returns></returns>
			/// <seealso cref="AccessibleObject.Navigate"/>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.Next:
					{
						// Next and Previous walk the visible columns of the control; a column not
						// in that list has no neighbours.
						int index = this.GetVisibleColumnIndex();

						if (index < 0)
							return null;

						index++;

						// The parent's child index is assumed to match the visible column index.
						if (index < this.Parent.GetChildCount())
							return this.Parent.GetChild(index);

						return null;
					}
					case AccessibleNavigation.Previous:
					{
						int index = this.GetVisibleColumnIndex();

						if (index < 0)
							return null;

						index--;

						if (index >= 0)
							return this.Parent.GetChild(index);

						return null;
					}
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
					{
						return null;
					}
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						// for spatial navigation we should delegate to the 
						// header and let it decide how to handle the call
						//
						UltraListViewColumnHeaderUIElement headerElement = this.column.HeaderUIElement;
						return headerElement != null ? headerElement.Navigate(navdir) : null;
				}

				return base.Navigate(navdir);
			}

			/// <summary>
			/// Returns the parent accessible object for this column header.
			/// </summary>
			/// <seealso cref="AccessibleObjectWrapper.Parent"/>
			public override AccessibleObject Parent
			{
				get
				{
					// Requires the column to be owned by a control.
					return this.column.Control.AccessibilityObject;
				}
			}

			/// <summary>
			/// Returns the accessible role for this column
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.ColumnHeader; }
			}

			/// <summary>
			/// Gets the state of this column
			/// </summary>
			/// <seealso cref="AccessibleObjectWrapper.State"/>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					if (this.Bounds.IsEmpty)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

			/// <summary>
			/// Gets or sets the value of an accessible object.
			/// </summary>
			/// <value>
			/// The value of the accessible object, or null if not assigned.
			/// </value>
			/// <seealso cref="AccessibleObjectWrapper.Value"/>
			public override string Value
			{
				get
				{
					return this.column.TextResolved;
				}
				set
				{
					// Assigning the accessible value changes the column's Text, which raises the
					// usual property change.
					this.column.Text = value;
				}
			}

			/// <summary>
			/// Returns the index of the column in the Visible columns collection.
			/// </summary>
			/// <returns></returns>
			private int GetVisibleColumnIndex()
			{
				// Returns -1 when the column is not among the visible columns.
				int index = this.column.Control.VisibleColumns.IndexOf(this.column);

				return index;
			}

			/// <summary>
			/// Returns the associated column.
			/// </summary>
			public UltraListViewColumnBase Column
			{
				get { return this.column; }
			}
		}

		#endregion //Column Header AccessibilityObect	
	
		#region Control
		/// <summary>
		/// Returns the UltraListView control that owns the column.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract Infragistics.Win.UltraWinListView.UltraListView Control 
		{
			get;
		}
		#endregion


		#endregion // Properties

		#region Methods
		
		#region Reset

		/// <summary>
		/// Resets all serializable properties to their default values.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetAllowMoving();
			this.ResetAllowSizing();
			this.ResetAllowSorting();
			this.ResetDataType();
			this.ResetEditor();
			this.ResetEditorControl();
			this.ResetFormat();
			this.ResetFormatProvider();
			this.ResetHeaderAppearance();
			// Key and Tag are reset through the base class along with this class's own properties.
			this.ResetKey();
			this.ResetNullText();
			this.ResetShowSortIndicators();
			this.ResetSortComparer();
			this.ResetSorting();
			this.ResetTag();
			this.ResetText();
			this.ResetValueList();
			this.ResetVisiblePositionInDetailsView();
			this.ResetWidth();
		}
		#endregion // Reset		

		#region ShouldSerialize

		/// <summary>
		/// Indicates whether any of the properties on this object are 
		/// not set to their default values and should be serialized.
		/// </summary>
		/// <returns>A boolean value that indicates whether any of the properties are not set to their default values.</returns>
		public virtual bool ShouldSerialize()
		{
			// Short-circuits on the first property that differs from its default.
			return this.ShouldSerializeAllowMoving()
				|| this.ShouldSerializeAllowSizing()
				|| this.ShouldSerializeAllowSorting()
				|| this.ShouldSerializeDataType()
				|| this.ShouldSerializeEditor()
				|| this.ShouldSerializeEditorControl()
				|| this.ShouldSerializeFormat()
				|| this.ShouldSerializeFormatProvider()
				|| this.ShouldSerializeHeaderAppearance()
				|| this.ShouldSerializeKey()
				|| this.ShouldSerializeNullText()
				|| this.ShouldSerializeShowSortIndicators()
				|| this.ShouldSerializeSortComparer()
				|| this.ShouldSerializeSorting()
				|| this.ShouldSerializeTag()
				|| this.ShouldSerializeText()
				|| this.ShouldSerializeValueList()
				|| this.ShouldSerializeVisiblePositionInDetailsView()
				|| this.ShouldSerializeWidth();
		}
		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		///
		/// <summary>
		/// This method is called when a property on a subobject that this object 
		/// had been listening for has changed.
		/// </summary>
		/// <param name="propChange">Struct describing the source of the prop change</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			PropertyIds propId = PropertyIds.Unused; ;

			// A change from the root header appearance is reported as HeaderAppearance; other
			// sub-object changes keep their own property id, and ids of another type are only
			// passed to the base.
			if ( propChange.Source is AppearanceBase &&
				 this.HasHeaderAppearance && propChange.Source == this.headerAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.HeaderAppearance;
			}
			else if ( propChange.PropId is PropertyIds )
			{
				propId = (PropertyIds)propChange.PropId;
			}

			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			base.OnSubObjectPropChanged( propChange );
		}
		#endregion //OnSubObjectPropChanged

		#region ToString
		/// <summary>
		/// Returns a string representation of the column combining the key and text.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// The prefix is fixed text and is the same for every column type derived from this
			// base.
			sb.Append("SubItemColumn: {");
			sb.AppendFormat("Key[{0}], Text[{1}]", this.Key, this.Text);
			sb.Append("}");

			return sb.ToString();
		}
		#endregion // ToString	

		#region Sorting Properties and Methods

		#region NextSortValue

		private Sorting NextSortValue
		{
			get 
			{
				Sorting currentValue = this.Sorting;

				Sorting nextSortValue = currentValue;

				// Cycles None to Ascending, Ascending to Descending and Descending back to
				// Ascending; a sorted column never returns to None by this path. Any other value
				// is returned unchanged, which makes SortHelper a no-op.
				switch ( currentValue )
				{
					case Sorting.None:
					case Sorting.Descending:
						nextSortValue = Infragistics.Win.UltraWinListView.Sorting.Ascending;
						break;
					case Sorting.Ascending:
						nextSortValue = Infragistics.Win.UltraWinListView.Sorting.Descending;
						break;
				}

				return nextSortValue;
			}
		}
		#endregion // NextSortValue

		#region SortHelper()
		internal void SortHelper()
		{
			// Used by header clicks and the accessible default action to advance to the next
			// direction in the cycle.
			this.SortHelper( this.NextSortValue );
		}
		#endregion // SortHelper()

		#region SortHelper( Sorting newValue )

		internal void SortHelper( Sorting newValue )
		{
			// Without an owning control no ColumnSorting or ColumnSorted event fires and other
			// columns keep their sorting; only this column's field changes.
			if ( this.sorting != newValue )
			{
				UltraListView control = this.Control;

				// Fire the Sorting event instantiate the UltraListViewColumnSortingEvent event arguments
				//
				if ( null != control )
				{
					ColumnSortingEventArgs e = new ColumnSortingEventArgs( this, newValue );
					control.EventManager.FireEvent( UltraListViewEventIds.ColumnSorting, e );

					if ( e.Cancel )
						return;

					// Use the new value from the event
					// 
					newValue = e.NewValue;

					// Clear the sorting of other columns
					//
					this.ClearAllSorting();
				}

				// Determine if a property change notification should be sent when we're done
				//
				bool notify = ( newValue != this.sorting );

				// Now set the col's direction equal to the newValue
				//
				this.sorting = newValue;

				// Fire the Sorted event instantiate the UltraListViewColumnSortedEvent event arguments
				//
				if ( null != control )
				{
					ColumnSortedEventArgs e = new ColumnSortedEventArgs( this );
					control.EventManager.FireEvent( UltraListViewEventIds.ColumnSorted, e );
				}

				// Fire the property change notification if the value of Sorting actually changed
				//
				if ( notify ) 
					this.NotifyPropChange( PropertyIds.Sorting );
			}
		}
		#endregion // SortHelper( Sorting newValue )

		#region ClearAllSorting
		private void ClearAllSorting()
		{
			UltraListView control = this.Control;

			if ( null == control )
				return;

			// MainColumn
			//
			if ( control.MainColumn != this )
				control.MainColumn.sorting = Sorting.None;
			
			// SubItemColumns
			//
			for ( int index = 0; index < control.SubItemColumns.Count; index++ )
			{
				UltraListViewSubItemColumn col = control.SubItemColumns[ index ];
				
				if ( col != this )
					col.sorting = Sorting.None;
			}

		}
		#endregion // ClearAllSorting

		#endregion // Sorting Properties and Methods

		#region VerifyEditor

		/// <summary>
		/// A null editor is accepted for any type; otherwise the editor's CanRenderType decides.
		/// </summary>
		private bool VerifyEditor( Infragistics.Win.EmbeddableEditorBase editor, Type dataType )
		{
			// A null editor is always valid
			//
			if ( editor == null )
				return true;

			if ( false == editor.CanRenderType(dataType) )
				return false;

			return true;
		}
		
		#endregion // VerifyEditor

		#region Serialization

		#region GetObjectData
		/// <summary>
		/// This method supports the .NET Framework infrastructure and is not intended to be called directly from your code.
		/// </summary>
		/// <param name="info">SerializationInfo object</param>
		/// <param name="context">StreamingContext object</param>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if ( this.ShouldSerializeAllowMoving() )
				Utils.SerializeProperty(info, "AllowMoving", this.AllowMoving);

			if ( this.ShouldSerializeAllowSizing() )
				Utils.SerializeProperty(info, "AllowSizing", this.AllowSizing);

			if ( this.ShouldSerializeAllowSorting() )
				Utils.SerializeProperty(info, "AllowSorting", this.AllowSorting);

			if ( this.ShouldSerializeDataType() )
				Utils.SerializeProperty(info, "DataType", this.DataType);

			if ( this.ShouldSerializeEditor() )
				Utils.SerializeProperty(info, "Editor", this.Editor);

			// The ItemTextBox needs to be serialized by name only and never as a ctrl
			//
			if ( this.ShouldSerializeEditorControl() )
				Utils.SerializeProperty(info, "EditorControlName", this.EditorControl.Name);
			else if ( this.editorControlName != null && this.editorControlName.Length > 0 )
				Utils.SerializeProperty(info, "EditorControlName", this.editorControlName);


			if ( this.ShouldSerializeFormat() )
				Utils.SerializeProperty(info, "Format", this.Format);

			// A format provider whose type is not serializable is silently left out of the stream.
			if ( this.ShouldSerializeFormatProvider() && this.FormatProvider.GetType().IsSerializable )
				Utils.SerializeProperty(info, "FormatProvider", this.FormatProvider);

			if ( this.ShouldSerializeHeaderAppearance() )
				Utils.SerializeProperty(info, "HeaderAppearance", this.headerAppearanceHolder);

			if ( this.ShouldSerializeKey() )
				Utils.SerializeProperty(info, "Key", this.Key);

			if ( this.ShouldSerializeNullText() )
				Utils.SerializeProperty(info, "NullText", this.NullText);

			if ( this.ShouldSerializeShowSortIndicators() )
				Utils.SerializeProperty(info, "ShowSortIndicators", this.ShowSortIndicators);

			if ( this.ShouldSerializeSortComparer() )
				Utils.SerializeProperty(info, "SortComparer", this.SortComparer);

			if ( this.ShouldSerializeSorting() )
				Utils.SerializeProperty(info, "Sorting", this.Sorting);

			if (this.ShouldSerializeTag() )
				this.SerializeTag(info, "Tag");

			if ( this.ShouldSerializeText() )
				Utils.SerializeProperty(info, "Text", this.Text);

			if ( this.ShouldSerializeValueList() )
				Utils.SerializeProperty(info, "ValueList", this.ValueList);

			if ( this.ShouldSerializeVisiblePositionInDetailsView() )
				Utils.SerializeProperty(info, "VisiblePositionInDetailsView", this.VisiblePositionInDetailsView);

			if ( this.ShouldSerializeWidth() )
				Utils.SerializeProperty(info, "Width", this.Width);
		}
		#endregion // GetObjectData

		#region Constructor
		
		/// <summary>
		/// UltraListViewColumnBase deserialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UltraListViewColumnBase( SerializationInfo info, StreamingContext context )
		{
			// Reset the members
			//
			this.allowMoving = DefaultableBoolean.Default;
			this.allowSizing = DefaultableBoolean.Default;
			this.allowSorting = DefaultableBoolean.Default;
			this.dataType = typeof(object);
			this.editor = null;
			this.editorControl = null;
			this.editorControlName = null;
			this.format = string.Empty;
			this.formatProvider = null;
			this.headerAppearanceHolder = null;
			this.nullText = string.Empty;
			this.showSortIndicators = DefaultableBoolean.Default;
			this.sortComparer = null;
			this.sorting = Sorting.None;
			this.text = string.Empty;
			this.valueList = null;
			this.visiblePositionInDetailsView = UltraListViewColumnBase.defaultVisiblePosition;
			this.width = UltraListViewColumnBase.defaultWidth;
			this.settingsResolved = null;
			this.accessibilityObject = null;

			// Clear structures
			//
			this.Reset();

			SerializationEntry entry;
			SerializationInfoEnumerator iter = info.GetEnumerator();
			while ( iter.MoveNext() )
			{
				entry = iter.Current;
				// Unknown entry names fall through the switch unread, so a stream with extra or
				// renamed entries still loads; only the listed names restore a value.
				switch (entry.Name)
				{
					case "AllowMoving":
					{
						this.allowMoving = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.allowMoving);
						break;
					}
					case "AllowSizing":
					{
						this.allowSizing = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.allowSizing);
						break;
					}
					case "AllowSorting":
					{
						this.allowSorting = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.allowSorting);
						break;
					}
					case "DataType":
					{
						this.dataType = (System.Type)Utils.DeserializeProperty(entry, typeof(System.Type), this.dataType);
						break;
					}
					case "Editor":
					{
						this.editor = (EmbeddableEditorBase)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.EmbeddableEditorBase), this.editor);
						break;
					}
					case "EditorControlName":
					{
						this.editorControlName = (string)Utils.DeserializeProperty(entry, typeof(string), this.editorControlName);
						break;
					}
					case "Format":
					{
						this.format = (string)Utils.DeserializeProperty(entry, typeof(string), this.format);
						break;
					}
					case "FormatProvider":
					{
						this.formatProvider = (System.IFormatProvider)Utils.DeserializeProperty(entry, typeof(System.IFormatProvider), this.formatProvider);
						break;
					}
					case "HeaderAppearance":
					{
						// A stored appearance holder replaces the field outright; its change
						// handler is attached later in OnDeserialization.
						this.headerAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
						break;
					}
					case "Key":
					{
						// Key is set through the property, unlike the other members, which are
						// written to their fields and skip validation and notifications.
						this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
						break;
					}
					case "NullText":
					{
						this.nullText = (string)Utils.DeserializeProperty(entry, typeof(string), this.nullText);
						break;
					}
					case "ShowSortIndicators":
					{
						this.showSortIndicators = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showSortIndicators);
						break;
					}
					case "SortComparer":
					{
						this.sortComparer = (System.Collections.IComparer)Utils.DeserializeProperty(entry, typeof(System.Collections.IComparer), this.sortComparer);
						break;
					}
					case "Sorting":
					{
						this.sorting = (Sorting)Utils.DeserializeProperty(entry, typeof(Sorting), this.sorting);
						break;
					}
					case "Tag":
					{
						// The tag is read from the info by name rather than from the current
						// entry.
						this.DeserializeTag(info, "Tag");
						break;
					}
					case "Text":
					{
						this.text = (string)Utils.DeserializeProperty(entry, typeof(string), this.text);
						break;
					}
					case "ValueList":
					{
						this.valueList = (Infragistics.Win.IValueList)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.IValueList), this.valueList);
						break;
					}
					case "VisiblePositionInDetailsView":
					{
						this.visiblePositionInDetailsView = (int)Utils.DeserializeProperty(entry, typeof(int), this.visiblePositionInDetailsView);
						break;
					}
					case "Width":
					{
						this.width = (int)Utils.DeserializeProperty(entry, typeof(int), this.width);
						break;
					}
				}
			}
		}
		#endregion // Constructor
		#region OnDeserialization
		/// <summary>
		/// Called when the deserialization has completed
		/// </summary>
		protected virtual void OnDeserialization(object sender)
		{
			// hook to prop change events for the headerAppearanceHolder
			//

			if ( null != this.headerAppearanceHolder )
				this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

		}

		#endregion // OnDeserialization

		#region OnDispose
		/// <summary>
		/// Disposes the subobject and removes it from the main collection.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.headerAppearanceHolder )
			{
				// The handler is removed before the holder is dropped so the holder no longer
				// calls back into a disposed column.
				this.headerAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.headerAppearanceHolder = null;
			}

			this.HookValueListEvents( this.ValueList, false );

			base.OnDispose();
		}
		#endregion // OnDispose

		#endregion // Serialization
        #endregion // Methods

        #region ISelectableItem Members

        bool ISelectableItem.IsSelected
        {
            // Always reports selected; selectability and dragging depend on the resolved
            // AllowMoving and AllowSorting settings.
            get { return true; }
        }

        bool ISelectableItem.IsSelectable
        {
            get
            {
                return this.SettingsResolved.AllowMoving || this.SettingsResolved.AllowSorting;
            }
        }

        bool ISelectableItem.IsDraggable
        {
            get
            {
                return this.SettingsResolved.AllowMoving || this.SettingsResolved.AllowSorting;
            }
        }

        bool ISelectableItem.IsTabStop
        {
            get
            {
                // Column headers are never tab stops.
                return false;
            }
        }

        #endregion

		#region IValueListsCollectionProvider Members

		Control IValueListsCollectionProvider.Control
		{
			get { return this.Control; }
		}

		ValueListsCollection IValueListsCollectionProvider.ValueLists
		{
			// Always null, so this column supplies no value lists collection of its own.
			get { return null; }
		}
		#endregion                
	}
	#endregion // UltraListViewColumnBase
}
