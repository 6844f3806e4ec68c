using System;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters;

namespace Infragistics.Win.UltraWinToolbars
{
	// <summary>
	// Abstract base class for all tools.
	// </summary>
	// <remarks>
	// <p class="body">The <b>ToolBase</b> class defines properties common to all types of tools -- ToolBase is an abstract base class for all tools.</p>
	// </remarks>
	// <seealso cref="ToolsCollectionBase"/>
	// <seealso cref="ToolbarsCollection"/>
	// <seealso cref="UltraToolbarBase"/>
	// <seealso cref="SpinButtonTool"/>
	// <seealso cref="SharedProps"/>
	// <seealso cref="InstanceProps"/>
	// <seealso cref="PropertyCategories"/>
	// <seealso cref="StateButtonTool"/>
	// <seealso cref="PopupGalleryTool"/>
	// <seealso cref="PopupMenuTool"/>
	// <seealso cref="PopupControlContainerTool"/>
	// <seealso cref="LabelTool"/>
	// <seealso cref="HistoryTool"/>
	// <seealso cref="ControlContainerTool"/>
	// <seealso cref="ComboBoxTool"/>
	// <seealso cref="EditTool"/>
	// <seealso cref="ButtonTool"/>
	// <seealso cref="SeparatorTool"/>
	// <seealso cref="InvokePropertyTool"/>
	// <seealso cref="SeparatorTool"/>
	// <seealso cref="SystemActionTool"/>
	// <seealso cref="SystemMenuTool"/>
	// <seealso cref="ToolbarCloseButtonTool"/>
    public abstract partial class ToolBase : KeyedSubObjectBase, System.IComparable, IKeyTipProvider
    {
		#region Tool<tool name>

		#region CaptionResolved

        internal bool ShouldSerializeCustomizedCaption( bool resolve )
        {
            // Without resolve, only the tool that holds the customize settings reports a
            // customized value, so the same setting is not written once for every instance that
            // forwards to it.
            if ( !resolve && !this.IsToolWithCustomizeSettings )
                return false;

            return !ToolbarsManagerUtilities.IsNullOrEmpty( this.CustomizedCaption );
        }
		#endregion // CaptionResolved

		#region CustomizedCaption

		// <summary>
		// Permits customization of the _Caption property.
		// </summary>
		// <value>
		// The custom caption.
		// </value>
		// <remarks>
		// <b>CustomizedCaption</b> is a string that determines the _Caption property if it is set to a non-null, non-empty string value.
		// </remarks>
		// <seealso cref="InstanceProps.ResetCustomizedCaption"/>
		/// <summary>
		/// Customized caption
		/// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public string CustomizedCaption
        {
            get
            {
				#region Optimization
				// Customized settings live on ToolWithCustomizeSettings. Any other instance reads
				// that tool's field directly, so every instance shows the same customization.
				if ( this.ToolWithCustomizeSettings != this )
					return ToolWithCustomizeSettings.customizedCaption;
 
				#endregion //Optimization
 
				return customizedCaption;
            }
            set
            {
                #region Optimization
				// Writes from any other instance are passed to the tool that holds the settings,
				// and that tool's setter does the change check and the metrics bump.
				if ( this.ToolWithCustomizeSettings != this )
                {
					ToolWithCustomizeSettings.CustomizedCaption = value;
					return;
                }
				#endregion Optimization

				if ( value != this.customizedCaption )
				{
					this.customizedCaption = value;
					// A changed caption can change the tool's size, so cached metrics are
					// invalidated. Setting the same value again does nothing.
					this.SharedProps.BumpMetricsVersion();
				}
			}
		}

		#endregion // CustomizedCaption
		
		#region CustomizedDisplayStyle

		/// <summary>
		/// Permits customization of the <see cref="UltraToolbarsManager.DisplayStyle"/> property
		/// </summary>
		/// <value>A <see cref="DisplayStyle"/> enumerated value.</value>
		// <remarks>
		// <br/><b>CustomizedDisplayStyle</b> determines how the tool renders at runtime, and overrides the owner's _IconPosition property.
		// </remarks>
		// <seealso cref="InstanceProps.ResetCustomizedDisplayStyle"/>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public ToolDisplayStyle CustomizedDisplayStyle
        {
            get
            {
                
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
					return ToolWithCustomizeSettings.customizedDisplayStyle;

				#endregion //Optimization

				return customizedDisplayStyle;
            }
            set
            {
				#region Optimization
				// Writes go to the settings holder. Unlike caption, image and visibility, this
				// setter never bumps the metrics version.
				if ( this.ToolWithCustomizeSettings != this )
				{
					ToolWithCustomizeSettings.CustomizedDisplayStyle = value;
					return;
				}
                #endregion Optimization

                customizedDisplayStyle = value;
            }
        }

        internal bool ShouldSerializeCustomizedDisplayStyle( bool resolve )
        {
            if ( !resolve && !this.IsToolWithCustomizeSettings )
                return false;

            return ToolDisplayStyle.Default != this.CustomizedDisplayStyle;
        }
        #endregion // CustomizedDisplayStyle

		#region CustomizedImage

        /// <summary>
        /// Customized Image.
        /// </summary>
        // Added AutotMergeTools feature. We serialize SerializableTool when serializing the ribbon and the
        // SerializableTool has an image, we should create a new property just for the serialization since
        // we don't want to publicize the image.
        //
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public Image CustomizedImage
        {
            get
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
					return ToolWithCustomizeSettings.customizedImage;

				#endregion //Optimization

				return customizedImage;
            }
            set
            {
                #region Optimization
				if ( this.ToolWithCustomizeSettings != this )
                {
					ToolWithCustomizeSettings.CustomizedImage = value;
					return;
                }
				#endregion Optimization

				// Images are compared by reference, so assigning an equal but separate image
				// object still counts as a change and bumps the metrics.
				if ( value != this.customizedImage )
				{
					this.customizedImage = value;

					// We need to bump the metrics version.
					// 
					this.SharedProps.BumpMetricsVersion();
				}
            }
        }

        internal bool ShouldSerializeCustomizedImage( bool resolve )
        {
            if ( !resolve && !this.IsToolWithCustomizeSettings )
                return false;

            return null != this.CustomizedImage;
        }
		#endregion // CustomizedImage

        #region CustomizedIsFirstInGroup

		// SSP 9/12/03
		// Added CustomizedIsFirstInGroup property.
		//
		/// <summary>
		/// Permits customization of the <see cref="ToolBase.IsFirstInGroup"/> property.
		/// </summary>
		/// <value>A <see cref="Infragistics.Win.DefaultableBoolean"/> enumerated value.</value>
		/// <seealso cref="InstanceProps.ResetCustomizedIsFirstInGroup"/>
		[ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public DefaultableBoolean CustomizedIsFirstInGroup
        {
            get
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
					return ToolWithCustomizeSettings.customizedIsFirstInGroup;

				#endregion //Optimization

				return this.customizedIsFirstInGroup;
            }
            set
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
				{
					ToolWithCustomizeSettings.CustomizedIsFirstInGroup = value;
					return;
				}
                #endregion Optimization

                // Changing the group start can add or remove a separator, which changes layout, so
                // metrics are bumped only on a real change.
                if (value != this.customizedIsFirstInGroup)
				{
					this.customizedIsFirstInGroup = value;
					this.SharedProps.BumpMetricsVersion( );
				}
            }
        }

        internal bool ShouldSerializeCustomizedIsFirstInGroup( bool resolve )
        {
            if ( !resolve && !this.IsToolWithCustomizeSettings )
                return false;

            return DefaultableBoolean.Default != this.CustomizedIsFirstInGroup;
        }
		#endregion // CustomizedIsFirstInGroup

		#region CustomizedRecentlyUsed

		// SSP 8/1/03 UWT190
		// Added CustomizedRecentlyUsed property.
		//
		/// <summary>
		/// Permits customization of the <see cref="ToolBase.RecentlyUsed"/> property.
		/// </summary>
		/// <value>A <see cref="Infragistics.Win.DefaultableBoolean"/> enumerated value.</value>
		/// <seealso cref="InstanceProps.ResetCustomizedRecentlyUsed"/>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public DefaultableBoolean CustomizedRecentlyUsed
        {
            get
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
					return ToolWithCustomizeSettings.customizedRecentlyUsed;

				#endregion //Optimization

				return this.customizedRecentlyUsed;
            }
            set
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
				{
					ToolWithCustomizeSettings.CustomizedRecentlyUsed = value;
					return;
				}
                #endregion Optimization

                // No metrics bump here. RecentlyUsedResolved reads this value each time it is
                // asked for.
                this.customizedRecentlyUsed = value;
            }
        }

        internal bool ShouldSerializeCustomizedRecentlyUsed( bool resolve )
        {
            if ( !resolve && !this.IsToolWithCustomizeSettings )
                return false;

            return DefaultableBoolean.Default != this.CustomizedRecentlyUsed;
        }
		#endregion // CustomizedRecentlyUsed

		#region CustomizedVisible

		/// <summary>
		/// Permits customization of the <see cref="ToolBase.Visible"/> property.
		/// </summary>
		/// <value>A <see cref="Infragistics.Win.DefaultableBoolean"/> enumerated value.</value>
		/// <seealso cref="InstanceProps.ResetCustomizedVisible"/>
		[ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public DefaultableBoolean CustomizedVisible
        {
            get
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
					return ToolWithCustomizeSettings.customizedVisible;

				#endregion //Optimization

				return this.customizedVisible;
            }
            set
            {
				#region Optimization
				if ( this.ToolWithCustomizeSettings != this )
				{
					ToolWithCustomizeSettings.CustomizedVisible = value;
					return;
				}
                #endregion Optimization

                if (this.customizedVisible != value)
                {
                    this.customizedVisible = value;
                    this.SharedProps.BumpMetricsVersion( );

					// SSP 10/17/06 - NAS 6.3 - Preview
					// 
					// ----------------------------------------------------------------------------------------------
					bool autoClose = DropDownManager.AutoCloseUpSuspended;
					if ( !autoClose )
						DropDownManager.SuspendAutoCloseUp( );

					try
					{
						this.ToolbarsManager.DirtyAllElements( );
					}
					finally
					{
						// Resume only what this setter suspended. The finally block keeps the
						// suspend and resume balanced even if dirtying throws.
						if ( !autoClose )
							DropDownManager.ResumeAutoCloseUp( );
					}
					// ----------------------------------------------------------------------------------------------

					// We need to fire OnVisibleChanged as well when the visibility aspect
					// of a tool changes.
					//
					this.OnVisibleChanged( );
                }
            }
        }

        internal bool ShouldSerializeCustomizedVisible( bool resolve )
        {
            if ( !resolve && !this.IsToolWithCustomizeSettings )
                return false;

            return DefaultableBoolean.Default != this.CustomizedVisible;
		}

		#endregion // CustomizedVisible

		#region IsActiveTool

		/// <summary>
		/// Indicates whether the tool drawn with the active look.
		/// </summary>
		// SSP 9/23/03 UWT183
		// Changed the summary.
		//
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool IsActiveTool
        {
			// SSP 9/7/03 UWT143
			// Based on the ActiveTool property of the tools manager.
			//
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManagerInControl;

				if ( null != tm )
				{
					ToolBase activeTool = tm.ActiveTool;
					if ( null != activeTool )
					{
						// To support MDI merging, we need to compare against the UnderlyingTool
						// as well as the tool instance.
						//
						return ( activeTool == this || activeTool.UnderlyingTool == this );
					}
				}

				return false;
			}
			set
			{
				UltraToolbarsManager tm = this.ToolbarsManagerInControl;

				// SSP 11/5/04 UWT796
				// Added a guard in case it's not in a tools collection. 
				// 
				if ( null == tm )
					throw new InvalidOperationException( SR.GetString( "LE_V2_Exception_43" ) );				

				if ( value )
					this.ToolbarsManager.ActiveTool = this;
				else
					this.ToolbarsManager.ActiveTool = null;
			}
        }

		#endregion // IsActiveTool

		#region IsFirstInGroup

        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool IsFirstInGroupResolved
        {
            get
            {
				#region SSP 5/7/07 - NAS 7.2 - Task Pane Menu

				// When the owning task pane toolbar shows a header label, its menu tool never
				// starts a group, whatever the customization says.
				if ( this is TaskPaneToolbarMenuTool && null != this.OwningToolbarInternal 
					&& null != this.OwningToolbarInternal.OwningTaskPaneToolbar 
					&& this.OwningToolbarInternal.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar )
					return false;
				
				#endregion // SSP 5/7/07 - NAS 7.2 - Task Pane Menu

				// A user customization overrides the instance setting. Only True turns it on, so
				// Default is filtered out by the should-serialize check and False gives false.
				if ( this.ShouldSerializeCustomizedIsFirstInGroup( true ) )
				{
					if ( this.CustomizedIsFirstInGroup != DefaultableBoolean.True )
						return false;

					return true;
				}

                // With no instance props, the tool is not first in a group.
                return this.instanceProps != null && this.instanceProps.IsFirstInGroup;
            }
        }

		#endregion // IsFirstInGroup

		#region IsRootTool

        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool IsRootTool 
		{ 
			get 
			{ 
				// Root tools are the ones held directly in the manager's tools collection.
				// Instances placed on toolbars, menus or groups have other owners.
				return this.ParentCollectionOwner is UltraToolbarsManager;
			} 
        }

		#endregion // IsRootTool

		#region Key

		/// <summary>
		/// Gets or sets the unique name for the item. If the item is shared then you have to
		/// specify the key for the item since the shared items are all the same object. In which case this
		/// is an unique key that is used to retrieve the item from its 
		/// <see cref="Infragistics.Win.UltraWinToolbars.ToolsCollectionBase"/>
		/// when persisting the items.
		/// </summary>
		[
		LocalizedDescription( "LD_ToolBase_P_Key" ),
		MergableProperty( false ),
		LocalizedCategory( "LC_Data" )
		]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				// Keys must be non-empty, because tools are found and persisted by key.
				if ( ToolbarsManagerUtilities.IsNullOrEmpty( value ) )
					throw new ArgumentNullException( SR.GetString( "LE_V2_Exception_64" ) );

				// SSP 11/12/04 UWT797
                // Allow key change in design mode now.
				// 
                UltraToolbarsManager manager = this.ToolbarsManager;
				// Keys can only change at design time or when the tool is not in a manager. At run
				// time a change is refused.
				if ( null != manager && !manager.IsDesignMode )
					throw new NotSupportedException( SR.GetString( "LE_V2_Exception_54" ) );
                
				// The comparison is case sensitive, so a change that only alters letter case still
				// goes through the rename.
				if ( !this.Key.Equals( value ) )
				{
					this.VerifyCanBeModified( );

					ToolBase rootTool = this.SharedProps.RootTool;

					// SSP 11/12/04 UWT797
                    // Added check for null for tool manager. Also check for errors before changing
                    // the key.
					// 
					if ( null != rootTool && null != manager )
						manager.Tools.ValidateKeyChange( rootTool, value );

					base.Key = value;

					if ( null != rootTool )
					{
						// The root and every instance share one key. The new key is pushed to the
						// root, unless this is the root, and then to all instances so lookups stay
						// consistent.
						if ( !this.IsRootTool )
							rootTool.InternalSetKey( value );

						ToolEnumerator instancesEnum = 
							this.SharedProps.ToolInstances.GetEnumerator( );

						while ( instancesEnum.MoveNext( ) )
						{
							ToolBase instanceTool = instancesEnum.Current;
							instanceTool.InternalSetKey( value );
						}
					}

					base.NotifyPropChange( PropertyIds.Key );
				}
			}
		}

		// SSP 9/1/03 UWT198
		// Added ShouldSerializeKey method. This is useful in case
		// owner is a tool manager and hence the Key is not needed to serialize.
		//
		/// <summary>
		/// Returns if the Key should be serialized.
		/// </summary>
		/// <returns></returns>
		public override bool ShouldSerializeKey( )
		{
			// The key is never serialized through this property. It is always false.
			return false;
		}

		#endregion // Key

		#region KeyTipResolved

        /// <summary>
        /// Resolves the key tip.
        /// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public string KeyTipResolved
        {
            get
            {
                // A shared key tip set on the shared props wins over the instance key tip. If
                // neither is set, the result is null.
                if ( null != this.SharedProps.KeyTip )
                    return this.SharedProps.KeyTip;
                else if ( null != this.InstanceProps )
                    return this.InstanceProps.KeyTip;
                else
                    return null;
            }
        }

		#endregion // KeyTipResolved

		#region MaxWidthResolved
        /// <summary>
        /// Returns the maximum allowable width for the tool.
        /// </summary>
		/// <seealso cref="InstanceProps.MaxWidth"/>
		/// <seealso cref="ToolBase.MaxWidthResolved"/>
		/// <seealso cref="ToolBase.WidthResolved"/>
		/// <seealso cref="ToolBase.MinWidthResolved"/>
		[ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public int MaxWidthResolved
		{
			get
			{
				// Instance MaxWidth overrides shared MaxWidth, and both are taken from the
				// underlying tool so merged copies use the source's limits. 0 is returned when
				// neither is set.
				if ( null != this.UnderlyingTool && null != this.UnderlyingTool.instanceProps
					&& this.UnderlyingTool.instanceProps.ShouldSerializeMaxWidth( ) )
					return this.UnderlyingTool.instanceProps.MaxWidth;

				if ( null != this.UnderlyingTool && this.UnderlyingTool.SharedProps.ShouldSerializeMaxWidth() )
					return this.UnderlyingTool.SharedProps.MaxWidth;
				return 0;
			}
		}

		#endregion // MaxWidthResolved

		#region MinWidthResolved

        /// <summary>
		/// Returns the resolved minimum allowable width for the tool
		/// </summary>
		/// <seealso cref="InstanceProps.MinWidth"/>
		/// <seealso cref="ToolBase.MaxWidthResolved"/>
		/// <seealso cref="ToolBase.WidthResolved"/>
		/// <seealso cref="ToolBase.MinWidthResolved"/>
		[ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public int MinWidthResolved
        {
            get
            {
				// SSP 11/3/04 UWT706
				// Changed the logic a little. Use underlying tool instead of UnitializedTool
				// for copying data.
				// 
				// --------------------------------------------------------------------------
				ToolBase tool = this.UnderlyingTool;

				// Same order as MaxWidthResolved: instance, then shared, read from the underlying
				// tool. The fallback is MinimumSize.Width, which is 16 by default.
				if ( null != tool && null != tool.instanceProps
					&& tool.instanceProps.ShouldSerializeMinWidth( ) )
					return tool.instanceProps.MinWidth;

				if ( null != tool && tool.SharedProps.ShouldSerializeMinWidth() )
					return tool.SharedProps.MinWidth;

				return this.MinimumSize.Width;
				// --------------------------------------------------------------------------
            }
        }

        /// <summary>
        /// Gets the minimum size for controls created for this tool.
        /// </summary>
        /// <remarks>
        /// <p class="note">The default implementation returns Size(16, 16).</p>
        /// </remarks>
		[ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public virtual System.Drawing.Size MinimumSize
		{
			get
			{
				return new Size( 16, 16 );
			}
		}

		#endregion // MinWidthResolved

		#region Owner

		// SSP 6/26/05 NAS 5.3 MDI Toolbars
		// Added Owner property.
		// 
		/// <summary>
		/// Returns the owner of this tool. The owner could be toolbar, toolbars manager, menu tool or
		/// the ribbon group.
		/// </summary>
		/// <remarks>
		/// <para class="body">Owner can be a toolbar, toolbars manager, menu tool or ribbon group.</para>
		/// </remarks>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public object Owner
        {
			get
			{
				// SSP 4/4/05 - MDI Merging Support
				// Resolve the attached parent.
				//
				if ( null != this.attachedParentTool )
					return this.attachedParentTool.Owner;

				object parentCollectionOwner = this.ParentCollectionOwner;
				if ( null != parentCollectionOwner )
					return parentCollectionOwner;
        
				// JDN 1/29/04 CR23709
				if ( this is SystemActionTool )
				{
					// System action and system menu tools are in no parent collection, so they
					// report the owner of the tool they stand for.
					return ((SystemActionTool)this).ActualOwner;
				}

				// SSP 4/26/04 UWT259
				// System menu tool has the same owner as the actual system menu tool.
				//
				if ( this is SystemMenuTool )
					return ((SystemMenuTool)this).ActualOwner;

				return null;
			}
        }

		#endregion // Owner

        #region OwnerIsApplicationMenuArea

        /// <summary>
        /// Returns true if the owner of this tool is an application menu area; otherwise false.
        /// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool OwnerIsApplicationMenuArea
		{
			get { return this.Owner is ApplicationMenuArea; }
		}

		#endregion // OwnerIsApplicationMenuArea

        // JDN 3/25/03
        #region OwnerIsMenu

        /// <summary>
        /// Returns true if the owner of this tool is a popup menu tool; otherwise false.
        /// </summary>
        /// <value>Returns true if the owner of this tool is a popup menu tool; otherwise false.</value>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool OwnerIsMenu
        {
            get
            {
                return this.Owner is PopupMenuTool;
            }
        }

        #endregion // OwnerIsMenu

        #region OwnerIsNull

        /// <summary>
        /// Returns true if the tool isn't associated with an owner.
        /// </summary>
        /// <value>Returns true if the tool isn't associated with an owner.</value>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool OwnerIsNull
        {
            get
            {
                return null == this.Owner;
            }
        }

        #endregion // OwnerIsNull

		#region OwnerIsRibbonGroup

        /// <summary>
        /// Retruns true if the owner of this tool is a RibbonGroup.
        /// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool OwnerIsRibbonGroup
        {
            get
            {
                return this.Owner is RibbonGroup;
            }
        }

		#endregion // OwnerIsRibbonGroup

        // JDN 3/25/03
        #region OwnerIsToolbar

        /// <summary>
        /// Returns true if the owner of this tool is a toolbar; otherwise false.
        /// </summary>
        /// <value>Returns true if the owner of this tool is a toolbar; otherwise false.</value>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool OwnerIsToolbar
        {
            get
            {
                return this.Owner is UltraToolbar;
            }
        }

        #endregion // OwnerIsToolbar

		#region OwnerIsToolbarBase

        /// <summary>
        /// Returns true if the owner of this tool is either a toolbar or menu bar; otherwise false.
        /// </summary>
        /// <value>Returns true if the owner of this tool is either a toolbar or menu bar; otherwise false.</value>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool OwnerIsToolbarBase
        {
            get
            {
                return this.Owner is UltraToolbarBase;
            }
        }

        #endregion // OwnerIsToolbarBase

		#region OwnerIsToolbarsManager

        /// <summary>
        /// Returns true if the owner of this tool is a tools manager; otherwise false.
        /// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool OwnerIsToolbarsManager
        {
			get
			{
				return this.Owner is UltraToolbarsManager;
			}
        }

		#endregion // OwnerIsToolbarsManager

		#region OwningApplicationMenuArea

        /// <summary>
        /// Returns the owning application menu area if the owner of this tool is an application menu area; otherwise null.
        /// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ApplicationMenuArea OwningApplicationMenuArea
		{
			get { return this.Owner as ApplicationMenuArea; }
		}

		#endregion // OwningApplicationMenuArea

		// JDN 3/25/03
		#region OwningMenu

        /// <summary>
        /// Returns a reference to the owning menu if the owner of this tool is a menu; otherwise null.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public PopupMenuTool OwningMenu
        {
            get
            {
                return this.Owner as PopupMenuTool;
            }
        }

		#endregion // OwningMenu

		#region OwningRibbonGroup

        /// <summary>
        /// Returns the owning ribbon group if the owner of this tool is a RibbonGroup.
        /// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public RibbonGroup OwningRibbonGroup
        {
            get
            {
                return this.Owner as RibbonGroup;
            }
        }

		#endregion // OwningRibbonGroup

		// JDN 3/25/03
        #region OwningToolbar

        /// <summary>
        /// Returns a reference to the owning toolbar if the owner of this tool is a toolbar; otherwise null.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public UltraToolbar OwningToolbar
        {
            get
            {
                return this.Owner as UltraToolbar;
            }
        }

        #endregion // OwningToolbar

		#region OwningToolbarBase

		/// <summary>
        /// Returns a reference to the owning toolbar base if the owner of this tool is a toolbar or menubar; otherwise null.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public UltraToolbarBase OwningToolbarBase
        {
            get
            {
                return this.Owner as UltraToolbarBase;
            }
        }

		#endregion // OwningToolbarBase

		#region ParentCollection

		// SSP 8/14/03 
		// Added Undo/Redo Support. Added ParentCollection property.
		//
		/// <summary>
		/// Returns reference to the parent collection of tools. ParentCollection is non-null only for root tools. For child tools, 
		/// including the history tools, the ParentCollection is set to null. For getting at the parent collection
		/// for child tools, use their Owner properties to retrieve the owner and hence the tools collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">ParentCollection property returns reference to the parent tools collection. ParentCollection is non-null only for root tools. </para>
		/// <para class="note"><b>Note:</b> This property is for internal use only.</para>
		/// </remarks>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public ToolsCollectionBase ParentCollection
        {
            get { return this.parentCollection; }
        }

		#endregion // ParentCollection

		#region RecentlyUsedResolved

        /// <summary>
		/// Gets the resolved _RecentlyUsed that takes into account <see cref="CustomizedRecentlyUsed"/>
		/// as well as <see cref="InstanceProps"/>.
		/// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool RecentlyUsedResolved
        {
            get
            {
				// SSP 8/1/03 UWT190
				// Added CustomizedRecentlyUsed property.
				//
				if ( this.ShouldSerializeCustomizedRecentlyUsed(true) )
				{
					return this.CustomizedRecentlyUsed == DefaultableBoolean.True;					
				}
				else if ( null == this.UnderlyingTool 
					|| null == this.UnderlyingTool.instanceProps 
					|| this.UnderlyingTool.instanceProps.RecentlyUsed 
					|| this.UnderlyingTool.ClickCount > 0 )
					return true;

                return false;
            }
        }

		#endregion // RecentlyUsedResolved

		#region SharedProps

		/// <summary>
		/// Settings that are shared by tools.
		/// </summary>
		[ LocalizedDescription("LD_ToolBase_P_SharedProps"),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Content ), 
        LocalizedCategory( "LC_Data" )
		]
		public SharedProps SharedProps
		{
			get
			{
				if ( null == this.sharedProps )
				{
					// Shared props are created lazily and hooked to change notification before
					// OnCreateSharedProps runs, so any changes that override makes are already
					// reported.
					this.sharedProps = new SharedProps( );
					this.sharedProps.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.OnCreateSharedProps( );
				}

				return this.sharedProps;
			}
		}

		/// <summary>
		/// Resets the SharedProps to their default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSharedProps( )
		{
			if ( null != this.sharedProps )
				this.sharedProps.Reset( );
		}

        /// <summary>
        /// Checks if the _SharedProps.ShouldSerialize method should be called.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeSharedProps( )
		{
			// Shared props are written only with the root tool. Instances share the same object,
			// so writing them again would duplicate it.
			return this.IsRootTool && null != this.sharedProps && this.sharedProps.ShouldSerialize( );
		}
		#endregion // SharedProps

        #region ShortcutResolved

		// SSP 9/13/03 - UWT143
		// Added ShortcutResolved.
		//
		/// <summary>
		/// Returns the resolved shortcut key. ShortcutResolved takes into account
		/// CustomizedShrotcut.
		/// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public Shortcut ShortcutResolved
        {
            get
            {
				// SSP 10/22/03 UWT331
				// Check for CustomizedShortcut first instead of doing it within the else.
				//
				if ( this.SharedProps.IsShortcutCustomized )
					return this.SharedProps.CustomizedShortcut;
				
				ToolBase toolWithShortcut = this.UnderlyingTool;

				// With no underlying tool, as with an empty merge placeholder, there is no
				// shortcut.
				if ( null == toolWithShortcut )
					return Shortcut.None;
				else if ( toolWithShortcut != this )
				{
					// A copy resolves its shortcut through its source tool, which applies that
					// tool's own customization first.
					return toolWithShortcut.ShortcutResolved;
				}
				else
				{
					return this.SharedProps.Shortcut;
                }
            }
        }

        #endregion // ShortcutResolved

		#region SpringResolved

        /// <summary>
        /// Gets the resolved setting that indicates whether resize the tool to fill the toolbar or menu. 
        /// </summary>
		/// <value>
		/// Retrieves the value of the <see cref="SharedProps.Spring"/> property taking into account the 
		/// <see cref="InstanceProps.Spring"/> property as well if its set.
		/// </value>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool SpringResolved
        {
            get
            {
				// SSP 10/16/06 - NAS 6.3
				// Customize mode should reveal hidden tools.
				// 
				#region Customize Mode
				
				// Added a check for the owning toobar being a task pane toolbar becuse we want the
				// task pane toolbars to behave the same when not in customize mdoe as well. This
				// change was made for the button tool on task pane toolbars to show.
				// 
				UltraToolbarBase owningToolbar = this.OwningToolbarInternal;
				// The customize-mode override is skipped on task pane toolbars and ribbon groups,
				// so those keep their normal spring behavior while customizing.
				if ( ( null == owningToolbar || null == owningToolbar.OwningTaskPaneToolbar )
					&& !this.OwnerIsRibbonGroup )
				{
					UltraToolbarsManager manager = this.ToolbarsManager;

					if ( null != manager && manager.Customizing )
					{
						// If the customize dialog is open and ExpandToolbarsToDisplayAllTools
						// is not true then use the actual value of _Hidden, otherwise return false.
						//
						if ( null == manager.CustomizeDialog
							 || manager.CustomizeDialog.ExpandToolbarsToDisplayAllTools )
							return false;
					}
				}

				#endregion // Customize Mode

                // If the tool doesn't support customizing the width then the tool is hidden.
                if ( false == this.CanSetToolWidth )
                    return false;

				// Copies defer to their underlying tool. This comes after the customize and width
				// checks, so those still apply to the copy itself.
				if ( null != this.underlyingTool && this.underlyingTool != this )
					return this.underlyingTool.SpringResolved;

				// SSP 5/7/07 - NAS 7.2 - Task Pane Menu
				if (this is TaskPaneToolbarMenuTool && null != owningToolbar && null != owningToolbar.OwningTaskPaneToolbar 
					&& owningToolbar.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar)
					return false;

				// A set instance Spring overrides the shared value. Only False means false.
				if ( null != this.instanceProps && this.instanceProps.ShouldSerializeSpring( ) )
				{
					if ( this.instanceProps.Spring == DefaultableBoolean.False )
						return false;
					else
						return true;
				}

                return this.SharedProps.Spring;
            }
        }

		#endregion // SpringResolved

		#region ToolbarsManager

		/// <summary>
		/// Returns a reference to the tools manager that this tool is in or null.
		/// </summary>
        [ Browsable( false ),
          DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public UltraToolbarsManager ToolbarsManager
        {
			get
			{
				// System tools are in no parent collection, so the manager is reached through
				// their internal owning toolbar or menu. One of those is expected to be present.
				if ( this is SystemActionTool || this is SystemMenuTool )
				{
					// BEGIN JDN 1/29/04 CR23709
					if ( this.OwnerIsToolbarInternal )
					{
						return this.OwningToolbarInternal.ToolbarsManager;
					}
					else
					{
						return this.OwningMenuInternal.ToolbarsManager;
					}
					// END JDN 1/29/04 CR23709
				}
				else if ( null != this.parentCollection )
				{
					// Without a parent collection and not being a system tool, the tool has no
					// manager and null is returned.
					return this.parentCollection.ToolbarsManager;
				}

				return null;
			}
        }

		#endregion // ToolbarsManager

        #region ToolTipTextFormattedResolved
        
        /// <summary>
        /// Returns the resolved (it could potentially be overridden through CustomizedToolTip) formatted tool tip. 
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public string ToolTipTextFormattedResolved
        {
            get
            {
                return this.UnderlyingTool == null ? this.SharedProps.ToolTipTextFormatted : this.UnderlyingTool.SharedProps.ToolTipTextFormatted;
            }
        }

        #endregion // ToolTipTextFormattedResolved

		#region ToolTipTextResolved

		/// <summary>
        /// Returns the resolved (it could potentially be overridden through CustomizedToolTip) ToolTip. 
        /// </summary>
        [ Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public string ToolTipTextResolved
        {
            get
            {
                // An explicit tooltip text on the underlying tool wins. Otherwise the type's
                // default text is used.
                if ( null != this.UnderlyingTool && this.UnderlyingTool.SharedProps.ShouldSerializeToolTipText() )
                    return this.UnderlyingTool.SharedProps.ToolTipText;
                return DefaultToolTipText;
            }
        }

		#endregion // ToolTipTextResolved

        #region ToolTipTitleResolved

		/// <summary>
        /// Resolved ToolTipTitle returned only for ToolTips. You can use your own tooltip to 
		/// show extended contextual-help type of style tooltips.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public string ToolTipTitleResolved
        {
            get
            {
                return this.UnderlyingTool == null ? this.SharedProps.ToolTipTitle : this.UnderlyingTool.SharedProps.ToolTipTitle;
            }
        }

		#endregion // ToolTipTitleResolved

		#region UIElement

        /// <summary>
        /// Returns the element that corresponds to this item.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public UIElement UIElement
        {
            get
            {
                // SSP 11/18/03 - DnD 
                
                UltraToolbarsManager manager = this.ToolbarsManager;
                if ( null == manager )
                    return null;

				// Added an internal version of OwnerIsNull.
				//
				object owner = this.Owner;
				object ownerInternal = this.OwnerInternal;

				// Menu items and application menu area tools use the menu item element. The
				// internal owner is checked so that tools attached to a menu also count.
				if ( ownerInternal is PopupMenuTool || owner is ApplicationMenuArea )
					return manager.GetUIElement( typeof( PopupMenuItemUIElement ), this );
				
				{
					if ( ownerInternal is UltraToolbarBase )
					{
						// SSP 11/19/03 UWT135 UWT136
						// If the tool's owner is non-vertically docked toolbar then render
						// tool on a vertically docked toolbar normally. Added an internal version
						// of OwnerIsVerticallyDocked.
						//
						if ( this.IsOnVerticalToolbar )
							return manager.GetUIElement( this.GetVerticalToolbarUIElementType( ), this );
						else
							return manager.GetUIElement( this.GetToolbarUIElementType( ), this );
					}
					// Added support for ribbon group.
					// 
					else if ( owner is RibbonGroup )
						return manager.GetUIElement( this.GetRibbonToolUIElementType( ), this );
				}

                // With other owners, or with no manager, there is no element.
                return null;
            }
        }

		#endregion // UIElement

		#region UIRoleForEditArea

        /// <summary>
        /// Gets the UIRole that is applied to the edit area of the tool.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public virtual Infragistics.Win.AppStyling.UIRole UIRoleForEditArea
		{
			// The base type has no edit area role. Tools with an edit area override this.
			get { return null; }
		}

		#endregion // UIRoleForEditArea

		#region UnderlyingTool

        /// <summary>
		/// Returns the tool that controls certain properties which are shared through undo/redo buttons. 
		/// If this item was not cloned (the tool's not a history tool or redo/undo item) this property returns 
		/// 'this', otherwise it searches for the source tool that this redo/undo item is associated with.
		/// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public virtual ToolBase UnderlyingTool
        {
            get
            {
				// SSP 8/14/03 UWT231
				// Added UnderlyingTool for undo / redo scenarios.
				//
				
				// Popup menus.
				// Added MDI merge support for popup menus to use their clone from tools which are in the manager
				// as oppose to using the child form event handlers.
				// 
				PopupMenuTool popupMenuTool = this as PopupMenuTool;
				if ( null != popupMenuTool )
				{
					// Popup menus that are not MDI child menus are always their own underlying
					// tool, even if the fields below are set.
					if ( !popupMenuTool.IsMdiChildMenu )
						return this;

					// If the root tool has the same underlying tool, receiving events from the 
					// root tool would be sufficient. Otherwise we want to receive events from
					// the tools we're chached from rather than the parent form.
					//
					bool rootTool = this.IsRootTool;
					// A non-root child menu instance uses the tool it was taken from. If there is
					// none, it goes through its root so events come from the merged source rather
					// than the parent form.
					if ( ! rootTool && null != this.underlyingTool )
						return this.underlyingTool;
						
					if ( ! rootTool && null != this.sharedProps 
						&& null != this.sharedProps.RootTool && this.sharedProps.RootTool != this )
						return this.sharedProps.RootTool.UnderlyingTool;
				}

				if ( null != this.underlyingTool )
					return this.underlyingTool;

				// Tools created by merging carry merge data in Tag, which points to the child
				// form's tool.
				ToolsCollectionBase.MergeToolData mergeData = this.Tag as ToolsCollectionBase.MergeToolData;
				if ( null != mergeData )
					return mergeData.ChildTool;
                
                // JM 06-25-02
                // Null placeholder tools shouldn't have an UnderlyingTool.
				//
				if ( this is MdiMergePlaceholderTool )
					return null;

				return this;
            }
        }

		#endregion // UnderlyingTool

		#region VisibleResolved
        /// <summary>
        /// Resolved _Visible that takes into account '_CustomizedVisible'.
        /// </summary>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool VisibleResolved
		{
			get
			{
				// SSP 3/25/05 NAS 5.3 MDI Merging Support
				// Changed the code to use IsVisible instead of VisibleResolved. IsVisible is
				// overridden in MdiMergePlaceholderTool and ChildMenuToolPlaceholderTool so
				// we can associate them with other tools.
                //
				
				// Added internal IsVisible method which takes in onToolbar as a parameter.
				// When the visible state of a tool changes the only way to detect that is to
				// bump the sync tag of the tool when it's visibility changes. Since this is a
				// lot of work and is a lot of code, at present I am handling when 
				// CustomizedVisible changes.
				//
				return this.IsVisible( true );
			}
		}

		#endregion // VisibleResolved

		#region VisibleWhenFloatingInternal

		internal bool VisibleWhenFloating
		{
			get
			{
				return this.IsVisible( false );
			}
		}

		#endregion // VisibleWhenFloatingInternal

        #region WidthResolved

        /// <summary>
		/// Returns the resolved preferred width in pixels for the tool.
		/// </summary>
		/// <seealso cref="InstanceProps.Width"/>
        [ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public int WidthResolved
        {
            get
            {
				// SSP 5/25/06
				// Optimization.
				// 
				return this.CalculateWidthResolved( true );
            }
        }

		#endregion // WidthResolved

		#region AlignRightOnToolbar

		// SSP 11/21/03 - DNA 2004 Vol1 - UI Layout Manager
		// 
		internal bool AlignRightOnToolbar
		{
			get
			{
				return this.Owner is ApplicationMenuFooterToolbar ||
					this is SystemActionTool || this is ToolbarCloseButtonTool;
			}
		}

		#endregion // AlignRightOnToolbar

		#region AlwaysHiddenByMdiMerge

		// Added an internal property.
		//
		internal bool AlwaysHiddenByMdiMerge
		{
			get
			{
				// The hidden-by-merge flag is read from the root tool whenever one exists, so
				// setting it on an instance has no effect on what is read back.
				return ( null != this.sharedProps && null != this.sharedProps.RootTool )
					? this.sharedProps.RootTool.alwaysHiddenByMdiMerge
					: this.alwaysHiddenByMdiMerge;
			}
			set
			{
				this.alwaysHiddenByMdiMerge = value;
			}
		}

		#endregion // AlwaysHiddenByMdiMerge

		#region AreTransitionsEnabled

		/// <summary>
		/// Returns true if transitions are enabled.
		/// </summary>
		internal bool AreTransitionsEnabled
		{
			get
			{
				ToolbarTransitionAreas transitionAreas = 
					this.ToolbarsManagerInControl != null ? this.ToolbarsManagerInControl.TransitionAreasResolved : ToolbarTransitionAreas.None;

				// None and All decide the answer without looking at the owner. For a partial set
				// of areas, the owner picks which flag applies.
				switch(transitionAreas)
				{
					case ToolbarTransitionAreas.None:
						return false;
					case ToolbarTransitionAreas.All:
						return true;
					default:

						object owner = this.Owner;
						object ownerInternal = this.OwnerInternal;

						if ( ownerInternal is PopupMenuTool || owner is ApplicationMenuArea )
							return 0 != ((int)transitionAreas & (int)ToolbarTransitionAreas.MenuItems);
				
						if ( owner is RibbonGroup )
							return 0 != ((int)transitionAreas & (int)ToolbarTransitionAreas.RibbonTools);

						UltraToolbarBase owningToolbar = ownerInternal as UltraToolbarBase;

						// A tool with no toolbar owner gets no transitions under a partial set of
						// areas.
						if ( null == owningToolbar )
							return false;

						// Quick access and ribbon tab toolbars count as ribbon tools. The
						// application menu footer counts as menu items.
						if ( owningToolbar is QuickAccessToolbar || owningToolbar is RibbonTabItemToolbar )
							return 0 != ((int)transitionAreas & (int)ToolbarTransitionAreas.RibbonTools);

						if ( owningToolbar is ApplicationMenuFooterToolbar)
							return 0 != ((int)transitionAreas & (int)ToolbarTransitionAreas.MenuItems);

						return 0 != ((int)transitionAreas & (int)ToolbarTransitionAreas.ToolbarTools);
				}
			}
		}

		#endregion // AreTransitionsEnabled

		#region BringIntoViewOnKeyTipActivate

		internal virtual bool BringIntoViewOnKeyTipActivate
		{
			get
			{
				return false;
			}
		}

		#endregion // BringIntoViewOnKeyTipActivate

		#region BumpedFromToolbar

		internal bool BumpedFromToolbar
		{
			get
			{
				return this.bumpedFromToolbar;
			}
			set
			{
				if ( value != this.bumpedFromToolbar )
				{
					this.bumpedFromToolbar = value;

					// Move it away if the tool is bumped off the toolbar.
					if ( value
						 && this.OwnerIsToolbarInternal
						 && null != this.UnderlyingTool 
						 && this.UnderlyingTool is ControlContainerTool
						 && null != this.Control
						 && this.ToolWithContainedControl == this )
					{
						this.Control.Location = new Point( -10000, -10000 );					
					}
				}
			}
		}

		#endregion // BumpedFromToolbar

        #region ButtonStyle

        /// <summary>
        /// For purposes of drawing the border, gets a value indicating what element type the tool is emulating.
        /// </summary>
        internal virtual UIElementButtonStyle ButtonStyle
        {
            get
            {
                return (UIElementButtonStyle)9;
            }
        }

        #endregion // ButtonStyle

        #region CanBeModified

        /// <summary>
        /// Returns a bool indicating whether the tool can be modified.
        /// Returns false in design mode if a tool that's not an editable tool is being modified.
        /// </summary>
        internal bool CanBeModified
        {
            get
            {
				// SSP 1/9/02
                // Inherited tools are not editable at design time.
                // 
                UltraToolbarsManager tm = this.ToolbarsManager;
                // Inherited tools are read-only only at design time. Without a manager they can
                // always be modified.
                return !this.InheritedResolved || null == tm || !tm.IsDesignMode;
            }
        }
		#endregion // CanBeModified

		#region CaptionAsToolTip

		internal string CaptionAsToolTip
		{
			get
			{
				string caption = this.CaptionResolved;

				// Captions shorter than two characters are returned as they are.
				if ( null == caption || caption.Length < 2 )
					return caption;

				// The stripped caption is cached against the exact caption string object. A new
				// string, even an equal one, causes the mnemonics to be stripped again.
				if ( this.captionAsToolTip != null && object.ReferenceEquals( caption, this.captionAsToolTipSource ) )
					return this.captionAsToolTip;

				// Otherwise, we need a new captionAsToolTip
				this.captionAsToolTipSource = caption;
				this.captionAsToolTip = Infragistics.Win.Utilities.StripMnemonics(caption);

				return this.captionAsToolTip;
			}
		}

		#endregion // CaptionAsToolTip

		#region CategoryResolved

		// MRS 8/19/03
		// UWT263 : CATEGORY SUPPORT
		#region CategoryResolved

        // This is used internally by the ToolbarsCollection
        // to check if the category should be serialized.
        // 
        // This is returning the Category property from the SharedProps
        // at this point. I'm not sure if the Category should support
        // InstanceProps. At this point I think they might apply, but
        // I'm not sure.
        //
		internal string CategoryResolved
		{
			get
			{
				// Since we discard the underlying tool of a placeholder tool
				// when its set to visible false, we cannot use the default 
				// mechanism to get the underlying tool, we need to explictly
				// check for it and act accordingly.
				//
				if ( this is MdiMergePlaceholderTool )
					return null != this.underlyingTool ? this.underlyingTool.SharedProps.Category : string.Empty;

				// Since popup menus are MDI merged, return the category from the underlying tool.
				// 
				if ( this is PopupMenuTool && this.IsMdiMergeTool && null != this.underlyingTool )
				{
					return this.underlyingTool.SharedProps.Category;
				}

				return this.SharedProps.Category;
			}
		}

		#endregion // CategoryResolved

		#endregion // CategoryResolved

		#region CanEnterEditMode

		internal bool CanEnterEditMode 
		{ 
			get 
			{ 
				// Edit mode needs the tool to be enabled, to have an editor, and for that editor
				// to accept the tool's edit type.
				return this.EnabledResolved 
					&& null != this.Editor 
					&& this.Editor.CanEditType( this.EditType );
			} 
		 }

		#endregion // CanEnterEditMode

		#region ClickCount

		internal int ClickCount
		{
			get { return this.clickCount; }
		}

		#endregion // ClickCount

		#region ClonedFromTool

		// SSP 8/23/03 UWT193
		// Added an internal property to return the cloned from tools
		//
        internal ToolBase ClonedFromTool 
		{ 
			get
			{
				return this.clonedFromTool;
			}
		}
		#endregion // ClonedFromTool

		#region CurrentUIRole
		internal Infragistics.Win.AppStyling.UIRole CurrentUIRole
		{
			get
			{
				object owner = this.Owner;
				object ownerInternal = this.OwnerInternal;

				// Toolbars and ribbon groups share one role, and menus and the application menu
				// area share another. Any other owner gets no role.
				if ( ownerInternal is UltraToolbarBase || owner is RibbonGroup )
					return this.UIRoleOnToolbars;
				else if ( ownerInternal is PopupMenuTool || owner is ApplicationMenuArea )
					return this.UIRoleOnMenus;
				else	
					return null;
				
			}
		}

		#endregion // CurrentUIRole

		#region DeactivateParentContainersOnKeyTipActivate

		internal virtual bool DeactivateParentContainersOnKeyTipActivate
		{
			get
			{
				return true;
			}
		}

		#endregion // DeactivateParentContainersOnKeyTipActivate

		#region DrawAsActive
		/// <summary>
		/// Indicates whether the tool should be drawn with active appearance.
		/// </summary>
		protected internal virtual bool DrawAsActive
		{
			get
			{
				// Disabled tools never draw as active.
				if ( !this.EnabledResolved )
					return false;

				// A system menu tool draws as active only inside menus or the application menu
				// area, not on a toolbar.
				if ( this is SystemMenuTool )
					return this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea;

				return this.IsActiveTool;
			}
		}
		#endregion //DrawAsActive

		#region DropDownKeyTipProvider

		internal virtual IKeyTipProvider DropDownKeyTipProvider
		{
			get
			{
				return null;
			}
		}

		#endregion // DropDownKeyTipProvider

        #region FormattedDescriptionOnMenuResolved

        internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenuResolved
        {
            get
            {
				// SSP 6/17/05
				// In addition to the underlying tool being null, if they are equal, then return
				// SharedProps.DescriptionOnMenu.
				//
                return ( null == this.UnderlyingTool || this.UnderlyingTool == this ) 
					? this.SharedProps.FormattedDescriptionOnMenu : this.UnderlyingTool.SharedProps.FormattedDescriptionOnMenu;
            }
        }

        #endregion // FormattedDescriptionOnMenuResolved

		#region HasFocus

		// SSP 3/21/07 - Optimizations
		// Added HasFocus internal property.
		// 
		internal bool HasFocus
		{
			get
			{
				if ( this.IsActiveTool )
				{
					UltraToolbarsManager tm = this.ToolbarsManagerInControl;
					
					// An active tool has focus only if it is the manager's focused tool and the
					// form is active.
					if ( tm.ToolWithFocus == this && tm.IsFormActiveInternal )
						return true;
				}

				// A menu item has focus when it is the active item of its menu's agent and that
				// agent's popup is the popup currently shown.
				if ( this.OwnerIsMenuInternal && null != this.OwningMenuInternal.MenuAgent
					   && null != this.OwningMenuInternal.MenuAgent.ActiveMenuItem
					   && this.OwningMenuInternal.ToolbarsManagerInControl.CurrentPopupControl ==
						this.OwningMenuInternal.MenuAgent.PopupControl
					   && this == this.OwningMenuInternal.MenuAgent.ActiveMenuItem.Tool )
				{
					return true;
				}

				return false;
			}
		}

		#endregion // HasFocus

		#region HotkeyPrefix
        
		// SSP 10/2/03 UWT292
		// Changed HotkeyPrefix from public to internal property because we want to show
		// the prefix even if the property is set to None.
		//
        /// <summary>
        /// HotKeyPrefix property for tools that support hotkeys.
        /// </summary>
		/// <remarks>
		/// <para class="body">This property determines whether the hotkeys will be underlined or not.</para>
		/// </remarks>
        internal System.Drawing.Text.HotkeyPrefix HotkeyPrefix 
        {
            get
            {
                // Always Show, so mnemonics are underlined even when a prefix setting of None
                // exists elsewhere.
                return System.Drawing.Text.HotkeyPrefix.Show;
            }
        }
		#endregion // HotkeyPrefix

		#endregion // Tool<tool name>
	}
}
