using System;
using System.ComponentModel ;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Base class for UltraListViewIconicViewSettingsBase classes
	/// </summary>
	[Serializable()]
	public abstract class UltraListViewIconicViewSettingsBase
		: UltraListViewSettingsBase
	{
		#region Member Variables

		/// <summary>
		/// Alignment starts at defaultAlignment, which is the value ShouldSerializeAlignment
		/// compares against, so a fresh instance persists nothing for it.
		/// </summary>
		private ItemAlignment		alignment			= defaultAlignment;
		/// <summary>
		/// Size.Empty marks "no explicit item size"; ShouldSerializeItemSize and ResetItemSize both
		/// treat IsEmpty as the default.
		/// </summary>
		private Size				itemSize			= Size.Empty;
		/// <summary>
		/// A value of -1 means the label may wrap to any number of lines; only a value other than
		/// defaultMaxLines is persisted.
		/// </summary>
		private int					maxLines			= defaultMaxLines;
		/// <summary>
		/// Size.Empty marks "no explicit spacing"; it is the value ResetSpacing restores and the
		/// one ShouldSerializeSpacing skips.
		/// </summary>
		private Size				spacing				= Size.Empty;
		private TextAreaAlignment	textAreaAlignment	= TextAreaAlignment.Default;

		/// <summary>
		/// This is shared by the field initializer, ResetMaxLines and ShouldSerializeMaxLines, so
		/// changing it moves the default in all three places at once.
		/// </summary>
		internal static readonly int			defaultMaxLines = -1;
		internal static readonly ItemAlignment	defaultAlignment = ItemAlignment.LeftToRight;

		#endregion // Member Variables	
	
		#region Constructor

		/// <summary>
		/// Creates a new instance of the UltraListViewIconicViewSettingsBase class.
		/// </summary>
		public UltraListViewIconicViewSettingsBase() : base()
		{
		}

		internal UltraListViewIconicViewSettingsBase(UltraListView control) : base( control )
		{
		}

		#endregion // Constructor

		#region Properties




		#region Alignment

		/// <summary>
		/// Gets or sets the relative order in which the display items are arranged.
		/// </summary>
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_Alignment")]
		[LocalizedCategory("LC_Behavior")]
		public ItemAlignment Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				// Setting the same value again raises no change notification, which keeps
				// redundant layout updates away from listeners.
				if ( value != this.alignment )
				{
					this.alignment = value;
					this.NotifyPropChange( PropertyIds.Alignment );
				}
			}
		}

		/// <summary>
		/// Determines whether the Alignment property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAlignment()
		{
			return this.alignment != defaultAlignment;
		}

		/// <summary>
		/// Resets the Alignment property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAlignment()
		{
			// Resetting through the property rather than the field means a reset raises a change
			// notification only when the value actually differs.
			this.Alignment = defaultAlignment;
		}


		#endregion // Alignment




		#region ItemSize

		/// <summary>
		/// Returns or sets the size of individual display items.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_ItemSize")]
		public Size ItemSize
		{
			get
			{
				return this.itemSize;
			}
			set
			{
				if ( value != this.itemSize )
				{
					this.itemSize = value;
					this.NotifyPropChange( PropertyIds.ItemSize );
				}
			}
		}

		/// <summary>
		/// Determines whether the ItemSize property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeItemSize()
		{
			// A non-empty size such as 0x5 is persisted; only the 0x0 empty size counts as the
			// default.
			return ! this.itemSize.IsEmpty;
		}

		/// <summary>
		/// Resets the ItemSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemSize()
		{
			this.ItemSize = Size.Empty;
		}


		#endregion // ItemSize




		#region MaxLines

		/// <summary>
		/// Returns or sets the maximum number of text lines a label can wrap to.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The default is -1, which means that an unlimited number of lines may be used.
		/// If more text is present than can be visible in the lines, the text will wrap.
		/// The label will expand to accomodate adding more lines.
		/// When <b>MaxLines</b> is set to a positive number, the label's height will be limited to display at most the specified number of lines.
		/// If the label was too big to see all lines being shown, the last line will have an ellipsis.
		/// </para>
		/// <para class="body">
		/// A label is a result of combining a display item's text (which is stored in its UltraListViewItem.Text property) with the text
		/// found in its subitems' UltraListViewSubItem.Text properties.
		/// The default value is -1, allowing the label to wrap to multiple lines.
		/// </para>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_MaxLines")]
		public int MaxLines
		{
			get
			{
				return this.maxLines;
			}
			set
			{
				if ( value != this.maxLines )
				{
					this.maxLines = value;
					this.NotifyPropChange( PropertyIds.MaxLines );
				}
			}
		}

		/// <summary>
		/// Determines whether the MaxLines property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeMaxLines()
		{
			return this.maxLines != defaultMaxLines;
		}

		/// <summary>
		/// Resets the MaxLines property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxLines()
		{
			this.MaxLines = defaultMaxLines;
		}


		#endregion // MaxLines




		#region Spacing

		/// <summary>
		/// Gets or sets the spacing between display items.
		/// </summary>
        [LocalizedDescription("UltraListViewIconicViewSettingsBase_P_Spacing")]
		[LocalizedCategory("LC_Behavior")]
		public Size Spacing
		{
			get
			{
				return this.spacing;
			}
			set
			{
				if ( value != this.spacing )
				{
					this.spacing = value;
					this.NotifyPropChange( PropertyIds.Spacing );
				}
			}
		}

		/// <summary>
		/// Determines whether the Spacing property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSpacing()
		{
			return !this.spacing.IsEmpty;
		}

		/// <summary>
		/// Resets the Spacing property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpacing()
		{
			this.Spacing = Size.Empty;
		}


		#endregion // Spacing




		#region TextAreaAlignment

		/// <summary>
		/// Returns or sets where to position the text area in the cell, relative to the display item's picture.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_TextAreaAlignment")]
		public TextAreaAlignment TextAreaAlignment
		{
			get
			{
				return this.textAreaAlignment;
			}
			set
			{
				if ( value != this.textAreaAlignment )
				{
					this.textAreaAlignment = value;
					this.NotifyPropChange( PropertyIds.TextAreaAlignment );
				}
			}
		}

		/// <summary>
		/// Determines whether the TextAreaAlignment property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTextAreaAlignment()
		{
			return this.textAreaAlignment != TextAreaAlignment.Default;
		}

		/// <summary>
		/// Resets the TextAreaAlignment property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextAreaAlignment()
		{
			this.TextAreaAlignment = TextAreaAlignment.Default;
		}


		#endregion // TextAreaAlignment




		#endregion Properties

		#region Methods




		#region Reset

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		protected internal virtual void Reset( bool includeBaseClassProperties )
		{
			// When includeBaseClassProperties is false, only the settings declared here are reset;
			// the deserialization constructor relies on this so it does not wipe state the base
			// constructor has just restored.
			this.ResetHelper( includeBaseClassProperties );
		}

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		public override void Reset()
		{
			this.ResetHelper( true );
		}
		
		/// <summary>
		/// Performs the actual reset
		/// </summary>
		private void ResetHelper( bool includeBaseClassProperties )
		{
			// Base-class properties are reset first, then the properties of this class.
			if ( includeBaseClassProperties )
				this.ResetHelper();

			this.ResetAlignment();
			this.ResetItemSize();
			this.ResetMaxLines();
			this.ResetSpacing();	
			this.ResetTextAreaAlignment();
				
		}


		#endregion // Reset




		#region ShouldSerialize

		/// <summary>
		/// Returns  true  if persistence code should persist any of the object's properties.
		/// </summary>
		public override bool ShouldSerialize()
		{
			// The checks short-circuit, so the object is persisted as soon as any level reports a
			// non-default value.
			return base.ShouldSerialize() ||
					this.ShouldSerializeAlignment() ||
					this.ShouldSerializeItemSize() ||
					this.ShouldSerializeMaxLines() ||
					this.ShouldSerializeSpacing() ||
					this.ShouldSerializeTextAreaAlignment();
		}


		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// This method is called when a property of a sub-object maintained by this instance changes.
		/// </summary>
		/// <param name="propChange">Contains information about the property whose value changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// PropId can be of a type other than PropertyIds; in that case nothing is re-raised
			// here and the change is only passed on to the base class.
			PropertyIds propId = PropertyIds.Unused;

			if (propChange.PropId is PropertyIds)
				propId = (PropertyIds)propChange.PropId;

			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			base.OnSubObjectPropChanged(propChange);
		}


		#endregion // OnSubObjectPropChanged

		#region ISerializable Members

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData (info, context);

			// Only non-default values are written; when an entry is missing, the deserialization
			// constructor leaves the default that Reset(false) put in place.
			if (this.ShouldSerializeAlignment())
				Utils.SerializeProperty(info, "Alignment", this.alignment);

			if (this.ShouldSerializeItemSize())
				Utils.SerializeProperty(info, "ItemSize", this.itemSize);

			if (this.ShouldSerializeMaxLines())
				Utils.SerializeProperty(info, "MaxLines", this.maxLines);

			if (this.ShouldSerializeSpacing())
				Utils.SerializeProperty(info, "Spacing", this.spacing);

			if (this.ShouldSerializeTextAreaAlignment())
				Utils.SerializeProperty(info, "TextAreaAlignment", this.textAreaAlignment);
		}
		#endregion //ISerializable Members	

		#region Constructor(SerializationInfo, StreamingContext)


		/// <summary>
		/// Initializes a new instance of UltraListViewIconicViewSettingsBase and sets its properties to values contained in the specified
		/// SerializationInfo.
		/// </summary>
		protected UltraListViewIconicViewSettingsBase( SerializationInfo info, StreamingContext context ) 
			: base(info, context)
		{
			// Defaults are put in place before the stored entries are read, so any property that
			// was not written out because it was default keeps its default value.
			this.Reset(false);

			// Unknown entry names are ignored, so stored data holding extra entries still loads.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Alignment":
						// The current field value is passed as the fallback that
						// DeserializeProperty uses for this entry.
						this.alignment = (ItemAlignment)Utils.DeserializeProperty(entry, typeof(ItemAlignment), this.alignment);
						break;

					case "ItemSize":
						this.itemSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.itemSize);
						break;

					case "MaxLines":
						this.maxLines = (int)Utils.DeserializeProperty(entry, typeof(int), this.maxLines);
						break;				

					case "Spacing":
						this.spacing = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.spacing);
						break;

					case "TextAreaAlignment":
						this.textAreaAlignment = (TextAreaAlignment)Utils.DeserializeProperty(entry, typeof(TextAreaAlignment), this.textAreaAlignment);
						break;
				}
			}
		}

		#endregion // Constructor(SerializationInfo, StreamingContext)		

		#region OnDeserialization

		/// <summary>
		/// Initializes the instance after deserialization is compleated.
		/// </summary>
		/// <param name="sender">The <see cref="System.Object"/> where this instance was deserialized.</param>
		protected override void OnDeserialization( object sender )
		{						
			base.OnDeserialization( sender );
		}

		#endregion // OnDeserialization

		#region OnDispose

		/// <internal>
		/// <para>
		/// <b>SUBCLASSING NOTE:</b> You should override this method to
		/// release any resources associated with this instance. Be sure 
		/// to call the base class implementation when you override this
		/// method in a subclass.
		/// </para>
		/// </internal>
		protected override void OnDispose()
		{			
			base.OnDispose();
		}

		#endregion OnDispose






		#endregion // Methods
	}
}
