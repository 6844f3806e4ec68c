using System;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
using System.ComponentModel;


using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Misc;






using System.Drawing.Design;
using Infragistics.Win.AppStyling;
using ISubObject = Infragistics.Shared.SubObjectBase;
using PropChangeEventPropId = Infragistics.Shared.SubObjectPropChangeEventHandler;


namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// An object that represents a Ribbon
    /// </summary>    
    public partial class Ribbon : SubObjectBase, System.Runtime.Serialization.ISerializable, 
    System.Runtime.Serialization.IDeserializationCallback, IKeyTipContainer
	{
		#region Private Methods

		#region [Obsolete]

		internal void ResolveGroupCaptionAppearance( RibbonGroup group, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// A null group is allowed. It falls back to the ribbon-wide caption role, disables hot
			// tracking, and skips every per-group, per-tab and contextual settings lookup.
			UIRole role = group != null
				? group.UIRoleCaption
				: StyleUtils.GetRole( this.ToolbarsManager, StyleUtils.Role.RibbonGroupCaption );

			bool hotTrack = group != null 
				? group.IsHotTrackResolved 
				: false;

			// ids and roleStates are walked in step by index, so roleStates must hold at least as
			// many entries as ids.
			RibbonGroupSettings.AppearanceIds[] ids;
			RoleState[] roleStates;

			if ( hotTrack )
			{
				ids = new RibbonGroupSettings.AppearanceIds[] 
                { RibbonGroupSettings.AppearanceIds.HotTrackCaption, RibbonGroupSettings.AppearanceIds.Caption  };
				
				// Hot-tracked resolution pairs the hot-track caption id and the normal caption id
				// with two role states. The helper loop indexes states by ids.Length, so both
				// entries are reached.
				roleStates = new RoleState[] 
                { RoleState.HotTracked, RoleState.Normal };
			}
			else
			{
				ids = new RibbonGroupSettings.AppearanceIds[] 
                { RibbonGroupSettings.AppearanceIds.Caption };
				
				roleStates = new RoleState[] 
                { RoleState.Normal };
			}
			
			// initialize the appearance
			//
			this.ResolveGroupAppearanceHelper( group, ids, roleStates, role, ref appearance, ref requestedProps, false );
			
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			// Merge in the manager's properties when the resolution order indicates we should pick
			// up the control information, preserving the properties that only the control supplies.
			//
			if ( resolutionOrder.UseControlInfo && this.ToolbarsManager.HasAppearance )
			{
				const AppearancePropFlags controlOnlyFlags = 
					AppearancePropFlags.ImageHAlign |
					AppearancePropFlags.ImageVAlign |
					AppearancePropFlags.TextHAlignAsString |
					AppearancePropFlags.TextVAlignAsString |
					AppearancePropFlags.TextTrimming |
					AppearancePropFlags.ImageBackground |
					AppearancePropFlags.ImageBackgroundStyle;
				// Only the control-only flags the caller actually asked for are held back. Flags
				// not requested are never added back to the request.
				AppearancePropFlags toolbarPropsToPreserve = requestedProps & controlOnlyFlags;

				// Flags that only the control supplies are taken out of the request before the
				// manager's appearance merges, so the manager cannot fill them. They are put back
				// right after, so the per-property defaults below can still supply them.
				requestedProps &= ~toolbarPropsToPreserve;
				this.toolbarsManager.Appearance.MergeData( ref appearance, ref requestedProps );
				requestedProps |= toolbarPropsToPreserve;
			}
			else if ( 0 != (requestedProps & AppearancePropFlags.TextTrimming) )
			{
				// the winUltraToolbarsManager uses a EndEllipsis as the default so we'll do that as well
				appearance.TextTrimming = Infragistics.Win.TextTrimming.EndEllipsis;
				requestedProps &= ~ AppearancePropFlags.TextTrimming;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.TextHAlignAsString) )
			{
				appearance.TextHAlign = Infragistics.Win.HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlignAsString;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.TextVAlignAsString) )
			{
				appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlignAsString;
			}

			if ( 0 != (requestedProps & AppearancePropFlags.ImageHAlign) )
			{
				appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}
			
			if ( 0 != (requestedProps & AppearancePropFlags.ImageVAlign) )
			{
				appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			// These are the fallback gradient colours for styles not handled in the switch. They
			// are applied only when nothing earlier set BackColor or BackColor2.
			Color backColorDefault = SystemColors.ControlDark;
			Color backColor2Default = SystemColors.Control;

			switch ( this.ToolbarsManager.StyleResolved )
			{
				case ToolbarStyle.Office2007:
				{
					// Contextual tab groups take their caption colours from the contextual entries
					// in the colour table. The light and dark ends are swapped for the Black
					// scheme only.
					if ( group != null && group.Tab.ContextualTabGroup != null )
					{
						if ( hotTrack )
						{
							// The colors are swapped to match the RGB colortable.
							//
							if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
							{
								backColorDefault = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientLight;
								backColor2Default = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientDark;
							}
							else
							{
								backColorDefault = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientDark;
								backColor2Default = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientLight;
							}
						}
						else
						{
							// The colors are swapped to match the RGB colortable.
							//
							if ( Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black )
							{
								backColorDefault = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientLight;
								backColor2Default = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientDark;
							}
							else
							{
								backColorDefault = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientDark;
								backColor2Default = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientLight;
							}
						}
					}
					else if ( hotTrack )
					{
						// The colors match the ColorTable since the 2007 editor stuff
						// has separate colors for the 2 gradients.
						//
						backColorDefault = Office2007ColorTable.Colors.GroupBoxHotTrackedHeaderAreaGradientDark;
						backColor2Default = Office2007ColorTable.Colors.GroupBoxHotTrackedHeaderAreaGradientLight;
					}
					else
					{
						// The colors match the ColorTable since the 2007 editor stuff
						// has separate colors for the 2 gradients.
						//
						backColorDefault = Office2007ColorTable.Colors.GroupBoxHeaderAreaGradientLight;
						backColor2Default = Office2007ColorTable.Colors.GroupBoxHeaderAreaGradientDark;
					}

					// The Office2007 fore colour is written only when no earlier merge set it. A
					// caller's or role's ForeColor therefore wins over the table colour.
					if (0 != (requestedProps & AppearancePropFlags.ForeColor))
					{
						if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
						{
							appearance.ForeColor = Office2007ColorTable.Colors.TabNonSelectedForeColor;
							requestedProps &= ~AppearancePropFlags.ForeColor;
						}
					}

					break;
				}
				case ToolbarStyle.Office2003:
				case ToolbarStyle.VisualStudio2005:
				{
					backColorDefault = MSColors.ToolbarGradientDark;
					backColor2Default = MSColors.ToolbarGradientLight;
					break;
				}
			}
			
			// A default is written only when the flag is still requested and unset, and the flag
			// is cleared only then. A property already set keeps its requested bit.
			if (0 != (requestedProps & AppearancePropFlags.BackColor))
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = backColorDefault;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}

			if (0 != (requestedProps & AppearancePropFlags.BackColor2))
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
				{
					appearance.BackColor2 = backColor2Default;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}

			// set the gradient to vertical
			//
			if ( AppearancePropFlags.BackGradientStyle == 
				( requestedProps & AppearancePropFlags.BackGradientStyle ) )
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.VerticalBump;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}

			if (0 != (requestedProps & AppearancePropFlags.BorderColor))
			{
				if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
				{
					// BorderColor gets a default only in high contrast mode. Otherwise the flag
					// stays requested and is then masked off below if it is part of the cleared
					// rendering set.
					if (Infragistics.Win.Utilities.IsHighContrast)
					{
						appearance.BorderColor = SystemColors.ControlDark;
						// XOR clears the flag here only because the enclosing test proved it was
						// set. If that test is removed, XOR would add the flag instead of clearing
						// it.
						requestedProps ^= AppearancePropFlags.BorderColor;
					}
				}
			}
			
			// reinitalize any unsupported values so the caller knows we didn't return those
			//
			requestedProps &= ~(AppearancePropFlags.AllRenderingAndImageApperance);
		}
		
		/// <summary>
		/// Resolves a group appearance by walking each id/state pair in order. Earlier sources win
		/// because MergeData only fills properties still requested. The order is group, then tab,
		/// then contextual tab group, then ribbon.
		/// </summary>
		private void ResolveGroupAppearanceHelper( RibbonGroup group, RibbonGroupSettings.AppearanceIds[] ids,
			RoleState[] states, UIRole role, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool includeAppearance )
		{
			// cache off the settings and determine the resolution order for the call
			//
			RibbonTab tab = group != null ? group.Tab : null;
			ContextualTabGroup tabGroup = tab != null ? tab.ContextualTabGroup : null;
			
			RibbonGroupSettings groupSettings = group != null && group.HasSettings ? group.Settings : null;
			RibbonGroupSettings tabSettings = tab != null && tab.HasGroupSettings ? tab.GroupSettings : null;
			RibbonGroupSettings tabGroupSettings = tabGroup != null && tabGroup.HasGroupSettings ? tabGroup.GroupSettings : null;
			// Each settings object is read only if its Has… flag is set, so resolving an
			// appearance never forces a settings instance to be created.
			RibbonGroupSettings ribbonSettings = HasGroupSettings ? GroupSettings : null;

			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

            #region Do iteration of the specified appearances

            for( int i = 0; i < ids.Length; i++ )
                ResolveGroupAppearanceHelper(ref appearance, ref requestedProps, groupSettings, tabSettings, tabGroupSettings, ribbonSettings,
                    ids[i], role, states[i], resolutionOrder);
            #endregion //Do iteration of the specified appearances

            #region Resolve the appearance data

            if( includeAppearance )
            {
                if (resolutionOrder.UseStyleBefore && role != null)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

                // merge in the normal appearances
                //
                if (resolutionOrder.UseControlInfo)
                {
                    // Preserve the behaves as image setting
                    //
                    AppearancePropFlags controlOnlyFlags = requestedProps & (AppearancePropFlags)0x02000000;

                    requestedProps &= ~controlOnlyFlags;

                    if (groupSettings != null && groupSettings.HasAppearance)
                        groupSettings.Appearance.MergeData(ref appearance, ref requestedProps);

                    if (tabSettings != null && tabSettings.HasAppearance)
                        tabSettings.Appearance.MergeData(ref appearance, ref requestedProps);

                    if (tabGroupSettings != null && tabGroupSettings.HasAppearance)
                        tabGroupSettings.Appearance.MergeData(ref appearance, ref requestedProps);

                    requestedProps |= controlOnlyFlags;

                    if (ribbonSettings != null && ribbonSettings.HasAppearance)
                        ribbonSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                }

                if (resolutionOrder.UseStyleAfter && role != null)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            } 
            #endregion // Resolve the appearance data
        }

        /// <summary>
        /// For any state other than Normal, bit 0x02000000 is withheld for the whole pass,
        /// including role resolution, and then re-requested. It is therefore resolved only by the
        /// Normal state pass.
        /// </summary>
        private static void ResolveGroupAppearanceHelper(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
            RibbonGroupSettings groupSettings , RibbonGroupSettings tabSettings , RibbonGroupSettings tabGroupSettings , RibbonGroupSettings ribbonSettings, 
            RibbonGroupSettings.AppearanceIds appearanceId, 
            UIRole role, Infragistics.Win.AppStyling.RoleState state, 
            ResolutionOrderInfo order )
        {
            bool isNormalState = state == RoleState.Normal;

            #region Preload the Require PropFlags
            
            // only hold back the required properties when resolving
            // an appearance for a state other than the normal state
            AppearancePropFlags controlOnlyFlags = isNormalState ? 0 : requestedProps & (AppearancePropFlags)0x02000000;
            requestedProps &= ~controlOnlyFlags;
            #endregion //Preload the Require PropFlags

            #region Resolve Role Appearance Before

            // if we should use the control's appearance before the role's 
            // then let's get the role's appearance first
            //
            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);
            #endregion // Resolve Role Appearance Before

            #region Resolve Control Appearance

            // now go thru the control's settings
            if (order.UseControlInfo)
            {
                // Preserve the behaves as image setting
                //
                AppearancePropFlags bhaves = requestedProps & (AppearancePropFlags)0x02000000;

                requestedProps &= ~bhaves;

                if ( groupSettings != null )
                    groupSettings.MergeAppearance( appearanceId , ref appearance, ref requestedProps );

                if ( tabSettings != null )
                    tabSettings.MergeAppearance( appearanceId , ref appearance, ref requestedProps );

                if ( tabGroupSettings != null )
                    tabGroupSettings.MergeAppearance( appearanceId , ref appearance, ref requestedProps );

                requestedProps |= bhaves;

                if ( ribbonSettings != null )
                    ribbonSettings.MergeAppearance( appearanceId , ref appearance, ref requestedProps );
            } 
            #endregion // Resolve Control Appearance

            #region Resolve Role Appearance After

            // if we should use the role's appearance after the control's 
            // then let's get the role's appearance last
            //
            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);
            #endregion // Resolve Role Appearance After

            #region Apply new PropFlags

            // always requply the require flags
            requestedProps |= controlOnlyFlags;
            #endregion //Apply new PropFlags
        }

		#endregion // [Obsolete]

		/// <summary>
		/// Re-applies the collapse check against the current container size. It is skipped while
		/// initializing or when there is no container.
		/// </summary>
		private void VerifyAutoCollapseState()
		{
			if ( !this.Initializing && this.ToolbarsManager.DockWithinContainer != null )
				this.OnDockWithinContainerResized( this.ToolbarsManager.DockWithinContainer.Size );
		}

		private void VerifyFormCaption()
		{
			// The old caption height is captured before the metrics are dirtied, so the comparison
			// below can tell whether the caption area's size changed.
			string lastCaption = this.lastDockWithinContainerText;
			int captionAreaHeight = this.Metrics.CaptionAreaHeight;
			
			// if the caption changed, make sure the ribbon's caption area is dirty
			if (lastCaption != this.DockWithinContainerCaption)
			{
				// If the caption has changed, we need to dirty the metrics.
				//
				this.Metrics.Dirty(RibbonMetricsFlags.RibbonCaptionChanged);

				// Only dirty the nc area if the size of the caption area changed.
				//
				if( this.Metrics.CaptionAreaHeight != captionAreaHeight )
					this.RefreshDockAreaSize();
				else
					this.DirtyRibbonCaptionElement();
			}
		}

		#endregion //Private Methods

		#region Base Class Overrides

		#region GetObjectData
		//
		/// <summary>
		/// Not intended to be called directly. Called during serialization to populate a <b>SerializationInfo</b> class with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization (must be passed to the call to GetObjectData)</param>
		protected virtual void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
		{
		} 
		#endregion //GetObjectData
	
		#region OnDeserialization
		/// <summary>
		/// Not intended to be called directly. Invoked after the object has been deserialized.
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		protected virtual void OnDeserialization( object sender )
		{
		} 
		#endregion //OnDeserialization

		#region OnDispose

		/// <summary>
		/// Invoked when the Ribbon is being disposed
		/// </summary>
		protected override void OnDispose()
		{
			// Child parts are disposed only if they were created. The Has… checks keep this from
			// creating settings objects just to dispose them. Base disposal runs last.
			if (this.appearances != null)
				this.appearances.Dispose();

			if ( this.HasTabSettings )
				this.TabSettings.Dispose();

			if ( this.HasGroupSettings )
				this.GroupSettings.Dispose();

			if ( this.tabs != null )
				this.tabs.Dispose();

			if ( this.contextualTabGroups != null )
				this.contextualTabGroups.Dispose();

			if ( this.applicationMenu != null )
				this.applicationMenu.Dispose();

			if ( this.quickAccessToolbar != null )
				this.quickAccessToolbar.Dispose();

			if (this.metrics != null)
				this.metrics.Dispose();

			base.OnDispose();
		} 
		#endregion //OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked after the properties for a related object have been modified.
		/// </summary>
		/// <param name="propChange">Argument specifying information about the item that triggered the notification.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Notifications that arrive after disposal are dropped so that no change is forwarded
			// from a torn-down ribbon.
			if (this.Disposed)
				return;

			this.ProcessPropChange(propChange);

			PropertyIds id;
			
            if (propChange.Source == this.tabs)
            {
                id = PropertyIds.Tabs;
            }
			else if (propChange.Source == this.applicationMenu)
			{
				// Once the manager is initialized we need to check if the Form Region
				// should change based on the visible state of the application menu
				//
				if ( null != this.toolbarsManager && 
					this.toolbarsManager.Initialized &&
					PropertyIds.Visible == (PropertyIds)propChange.PropId )
                    this.toolbarsManager.UpdateFormRegion();

                id = PropertyIds.ApplicationMenu;
			}
            else if (propChange.Source == this.quickAccessToolbar)
            {
                id = PropertyIds.QuickAccessToolbar;
            }
			else if (propChange.Source == this.tabSettings)
            {
                id = PropertyIds.TabSettings;
			}
			else if (propChange.Source == this.groupSettings)
			{
				id = PropertyIds.GroupSettings;
			}
			else if (propChange.Source == this.contextualTabGroups)
			{
				id = PropertyIds.ContextualTabGroups;
			}
			else if (propChange.Source == this.tabItemToolbar)
			{
				id = PropertyIds.TabItemToolbar;
			}
			else if (propChange.Source == this.appearances)
			{
				// Changes from the appearances collection are forwarded under the changed
				// appearance's own id with its trigger, rather than a ribbon property id, so
				// listeners see the inner change directly.
				id = (PropertyIds)propChange.PropId;
				propChange = propChange.Trigger;
			}
			else
                id = (PropertyIds)(-1);

			this.NotifyPropChange( id, propChange );
			return;
		}
		#endregion  //OnSubObjectPropChanged
		
		#region ToString
		/// <summary>
		/// Returns an empty string since this is an sub object.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
		#endregion //ToString

		#endregion //Base Class Overrides

		#region ISerializable Members

		#region IDeserializationCallback.OnDeserialization
		/// <summary>
		/// Deserialization does not restore event subscriptions, so each deserialized child is
		/// rewired here before the virtual hook runs.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != this.contextualTabGroups )
			{
				((ISubObject)this.contextualTabGroups).SubObjectPropChanged += new PropChangeEventPropId(this.SubObjectPropChangeHandler);
			}

			if ( null != this.applicationMenu )
			{
				((ISubObject)this.applicationMenu).SubObjectPropChanged += new PropChangeEventPropId(this.SubObjectPropChangeHandler);
			}

			if ( null != this.quickAccessToolbar )
			{
				((ISubObject)this.quickAccessToolbar).SubObjectPropChanged += new PropChangeEventPropId(this.SubObjectPropChangeHandler);
			}

			if ( null != this.groupSettings )
			{
				this.groupSettings.SubObjectPropChanged +=  new PropChangeEventPropId(this.SubObjectPropChangeHandler);
			}

			if ( null != this.tabs )
			{
				((ISubObject)this.tabs).SubObjectPropChanged +=  new PropChangeEventPropId(this.SubObjectPropChangeHandler);
			}
            if (null != this.tabSettings)
            {
                this.tabSettings.SubObjectPropChanged += new PropChangeEventPropId(this.SubObjectPropChangeHandler);
            }

			if ( null != this.appearances )
			{
				((ISubObject)this.appearances).SubObjectPropChanged +=  new PropChangeEventPropId(this.SubObjectPropChangeHandler);
				// Appearances must be re-initialized with the manager prop ids after
				// deserialization, or their change notifications would carry no usable ids.
				this.appearances.Initialize(null, AppearanceManagerPropIds);
			}

			if ( null != this.tabItemToolbar )
			{
				((ISubObject)this.tabItemToolbar).SubObjectPropChanged +=  new PropChangeEventPropId(this.SubObjectPropChangeHandler);
			}


			this.OnDeserialization( sender );
		}
		#endregion // IDeserializationCallback.OnDeserialization

		#region GetObjectData
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-default values are written. The -1 thresholds, null strings, zero border
			// style, and true ReserveMenuBarKeyTips are defaults, and reading must treat a missing
			// entry as that default.
			if ( this.ShouldSerializeAccessibleDescription() )
				Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription); 

			if ( null != this.appearances && this.appearances.ShouldSerialize() )
				Utils.SerializeProperty(info, "Appearances", this.appearances);

			if ( this.autoCollapseThresholdHorizontal != -1 )
				Utils.SerializeProperty(info, "AutoCollapseThresholdHorizontal", this.autoCollapseThresholdHorizontal);

			if ( this.autoCollapseThresholdVertical != -1 )
				Utils.SerializeProperty(info, "AutoCollapseThresholdVertical", this.autoCollapseThresholdVertical);

			if ( this.caption != null )
				Utils.SerializeProperty(info, "Caption", this.caption);

			if ( this.captionInactive != null )
				Utils.SerializeProperty(info, "CaptionInactive", this.captionInactive);

			if ( this.ShouldSerializeContextualTabGroups() )
			Utils.SerializeProperty(info, "ContextualTabGroups", this.contextualTabGroups);

			if ( this.ShouldSerializeApplicationMenu() )
			Utils.SerializeProperty(info, "ApplicationMenu", this.applicationMenu);

			if ( this.applicationMenuButtonImage != null )
				Utils.SerializeProperty(info, "ApplicationMenuButtonImage", this.applicationMenuButtonImage);

			if ( this.groupBorderStyle != 0 )
				Utils.SerializeProperty(info, "GroupBorderStyle", this.groupBorderStyle);

			if ( this.ShouldSerializeGroupSettings() )
				Utils.SerializeProperty(info, "GroupSettings", this.groupSettings);

			if ( this.ShouldSerializeIsMinimized() )
				Utils.SerializeProperty(info, "IsMinimized", this.isMinimized);

			if (this.ShouldSerializeQuickAccessToolbar())
				Utils.SerializeProperty(info, "QuickAccessToolbar", this.quickAccessToolbar);

			if ( this.reservedKeyTipToolTipText != null )
				Utils.SerializeProperty(info, "ReservedKeyTipToolTipText", this.reservedKeyTipToolTipText);

			if ( this.reservedKeyTipToolTipTitle != null )
				Utils.SerializeProperty(info, "ReservedKeyTipToolTipTitle", this.reservedKeyTipToolTipTitle);

			if ( !this.reserveMenuBarKeyTips )
				Utils.SerializeProperty(info, "ReserveMenuBarKeyTips", this.reserveMenuBarKeyTips);

			if ( this.selectedTab != null )
			Utils.SerializeProperty(info, "SelectedTab", this.selectedTab);

			if ( this.ShouldSerializeTabItemToolbar() )
			Utils.SerializeProperty(info, "TabItemToolbar", this.tabItemToolbar);

			if ( this.ShouldSerializeTabs() )
				Utils.SerializeProperty(info, "Tabs", this.tabs);

			if ( this.ShouldSerializeTabSettings() )
				Utils.SerializeProperty(info, "TabSettings", this.tabSettings);

			// Visible is written only when true, so a missing entry on read means false.
			if ( this.visible )
				Utils.SerializeProperty(info, "Visible", this.visible);

            this.SerializeTag(info);

            this.GetObjectData( info, context );

		}
		#endregion // GetObjectData
		
		#endregion // ISerializable Members

        #region IKeyTipContainer Members

        void IKeyTipContainer.Deactivate()
        {
            // no-op
        }

        /// <summary>
        /// Collects key tip providers in this order: visible tabs, the application menu, visible
        /// toolbars, visible quick access tools, and the tab item toolbar tools. This order sets
        /// which provider each key tip goes to.
        /// </summary>
        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            // we can tab range those tools which are not part of a container and are also visible
            ArrayList tools = new ArrayList();

            #region Add Tabs
            if (null != this.tabs)
            {
                foreach(RibbonTab tab in this.tabs)
                {
                    if (tab.VisibleResolved)
                        tools.Add(tab);
                }
            }
            #endregion // Add Tabs

            #region Add ApplicationMenu
            if (this.IsApplicationMenuVisible)
                tools.Add(this.ApplicationMenu);
            #endregion // Add ApplicationMenu

            #region Add unpinned QATs
            foreach(UltraToolbar tb in this.ToolbarsManager.Toolbars)
            {
                if (tb.VisibleResolved)
                    tools.Add(tb);
            }
            #endregion // Add unpinned QATs

            #region Add QAT
            if (null != this.quickAccessToolbar && this.QuickAccessToolbar.VisibleResolved)
            {
                for (int i = 0; i < this.QuickAccessToolbar.Tools.Count; i++)
                {
                    ToolBase tool = this.QuickAccessToolbar.Tools[i];

                    // Passing false to IsVisible checks the tool's own visibility. Bumped tools
                    // are reached through the quick customize tool added below.
                    if (tool.IsVisible(false))
                        tools.Add(tool);
                }

                // When tools have been bumped we will show the quick custom so we
                // should allow it to have a keytip as well.
                //
                if ( this.QuickAccessToolbar.ToolsHaveBeenBumped )
                    tools.Add( this.QuickAccessToolbar.QuickCustomizeTool );
            }
            #endregion // Add QAT

            #region Add TabItemToolbar
            if (this.IsTabItemToolbarVisible)
            {
                foreach (ToolBase tool in this.TabItemToolbar.Tools)
                {
                    // Tab item toolbar tools add their own providers, so a tool can contribute
                    // zero, one or several.
                    tools.AddRange(tool.GetKeyTipProviders());
                }
            }
            #endregion // Add TabItemToolbar

            // The cast array requires every entry collected above to implement IKeyTipProvider, or
            // ToArray throws.
            return (IKeyTipProvider[])tools.ToArray(typeof(IKeyTipProvider));
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return false; }
        }
        #endregion

		#region RibbonCaptionAreaAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon caption area
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonCaptionAreaAccessibilityObject
		{
			get
			{
				// Each accessibility object is created lazily on first access and cached. Later
				// reads return the same instance.
				if (this.ribbonCaptionAreaAccessibilityObject == null)
					this.ribbonCaptionAreaAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.CaptionArea, this });

				return this.ribbonCaptionAreaAccessibilityObject;
			}
		}

		#endregion // RibbonCaptionAreaAccessibilityObject

		#region RibbonCaptionMinimizeButtonAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon caption minimize button
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonCaptionMinimizeButtonAccessibilityObject
		{
			get
			{
				if (this.ribbonCaptionMinimizeButtonAccessibilityObject == null)
					this.ribbonCaptionMinimizeButtonAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.CaptionButton, this, (int)WM.SYSCOMMAND.SC_MINIMIZE });

				return this.ribbonCaptionMinimizeButtonAccessibilityObject;
			}
		}

		#endregion // RibbonCaptionMinimizeButtonAccessibilityObject

		#region RibbonCaptionMaximizeButtonAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon caption maximize button
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonCaptionMaximizeButtonAccessibilityObject
		{
			get
			{
				if (this.ribbonCaptionMaximizeButtonAccessibilityObject == null)
					this.ribbonCaptionMaximizeButtonAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.CaptionButton, this, 0xF030 });					// SC_MAXIMIZE

				return this.ribbonCaptionMaximizeButtonAccessibilityObject;
			}
		}

		#endregion // RibbonCaptionMaximizeButtonAccessibilityObject

		#region RibbonCaptionCloseButtonAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon caption close button
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonCaptionCloseButtonAccessibilityObject
		{
			get
			{
				if (this.ribbonCaptionCloseButtonAccessibilityObject == null)
					this.ribbonCaptionCloseButtonAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.CaptionButton, this, (int)WM.SYSCOMMAND.SC_CLOSE });

				return this.ribbonCaptionCloseButtonAccessibilityObject;
			}
		}

		#endregion // RibbonCaptionCloseButtonAccessibilityObject

		#region RibbonTabItemAreaAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon tab item area
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonTabItemAreaAccessibilityObject
		{
			get
			{
				if (this.ribbonTabItemAreaAccessibilityObject == null)
					this.ribbonTabItemAreaAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.TabItemArea, this });

				return this.ribbonTabItemAreaAccessibilityObject;
			}
		}

		#endregion // RibbonTabItemAreaAccessibilityObject

		#region RibbonGroupAreaAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon group area
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonGroupAreaAccessibilityObject
		{
			get
			{
				if (this.ribbonGroupAreaAccessibilityObject == null)
					this.ribbonGroupAreaAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.GroupArea, this });

				return this.ribbonGroupAreaAccessibilityObject;
			}
		}

		#endregion // RibbonGroupAreaAccessibilityObject

		#region RibbonTabPagerButtonLeftAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon tab item area pager button left
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonTabPagerButtonLeftAccessibilityObject
		{
			get
			{
				if (this.ribbonTabPagerButtonLeftAccessibilityObject == null)
					this.ribbonTabPagerButtonLeftAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.TabItemAreaPagerButton, this, System.Windows.Forms.ScrollButton.Left });

				return this.ribbonTabPagerButtonLeftAccessibilityObject;
			}
		}

		#endregion // RibbonTabPagerButtonLeftAccessibilityObject

		#region RibbonTabPagerButtonRightAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon tab item area pager button right
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonTabPagerButtonRightAccessibilityObject
		{
			get
			{
				if (this.ribbonTabPagerButtonRightAccessibilityObject == null)
					this.ribbonTabPagerButtonRightAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.TabItemAreaPagerButton, this, System.Windows.Forms.ScrollButton.Right });

				return this.ribbonTabPagerButtonRightAccessibilityObject;
			}
		}

		#endregion // RibbonTabPagerButtonRightAccessibilityObject

		#region RibbonGroupAreaPagerButtonLeftAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon group area pager button left
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonGroupAreaPagerButtonLeftAccessibilityObject
		{
			get
			{
				if (this.ribbonGroupAreaPagerButtonLeftAccessibilityObject == null)
					this.ribbonGroupAreaPagerButtonLeftAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.GroupAreaPagerButton, this, System.Windows.Forms.ScrollButton.Left });

				return this.ribbonGroupAreaPagerButtonLeftAccessibilityObject;
			}
		}

		#endregion // RibbonGroupAreaPagerButtonLeftAccessibilityObject

		#region RibbonGroupAreaPagerButtonRightAccessibilityObject

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for represents the element within the object's hierarchy that represents the ribbon group area pager button right
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
		public AccessibleObject RibbonGroupAreaPagerButtonRightAccessibilityObject
		{
			get
			{
				if (this.ribbonGroupAreaPagerButtonRightAccessibilityObject == null)
					this.ribbonGroupAreaPagerButtonRightAccessibilityObject =
						this.toolbarsManager.CreateAccessibilityInstance(new Object[] { RibbonAccessibleObjectContext.GroupAreaPagerButton, this, System.Windows.Forms.ScrollButton.Right});

				return this.ribbonGroupAreaPagerButtonRightAccessibilityObject;
			}
		}

		#endregion // RibbonGroupAreaPagerButtonRightAccessibilityObject
	}
}
