using Microsoft.Win32;
using System.Security.Permissions;
using System.Runtime.Remoting;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars.Design;
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents the Ribbon in an UltraToolbarsManager.
	/// </summary>
	public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer
	{

		#region Private Members


		/// <summary>
		/// Returns true if the IsMinimized property should be serialized.
		/// </summary>
		protected bool ShouldSerializeIsMinimized()
		{
			// IsMinimized is written only when it is true. At design time, while the manager
			// enforces Office 2007 resolution, the value is not persisted even when true.
			return
				this.isMinimized &&
				(
				 !this.IsDesignMode ||
				 this.ToolbarsManager == null ||
				 !this.ToolbarsManager.EnforceOffice2007Resolution
				);
		}

		/// <summary>
		/// Resets the IsMinimized property to its default value(false).
		/// </summary>
		public void ResetIsMinimized()
		{
            this.IsMinimized = false;
		}

        #region NonInheritedContextualTabGroups

        /// <summary>
        /// Returns the collection of ContextualTabGroups that are not inherited from a master Ribbon. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NonInheritedContextualTabGroups NonInheritedContextualTabGroups
        {
            get
            {
                if (this.nonInheritedContextualTabGroups == null)
                {
                    this.nonInheritedContextualTabGroups = new NonInheritedContextualTabGroups(this.ContextualTabGroups);
                }

                return this.nonInheritedContextualTabGroups;
            }
        }

        /// <summary>
        /// Returns true if the NonInheritedContextualTabGroups collection should be serialized. 
        /// </summary>
        /// <returns>True if the collection should be serialized; otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeNonInheritedContextualTabGroups()
        {
            // This is written only alongside the tabs, because a non-empty Tabs collection is
            // required. Contextual groups alone are not enough.
            return this.ShouldSerializeTabs() &&
                this.NonInheritedContextualTabGroups.Count > 0;
        }

        /// <summary>
        /// Resets the NonInheritedContextualTabGroups collection by clearing all the existing items. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetNonInheritedContextualTabGroups()
        {
            this.NonInheritedContextualTabGroups.Clear();
        }

        #endregion //NonInheritedContextualTabGroups

        #region NonInheritedRibbonTabs

        /// <summary>
        /// Returns the collection of RibbonTabs that are not inherited from a master Ribbon. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NonInheritedRibbonTabs NonInheritedRibbonTabs
        {
            get
            {
                if (this.nonInheritedRibbonTabs == null)
                {
                    this.nonInheritedRibbonTabs = new NonInheritedRibbonTabs(Tabs);
                }

                return this.nonInheritedRibbonTabs;
            }
        }

        /// <summary>
        /// Returns true if the NonInheritedRibbonTabs collection should be serialized. 
        /// </summary>
        /// <returns>True if the collection should be serialized; otherwise false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeNonInheritedRibbonTabs()
        {
            return
                ShouldSerializeTabs() &&
                NonInheritedRibbonTabs.Count > 0;
        }

        /// <summary>
        /// Resets the NonInheritedRibbonTabs collection by clearing all the existing items. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetNonInheritedRibbonTabs()
        {
            this.NonInheritedRibbonTabs.Clear();
        }

        #endregion //NonInheritedRibbonTabs

        #endregion //Private Members

        #region Public Properties

        #region QuickAccessToolbar

        /// <summary>
        /// Returns an instance of the QuickAccessToolbar object associated with the Ribbon which defines the appearance and behaviors of the QuickAccessToolbarUIElement.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_QuickAccessToolbar")]
		public QuickAccessToolbar QuickAccessToolbar
		{
			get
			{
				if (null == this.quickAccessToolbar)
				{
					this.quickAccessToolbar = new QuickAccessToolbar( this );
					// The change handler is hooked when the object is created, so edits to the
					// toolbar reach this ribbon's listeners. The same applies to Tabs, TabSettings
					// and TabItemToolbar.
					this.quickAccessToolbar.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}

				return this.quickAccessToolbar;
			}
		}

		internal bool HasQuickAccessToolbar
		{
			get { return null != this.quickAccessToolbar; }
		}

		/// <summary>
		/// Returns true if the QuickAccessToolbar should be serialized.
		/// </summary>
		public bool ShouldSerializeQuickAccessToolbar()
		{
			return null != this.quickAccessToolbar && this.quickAccessToolbar.ShouldSerialize();
		}

		/// <summary>
		/// Resets the QuickAccessToolbar to its default values.
		/// </summary>
		public void ResetQuickAccessToolbar()
		{
			if ( null != this.quickAccessToolbar )
				this.quickAccessToolbar.Reset();
		}

		#endregion //QuickAccessToolbar

		#region TabAreaAppearance

		/// <summary>
		/// Returns or sets the appearance object that controls the group area background area of the Tabs.
		/// </summary>
		[LocalizedDescription("LD_Ribbon_P_TabAreaAppearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase TabAreaAppearance
		{
			get { return this.AppearanceManager.GetAppearance(TabAreaAppearanceIndex); }
			set { this.AppearanceManager.SetAppearance(TabAreaAppearanceIndex, value); }
		}

		/// <summary>
		/// Returns true if the object has an assigned appearance, otherwise false.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasTabAreaAppearance
		{
			get { return this.AppearanceManager.HasAppearance(TabAreaAppearanceIndex); }
		}

		/// <summary>
		/// Returns true if an Appearance object needs to be serialized.. 
		/// </summary>
		/// <returns>True if the Appearance properties are dirty; otherwise false.</returns>
		protected bool ShouldSerializeTabAreaAppearance() { return this.AppearanceManager.ShouldSerializeAppearance(TabAreaAppearanceIndex); }

		/// <summary>
		/// Resets all appearance to default values
		/// </summary>
		public void ResetTabAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance(TabAreaAppearanceIndex);
		}

		#endregion //TabAreaAppearance

		#region ReservedKeyTipToolTipText

		/// <summary>
		/// Returns or sets the text to display for the tooltip displayed when accessing an the Ribbon's KeyTip.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_ReservedKeyTipToolTipText")]
		[DefaultValue(null)]
		[Editor( "Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v7.1.Design, Version=7.1.20071.1071, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
		public string ReservedKeyTipToolTipText
		{
			get
			{
				return this.reservedKeyTipToolTipText;
			}
			set
			{
				if (this.reservedKeyTipToolTipText != value)
				{
					this.reservedKeyTipToolTipText = value;
					this.NotifyPropChange(PropertyIds.ReservedKeyTipToolTipText);
				}
			}
		}

		/// <summary>
		/// Returns the resolved description that controls the text to display for the tooltip displayed when accessing an the Ribbon's KeyTip.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReservedKeyTipToolTipTextResolved
		{
			get
			{
				if (this.ReservedKeyTipToolTipText != null)
					return this.ReservedKeyTipToolTipText;

				// A null text falls back to the localized default formatted with the application
				// name. An empty string is not null, so it is returned as is.
				return string.Format(SR.GetString("DefaultReservedKeyTipToolTipText"), ToolbarsManagerUtilities.ApplicationName);
			}
		}

		#endregion //ReservedKeyTipToolTipText

		#region ReservedKeyTipToolTipTitle

		/// <summary>
		/// Returns or sets the System.String object representing the title to display for the tooltip displayed when accessing an the Ribbon's KeyTip.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_ReservedKeyTipToolTipTitle")]
		[DefaultValue(null)]
		public string ReservedKeyTipToolTipTitle
		{
			get
			{
				return this.reservedKeyTipToolTipTitle;
			}
			set
			{
				if (this.reservedKeyTipToolTipTitle != value)
				{
					this.reservedKeyTipToolTipTitle = value;
					this.NotifyPropChange(PropertyIds.ReservedKeyTipToolTipTitle);
				}
			}
		}

		/// <summary>
		/// Returns the resolved description of the title to display for the tooltip displayed when accessing an the Ribbon's KeyTip.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReservedKeyTipToolTipTitleResolved
		{
			get
			{
				if (this.ReservedKeyTipToolTipTitle != null)
					return this.ReservedKeyTipToolTipTitle;

				// A null title falls back to the localized default with the application name. An
				// empty string is kept as is.
				return string.Format(SR.GetString("DefaultReservedKeyTipToolTipTitle"), ToolbarsManagerUtilities.ApplicationName);
			}
		}

		#endregion //ReservedKeyTipToolTipTitle

		#region ReserveMenuBarKeyTips

		/// <summary>
		/// Returns or sets a value indicating whether the key tips associated with the file menu and the tool tip displayed for the quick access toolbar helper tool is reserved with the value assigned to the ReservedKeyTipText property.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_ReserveMenuBarKeyTips")]
		[DefaultValue(true)]
		public bool ReserveMenuBarKeyTips
		{
			get
			{
				return this.reserveMenuBarKeyTips;
			}
			set
			{
				if (this.reserveMenuBarKeyTips != value)
				{
					this.reserveMenuBarKeyTips = value;
					this.NotifyPropChange(PropertyIds.ReserveMenuBarKeyTips);
				}
			}
		}

		#endregion //ReserveMenuBarKeyTips

		#region RibbonAreaAppearance

		/// <summary>
		/// Returns or sets the appearance object that controls the Ribbon region of the form.
		/// </summary>
		[LocalizedDescription("LD_Ribbon_P_RibbonAreaAppearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase RibbonAreaAppearance
		{
			get { return this.AppearanceManager.GetAppearance(RibbonAreaAppearanceIndex); }
			set { this.AppearanceManager.SetAppearance(RibbonAreaAppearanceIndex, value); }
		}

		/// <summary>
		/// Returns true if the object has an assigned appearance, otherwise false.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasRibbonAreaAppearance
		{
			get { return this.AppearanceManager.HasAppearance(RibbonAreaAppearanceIndex); }
		}

		/// <summary>
		/// Returns true if an Appearance object needs to be serialized.. 
		/// </summary>
		/// <returns>True if the Appearance properties are dirty; otherwise false.</returns>
		protected bool ShouldSerializeRibbonAreaAppearance() { return this.AppearanceManager.ShouldSerializeAppearance(RibbonAreaAppearanceIndex); }

		/// <summary>
		/// Resets all appearance to default values
		/// </summary>
		public void ResetRibbonAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance(RibbonAreaAppearanceIndex);
		}

		#endregion //RibbonAreaAppearance

		#region SelectedTab

		/// <summary>
		/// Returns or sets the RibbonTab with visible ribbon elements.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RibbonTab SelectedTab
		{
			get
			{
				return this.selectedTab;
			}
			set
			{
				// A tab that belongs to another ribbon is rejected before the equality shortcut.
				// Null is allowed and clears the selection.
				if (value != null && value.Ribbon != this)
					throw new ArgumentException(SR.GetString("RibbonTab_TabMemberOfDifferentRibbon"));

				if (value == this.SelectedTab)
					return;

				this.SetSelectedTab(value, false);
			}
		}

		#endregion  //SelectedTab

		#region Tabs

		/// <summary>
		/// Returns a collection of defined RibbonTab in the tool.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_Tabs")]
		public RibbonTabCollection Tabs
		{
			get
			{
				if (null == this.tabs)
				{
					this.tabs = new RibbonTabCollection( this );
					this.tabs.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}

				return this.tabs;
			}
		}

		/// <summary>
		/// Returns true if the Tabs collection should be serialized.
		/// </summary>
		public bool ShouldSerializeTabs()
		{
			// An empty or never-created collection is not serialized, so Tabs is not created just
			// to test it.
			return (null != this.tabs && this.tabs.Count > 0);
		}

		/// <summary>
		/// Resets the Tabs collection back to a default/empty collection. If this is the design time version of the 
		/// ribbon and the ribbon has inherited tabs, only the newly added tabs will be removed.
		/// </summary>
		public void ResetTabs()
		{
            // In design-time, if we have some inherited tabs, we'll only
            // clear the non-inherited ones
            //
            if (this.IsDesignMode && this.hasInheritedTabs)
            {											
                // The loop walks backward so that RemoveAt does not shift the indexes still to be
                // visited. Inherited tabs stay, and so do their positions.
                for (int i = this.tabs.Count - 1; i >= 0; i--)
                {
                    // To reset, we actually have to remove the non-inherited tabs
                    //
                    if (!this.tabs[i].Inherited)
                        this.tabs.RemoveAt(i);
                }
            }
            else
            {
                // If we don't have any inherited, or if we are not in 
                // design-time, simply clear the collection
                // 
                if (null != this.tabs)
				    this.tabs.Clear();
            }
		}

		#endregion //Tabs

		#region TabSettings

		/// <summary>
		/// Returns an instance of the RibbonTabSettings object associated withe the Ribbon which defines the appearance and behaviors of the Tabs in a collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_TabSettings")]
		public RibbonTabSettings TabSettings
		{
			get
			{
				if (null == this.tabSettings)
				{
					this.tabSettings = new RibbonTabSettings(this);
					this.tabSettings.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}

				return this.tabSettings;
			}
		}

		/// <summary>
		/// Returns an indication of whether the RibbonTabSettings object has been created.
		/// </summary>
		/// <remarks>
		/// <p class="body">A RibbonTabSettings object stores the common settings for all Tabs associated with the RibbonTabSettings. Accessing the Settings property 
		/// initially creates a RibbonTabSettings object. If the object has not been created, this property can be checked to avoid 
		/// creating the object unnecessarily.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasTabSettings
		{
			get { return null != this.tabSettings; }
		}

		/// <summary>
		/// Returns true if the tabSettings should be serialized inside the Ribbon.
		/// </summary>
		public bool ShouldSerializeTabSettings()
		{
			if (null != this.tabSettings)
				return this.tabSettings.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the tab settings to their default values.
		/// </summary>
		public void ResetTabSettings()
		{
			if (null != this.tabSettings)
				this.tabSettings.Reset();
		}

		#endregion //TabSettings

		#region ToolbarsManager

		/// <summary>
		/// Returns the UltraToolbarsManager the Ribbon is associated with.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}
		#endregion // ToolbarsManager

		#region Visible

		/// <summary>
		/// Returns or sets whether the Ribbon is displayed on the form.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_Ribbon_P_Visible")]
		[LocalizedCategory("LC_Appearance")]
		public bool Visible
		{
			get { return this.visible; }

			set
			{
				if (value != this.visible)
				{
					if (null != this.toolbarsManager)
					{
                        // Setting Visible either way throws once an MDI parent manager has been
                        // set or a merge has occurred. The ribbon cannot be toggled in a merging
                        // setup.
                        if ( this.toolbarsManager.HasMdiParentManagerBeenSet || this.toolbarsManager.HasBeenMergedAtLeastOnce )
                            throw new InvalidOperationException(SR.GetString("RibbonNotSupportedWhenMerging"));
					}
					
					// Verify that the DockWithinContainer container supports being Office 2007 view style if its going to be visible
					if (value &&
						this.toolbarsManager != null &&
						this.toolbarsManager.Office2007UICompatibility &&						
						this.toolbarsManager.DockWithinContainer != null)
					{
						// The ribbon draws into the form's frame, so the dock container must be a
						// Form. Outside the designer it must also be top level, which excludes MDI
						// children and forms hosted as child controls.
						Form containingForm = this.toolbarsManager.DockWithinContainer as Form;

						if (containingForm == null || (!this.IsDesignMode && !containingForm.TopLevel))
							throw new InvalidOperationException(SR.GetString("RibbonCannotBeShownInContainer"));
					}

					// verify the Ribbon is supported
					if ( value && null != this.toolbarsManager && false == this.toolbarsManager.Initializing && 
						false == this.toolbarsManager.SupportsOffice2007ViewStyle )
						throw new InvalidOperationException( SR.GetString("LE_Exception_2") );

					// EnforceOffice2007Resolution is read before and after visible is assigned. A
					// change between the two reads means the new visibility changed the resolved
					// value, so the manager is told about it.
					bool needToNotifyEnforceOffice2007Resolution = this.toolbarsManager != null &&
																	this.toolbarsManager.EnforceOffice2007Resolution;	

					// visible is assigned before the metrics are dirtied and the manager is
					// notified. Those callbacks read the new value, so this order must stay.
					this.visible = value;

					this.Metrics.Dirty( RibbonMetricsFlags.RibbonVisibility );

					// The null check comes first, so if toolbarsManager is null both sides are
					// false and the manager is never dereferenced.
					if ( needToNotifyEnforceOffice2007Resolution != (null != this.toolbarsManager && this.toolbarsManager.EnforceOffice2007Resolution) )
						this.toolbarsManager.OnEnforceOffice2007ResolutionChanged();					

					if ( null != this.toolbarsManager )
						this.toolbarsManager.OnRibbonVisibleChanged();

					this.NotifyPropChange(PropertyIds.Visible);
				}
			}
		}

		internal bool VisibleResolved
		{
			get
			{
				// An MDI parent manager being set always hides the ribbon here, even when Visible
				// is true. This matches the setter, which refuses to change visibility in that
				// state.
				if ( this.visible && null != this.toolbarsManager && !this.toolbarsManager.HasMdiParentManagerBeenSet )
				{
					bool displayRibbon = this.toolbarsManager.SupportsOffice2007ViewStyle;

					// check the form for topmost if enforced to not display for MDI Parents and non-topmost windows
					if ( this.toolbarsManager.EnforceOffice2007Resolution )
					{
						Form dockContainer = this.toolbarsManager.DockWithinContainer as Form;

						// && binds tighter than ||, so this reads: no Form container, or (not top
						// level and not design mode and the form is not sited in a designer). A
						// non-top-level form is therefore still shown in any designer.
						if ( null == dockContainer || !dockContainer.TopLevel && !this.toolbarsManager.IsDesignMode && ( null == dockContainer.Site || !dockContainer.Site.DesignMode ) )
							displayRibbon = false;
					}

					return displayRibbon;
				}
				else
				{
					return false;
				}
			}
		}


        /// <summary>
        /// Returns the UIRole used to resolve the app style of the Ribbon.
        /// </summary>
        internal Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.Ribbon);
            }
        }

		#endregion //Visible

		#endregion

		#region Protected Methods

		#region PropertyChangeInfo Helper Methods

		/// <summary>
		/// These indexes select slots in the appearances manager and must match the order of
		/// AppearanceManagerPropIds.
		/// </summary>
		private const int RibbonAreaAppearanceIndex = 0;
		private const int TabAreaAppearanceIndex = 1;

		private AppearancesManager AppearanceManager
		{
			get
			{
				if ( null == this.appearances )
					this.CreateAppearancesManager();

				return this.appearances;
			}
		}

		/// <summary>
		/// Static array of PropIds for appearance properties
		/// </summary>
		private static Enum[] AppearanceManagerPropIds
		{
			// A new array is built on each call. Its order must match the appearance index
			// constants: RibbonArea is 0 and TabArea is 1.
			get { return new Enum[]{ PropertyIds.RibbonAreaAppearance, PropertyIds.TabAreaAppearance, PropertyIds.CaptionAreaAppearance, PropertyIds.CaptionAreaActiveAppearance }; }
		}
		#endregion      //PropertyChangeInfo Helper Methods

		#endregion //Protected Methods

		#region Internal/Private Properties


		/// <summary>
		/// A ribbon with no manager counts as initializing, so callers treat a detached ribbon as
		/// not yet ready.
		/// </summary>
		private bool Initializing { get { return this.toolbarsManager == null || this.toolbarsManager.Initializing; } }

		/// <summary>
		/// Returns true if this ribbons form is an inactive MDI Child.
		/// </summary>
		private bool IsOnInactiveMdiChild
		{
			get
			{
				Form containingForm = this.ToolbarsManager != null ? this.toolbarsManager.DockWithinContainer as Form : null;

				// The form counts as an inactive MDI child only when it has an MDI parent whose
				// active child is a different form. A parent with no active child also qualifies.
				return containingForm != null && 
					containingForm.IsMdiChild && 
					containingForm.MdiParent != null && 
					containingForm.MdiParent.ActiveMdiChild != containingForm;
			}
		}

		private bool NeedsTabLineIndent { get { return !this.IsMinimized; } }

		/// <summary>
		/// Returns the container that the RibbonArea is located within if any
		/// </summary>
		internal UltraToolbarsDockArea RibbonContainer
		{
			get
			{
				return null == this.toolbarsManager ? null : this.toolbarsManager.GetValidDockArea( DockedPosition.Top );
			}
		}

		/// <summary>
		/// Returns the size of the form within the Tool
		/// </summary>
		private Size ContainingFormSize
		{
			get
			{
				Control docked = this.toolbarsManager.DockWithinContainer;

				// With no dock container the size is reported as unbounded (int.MaxValue each
				// way), so size-based limits never clip. toolbarsManager itself must not be null
				// here.
				if ( null == docked )
					return new Size( int.MaxValue, int.MaxValue );

				return docked.Size;
			}
		}

		internal bool AreTransitionsEnabled
		{
			get
			{
				return null != this.toolbarsManager && 0 != (this.toolbarsManager.TransitionAreasResolved & TransitionAreas.Ribbon);
			}
		}

		/// <summary>
		/// Returns the group area scroll position of the active tab
		/// </summary>
		internal int CurrentGroupAreaScrollPosition
		{
			get
			{
				if (null == this.SelectedTab)
					return 0;
				return this.SelectedTab.ScrollPosition;
			}
		}

		/// <summary>
		/// Returns true if the toolbar is being customized
		/// </summary>
		internal bool Customizing
		{
			get
			{
				return null != this.toolbarsManager && this.toolbarsManager.Customizing;
			}
		}

		/// <summary>
		/// Returns a reference to the add tab for the customize ribbon dialog
		/// </summary>
		internal RibbonTab DesignerAddTab
		{
			get
			{
				// The add tab exists only while customizing at design time with ribbon add buttons
				// shown. Otherwise the property returns null but keeps any instance it already
				// created.
				if (null != this.toolbarsManager && this.toolbarsManager.IsDesignMode && this.toolbarsManager.Customizing &&
					this.toolbarsManager.CustomizeDialog.ShouldDisplayRibbonAddButtons)
				{
					if (null == this.designerAddTab)
					{
						// The add tab has an empty caption and is attached to Tabs through
						// OnAddedToCollection without being inserted. It therefore knows its owner
						// but never appears in Tabs.Count.
						this.designerAddTab = new RibbonTab("AddTab");
						this.designerAddTab.Caption = string.Empty;
						((IKeyedSubObject)this.designerAddTab).OnAddedToCollection(this.Tabs);
					}

					return this.designerAddTab;
				}

				return null;
			}
		}

		/// <summary>
		/// Returns true if the caption area should be drawn as active
		/// </summary>
		internal bool DrawCaptionAsActive
		{
			get
			{
				return null != this.toolbarsManager && this.toolbarsManager.DrawCaptionAsActive;
			}
		}

		/// <summary>
		/// Returns true if the Ribbon has been minimized and a popup window is open
		/// </summary>
		internal bool HasTabMenuAgent
		{
			get { return null != this.tabMenuAgent; }
		}

		internal ImageList ImageList
		{
			get
			{
				return this.ToolbarsManager.ImageListSmall;
			}
		}

		/// <summary>
		/// Returns the size to use when drawing images.
		/// </summary>
		internal Size ImageSize
		{
			get
			{
				return this.ToolbarsManager.ImageSizeSmall;
			}
		}

		/// <summary>
		/// Indiciates whether the caption area above the Ribbon is visible
		/// </summary>
		internal bool IsCaptionAreaVisible
		{
			get
			{
				if ( null == this.toolbarsManager )
					return false;

				if ( this.VisibleResolved )
				{
					// Contextual groups, a visible application menu or a QAT above the ribbon need
					// the caption strip, so it is shown whatever the form type.
					if (this.ContextualTabGroups.Count > 0 || this.IsApplicationMenuVisible || this.IsQatAboveRibbon)
						return true;
				}
				
				// if this is a tabbed mdi child form, the caption area is never visible
				if (this.toolbarsManager.IsTabbedMdiChild)
					return false;

				// if we can not draw on the frames, then don't draw the caption area
				if ( this.toolbarsManager.IsFormRounded )
				{
					// in a mdi child maximized state we don't want to show the caption area since the form area is drawing the captions
					Form containingForm = this.toolbarsManager.DockWithinContainer as Form;
					// A maximized MDI child shows no caption area because its parent form draws
					// the captions. Any other state of a rounded form shows it.
					return null == containingForm || (false == containingForm.IsMdiChild || FormWindowState.Maximized != containingForm.WindowState );
				}

				return false;
			}
		}

		/// <summary>
		/// Returns true if the ribbon is in DesignMode
		/// </summary>
		internal bool IsDesignMode
		{
			get
			{
				return null != this.toolbarsManager && this.toolbarsManager.IsDesignMode;
			}
		}

		/// <summary>
		/// Returns true if the Application Menu UIElement is currently visible on the Ribbon.
		/// </summary>
		internal bool IsApplicationMenuVisible
		{
			get { return this.ApplicationMenu.VisibleResolved; }
		}

		/// <summary>
		/// Returns true if the caption area is over some part of the glass frame
		/// </summary>
		internal bool IsOnGlassArea
		{
			get { return false; }			
		}

		/// <summary>
		/// Returns true if the tab area of the ribbon is visible
		/// </summary>
		internal bool IsTabAreaVisible
		{
			get
			{
				return this.VisibleResolved && false == this.Metrics.HideRibbonArea;
			}
		}

		/// <summary>
		/// Returns true if the caption area section openned by the mdi ribbon is visible
		/// </summary>
		internal bool IsTabItemToolbarVisible
		{
			get
			{
				if ( false == this.IsTabAreaVisible )
					return false;
				if ( this.TabItemToolbar.Tools.Count > 0 || null != this.TabItemToolbar.Tools.NewToolPlaceHolder )
					return true;
				Form containingForm = null != this.toolbarsManager ? this.toolbarsManager.DockWithinContainer as Form : null;
				// With no tools, the tab item toolbar still appears when the MDI container's
				// active child is maximized, so that child's caption buttons have a place to go.
				return null != containingForm && containingForm.IsMdiContainer && null != containingForm.ActiveMdiChild && containingForm.ActiveMdiChild.WindowState == FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// Returns true if a RibbonTabs is displayed in the TabArea
		/// </summary>
		internal bool IsTabPageVisibleInTabArea
		{
			get
			{
				return this.VisibleResolved && false == this.IsMinimized && this.Tabs.VisibleTabsCount > 0 && false == this.Metrics.HideRibbonArea;
			}
		}

		/// <summary>
		/// Returns true if the TabMenuAgent is open
		/// </summary>
		internal bool IsTabPopupOpen
		{
			get { return
				this.tabMenuAgent != null &&  this.tabMenuAgent.IsOpen; }
		}

		/// <summary>
		/// Returns true of the QuickAccessToolbar is visible and is above the Ribbon.
		/// </summary>
		internal bool IsQatAboveRibbon
		{
			get
			{
				return 
					this.QuickAccessToolbar.VisibleResolved && 
					this.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon;				
			}
		}

		/// <summary>
		/// Returns true of the QuickAccessToolbar is visible and is below the Ribbon.
		/// </summary>
		internal bool IsQatBelowRibbon
		{
			get
			{
				return
					this.QuickAccessToolbar.VisibleResolved &&
					this.QuickAccessToolbar.Location == QuickAccessToolbarLocation.BelowRibbon;
			}
		}

		/// <summary>
		/// Queries whether the selected tab page of the Ribbon is currently visible; this can return 
		/// false if the Ribbon is minimized
		/// </summary>
		internal bool IsTabPageInView
		{
			get
			{ 
				// While minimized the page is in view only while the popup is open.
				return this.VisibleResolved &&  ( false == this.IsMinimized || this.IsTabPopupOpen );
			}
		}

		/// <summary>
		/// Returns the item that last received focus
		/// </summary>
		internal RibbonItem ItemWithFocus
		{
			get
			{
				return this.itemWithFocus;
			}
		}

		/// <summary>
		/// Returns the key tip manager used for drawing key tip overlay
		/// </summary>
		internal KeyTipManager KeyTipManager
		{
			get 
			{
				if (this.keyTipManager == null)
				{
					this.keyTipManager = new KeyTipManager(this, this.ToolbarsManager);
				}
				return this.keyTipManager;
			}
		}

		internal bool HasKeyTipManager
		{
			get { return null != this.keyTipManager; }
		}

		/// <summary>
		/// Returns the metrics the ribbon uses when displaying itself
		/// </summary>
		internal RibbonMetrics Metrics
		{ 
			get { if ( null == this.metrics ) this.metrics = new RibbonMetrics( this ); return this.metrics; } 
		}

		/// <summary>
		/// Returns the MicrosoftColorTable to use for drawing the ribbon
		/// </summary>
		internal MicrosoftColorTable MSColors
		{
			get
			{
				// Only the Office2003 and VisualStudio2005 styles have a color table. Every other
				// style returns null, so callers must handle a null table.
				switch ( this.ToolbarsManager.StyleResolved)
				{
					case ToolbarStyle.Office2003:
						return Office2003ColorTable.Colors;

					case ToolbarStyle.VisualStudio2005:
						return VisualStudio2005ColorTable.Colors;

					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Returns the remaining horizontal extent for display of an Tab within the container
		/// </summary>
		internal int RibbonContainerExtent
		{
			get
			{
				// start with the width of the container
				int extent = 0;
				Control container = this.RibbonContainer;
				if (container != null)
				{
					extent = container.Width;
					// The rounded form border is subtracted for both sides. Example: a 1000 px
					// container with a 4 px border gives 992. With no container the extent is 0.
					extent -= (this.ToolbarsManager.RoundedFormBorderWidth * 2);                    
                }
                return extent;
			}
		}

		/// <summary>
		/// Returns a callback to use when the Tab area is scrolled in order to update the scroll position when scrolled
		/// </summary>
		internal RibbonPagerAreaUIElement.ScrollPositionCallback ScrollPositionChangedCallback
		{
			get
			{
				if ( null == this.scrollPositionChangedCallback )
					this.scrollPositionChangedCallback = new RibbonPagerAreaUIElement.ScrollPositionCallback( this.OnGroupAreaScrollPositionChanged );

				return this.scrollPositionChangedCallback;
			}
		}

		#region TabItemToolbar

		/// <summary>
		/// Returns the RibbonTabItemToolbar object associated with the Ribbon which allows access to the tools in the TabItem Toolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Ribbon_P_TabItemToolbar")]
		public RibbonTabItemToolbar TabItemToolbar
		{
			get
			{
				if (null == this.tabItemToolbar)
				{
					this.tabItemToolbar = new RibbonTabItemToolbar(this);
					this.tabItemToolbar.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}

				return this.tabItemToolbar;
			}
		}

		/// <summary>
		/// Returns true if the RibbonTabItemToolbar has been created.
		/// </summary>
		/// <remarks>
		/// <p class="body">A RibbonTabItemToolbar object stores tools that define toolbar behaviors and appearance
		/// Accessing the TabItemToolbar property initially creates a RibbonTabItemToolbar object. If the object has not been 
		/// created, this property can be checked to avoid creating the object unnecessarily.</p>
		/// </remarks>
		internal bool HasTabItemToolbar { get { return this.tabItemToolbar != null; } }

		/// <summary>
		/// Returns true if serialization should occur for the TabItemToolbar
		/// property.
		/// </summary>
		public bool ShouldSerializeTabItemToolbar()
		{
			return null != this.tabItemToolbar && this.tabItemToolbar.ShouldSerialize();
		}

		/// <summary>
		/// Resets the TabItemToolbar to its default value.
		/// </summary>
		public void ResetTabItemToolbar()
		{
			if (this.tabItemToolbar != null)
				this.tabItemToolbar.Reset();
		}

		#endregion //TabItemToolbar

		/// <summary>
		/// Returns the buttons that should be displayed for the currently active MDI child as to the requested that they 
		/// be hidden in the caption area if they are part of the area.
		/// </summary>
		internal FormCaptionButtons TabItemAreaButtons
		{
			get
			{
				Form containingForm = this.ToolbarsManager.DockWithinContainer as Form;
				// This starts with no flags set. The flags are only added for a maximized active
				// child of an MDI container, so any other case returns 0.
				FormCaptionButtons buttons = 0;

				if ( null != containingForm && containingForm.IsMdiContainer )
				{
					Form mdiChild = containingForm.ActiveMdiChild;

					if ( null != mdiChild && mdiChild.WindowState == FormWindowState.Maximized )
					{
						if ( mdiChild.ControlBox )
							buttons |= FormCaptionButtons.Close;

						if ( mdiChild.MaximizeBox )
							buttons |= FormCaptionButtons.Restore;

						if ( mdiChild.MinimizeBox )
							buttons |= FormCaptionButtons.Minimize;
					}
				}

				return buttons;
			}
		}

		/// <summary>
		/// Returns the callback to use when the TabItemArea is scrolled
		/// </summary>
		internal RibbonPagerAreaUIElement.ScrollPositionCallback TabItemAreaScrolledCallback
		{
			get
			{
				if (null == this.tabItemAreaScrolledCallback)
					this.tabItemAreaScrolledCallback = new RibbonPagerAreaUIElement.ScrollPositionCallback(this.OnTabItemAreaScrollPositionChanged);

				return this.tabItemAreaScrolledCallback;
			}
		}

		/// <summary>
		/// Returns the inset of the TabItem element within the caption element
		/// </summary>
		internal int TabItemElementHorizontalInsetLeft
		{
			get
			{
				// The application menu button takes the left inset. Without it the standard
				// expanded inset is used.
				if (this.IsApplicationMenuVisible)
					return Ribbon.RibbonMetrics.ApplicationMenuButtonSize.Width;
				else
					return this.Metrics.TabItemAreaHorizontalInsetExpanded;
			}
		}

		/// <summary>
		/// Returns the inset of the TabItem element within the caption element
		/// </summary>
		internal int TabItemElementHorizontalInsetRight
		{
			get
			{
				if (this.IsTabItemToolbarVisible)
					return this.Metrics.TabItemToolbarWidth;
				else
					return this.Metrics.TabItemAreaHorizontalInsetExpanded;
			}
		}

		/// <summary>
		/// Returns the tab manager used to manage the tabbed group area
		/// </summary>
		internal UltraWinTabs.TabManager TabManager
		{
			get
			{
				// The tab manager is created lazily. The selected tab is copied in before the
				// event handlers are attached, so this first assignment does not go through
				// OnSelectedTabItemChanging or OnSelectedTabItemChanged.
				if ( null == this.tabManager )
				{
					this.tabManager = new RibbonTabManager( this );

					// set the selected tab item initially
					if ( null != this.selectedTab && false == this.isMinimized )
						this.tabManager.SelectedTabItem = this.selectedTab;

					this.tabManager.SelectedTabItemChanging += new UltraWinTabs.TabManager.SelectedTabItemChangingEventHandler( this.OnSelectedTabItemChanging );
					this.tabManager.SelectedTabItemChanged += new UltraWinTabs.TabManager.SelectedTabItemChangedEventHandler( this.OnSelectedTabItemChanged );
					this.tabManager.TabScrolling += new UltraWinTabs.TabScrollingEventHandler( this.OnTabScrolling );
					this.tabManager.TabScrolled += new UltraWinTabs.TabScrolledEventHandler( this.OnTabScrolled );
					this.tabManager.TabItemMoving += new UltraWinTabs.TabManager.TabItemMovingEventHandler( this.OnTabItemMoving );
				}

				return this.tabManager;
			}
		}

		/// <summary>
		/// Returns the object which manages the popup window when the Ribbon is collapsed
		/// </summary>
		internal RibbonTabMenuAgent TabMenuAgent
		{
			get
			{ 
				if ( this.tabMenuAgent == null )
					this.tabMenuAgent = new RibbonTabMenuAgent( this );

				return this.tabMenuAgent;
			}
		}

		/// <summary>
		/// Returns the tab provider to use when communicating with the RibbonTabManager
		/// </summary>
		internal UltraWinTabs.ITabProvider TabProvider
		{
			get
			{
				if ( null == this.tabProvider )
					this.tabProvider = new RibbonTabProvider( this );

				return this.tabProvider;
			}
		}

		internal UIElement UIElement
		{
			get
			{
				return this.GetRibbonElement( typeof( RibbonAreaUIElement ) );
			}
		}
		#endregion //Internal/Private Properties

		#region Public Methods

		/// <summary>
		/// Drops the RibbonTabPage popup window for the Ribbon if the tab page isn't displaying in the Ribbon
		/// <para class="note"><b>Note: </b>This method throws an InvalidOperationException if the Ribbon's Minimized property is set to false or the Ribbon 
		/// is not visible.</para>
		/// </summary>
		public void DropDown()
		{
			// DropDown only makes sense when the page is not already shown inline, meaning the
			// ribbon is minimized and actually displayed.
			if ( false == this.IsMinimized || false == this.VisibleResolved )
				throw new InvalidOperationException( "InvalidRibbonDropdownState" );

			Control container = this.RibbonContainer;

			UIElement ribbonArea = container != null ? ((IUltraControlElement)container).MainUIElement.GetDescendant( typeof( RibbonTabAreaUIElement ) ) : null;
			UIElement tabArea =null != ribbonArea ? ribbonArea.GetDescendant( typeof( RibbonPagerContentAreaUIElement ) ): null;

			if ( null != tabArea )
			{
				Rectangle tabAreaBounds = container.RectangleToScreen( tabArea.Rect );
				Rectangle ribbonAreaBounds = container.RectangleToScreen( ribbonArea.Rect );
				// The drop location starts 1 px right of the ribbon area and 1 px above its
				// bottom, so the popup overlaps the area's edge instead of leaving a gap.
				ribbonAreaBounds.X = ribbonAreaBounds.X + 1;
				Point dropLocation = new Point( ribbonAreaBounds.X, ribbonAreaBounds.Bottom - 1 );

				//invalidate the ribbon element so that the tab area element is calculating with the updated display property as set by setting the minimized to false
				ribbonArea.DirtyChildElements( true );

				this.TabMenuAgent.DropDown( container, dropLocation, tabAreaBounds, default( DropDownPosition ), false, true, false, true, this.pendingDropDownSplitMonitorAction );
			}
		}

		/// <summary>
		/// Returns the RibbonTab at the client coordinates specified
		/// </summary>
		/// <param name="point">Location to test</param>
		/// <returns>RibbonTab at the specified location</returns>
		public RibbonTab TabFromPoint(Point point)
		{
			RibbonTab tab = null;
			Control container = this.RibbonContainer;
			IUltraControlElement controlElement = container as IUltraControlElement;

			// make sure not to hit test if we don't have a main UIElement
			if (container != null && container.IsHandleCreated && controlElement.MainUIElement != null) 
			{
				// PointToClient treats the argument as screen coordinates. The result is in
				// container client coordinates, which is what the main element hit test expects.
				Point pointInScreen = container.PointToClient(point);
				UIElement element = controlElement.MainUIElement.ElementFromPoint(pointInScreen);

				if (element != null)
					tab = element.GetContext(typeof(UltraWinTabs.ITabItem), true) as RibbonTab;
			}

			return tab;
		}

		/// <summary>
		/// Returns the RibbonGroup at the client coordinates specified
		/// </summary>
		/// <param name="point">Location to test</param>
		/// <returns>RibbonGroup at the specified location</returns>
		public RibbonGroup GroupFromPoint(Point point)
		{
			RibbonGroup group = null;
			if (this.ToolbarsManager != null)
			{
				UIElement element = this.ToolbarsManager.UIElementFromPoint(point);

				if (element != null)
				{
					// Any element inside a group, such as a tool, resolves to its enclosing
					// RibbonGroupUIElement. Points outside every group return null.
					RibbonGroupUIElement groupElement = element.GetAncestor(typeof(RibbonGroupUIElement)) as RibbonGroupUIElement;
					if( groupElement != null)
						group = groupElement.Group;
				}
			}
			return group;
		}

		/// <summary>
		/// Returns true if any property of the Ribbon needs to be serialized.
		/// </summary>
		/// <returns>True if the Ribbon has settings that differ from their defaults; otherwise false.</returns>
		public bool ShouldSerialize()
		{
			// The caption and group border style fields are compared directly against their
			// defaults, null and 0. Both auto collapse thresholds default to -1.
			return
				this.caption != null ||
				this.groupBorderStyle != 0 ||
				this.ShouldSerializeContextualTabGroups() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeApplicationMenu() ||
				this.ShouldSerializeGroupSettings() ||
				this.ShouldSerializeIsMinimized() ||
				this.ShouldSerializeQuickAccessToolbar() ||
				this.ShouldSerializeTabs() ||
				this.visible ||
				this.ShouldSerializeTabSettings() ||
				this.AutoCollapseThresholdHorizontal != -1 ||
				this.AutoCollapseThresholdVertical != -1 ||
				( this.appearances != null && this.appearances.ShouldSerialize() ) ||
				this.applicationMenuButtonImage != null ||
				this.reservedKeyTipToolTipText != null ||
				this.reservedKeyTipToolTipTitle != null ||
				!this.reserveMenuBarKeyTips ||
				this.ShouldSerializeTabItemToolbar();
		}
		#endregion	// Public Methods
	}
}
