namespace Infragistics.Win.UltraWinListView
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    #region UltraListViewDetailsSettings
    /// <summary>
    /// Defines the settings for the <b>Details</b> view of an UltraListView.
    /// </summary>
    [Serializable()]
    public class UltraListViewDetailsSettings : UltraListViewListSettingsBase, ISerializable, IDeserializationCallback
    {
        #region private members

        #region default values

        internal static readonly bool defaultAllowColumnMoving;
        internal static readonly bool defaultAllowColumnSizing;
        internal static readonly bool defaultAllowColumnSorting;
        internal static readonly Size defaultColumnHeaderImageSize;
        internal static readonly bool defaultColumnsShowSortIndicators;
        internal static readonly bool defaultSubItemColumnsVisibleByDefault;
        internal static readonly bool defaultFullRowSelect;
        #endregion //default values

        // maps serialized property names to their ids
        private static Hashtable hashtable;

        // property fields
        private bool allowColumnMoving = defaultAllowColumnMoving;
        private bool allowColumnSizing = defaultAllowColumnSizing;
        private bool allowColumnSorting = defaultAllowColumnSorting;
        private AppearanceHolder columnHeaderAppearanceHolder = null;
        private UIElementBorderStyle columnHeaderBorderStyle = UIElementBorderStyle.Default;
        private ImageList columnHeaderImageList = null;
        private Size columnHeaderImageSize = defaultColumnHeaderImageSize;
        private HeaderStyle columnHeaderStyle = HeaderStyle.Default;
        private bool columnsShowSortIndicators = defaultColumnsShowSortIndicators;
        private bool columnsVisibleByDefault = defaultSubItemColumnsVisibleByDefault;
        private bool fullRowSelect = defaultFullRowSelect;
        private AppearanceHolder subItemAppearanceHolder = null;
        private SubItemTipStyle subItemTipStyle = UltraWinListView.SubItemTipStyle.Default;
        private string nullText = string.Empty;

        #endregion //private members

        #region constructors

        /// <summary>
        /// Initializes a new instance of <see cref="UltraListViewDetailsSettings"/>.
        /// </summary>
        public UltraListViewDetailsSettings()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="UltraListViewDetailsSettings"/>.
        /// </summary>
        internal UltraListViewDetailsSettings(UltraListView control)
            : base(control)
        {
        }

        #endregion //constructors

        #region public properties

        #region AllowColumnMoving

        /// <summary>
        /// Returns or sets a value that determines whether columns can be repositioned.
        /// </summary>
        /// <remarks>
        /// If true, the column can be repositioned within the Columns collection of the control. This does not affect the position of the SubItems
		/// in the <b>SubItems</b> collection of items in the <b>Items</b> collection.
        /// </remarks>
        [LocalizedDescription("UltraListViewDetailsSettings_P_AllowColumnMoving")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowColumnMoving
        {
            get { return this.allowColumnMoving; }
            set
            {
                if (value != this.allowColumnMoving)
                {
                    this.allowColumnMoving = value;
                    // A notification is raised only when the value actually changes, so setting
                    // the same value again is silent. The other simple properties follow the same
                    // pattern.
                    this.NotifyPropChange(PropertyIds.AllowColumnMoving);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAllowColumnMoving() { return this.allowColumnMoving != defaultAllowColumnMoving; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetAllowColumnMoving() { this.AllowColumnMoving = defaultAllowColumnMoving; }

        #endregion //AllowColumnMoving

        #region AllowColumnSizing

        /// <summary>
        /// Returns or sets a value that determines whether a column can be resized.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">If true, the user can resize the width of the column.</para>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewDetailsSettings_P_AllowColumnSizing")]
        public bool AllowColumnSizing
        {
            get { return this.allowColumnSizing; }
            set
            {
                if (value != this.allowColumnSizing)
                {
                    this.allowColumnSizing = value;
                    this.NotifyPropChange(PropertyIds.AllowColumnSizing);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAllowColumnSizing() { return this.allowColumnSizing != defaultAllowColumnSizing; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetAllowColumnSizing() { this.AllowColumnSizing = defaultAllowColumnSizing; }

        #endregion //AllowColumnSizing

        #region AllowColumnSorting

        /// <summary>
        /// Returns or sets a value that determines whether the items in the <see cref="UltraListView.Items"/> collection can be sorted by clicking on the column header.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">If true, the user can sort the items based on the value of a column by clicking on the column header.</para>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewDetailsSettings_P_AllowColumnSorting")]
        public bool AllowColumnSorting
        {
            get { return this.allowColumnSorting; }
            set
            {
                if (value != this.allowColumnSorting)
                {
                    this.allowColumnSorting = value;
                    this.NotifyPropChange(PropertyIds.AllowColumnSorting);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAllowColumnSorting() { return this.allowColumnSorting != defaultAllowColumnSorting; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetAllowColumnSorting() { this.AllowColumnSorting = defaultAllowColumnSorting; }

        #endregion //AllowColumnSorting

        #region ColumnHeaderAppearance

        /// <summary>
        /// Returns an object with appearance settings.
        /// </summary>
        /// <remarks>
		/// <para class="body">This property controls the appearance of  the <b>ColumnHeader</b>.</para>
        /// </remarks>
        [LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ColumnHeaderAppearance
        {
            get
            {
                // The holder is created on first access and subscribed once. Reading the property
                // therefore allocates a holder even if nothing is ever set.
                if (this.columnHeaderAppearanceHolder == null)
                {
                    this.columnHeaderAppearanceHolder = new AppearanceHolder();
                    this.columnHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                // The appearances collection is attached lazily, because settings built with the
                // parameterless constructor or by deserialization may have no Control yet. The
                // first access after a Control exists links the holder.
                if (this.columnHeaderAppearanceHolder.Collection == null && this.Control != null)
                    this.columnHeaderAppearanceHolder.Collection = this.Control.Appearances;

                return this.columnHeaderAppearanceHolder.Appearance;
            }

            set
            {
                if (this.columnHeaderAppearanceHolder == null)
                {
                    this.columnHeaderAppearanceHolder = new AppearanceHolder();
                    this.columnHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                // The setter repeats the lazy creation and linking, so assigning before any read
                // still produces a subscribed, linked holder.
                if (this.columnHeaderAppearanceHolder.Collection == null && this.Control != null)
                    this.columnHeaderAppearanceHolder.Collection = this.Control.Appearances;

                // Assigning the appearance already held raises no notification.
                if (value != this.columnHeaderAppearanceHolder.Appearance)
                {
                    this.columnHeaderAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.ColumnHeaderAppearance);
                }
            }
        }

        /// <summary>
        /// Indicates if any properties of the ColumnHeaderAppearance have been set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasColumnHeaderAppearance
        {
            // This check never creates the holder. Use it rather than ColumnHeaderAppearance when
            // only testing for a value.
            get { return this.columnHeaderAppearanceHolder != null && this.columnHeaderAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and needs to be persisted</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnHeaderAppearance() { return HasColumnHeaderAppearance && this.columnHeaderAppearanceHolder.ShouldSerialize(); }

        /// <summary>
        /// Resets the ColumnHeader Appearance.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderAppearance() 
        {
            // Reset does nothing, and raises no notification, when no holder exists or it holds no
            // appearance.
            if (this.HasColumnHeaderAppearance)
            {
                this.columnHeaderAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.ColumnHeaderAppearance);
            }
        }

        #endregion //ColumnHeaderAppearance

        #region ColumnHeaderBorderStyle

        /// <summary>
        /// Determines the border style for the <see cref="UltraListView.ColumnHeader"/>.
        /// </summary>
        [LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderBorderStyle")]
        [LocalizedCategory("LC_Behavior")]
        public UIElementBorderStyle ColumnHeaderBorderStyle
        {
            get { return this.columnHeaderBorderStyle; }
            set
            {
                if (value != this.columnHeaderBorderStyle)
                {
                    this.columnHeaderBorderStyle = value;
                    this.NotifyPropChange(PropertyIds.ColumnHeaderBorderStyle);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnHeaderBorderStyle() { return this.columnHeaderBorderStyle != UIElementBorderStyle.Default; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderBorderStyle() { this.ColumnHeaderBorderStyle = UIElementBorderStyle.Default; }

		/// <summary>
        /// Determines the resolved <see cref="UIElementBorderStyle"/> for the <b>ColumnHeaderBorderStyle</b> Property.
		/// </summary>
        internal UIElementBorderStyle ColumnHeaderBorderStyleResolved
		{
			get
			{
				UltraListView ultraListView = this.Control;
			
				UltraListViewRole role = ultraListView != null ? ultraListView.ComponentRole as UltraListViewRole : null;

				// With no UltraListViewRole, resolution falls back to StyleThenControl, so the
				// style step is tried first even though there is no role to supply a value.
				ResolutionOrderInfo resOrderInfo = role != null ? role.GetResolutionOrderInfo() : new ResolutionOrderInfo( ResolutionOrder.StyleThenControl);

				// The border style comes from the ListViewColumnHeader UI role, while the header
				// style further down comes straight from the component role.
				UIRole UIRole = role != null ? role.GetRole( UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewColumnHeader)) : null;

				// Default means "not yet resolved"; each step below only runs while the value is
				// still Default, so the first non-Default source wins.
				UIElementBorderStyle resolvedBorderStyle = UIElementBorderStyle.Default;

				// With no role or UI role, the style value is Default, so the style steps change
				// nothing and the control setting or the ultimate default decides.
				UIElementBorderStyle styleUIRole = UIRole != null ? UIRole.BorderStyle : UIElementBorderStyle.Default;

				// Check if the settings on the <ColumnHeader> should take affect before the UI Role settings

				if ( resOrderInfo.UseStyleBefore )
					resolvedBorderStyle = styleUIRole;

				// First try to resolve based on the settings on the control
				// before resolving from the <ColumnHeader>

				if (resolvedBorderStyle == UIElementBorderStyle.Default && resOrderInfo.UseControlInfo)
				{
					UIElementBorderStyle controlBorderStyle = this.ColumnHeaderBorderStyle;
					
					// A control value of Default never overrides, so resolution goes on to the
					// style-after step.
					if (controlBorderStyle != UIElementBorderStyle.Default)
						resolvedBorderStyle = controlBorderStyle;
				}

				// Next try to resolve based on the control's <ColumnHeader> setting
				
				if (resolvedBorderStyle == UIElementBorderStyle.Default && resOrderInfo.UseStyleAfter)
					resolvedBorderStyle = styleUIRole;

				// Now get the resolved value for the BorderStyle on ColumnHeader.
				// The component's StyleDefaults should start with the base defaults specified 
				// on the control.

				if (resolvedBorderStyle == UIElementBorderStyle.Default)
				{
					// This is the last step, so the value returned is never Default.
					resolvedBorderStyle = ColumnUltimateDefaults.ColumnHeaderBorderStyle;
				}

				// The value is recomputed on every read and is not cached, so a change to the role
				// or the property takes effect on the next read.
				return resolvedBorderStyle;
			}
		}
        #endregion // ColumnHeaderBorderStyle

        #region ColumnHeaderImageList

        /// <summary>
        /// Returns or sets the image list from which the <see cref="UltraListView.ColumnHeader"/> images are retrieved.
        /// </summary>
        [LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderImageList")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ImageList ColumnHeaderImageList
        {
            get { return this.columnHeaderImageList; }
            set
            {
                // The image list is compared by reference, so assigning an equivalent but
                // different list still raises a notification.
                if (value != this.columnHeaderImageList)
                {
                    this.columnHeaderImageList = value;
                    this.NotifyPropChange(PropertyIds.ColumnHeaderImageList);
                }
            }
        }

        /// <summary>
        /// Indicates if any changes were made to this property.
        /// </summary>
        /// <returns>True if the property is not set to its default value.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnHeaderImageList() { return this.columnHeaderImageList != null; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderImageList() { this.ColumnHeaderImageList = null; }

        #endregion //ColumnHeaderImageList

        #region ColumnHeaderImageSize

        /// <summary>
        /// Returns or sets a value that determines the size of the image displayed in the column headers.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderImageSize")]
        public Size ColumnHeaderImageSize
        {
            get { return this.columnHeaderImageSize; }
            set
            {
                // Size is compared by value, so a new Size with the same width and height raises
                // no notification.
                if (value != this.columnHeaderImageSize)
                {
                    this.columnHeaderImageSize = value;
                    this.NotifyPropChange(PropertyIds.ColumnHeaderImageSize);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnHeaderImageSize() { return this.columnHeaderImageSize != defaultColumnHeaderImageSize; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderImageSize() { this.ColumnHeaderImageSize = defaultColumnHeaderImageSize; }

        #endregion //ColumnHeaderImageSize

        #region ColumnHeaderStyle

        /// <summary>
        /// Returns or sets a value that determines the style for the <see cref="UltraListView.ColumnHeader"/>.
        /// </summary>
        /// <remarks>
		/// <para class="remarks">By default the <b>ColumnHeaderStyle</b> property is set to the <b>Default</b> value of the <see cref="HeaderStyle"/> enumeration.</para>
        /// </remarks>
        [LocalizedDescription("UltraListViewDetailsSettings_P_ColumnHeaderStyle")]
        [LocalizedCategory("LC_Behavior")]
        public HeaderStyle ColumnHeaderStyle
        {
            get { return this.columnHeaderStyle; }
            set
            {
                if (value != this.columnHeaderStyle)
                {
                    this.columnHeaderStyle = value;
                    this.NotifyPropChange(PropertyIds.ColumnHeaderStyle);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnHeaderStyle() { return this.columnHeaderStyle != HeaderStyle.Default; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderStyle() { this.ColumnHeaderStyle = HeaderStyle.Default; }

		/// <summary>
        /// Determines the resolved <see cref="HeaderStyle"/> for the <b>ColumnHeaderStyle</b> Property.
		/// </summary>
        internal HeaderStyle ColumnHeaderStyleResolved
		{
			get
			{
				UltraListView ultraListView = this.Control;
			
				UltraListViewRole role = ultraListView != null ? ultraListView.ComponentRole as UltraListViewRole : null;

				// With no UltraListViewRole, resolution falls back to StyleThenControl, the same
				// order ColumnHeaderBorderStyleResolved uses.
				ResolutionOrderInfo resOrderInfo = role != null ? role.GetResolutionOrderInfo() : new ResolutionOrderInfo( ResolutionOrder.StyleThenControl );

                // Default means "not yet resolved"; each step below only runs while the value is
                // still Default, so the first non-Default source wins.
                HeaderStyle resolvedHeaderStyle = HeaderStyle.Default;
				
				// With no role, the style value is Default and never ends the resolution, so the
				// control's setting or the ultimate default decides.
				HeaderStyle styleHeaderStyle = role != null ? role.HeaderStyle : HeaderStyle.Default;

                // Check if the settings on the <ColumnHeader> should take affect before the UI Role settings.

                if (resOrderInfo.UseStyleBefore)
                    resolvedHeaderStyle = styleHeaderStyle;

				// First try to resolve based on the settings on the control
				// before resolving from the <ColumnHeader>

				if (resolvedHeaderStyle == HeaderStyle.Default && resOrderInfo.UseControlInfo)
				{
					HeaderStyle controlHeaderStyle = this.ColumnHeaderStyle;
					
					// A control value of Default never overrides, so resolution goes on to the
					// style-after step.
					if ( controlHeaderStyle != HeaderStyle.Default )
						resolvedHeaderStyle = controlHeaderStyle;
				}

				// Next try to resolve based on the control's <ColumnHeader> setting
				
				if (resolvedHeaderStyle == HeaderStyle.Default && resOrderInfo.UseStyleAfter)
					resolvedHeaderStyle = styleHeaderStyle;

				// Now get the resolved value for the HeaderStyle on ColumnHeader.
				// The component's StyleDefaults should start with the base defaults specified 
				// on the control.

				if (resolvedHeaderStyle == HeaderStyle.Default)
				{
                    // An explicit ColumnHeaderBorderStyle forces the Standard header style when
                    // neither the style nor the control has chosen one. For example, with no
                    // application style and ColumnHeaderBorderStyle set to a non-Default value,
                    // the result is Standard, not the ultimate default.
                    resolvedHeaderStyle = (this.ShouldSerializeColumnHeaderBorderStyle()) ? HeaderStyle.Standard : ColumnUltimateDefaults.ColumnHeaderStyle;
				}

				// The value is recomputed on every read and is not cached.
				return resolvedHeaderStyle;
			}
		}
        #endregion //ColumnHeaderStyle

        #region ColumnsShowSortIndicators

        /// <summary>
        /// Returns or sets a value that determines whether sort indicators are displayed for columns when the items in the control are sorted.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">If true, arrows indicating the sort order are displayed in the column headers of columns that are sorted.</para>
        /// </remarks>
        [LocalizedDescription("UltraListViewDetailsSettings_P_ColumnsShowSortIndicators")]
        [LocalizedCategory("LC_Behavior")]
        public bool ColumnsShowSortIndicators
        {
            get { return this.columnsShowSortIndicators; }
            set
            {
                if (value != this.columnsShowSortIndicators)
                {
                    this.columnsShowSortIndicators = value;
                    this.NotifyPropChange(PropertyIds.ColumnsShowSortIndicators);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColumnsShowSortIndicators() { return this.columnsShowSortIndicators != defaultColumnsShowSortIndicators; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetColumnsShowSortIndicators() { this.ColumnsShowSortIndicators = defaultColumnsShowSortIndicators; }

        #endregion //ColumnsShowSortIndicators

        #region SubItemColumnsVisibleByDefault

        /// <summary>
        /// Returns or sets a value that determines whether columns in the <see cref="UltraListView.Columns"/> collection that have an index greater than zero are visible by default. 
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewDetailsSettings_P_SubItemColumnsVisibleByDefault")]
        public bool SubItemColumnsVisibleByDefault
        {
            // The field name differs from the property name, but the property name is the one used
            // as the serialization key.
            get { return this.columnsVisibleByDefault; }
            set
            {
                // This setting only concerns columns with an index greater than zero. The first
                // column is not governed by it.
                if (value != this.columnsVisibleByDefault)
                {
                    this.columnsVisibleByDefault = value;
                    this.NotifyPropChange(PropertyIds.SubItemColumnsVisibleByDefault);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSubItemColumnsVisibleByDefault() { return this.columnsVisibleByDefault != defaultSubItemColumnsVisibleByDefault; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetSubItemColumnsVisibleByDefault() { this.SubItemColumnsVisibleByDefault = defaultSubItemColumnsVisibleByDefault; }

        #endregion //SubItemColumnsVisibleByDefault
		
        #region FullRowSelect

        /// <summary>
        /// Returns or sets a value that indicates whether only the first column of an item or the entire item is highlighted when the item is selected.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">If true, selecting an item highlights all the columns in that row.</para>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewDetailsSettings_P_FullRowSelect")]
        public bool FullRowSelect
        {
            get { return this.fullRowSelect; }
            set
            {
                if (value != this.fullRowSelect)
                {
                    this.fullRowSelect = value;
                    this.NotifyPropChange(PropertyIds.FullRowSelect);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeFullRowSelect() { return this.fullRowSelect != defaultFullRowSelect; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetFullRowSelect() { this.FullRowSelect = defaultFullRowSelect; }

        #endregion //FullRowSelect

        #region NullText

        /// <summary>
        /// Returns or sets the text displayed when an <see cref="UltraListViewSubItem"/> has a <b>Value</b> of <b>DBNull.Value</b> bound to it.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">By default the NullText property is System.String.Empty.</para> 
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewItemSettings_P_NullText")]
        public string NullText
        {
            get
            {	// make sure we always resolve to some string value other than null
                // A null stored in the field, whether set directly or read back from a stream, is
                // turned into an empty string here, so callers never receive null.
                if (nullText == null)
                    nullText = string.Empty;

                return nullText;
            }
            set
            {
                // A change from null to an empty string still counts as a change and raises a
                // notification, even though the getter returns an empty string either way.
                if (value != this.nullText)
                {
                    this.nullText = value;
                    this.NotifyPropChange(PropertyIds.NullText);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeNullText() { return nullText != null && nullText.Length > 0; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetNullText() { this.NullText = string.Empty; }

        #endregion //NullText

        #region SubItemAppearance

        /// <summary>
        /// Returns an object with appearance settings.
        /// </summary>
        /// <remarks>
        /// This property controls the appearance of  the <b>SubItem</b>.
        /// </remarks>
        [LocalizedDescription("UltraListViewDetailsSettings_P_SubItemAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase SubItemAppearance
        {
            get
            {
                // The holder is created on first access and subscribed once, just like the column
                // header holder.
                if (this.subItemAppearanceHolder == null)
                {
                    this.subItemAppearanceHolder = new AppearanceHolder();
                    this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                // The appearances collection is attached lazily, for the same reason as the column
                // header holder.
                if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
                    this.subItemAppearanceHolder.Collection = this.Control.Appearances;

                return this.subItemAppearanceHolder.Appearance;
            }

            set
            {
                if (this.subItemAppearanceHolder == null)
                {
                    this.subItemAppearanceHolder = new AppearanceHolder();
                    this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                // The setter repeats the lazy creation and linking, so assigning before any read
                // still produces a subscribed, linked holder.
                if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
                    this.subItemAppearanceHolder.Collection = this.Control.Appearances;

                // Assigning the appearance already held raises no notification.
                if (value != this.subItemAppearanceHolder.Appearance)
                {
                    this.subItemAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.SubItemAppearance);
                }
            }
        }

        /// <summary>
        /// Indicates if any properties of the SubItemAppearance have been set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSubItemAppearance
        {
            // This check never creates the holder. Use it rather than SubItemAppearance when only
            // testing for a value.
            get { return this.subItemAppearanceHolder != null && this.subItemAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and needs to be persisted</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSubItemAppearance() { return this.HasSubItemAppearance && this.subItemAppearanceHolder.ShouldSerialize(); }

        /// <summary>
        /// Resets the SubItem Appearance.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetSubItemAppearance() 
        {
            // Reset does nothing, and raises no notification, when no holder exists or it holds no
            // appearance.
            if (this.HasSubItemAppearance)
            {
                this.subItemAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.SubItemAppearance);
            }
        }

        #endregion //SubItemAppearance

        #region SubItemTipStyle

        /// <summary>
        /// Returns or sets a value that determines how the tooltip is displayed when the mouse pointer is moved over a subitem in details view.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">By default the SubItemTipStyle is set to <b>SubItemTipStyle.Default</b>.</para>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListViewDetailsSettings_P_SubItemTipStyle")]
        public SubItemTipStyle SubItemTipStyle
        {
            get { return this.subItemTipStyle; }
            set
            {
                if (value != this.subItemTipStyle)
                {
                    this.subItemTipStyle = value;
                    this.NotifyPropChange(PropertyIds.SubItemTipStyle);
                }
            }
        }

        /// <summary>
        /// Indicates if the property needs persistence.
        /// </summary>
        /// <returns>True if the property's value is other than its default value and persistence is needed.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSubItemTipStyle() { return this.subItemTipStyle != UltraWinListView.SubItemTipStyle.Default; }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void ResetSubItemTipStyle() { this.SubItemTipStyle = UltraWinListView.SubItemTipStyle.Default; }

        #endregion //SubItemTipStyle

        #endregion //public properties

        #region overrides

        #region Reset

        /// <b>See Also</b> <see cref="UltraListViewListSettingsBase.Reset"/>
        /// <param name="includeBaseClassProperties">True to also reset the properties of the base class.</param>
        /// <exclude />
        protected internal override void Reset( bool includeBaseClassProperties )
        {
			// Passing false lets the deserialization constructor reset only this class's
			// properties without disturbing base-class values already restored.
			if (includeBaseClassProperties)
				base.Reset();

			// Each reset goes through its public property setter, so only properties that actually
			// change raise a notification.
			this.ResetAllowColumnMoving();
			this.ResetAllowColumnSizing();
			this.ResetAllowColumnSorting();
			this.ResetColumnHeaderAppearance();
			this.ResetColumnHeaderBorderStyle();
			this.ResetColumnHeaderImageList();
			this.ResetColumnHeaderImageSize();
			this.ResetColumnHeaderStyle();
			this.ResetColumnsShowSortIndicators();
			this.ResetSubItemColumnsVisibleByDefault();
			this.ResetFullRowSelect();
			this.ResetNullText();
			this.ResetSubItemAppearance ();
			this.ResetSubItemTipStyle ();

		}

        /// <b>See Also</b> <see cref="UltraListViewListSettingsBase.Reset()"/>
        public override void Reset()
        {
            // A public Reset always includes the base-class properties.
            this.Reset(true);
        }

        #endregion //Reset

        #region ShouldSerialize
        /// <b>See Also</b> <see cref="UltraListViewListSettingsBase.ShouldSerialize"/>
        public override bool ShouldSerialize()
        {
            // This returns true if any single property, including the base class's, differs from
            // its default. Evaluation stops at the first true result.
            return
                base.ShouldSerialize() ||
                this.ShouldSerializeAllowColumnMoving() ||
                this.ShouldSerializeAllowColumnSizing() ||
                this.ShouldSerializeAllowColumnSorting() ||
                this.ShouldSerializeColumnHeaderAppearance() ||
                this.ShouldSerializeColumnHeaderBorderStyle() ||
                this.ShouldSerializeColumnHeaderImageList() ||
                this.ShouldSerializeColumnHeaderImageSize() ||
                this.ShouldSerializeColumnHeaderStyle() ||
                this.ShouldSerializeColumnsShowSortIndicators() ||
                this.ShouldSerializeSubItemColumnsVisibleByDefault() ||
                this.ShouldSerializeFullRowSelect() ||
                this.ShouldSerializeNullText() ||
                this.ShouldSerializeSubItemAppearance() ||
                this.ShouldSerializeSubItemTipStyle();
        }
        #endregion //ShouldSerialize

        #region OnSubObjectPropChanged

        /// <summary>
        /// Raises the SubObjectPropChanged event.
        /// </summary>
        /// <param name="propChange">The PropChangeInfo object with details about the event.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            PropertyIds propId = PropertyIds.Unused;

            // A change is credited to ColumnHeaderAppearance only when it comes from the root
            // appearance of that holder. The Has check keeps a null holder from being
            // dereferenced.
            if (		propChange.Source is AppearanceBase 
                    &&  this.HasColumnHeaderAppearance 
                    &&  propChange.Source == this.columnHeaderAppearanceHolder.RootAppearance)
            {
                propId = PropertyIds.ColumnHeaderAppearance;
            }
            else if (	propChange.Source is AppearanceBase 
                    &&	this.HasSubItemAppearance 
                    &&  propChange.Source == this.subItemAppearanceHolder.RootAppearance)
            {
                propId = PropertyIds.SubItemAppearance;
            }
            else if (propChange.PropId is PropertyIds)
            {
                // A change that is not from either root appearance keeps its own id when that id
                // is a PropertyIds value, so the change goes on up with its original identity.
                propId = (PropertyIds)propChange.PropId;
            }

            // Changes with no known id are not re-raised from here, but the base class is always
            // notified below.
            if (propId != PropertyIds.Unused)
            {
                this.NotifyPropChange(propId, propChange);
            }

            base.OnSubObjectPropChanged(propChange);
        }

        #endregion //OnSubObjectPropChanged

        #region ISerializable Members

		/// <summary>
		/// Only properties whose ShouldSerialize method returns true are written. The names used
		/// here must match the keys of the table in the deserialization constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base-class values go into the same SerializationInfo. Their names must not clash
			// with the names used below.
			base.GetObjectData(info, context);

			if (this.ShouldSerializeAllowColumnMoving())
				Utils.SerializeProperty(info, "AllowColumnMoving", this.allowColumnMoving);

			if (this.ShouldSerializeAllowColumnSizing())
				Utils.SerializeProperty(info, "AllowColumnSizing", this.allowColumnSizing);

			if (this.ShouldSerializeAllowColumnSorting())
				Utils.SerializeProperty(info, "AllowColumnSorting", this.allowColumnSorting);

			// The holder itself is written, not the resolved appearance, so it is restored as a
			// holder on load.
			if (this.ShouldSerializeColumnHeaderAppearance())
				Utils.SerializeProperty(info, "ColumnHeaderAppearance", this.columnHeaderAppearanceHolder);

			if (this.ShouldSerializeColumnHeaderImageSize())
				Utils.SerializeProperty(info, "ColumnHeaderImageSize", this.columnHeaderImageSize);

			if (this.ShouldSerializeColumnHeaderStyle())
				Utils.SerializeProperty(info, "ColumnHeaderStyle", this.columnHeaderStyle);

			if (this.ShouldSerializeColumnsShowSortIndicators())
				Utils.SerializeProperty(info, "ColumnsShowSortIndicators", this.columnsShowSortIndicators);

			if (this.ShouldSerializeSubItemColumnsVisibleByDefault())
				Utils.SerializeProperty(info, "SubItemColumnsVisibleByDefault", this.columnsVisibleByDefault);

			if (this.ShouldSerializeFullRowSelect())
				Utils.SerializeProperty(info, "FullRowSelect", this.fullRowSelect);

			if (this.ShouldSerializeNullText())
				Utils.SerializeProperty( info, "NullText", this.nullText );

			if (this.ShouldSerializeSubItemAppearance())
				Utils.SerializeProperty(info, "SubItemAppearance", this.subItemAppearanceHolder);

            if (this.ShouldSerializeSubItemTipStyle())
                Utils.SerializeProperty(info, "SubItemTipStyle", this.subItemTipStyle);
		}

        /// <summary>
        /// Called when an object is being deserialized.
        /// </summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The context associated with this deserialization.</param>
        protected UltraListViewDetailsSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region initialize hashtable
            // The name table is static and built on the first deserialization, then shared by
            // every instance.
            if (UltraListViewDetailsSettings.hashtable == null)
            {
                // The ids added here must match the case labels in the switch below. Renaming a
                // key without changing the name written in GetObjectData silently drops that
                // property on load.
                Hashtable table = new Hashtable(24, .5f);
                
                table.Add("AllowColumnMoving", 0);
                table.Add("AllowColumnSizing", 1);
                table.Add("AllowColumnSorting", 2);
                table.Add("ColumnHeaderAppearance", 3);
                table.Add("ColumnHeaderImageSize", 4);
                table.Add("ColumnHeaderStyle", 5);
                table.Add("ColumnsShowSortIndicators", 6);
                table.Add("SubItemColumnsVisibleByDefault", 7);
                table.Add("FullRowSelect", 8);
                table.Add("NullText", 9);
                table.Add("SubItemAppearance", 10);
                table.Add("SubItemTipStyle", 11);
                UltraListViewDetailsSettings.hashtable = table;
            }
            #endregion // initialize hashtable

            // Initialize defaults

            this.allowColumnMoving = defaultAllowColumnMoving;
            // Fields go back to their defaults before any entry is applied, so a property that is
            // absent from the stream, because it was at its default when saved, ends up at that
            // default.
            this.allowColumnSizing = defaultAllowColumnSizing;
            this.allowColumnSorting = defaultAllowColumnSorting;
            this.columnHeaderAppearanceHolder = null;
            this.columnHeaderBorderStyle = UIElementBorderStyle.Default;
            this.columnHeaderImageList = null;
            this.columnHeaderImageSize = defaultColumnHeaderImageSize;
            this.columnHeaderStyle = HeaderStyle.Default;
            this.columnsShowSortIndicators = defaultColumnsShowSortIndicators;
            this.columnsVisibleByDefault = defaultSubItemColumnsVisibleByDefault;
            this.fullRowSelect = defaultFullRowSelect;
            this.subItemAppearanceHolder = null;
            this.subItemTipStyle = UltraWinListView.SubItemTipStyle.Default;
            this.nullText = string.Empty;

            // reset non serialized properties
            this.Reset(false);

            // Loop through and apply existing serialized values

            SerializationInfoEnumerator en = info.GetEnumerator();

            // Entries are applied in stream order. A name written twice leaves the last value.
            while (en.MoveNext())
            {
                SerializationEntry entry = en.Current;
                object tableValue = UltraListViewDetailsSettings.hashtable[entry.Name];

                // A name missing from the table maps to -1, which matches no case. Base-class
                // entries and unknown names are skipped instead of throwing.
                switch ((tableValue != null) ? (int)tableValue : -1)
                {
                    case 0://AllowColumnMoving
                        // Each case passes the field's current value, which at this point is the
                        // default assigned above, as the last argument to DeserializeProperty.
                        this.allowColumnMoving = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.allowColumnMoving);
                        break;
                    case 1://AllowColumnSizing
                        this.allowColumnSizing = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.allowColumnSizing);
                        break;
                    case 2://AllowColumnSorting
                        this.allowColumnSorting = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.allowColumnSorting);
                        break;
                    case 3://ColumnHeaderAppearance
                        // The holder comes back without the SubObjectPropChanged subscription;
                        // that handler is attached in OnDeserialization.
                        this.columnHeaderAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.columnHeaderAppearanceHolder);
                        break;
                    case 4://ColumnHeaderImageSize
                        this.columnHeaderImageSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.columnHeaderImageSize);
                        break;
                    case 5://ColumnHeaderStyle
                        this.columnHeaderStyle = (HeaderStyle)Utils.DeserializeProperty(entry, typeof(HeaderStyle), this.columnHeaderStyle);
                        break;
                    case 6://ColumnsShowSortIndicators
                        this.columnsShowSortIndicators = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.columnsShowSortIndicators);
                        break;
                    case 7://SubItemColumnsVisibleByDefault
                        this.columnsVisibleByDefault = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.columnsVisibleByDefault);
                        break;
                    case 8://FullRowSelect
                        this.fullRowSelect = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.fullRowSelect);
                        break;
					case 9://NullText
						// A null read here is tolerated, because the NullText getter turns null
						// into an empty string.
						this.nullText = (string)Utils.DeserializeProperty( entry, typeof(string), this.nullText );
						break;
                    case 10://SubItemAppearance
                        // The holder comes back without the SubObjectPropChanged subscription;
                        // that handler is attached in OnDeserialization.
                        this.subItemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.subItemAppearanceHolder);
                        break;
                    case 11://SubItemTipStyle
                        this.subItemTipStyle = (SubItemTipStyle)Utils.DeserializeProperty(entry, typeof(SubItemTipStyle), this.subItemTipStyle);
                        break;
                }
            }
        }
		/// <summary>
		/// Handlers are hooked here rather than in the constructor, because the deserialized
		/// holders are only complete once the whole object graph has been restored.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.columnHeaderAppearanceHolder != null)
				this.columnHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.subItemAppearanceHolder != null)
				this.subItemAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The base callback runs after the holders are wired, so change notifications raised
			// during it can already reach this object.
			base.OnDeserialization (sender);
		}
        #endregion //ISerializable Members

        #region OnDispose
        /// <exclude />
        protected override void OnDispose()
        {
            // The handlers are removed before the references are dropped, so a holder still
            // referenced elsewhere no longer calls back into this object after disposal.
            if (this.columnHeaderAppearanceHolder != null)
            {
                this.columnHeaderAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.columnHeaderAppearanceHolder = null;
            }
            if (this.subItemAppearanceHolder != null)
            {
                this.subItemAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.subItemAppearanceHolder = null;
            }
            // Base disposal runs last, after this class has released its holders.
            base.OnDispose();
        }
        #endregion //OnDispose

        #endregion //overrides

    }
    #endregion //UltraListViewDetailsSettings
}
