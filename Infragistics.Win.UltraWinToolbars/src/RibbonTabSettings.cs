using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.ComponentModel;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
    #region RibbonTabSettings

	/// <summary>
	/// Determines the appearances of the <see cref="Ribbon"/>, <see cref="RibbonTab"/> and <see cref="TabHeaderItem"/> for the various states.
	/// </summary>
	/// <seealso cref="ContextualTabGroup.Settings"/>
	/// <seealso cref="RibbonTab.Settings"/>
	/// <seealso cref="Ribbon.Settings"/>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RibbonTabSettings : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback
    {
        #region Nested Types

        /// <summary>
        /// The member order must match AppearanceManagerPropIds entry for entry, because each
        /// member's integer value is the slot index passed to the appearances manager; for example
        /// ActiveTabItem is 7 and pairs with the eighth entry, PropertyIds.ActiveTabItemAppearance.
        /// Reordering or inserting a member here without the same change there maps a property to
        /// the wrong slot.
        /// </summary>
        private enum AppearanceIds
        {
            Appearance,
            ClientArea,
            HotTrackSelectedTabItem,
            HotTrackTabItem,
            Selected,
            SelectedTabItem,
            TabItem,
            ActiveTabItem
        }

        #endregion // Nested Types

        #region Member Variables

        private object owner;
        private AppearancesManager appearances;

        #endregion // Member Variables

        #region Constructor/Serialization

        /// <summary>
        /// Runs only Initialize; the appearances manager is not created here, so a newly
        /// constructed settings object holds no appearance data until one of its appearance
        /// properties is read or written.
        /// </summary>
        internal RibbonTabSettings( object owner )
        {
            this.Initialize( owner );
        }

        /// <summary>
        /// Constructor used during deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected RibbonTabSettings( SerializationInfo info, StreamingContext context )
        {
            // iterate through the serialization info settings and restore each one
            foreach ( SerializationEntry entry in info )
            {
                // Entries with names other than these two are ignored, so data written with extra
                // keys still loads. The restored manager has no change subscription yet; that is
                // wired up in OnDeserialization once the whole graph exists.
                switch ( entry.Name )
                {
                    case "Appearances":
                        this.appearances = (AppearancesManager)Utils.DeserializeProperty( entry, typeof( AppearancesManager ), this.appearances );
                        break;

                    case "Tag":
                        this.DeserializeTag( entry );
                        break;
                }
            }
        }

        #endregion // Constructor/Serialization

        #region Public Properties

        #region ActiveTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance for the active tab item of a <see cref="RibbonTab"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ActiveTabItemAppearance</b> property applies only to tabs that have <see cref="RibbonTab.Selected"/> set to <b>true</b> and <see cref="RibbonTab.Active"/> set to <b>true</b>.
		/// If <see cref="RibbonTab.Selected"/> returns <b>False</b>, the <see cref="SelectedTabItemAppearance"/> property for the tab's <see cref="RibbonTab.Ribbon"/> is applied.</p>
		/// <p class="body">By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, <see cref="TabItemAppearance"/>, <see cref="SelectedTabItemAppearance"/>, <see cref="HotTrackTabItemAppearance"/>, and <see cref="HotTrackSelectedTabItemAppearance"/>, you 
		/// can determine the appearance of the tab item based on whether the tab item is selected, and on the effect of the mouse button action on the tab item.
		/// This can be further overridden for all contextual tabs and specific <see cref="ContextualTabGroup"/>s.</p>
		/// <p class="body">The <see cref="HotTrackSelectedTabItemAppearance"/> property is applied instead of <b>TabItemAppearance</b> or <b>SelectedTabItemAppearance</b> if the tab cursor is over the selected tab item.
		/// The <see cref="HotTrackTabItemAppearance"/> property is applied instead of <b>TabItemAppearance</b> if the tab cursor is moving over the tab item. 
		/// <see cref="HotTrack"/> for the <see cref="Ribbon"/> must be set to <b>True</b> for these settings to take effect.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Active"/>
		/// <seealso cref="RibbonTab.Selected"/>
		/// <seealso cref="Ribbon.Settings"/>
		/// <seealso cref="TabItemAppearance"/>
		/// <seealso cref="SelectedAppearance"/>
		/// <seealso cref="SelectedTabItemAppearance"/>
		/// <seealso cref="HotTrackTabItemAppearance"/>
		/// <seealso cref="HotTrackSelectedTabItemAppearance"/>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_RibbonTabSettings_P_ActiveTabItemAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceBase ActiveTabItemAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.ActiveTabItem); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.ActiveTabItem, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="ActiveTabItemAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasActiveTabItemAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.ActiveTabItem); }
        }

        /// <summary>
        /// Returns true if the <see cref="ActiveTabItemAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeActiveTabItemAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.ActiveTabItem);
        }

		/// <summary>
		/// Resets the <see cref="ActiveTabItemAppearance"/> property to its default value.
		/// </summary>
        public void ResetActiveTabItemAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.ActiveTabItem);
        }        

        #endregion //ActiveTabItemAppearance

        #region Appearance

		/// <summary>
		/// Returns or sets the appearance for a <see cref="RibbonTab"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, <see cref="TabItemAppearance"/>, <see cref="SelectedTabItemAppearance"/>, 
		/// <see cref="HotTrackTabItemAppearance"/>, and <see cref="HotTrackSelectedTabItemAppearance"/>, you 
		/// can determine the appearance of the tab item based on whether the tab item is selected, and on the effect of the mouse button action on the tab item.
		/// This can be further overridden for specific <see cref="ContextualTabGroup"/>s and <see cref="RibbonTab"/>s.</p>
		/// 
		/// <p class="body">The <b>Appearance</b> property applies only to tabs that have <see cref="RibbonTab.Selected"/> set to <b>false</b>.
		/// If <see cref="RibbonTab.Selected"/> returns <b>True</b>, the <see cref="SelectedAppearance"/> property for the tab's 
		/// <see cref="RibbonTab.Ribbon"/> is applied.</p>
		/// <p class="body">To change an individual tab, use the tab's <see cref="RibbonTab.Settings"/> <b>Appearance</b> property.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Settings"/>
		/// <seealso cref="Ribbon.Settings"/>
		/// <seealso cref="SelectedAppearance"/>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_RibbonTabSettings_P_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceBase Appearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.Appearance); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.Appearance, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="Appearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.Appearance); }
        }

        /// <summary>
        /// Returns true if the <see cref="Appearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.Appearance);
        }

		/// <summary>
		/// Resets the <see cref="Appearance"/> property to its default value.
		/// </summary>
        public void ResetAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.Appearance);
        }

        #endregion //Appearance

        #region ClientAreaAppearance

		/// <summary>
		/// Returns or sets the appearance of the client area of the <see cref="RibbonTab"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ClientAreaAppearance</b> property applies to the entire client area of the <see cref="RibbonTab"/>, which 
		/// can overlap other tabs.</p>
		/// <p class="body">By setting the <b>ClientAreaAppearance</b> for <see cref="Ribbon.Settings"/> or for a <see cref="RibbonTab.Settings"/>, 
		/// you can determine the appearance of the client area of the tab. If the <b>ClientAreaAppearance</b> for both is set, the tab's setting is used.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Settings"/>
		/// <seealso cref="Ribbon.Settings"/>
        [LocalizedDescription("LD_RibbonTabSettings_P_ClientAreaAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ClientAreaAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.ClientArea); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.ClientArea, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="ClientAreaAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasClientAreaAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.ClientArea); }
        }

        /// <summary>
        /// Returns true if the <see cref="ClientAreaAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeClientAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.ClientArea);
        }

		/// <summary>
		/// Resets the <see cref="ClientAreaAppearance"/> property to its default value.
		/// </summary>
        public void ResetClientAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.ClientArea);
        }

        #endregion //ClientAreaAppearance

        #region HotTrackSelectedTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance of the tab item when the pointer is moving over the active tab.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HotTrackSelectedTabItemAppearance</b> property applies only to tabs that have <see cref="RibbonTab.Selected"/> set to <b>true</b> and <see cref="RibbonTab.Active"/> 
		/// set to <b>true</b>.
		/// If <see cref="RibbonTab.Selected"/> returns <b>false</b>, <see cref="HotTrackTabItemAppearance"/> is applied.</p>
		/// <p class="body">By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, 
		/// <see cref="ClientAreaAppearance"/>, <see cref="ActiveTabItemAppearance"/>, <see cref="SelectedTabItemAppearance"/> and 
		/// <see cref="TabItemAppearance"/>, you can determine the appearance of tabs based on whether the tab item is <see cref="RibbonTab.Active"/>, and on the effect of the mouse button action on the tab. 
		/// This can be further overridden for specific <see cref="ContextualTabGroup"/>s and <see cref="RibbonTab"/>s.</p>
		/// <p class="body"><b>HotTrackSelectedTabItemAppearance</b> for <b>Ribbon.Settings</b> is applied instead of <b>SelectedTabItemAppearance</b>
		/// if the tab cursor is over the selected tab item. <see cref="HotTrack"/> for the <see cref="Ribbon"/> must be set to <b>True</b> for these settings to take effect.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Active"/>
		/// <seealso cref="RibbonTab.Selected"/>
		/// <seealso cref="Ribbon.Settings"/>
        [LocalizedDescription("LD_RibbonTabSettings_P_HotTrackSelectedTabItemAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceBase HotTrackSelectedTabItemAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.HotTrackSelectedTabItem); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.HotTrackSelectedTabItem, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="HotTrackSelectedTabItemAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasHotTrackSelectedTabItemAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.HotTrackSelectedTabItem); }
        }

        /// <summary>
        /// Returns true if the <see cref="HotTrackSelectedTabItemAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeHotTrackSelectedTabItemAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.HotTrackSelectedTabItem);
        }

		/// <summary>
		/// Resets the <see cref="HotTrackSelectedTabItemAppearance"/> property to its default value.
		/// </summary>
        public void ResetHotTrackSelectedTabItemAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.HotTrackSelectedTabItem);
        }

        #endregion //HotTrackSelectedTabItemAppearance

        #region HotTrackTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance for a <see cref="RibbonTab"/> when the pointer is moving over an inactive tab.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HotTrackTabItemAppearance</b> property applies only to tabs that have <see cref="RibbonTab.Selected"/> set to <b>false</b>.
		/// If <see cref="RibbonTab.Selected"/> returns <b>True</b>, <see cref="HotTrackSelectedTabItemAppearance"/> is applied.</p>
		/// <p class="body">By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, 
		/// <see cref="ClientAreaAppearance"/>, <see cref="ActiveTabItemAppearance"/>, <see cref="SelectedTabItemAppearance"/> and 
		/// <see cref="TabItemAppearance"/>, you can determine the appearance of tabs based on whether the tab item is <see cref="RibbonTab.Selected"/>, and on the 
		/// effect of the mouse button action on the tab. This can be further overridden for specific <see cref="ContextualTabGroup"/>s and <see cref="RibbonTab"/>s.</p>
		/// <p class="body"><b>HotTrackTabItemAppearance</b> for <b>Ribbon.Settings</b> is applied instead of <see cref="TabItemAppearance"/> if the tab cursor is moving over the tab item. <see cref="HotTrack"/> 
		/// for the <see cref="Ribbon"/> must be set to <b>True</b> for these settings to take effect.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Selected"/>
		/// <seealso cref="Ribbon.Settings"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_RibbonTabSettings_P_HotTrackTabItemAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase HotTrackTabItemAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.HotTrackTabItem); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.HotTrackTabItem, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="HotTrackTabItemAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasHotTrackTabItemAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.HotTrackTabItem); }
        }

        /// <summary>
        /// Returns true if the <see cref="HotTrackTabItemAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeHotTrackTabItemAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.HotTrackTabItem);
        }

		/// <summary>
		/// Resets the <see cref="HotTrackTabItemAppearance"/> property to its default value.
		/// </summary>
        public void ResetHotTrackTabItemAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.HotTrackTabItem);
        }        

        #endregion //HotTrackTabItemAppearance

        #region SelectedAppearance

		/// <summary>
		/// Returns or sets an appearance for a selected <see cref="RibbonTab"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>SelectedAppearance</b> property applies only to tabs that have <see cref="RibbonTab.Selected"/> set to <b>true</b>.
		/// If the <see cref="RibbonTab.Selected"/> property is <b>False</b>, <see cref="Appearance"/> is applied.</p>
		/// <p class="body">By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, 
		/// <see cref="ClientAreaAppearance"/>, <see cref="ActiveTabItemAppearance"/>, <see cref="SelectedTabItemAppearance"/> and 
		/// <see cref="TabItemAppearance"/>, you can determine the appearance of tabs based on whether the tab item is <see cref="RibbonTab.Selected"/>, the tab is <see cref="RibbonTab.Active"/> and on the 
		/// effect of the mouse button action on the tab. This can be further overridden for specific <see cref="ContextualTabGroup"/>s and <see cref="RibbonTab"/>s.</p>
		/// <p class="body">To change an individual tab, use the tab's <see cref="RibbonTab.Settings"/> <b>SelectedAppearance</b> property.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Settings"/>
		/// <seealso cref="RibbonTab.Selected"/>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="Ribbon.Settings"/>
        [LocalizedDescription("LD_RibbonTabSettings_P_SelectedAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceBase SelectedAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.Selected); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.Selected, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="SelectedAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasSelectedAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.Selected); }
        }

        /// <summary>
        /// Returns true if the <see cref="SelectedAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeSelectedAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.Selected);
        }

		/// <summary>
		/// Resets the <see cref="SelectedAppearance"/> property to its default value.
		/// </summary>
        public void ResetSelectedAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.Selected);
        }        

        #endregion //SelectedAppearance

        #region SelectedTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance for a <see cref="RibbonTab"/> when the tab item is selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>SelectedTabItemAppearance</b>  property applies to the selected tab item of a tab that has <see cref="RibbonTab.Selected"/> set to <b>true</b> and 
		/// <see cref="RibbonTab.Active"/> set to <b>false</b></p>
		/// <p class="body"> By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, <see cref="ClientAreaAppearance"/>, 
		/// <see cref="ActiveTabItemAppearance"/>, 
		/// <see cref="SelectedTabItemAppearance"/>, and <see cref="TabItemAppearance"/>, 
		/// you can determine the appearance of the tab item based on whether the tab item is selected, and on the effect of the mouse button action on the tab item. This can
		/// be further overridden for specific <see cref="ContextualTabGroup"/>s and <see cref="RibbonTab"/>s.</p>
		/// <p class="body"><b>SelectedTabItemAppearance</b> for <b>Ribbon.Settings</b> is applied if the tab is active, but the mouse action is none or hot tracking is disabled.</p>
		/// <p class="body"><see cref="HotTrackSelectedTabItemAppearance"/>, is applied instead of 
		/// <see cref="SelectedTabItemAppearance"/> or <see cref="TabItemAppearance"/> if the tab cursor is moving over 
		/// the tab item. <see cref="HotTrack"/> for the <see cref="Ribbon"/> must be set to <b>true</b> for these settings to take effect.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Active"/>
		/// <seealso cref="RibbonTab.Selected"/>
		/// <seealso cref="HotTrack"/>
		/// <seealso cref="Ribbon.Settings"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_RibbonTabSettings_P_SelectedTabItemAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceBase SelectedTabItemAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.SelectedTabItem); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.SelectedTabItem, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="SelectedTabItemAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasSelectedTabItemAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.SelectedTabItem); }
        }

        /// <summary>
        /// Returns true if the <see cref="SelectedTabItemAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeSelectedTabItemAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.SelectedTabItem);
        }

		/// <summary>
		/// Resets the <see cref="SelectedTabItemAppearance"/> property to its default value.
		/// </summary>
        public void ResetSelectedTabItemAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.SelectedTabItem);
        }                 

        #endregion //SelectedTabItemAppearance

        #region TabItemAppearance

		/// <summary>
		/// Returns or sets the appearance of the tab item of a <see cref="RibbonTab"/> for the various states while it is not selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>TabItemAppearance</b> property applies to the tab item of a tab that has <see cref="RibbonTab.Selected"/> set to <b>false</b>.</p>
		/// <p class="body">By using the <b>Ribbon</b> properties <see cref="TabHeaderItem.Appearance"/>, <see cref="SelectedAppearance"/>, <see cref="ClientAreaAppearance"/>, <see cref="ActiveTabItemAppearance"/>, 
		/// <see cref="SelectedTabItemAppearance"/>, and <see cref="TabItemAppearance"/> you 
		/// can determine the appearance of the tab item based on whether the tab item is selected, and on the 
		/// effect of the mouse button action on the tab item. This can
		/// be further overridden for specific <see cref="ContextualTabGroup"/>s and <see cref="RibbonTab"/>s.</p>
		/// <p class="body"><b>HotTrackTabItemAppearance</b>, is applied instead of <b>TabItemAppearance</b> if the tab cursor is moving over the tab item. 
		/// <see cref="HotTrack"/> for the <see cref="Ribbon"/> must be set to <b>True</b> for these settings to take effect.</p>
		/// </remarks>
		/// <seealso cref="RibbonTab.Selected"/>
		/// <seealso cref="HotTrack"/>
		/// <seealso cref="Ribbon.Settings"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_RibbonTabSettings_P_TabItemAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceBase TabItemAppearance
        {
            get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.TabItem); }
            set { this.AppearanceManager.SetAppearance((int)AppearanceIds.TabItem, value); }
        }

        /// <summary>
        /// Returns true if the <see cref="TabItemAppearance"/> property value should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasTabItemAppearance
        {
            get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.TabItem); }
        }

        /// <summary>
        /// Returns true if the <see cref="TabItemAppearance"/> property value should be persisted.
        /// </summary>
        protected bool ShouldSerializeTabItemAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.TabItem);
        }

		/// <summary>
		/// Resets the <see cref="TabItemAppearance"/> property to its default value.
		/// </summary>
        public void ResetTabItemAppearance()
        {
            this.AppearanceManager.ResetAppearance((int)AppearanceIds.TabItem);
        }        
        #endregion //TabItemAppearance

        #region ToolbarsManager [not localized]

		/// <summary>
		/// Returns a reference to the <see cref="UltraToolbarsManager"/> instance that the parent <see cref="Ribbon"/> is associated with.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public UltraToolbarsManager ToolbarsManager
        {
            // Resolves through whichever of the three known owner kinds holds this object; any
            // other owner, including null, yields null, which the appearance code treats as having
            // no shared appearances collection.
            get
            {
                if ( this.owner is Ribbon )
                    return (this.owner as Ribbon).ToolbarsManager;
                else if ( this.owner is RibbonTab )
                    return (this.owner as RibbonTab).ToolbarsManager;
                else if ( this.owner is ContextualTabGroup )
                    return (this.owner as ContextualTabGroup).ToolbarsManager;
                else
                    return null;
            }
        }

        #endregion // ToolbarsManager

        #endregion // Public Properties

        #region Private/Internal Properties

        #region AppearanceManager

        /// <summary>
        /// Created lazily, so a settings object whose appearances are never touched keeps a null
        /// manager; Reset, ShouldSerialize, SyncAppearances and serialization all treat null as
        /// "nothing set" and must keep checking for it rather than going through this property.
        /// </summary>
        private AppearancesManager AppearanceManager
        {
            get
            {
                if ( this.appearances == null )
                    this.CreateAppearancesManager();

                return this.appearances;
            }
        }
        #endregion // AppearanceManager

        #region AppearanceManagerPropIds

        /// <summary>
        /// Builds a new array on every call, in the same order as AppearanceIds, so index n here
        /// names the property whose appearance sits in slot n. The array is passed both when the
        /// manager is first created and when it is re-initialized after deserialization, so the two
        /// paths always see the same mapping.
        /// </summary>
        private static Enum[] AppearanceManagerPropIds
        {
            get
            {
                return new Enum[] {
                                      PropertyIds.Appearance,
                                      PropertyIds.ClientAreaAppearance,
                                      PropertyIds.HotTrackSelectedTabItemAppearance,
                                      PropertyIds.HotTrackTabItemAppearance,
                                      PropertyIds.SelectedAppearance,
                                      PropertyIds.SelectedTabItemAppearance,
                                      PropertyIds.TabItemAppearance,
                                      PropertyIds.ActiveTabItemAppearance
                                  };
            }
        }

        #endregion // AppearanceManagerPropIds

        #region Owner

        internal object Owner
        {
            get { return this.owner; }
        }
        #endregion // Owner

        #region Ribbon

        /// <summary>
        /// Uses the same owner dispatch as ToolbarsManager, returning the owner itself when it is
        /// the Ribbon and null for an unknown owner kind.
        /// </summary>
        internal Ribbon Ribbon
        {
            get
            {
                if ( this.owner is Ribbon )
                    return this.owner as Ribbon;
                else if ( this.owner is RibbonTab )
                    return (this.owner as RibbonTab).Ribbon;
                else if ( this.owner is ContextualTabGroup )
                    return (this.owner as ContextualTabGroup).Ribbon;
                else
                    return null;
            }
        }

        #endregion // Ribbon

        #endregion // Private/Internal Properties

        #region Private/Internal Methods

        #region CreateAppearancesManager

        /// <summary>
        /// Subscribes to the new manager's change events and, when an owning toolbars manager can
        /// be found, points it at that manager's shared appearances collection. If the owner is not
        /// yet attached to a toolbars manager, the collection is left unset until Initialize or
        /// SyncAppearances supplies it.
        /// </summary>
        private void CreateAppearancesManager()
        {
            Enum[] propIds = AppearanceManagerPropIds;

            this.appearances = new AppearancesManager( propIds );
            this.appearances.SubObjectPropChanged +=
					this.SubObjectPropChangeHandler;

			// Set the appearances collection to that of the ToolbarsManager's
			//
			if (this.ToolbarsManager != null)
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
        }

		#endregion // CreateAppearancesManager

		#endregion // Private/Internal Methods

		#region Public Methods

		/// <summary>
		/// Resets all properties of the <see cref="RibbonTabSettings"/> class to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default values are supplied by the container of the settings object.  The container may be the <see cref="Ribbon"/> or a <see cref="RibbonTab"/>.</p>
		/// </remarks>
        public void Reset()
        {
            // The tag is reset even when no appearances were ever created; the manager is reset
            // only if it exists, so calling Reset does not allocate one.
            this.ResetTag();

            if ( this.appearances != null )
                this.appearances.Reset();
        }

		/// <summary>
		/// Returns true if any property of the object is set to a non-default value.
		/// </summary>
		/// <returns></returns>
        public bool ShouldSerialize()
        {
            // Does not force creation of the appearances manager; a never-created manager counts
            // as holding no values to persist.
            return this.ShouldSerializeTag() || (this.appearances != null && this.appearances.ShouldSerialize());
        }

        /// <summary>
        /// Use this method to get the serialization data for your item.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context">The streaming context</param>
        protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
        }

        /// <summary>
        /// Called when deserialization has been completed.
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void OnDeserialization( object sender )
        {
        }

        #endregion // Public Methods

        #region Internal Methods

        #region Clone

        /// <summary>
        /// The clone is built against the new owner first, so its appearances manager resolves the
        /// new owner's toolbars manager before any values are copied in.
        /// </summary>
        internal RibbonTabSettings Clone( object newOwner )
        {
            RibbonTabSettings clone = new RibbonTabSettings( newOwner );

            clone.InitializeFrom( this );

            return clone;
        }

        #endregion // Clone

        #region Initialize

        /// <summary>
        /// Can be called again after construction to move the settings to a new owner. It only
        /// re-points an existing manager's shared collection; when the manager is still null
        /// nothing is created, and CreateAppearancesManager does the same attachment later.
        /// </summary>
        internal void Initialize( object owner )
        {
            this.owner = owner;

			// Set the appearances collection to that of the ToolbarsManager's
			//
			if (this.ToolbarsManager != null && this.appearances != null)
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
        }

        #endregion // Initialize

		#region InitializeFrom
		/// <summary>
		/// Copies only the properties that the source would persist, so values still at their
		/// defaults stay unset on the target instead of being written as explicit values. Each
		/// appearance is assigned as the same object returned by the source's getter.
		/// </summary>
		internal void InitializeFrom(RibbonTabSettings settings)
		{
			if (settings.ShouldSerializeActiveTabItemAppearance() )
				this.ActiveTabItemAppearance = settings.ActiveTabItemAppearance;
			if (settings.ShouldSerializeAppearance() )
				this.Appearance = settings.Appearance;
			if (settings.ShouldSerializeClientAreaAppearance() )
				this.ClientAreaAppearance = settings.ClientAreaAppearance;
			if (settings.ShouldSerializeHotTrackSelectedTabItemAppearance() )
				this.HotTrackSelectedTabItemAppearance = settings.HotTrackSelectedTabItemAppearance;
			if (settings.ShouldSerializeHotTrackTabItemAppearance() )
				this.HotTrackTabItemAppearance = settings.HotTrackTabItemAppearance;
			if (settings.ShouldSerializeSelectedAppearance() )
				this.SelectedAppearance = settings.SelectedAppearance;
			if (settings.ShouldSerializeSelectedTabItemAppearance() )
				this.SelectedTabItemAppearance = settings.SelectedTabItemAppearance;
			if (settings.ShouldSerializeTabItemAppearance() )
				this.TabItemAppearance = settings.TabItemAppearance;
			if (settings.ShouldSerializeTag() )
				this.Tag = settings.Tag;
		}
		#endregion // InitializeFrom

		#region SyncAppearances
		/// <summary>
		/// Does nothing while the manager has not been created; in that case the collection is
		/// picked up from the toolbars manager when the manager is first created lazily.
		/// </summary>
		internal void SyncAppearances(AppearancesCollection appearances)
		{
			if ( this.appearances != null )
				this.appearances.Appearances = appearances;
		}
		#endregion // SyncAppearances

		#region VerifyCanBeModified

		/// <summary>
		/// A Ribbon owner, or any other kind of owner, performs no check here; only RibbonTab and
		/// ContextualTabGroup owners can refuse modification.
		/// </summary>
		internal void VerifyCanBeModified()
		{
			if (this.owner is RibbonTab)
				(this.owner as RibbonTab).VerifyCanBeModified();
			else if (this.owner is ContextualTabGroup)
				(this.owner as ContextualTabGroup).VerifyCanBeModified();

		}
		#endregion // VerifyCanBeModified

		#endregion // Internal Methods

		#region Base Class Overrides

		#region IDeserializationCallback Members

        /// <summary>
        /// The manager restored by the serialization constructor is hooked to the change handler
        /// only here, and re-initialized with the property ids, because those ids and the
        /// subscription are not part of the stored data. The subclass hook runs last so it sees a
        /// fully wired manager.
        /// </summary>
        void IDeserializationCallback.OnDeserialization( object sender )
        {
            // make sure everything was hooked up correctly
            if ( this.appearances != null )
            {
                this.appearances.SubObjectPropChanged += base.SubObjectPropChangeHandler;
                // Passes null as the first argument, so the restored manager is not tied to a
                // shared appearances collection at this point; the owner is expected to attach one
                // later through Initialize or SyncAppearances.
                this.appearances.Initialize( null, AppearanceManagerPropIds );
            }

            this.OnDeserialization( sender );
        }

		#endregion
		#region ISerializable members

        /// <summary>
        /// Writes "Appearances" only when something in it differs from its default, so a settings
        /// object holding only defaults stores no appearance entry and loads back with a null
        /// manager. The virtual GetObjectData runs after the base entries so subclasses can append
        /// their own.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if ( this.appearances != null && this.appearances.ShouldSerialize() )
                Utils.SerializeProperty( info, "Appearances", this.appearances );

            this.SerializeTag( info );

            this.GetObjectData(info, context);
        }

		#endregion

		#region OnDispose
		/// <summary>
		/// CALLED BY "Dispose"
		/// </summary>
		protected override void OnDispose()
		{
			// The manager is disposed before the base class runs its own disposal; the reference
			// is kept, so later access reaches a disposed manager rather than a new one.
			if (this.appearances != null)
				this.appearances.Dispose();

			base.OnDispose ();

		}
		#endregion // OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when [sub object prop changed].
		/// </summary>
		/// <param name="propChange">The prop change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Changes coming from the appearances manager are re-raised as this object's own
			// change with the same property id and trigger, and are not passed on to the base
			// handler as a nested sub-object change.
			if (propChange.Source == this.appearances)
			{
				this.NotifyPropChange( propChange.PropId, propChange.Trigger );
				return;
			}

			base.OnSubObjectPropChanged( propChange );
		}
		#endregion // OnSubObjectPropChanged

		#region ToString
		/// <summary>
		/// Returns an empty <b>String</b>.
		/// </summary>
		/// <returns>A String.</returns>
		public override string ToString()
		{
			// Returns an empty string so the expandable property grid entry shows no text beside
			// the settings node.
			return string.Empty;
		}
		#endregion // ToString
			
		#endregion // Base Class Overrides		
    }
	#endregion // RibbonTabSettings
}
