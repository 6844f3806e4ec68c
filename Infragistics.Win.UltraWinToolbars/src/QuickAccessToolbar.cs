/*
 * Implements the Quick Access Toolbar that a Ribbon owns, as a specialised toolbar whose layout,
 * visibility, padding, tooltips and accessibility are resolved through the owning Ribbon, its
 * container and the toolbars manager. The toolbar keeps two tool lists: the main Tools collection,
 * whose added tools are cloned, and a ContextMenuTools collection, which holds references to
 * manager tools and is offered on the right-click customize menu. Context menu tools are persisted
 * only as a key array, which is parked in a pending field during deserialization or editing and
 * resolved into real tools later by LoadContextMenuTools once a manager is available. Settings and
 * ContextMenuTools are created lazily and subscribed to SubObjectPropChanged, so their changes
 * reach OnSubObjectPropChanged and are reported under this toolbar's own property ids. Keyboard
 * navigation treats the quick customize tool as an extra stop after the real tools when that tool
 * is not drawn on the toolbar itself.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region QuickAccessToolbar

	/// <summary>
	/// A class representing the Quick Access Toolbar provided by the <see cref="Ribbon"/>.
	/// </summary>
	/// <remarks>
	/// <seealso cref="Ribbon"/>
	/// </remarks>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Serializable()]
    public partial class QuickAccessToolbar : UltraToolbarBase, IDeserializationCallback, IToolsCollectionOwner
	{
		#region Constants

		/// <summary>
		/// Defaults shared by the field initialisers, the deserialization constructor, Reset and
		/// the ShouldSerialize checks, so a value equal to these is never written out.
		/// </summary>
		private const QuickAccessToolbarLocation DefaultLocation  = QuickAccessToolbarLocation.AboveRibbon;
		private const bool DefaultVisible = true;

		#endregion //Constants

		#region Member Variables

		/// <summary>
		/// Owning ribbon, set by the internal constructor or by Initialize; it can be null until
		/// Initialize runs, which is why several members check it before use.
		/// </summary>
		Ribbon								ribbon;

		/// <summary>
		/// Created on first access by Settings, or restored by the deserialization constructor; it
		/// stays null until then, and null means nothing needs serializing.
		/// </summary>
		private QuickAccessToolbarSettings	settings;
		/// <summary>
		/// Created lazily by SettingsResolved and never replaced, so every resolved padding,
		/// spacing and tooltip value reads through this one object.
		/// </summary>
		private QuickAccessToolbarSettingsResolved settingsResolved;
		/// <summary>
		/// Cached customize menu tool, rebuilt and the old one disposed by GetQatCustomizeMenuTool
		/// whenever it is asked for with a different owning toolbar.
		/// </summary>
		private QatCustomizeMenuTool		qatCustomizeMenuTool;
        /// <summary>
        /// Lazily created by ContextMenuTools; holds references to manager tools rather than clones
        /// (see CloneToolsWhenAddedToCollection).
        /// </summary>
        private ToolsCollection             contextMenuTools;
		
		// properties
		//
		private bool							visible						= DefaultVisible;
		private QuickAccessToolbarLocation		location					= DefaultLocation;
        /// <summary>
        /// Pending keys waiting to be turned into tools; non-null only between a deserialization or
        /// Cancel and the next successful LoadContextMenuTools, which clears it.
        /// </summary>
        private string[]                        contextMenuToolKeys         = null;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Used by the Ribbon itself; only the ribbon reference is set here, while settings and
		/// context menu tools are created on demand.
		/// </summary>
		internal QuickAccessToolbar( Ribbon ribbon )
		{
			this.ribbon = ribbon;
		}

		/// <summary>
		/// Constructor for Xml deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		/// <remarks>
		/// <seealso cref="Ribbon"/>
		/// </remarks>
		protected QuickAccessToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			// Set to the defaults
			//
			this.visible				= DefaultVisible;
			// Defaults are assigned before the loop so that entries missing from the stream leave
			// the toolbar at its default state.
			this.location				= DefaultLocation;
			this.contextMenuToolKeys	= null;

			// Entries are matched by name, so their order in the stream doesn't matter and
			// unrecognised names are skipped silently.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while ( enumerator.MoveNext() )
			{
				SerializationEntry item = enumerator.Current;

				switch ( item.Name )
				{
					case "Settings":
						// The settings restored here are not yet hooked to SubObjectPropChanged;
						// IDeserializationCallback.OnDeserialization does that once the graph is
						// complete.
						this.settings = (QuickAccessToolbarSettings)Utils.DeserializeProperty( item, typeof(QuickAccessToolbarSettings), this.settings );
						break;

					case "Location":
						this.location = (QuickAccessToolbarLocation)Utils.DeserializeProperty( item, typeof(QuickAccessToolbarLocation), this.location );
						break;

					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty( item, typeof(bool), this.visible );
						break;

					case "ContextMenuToolKeys":
						// Only the keys are stored; the tools themselves are looked up later in
						// LoadContextMenuTools, since the manager's tool collection may not exist
						// yet.
						this.contextMenuToolKeys = (string[])Utils.DeserializeProperty( item, typeof(string[]), null );
						break;
				}
			}
		}

		#endregion //Constructor

		#region Base class overrides
	
		#region AccessibilityNotifyClientsInternal

		/// <summary>
		/// Accessibility events are raised on the ribbon's dock area; when no container exists the
		/// notification is dropped.
		/// </summary>
		internal override void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			UltraToolbarsDockArea dockArea = this.Ribbon.RibbonContainer;

			if ( null != dockArea )
				dockArea.AccessibilityNotifyClientsInternal(accEvent, childID);
		}

		#endregion // AccessibilityNotifyClientsInternal

		#region AccessibleParent

		internal override AccessibleObject AccessibleParent 
		{
			get
			{
				// Unlike the notify method above, this does not check RibbonContainer for null, so
				// it relies on the ribbon having a container.
				return this.Ribbon.RibbonContainer.AccessibilityObject;
			}
		}

		#endregion // AccessibleParent

		#region AllowCustomizeResolved

		internal override bool AllowCustomizeResolved
		{
			// Whether the user can customize this toolbar depends only on the manager's
			// ribbon-level permission, not on any toolbar setting.
			get { return this.ToolbarsManager.CanCustomizerAffectRibbon; }
		}

		#endregion // AllowCustomizeResolved

		#region AreTransitionsEnabled

		internal override bool AreTransitionsEnabled
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				// Transitions are on only when a manager exists (it is null while the manager is
				// initializing) and its resolved TransitionArea flags include the
				// QuickAccessToolbar bit.
				return manager != null && 0 != (manager.TransitionAreasResolved & TransitionArea.QuickAccessToolbar);
			}
		}

		#endregion // AreTransitionsEnabled
        
		#region BumpToolsWhenCustomizing

		/// <summary>
		/// Tools that do not fit are always bumped into an overflow rather than hidden while
		/// customizing.
		/// </summary>
		internal override bool BumpToolsWhenCustomizing
		{
			get { return true; }
		}

		#endregion // BumpToolsWhenCustomizing

        #region CanBeDragged

        /// <summary>
        /// The toolbar sits at a fixed place relative to the ribbon, so it can never be dragged to
        /// float or dock elsewhere.
        /// </summary>
        internal override bool CanBeDragged
        {
            get
            { return false; }
        }

        #endregion CanBeDragged

		#region Clone

		/// <summary>
		/// Only one such toolbar may exist per ribbon, so any attempt to clone throws
		/// NotSupportedException instead of returning a copy.
		/// </summary>
		internal override UltraToolbarBase Clone()
		{
			// we don't want more then one QAT, so throw if we're cloning
			//
			throw new NotSupportedException( "The Quick Access Toolbar can not be cloned." );
		}

		#endregion // Clone

		#region CloseOpenSubmenuTools

		/// <summary>
		/// Besides the submenus the base class closes, the customize menu tool owned by this
		/// toolbar has to be closed too, unless it is the excluded tool or its menu agent was never
		/// created.
		/// </summary>
		internal override void CloseOpenSubmenuTools( ToolBase excludeTool, bool delay)
		{
			if (this.qatCustomizeMenuTool != null &&
				this.qatCustomizeMenuTool != excludeTool &&
				this.qatCustomizeMenuTool.IsMenuAgentCreated)
			{
				this.qatCustomizeMenuTool.CloseDropDown(delay);
			}

			base.CloseOpenSubmenuTools(excludeTool, delay);
		}

		#endregion // CloseOpenSubmenuTools

		#region CreateQuickCustomizeTool

		/// <summary>
		/// Supplies the toolbar-specific quick customize tool; GetNextTool and GetPreviousTool add
		/// it to keyboard navigation when it is not shown on the toolbar.
		/// </summary>
		internal override QuickCustomizeToolBase CreateQuickCustomizeTool()
		{
			return new QatQuickCustomizeTool( this );
		}

		#endregion // CreateQuickCustomizeTool

		#region DefaultToolComparer

		/// <summary>
		/// Tools are ordered by their index in the collection rather than by any other key.
		/// </summary>
		internal override IComparer DefaultToolComparer 
		{
			get
			{
				return ToolBase.ToolIndexComparer.Instance;
			}
		}

		#endregion // DefaultToolComparer

		#region ExtraTools

		/// <summary>
		/// Builds an array of length 0 or 1: it holds the tools collection's NewToolPlaceHolder
		/// when one exists, and is empty otherwise.
		/// </summary>
		internal override ToolBase[] ExtraTools
		{
			get 
			{
				int count = 0;

				if ( null != this.Tools.NewToolPlaceHolder )
					count++;

				ToolBase[] specialTools = new ToolBase[count];

				int i = 0;

				if ( null != ( this.Tools.NewToolPlaceHolder ) )
					specialTools[i++] = this.Tools.NewToolPlaceHolder;

				return specialTools;
			}
		}

		#endregion // ExtraTools

		#region FillEntireRowResolved

		/// <summary>
		/// Below the ribbon the toolbar stretches across the whole row; above it, it takes only the
		/// width its tools need.
		/// </summary>
		internal override bool FillEntireRowResolved
		{
			get 
			{ 
				return this.Location == QuickAccessToolbarLocation.BelowRibbon;
			}
			
		}

		#endregion // FillEntireRowResolved

		#region GetObjectData

		/// <summary>
		/// Method for Xml serialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		/// <remarks>
		/// <seealso cref="Ribbon"/>
		/// </remarks>
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each value is written only when it differs from its default, so a default toolbar
			// adds nothing beyond what the base class writes.
			if ( this.ShouldSerializeSettings( ) )
				Utils.SerializeProperty( info, "Settings", this.settings );

			if ( this.visible != DefaultVisible )
				Utils.SerializeProperty( info, "Visible", this.visible);

			if ( this.ShouldSerializeLocation( ) )
				Utils.SerializeProperty( info, "Location", this.location );

			if ( this.ShouldSerializeContextMenuToolKeys())
				Utils.SerializeProperty(info, "ContextMenuToolKeys", this.ContextMenuToolKeys);
			
			base.GetObjectData(info, context);
		}

		#endregion //GetObjectData

		#region GetToolbarPickerRootToolbars

		/// <summary>
		/// This toolbar is its own and only root for the toolbar picker: the returned array always
		/// holds exactly this instance.
		/// </summary>
		internal override UltraToolbarBase[] GetToolbarPickerRootToolbars()
		{
			UltraToolbarBase[] rootToolbars = new UltraToolbarBase[1];

			rootToolbars[0] = this;

			return rootToolbars;
		}

		#endregion // GetToolbarPickerRootToolbars

		#region InitializeFrom

		/// <summary>
		/// Copies location and visibility only when the source is another QuickAccessToolbar; other
		/// toolbar types contribute just what the base class copies.
		/// </summary>
		internal override void InitializeFrom( UltraToolbarBase toolbar )
		{
			base.InitializeFrom( toolbar );

			QuickAccessToolbar source = toolbar as QuickAccessToolbar;

			if ( null != source )
			{
				this.location = source.location;
				this.visible = source.visible;
			}
		}

		#endregion // InitializeFrom

        #region IsVisible

        /// <summary>
        /// The logical visibility is the user's Visible value; VisibleResolvedInternal adds the
        /// ribbon-dependent conditions on top of it.
        /// </summary>
        protected override bool IsVisible
        {
            get { return this.Visible; }
        }

        #endregion IsVisible

		#region Key

		/// <summary>
		/// Initializes the key for the object.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Key 
		{ 
			get
			{
				return base.Key;
			}
			set
			{
				base.Key = value;
			}
		}

		#endregion // Key

		#region MinimumToolWidth

		/// <summary>
		/// When the new-tool placeholder exists and is visible, its resolved width sets the minimum
		/// tool width, so the toolbar keeps room to show it; otherwise the base minimum applies.
		/// </summary>
		internal override int MinimumToolWidth 
		{
			get
			{
				return this.Tools.NewToolPlaceHolder != null && this.Tools.NewToolPlaceHolder.IsVisible(false)
					? this.Tools.NewToolPlaceHolder.WidthResolved
					: base.MinimumToolWidth;
			}
		}

		#endregion // MinimumToolWidth

		#region Navigate

		/// <summary>
		/// First and last child moves go through the ribbon container, and the six directional
		/// moves are handed to the ribbon with this toolbar as its QAT child; any other direction
		/// returns null.
		/// </summary>
		internal override AccessibleObject Navigate(AccessibleNavigation navdir)
		{
			switch (navdir)
			{
				case AccessibleNavigation.FirstChild:
				case AccessibleNavigation.LastChild:
					return ribbon.RibbonContainer.NavigateToolbar(this, navdir);

				case AccessibleNavigation.Up:
				case AccessibleNavigation.Down:
				case AccessibleNavigation.Left:
				case AccessibleNavigation.Right:
				case AccessibleNavigation.Next:
				case AccessibleNavigation.Previous:
					return this.Ribbon.Navigate(RibbonAccessibleChildItem.QAT, navdir);
			}

			return null;
		}

		#endregion //Navigate

		#region OnBeforeToolRemovedFromCollection

		/// <summary>
		/// Removing a tool changes the toolbar's size, so the ribbon metrics are marked with
		/// QatSizeChanged and layout is redone.
		/// </summary>
		internal override void OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			base.OnBeforeToolRemovedFromCollection (tool, toolsCollection);
			
			this.Ribbon.Metrics.Dirty(Ribbon.RibbonMetricsFlags.QatSizeChanged);
		}

		#endregion // OnBeforeToolRemovedFromCollection

		#region OnSubObjectPropChanged

		/// <summary>
		/// Method triggered when a properties changed on a sub object
		/// </summary>
		/// <param name="propChange">Encapsulates information about the sub object change</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Changes from the settings object or the context menu tools collection are reported
			// under this toolbar's own property ids; anything else goes to the base class.
			PropertyIds propId;
			if (propChange.Source == this.settings)
				propId = PropertyIds.Settings;
            else if ( propChange.Source == this.contextMenuTools )
                propId = PropertyIds.ContextMenuTools;
			else
			{
				base.OnSubObjectPropChanged (propChange);
				return;
			}

			this.NotifyPropChange( propId, propChange );
		}

		#endregion //OnSubObjectPropChanged

		#region OnToolAddedToCollection

		/// <summary>
		/// Mirrors OnBeforeToolRemovedFromCollection: adding a tool also marks the QAT size as
		/// changed in the ribbon metrics.
		/// </summary>
		internal override void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			base.OnToolAddedToCollection (tool, toolsCollection);
			
			this.Ribbon.Metrics.Dirty(Ribbon.RibbonMetricsFlags.QatSizeChanged);
		}

		#endregion // OnToolAddedToCollection

		#region PaddingTopResolved

		/// <summary>
		/// All four paddings, tool spacing, tooltips, display style and large images come from
		/// SettingsResolved, so the resolution rules live in one place.
		/// </summary>
		internal override int PaddingTopResolved
		{
			get { return this.SettingsResolved.PaddingTopResolved; }
		}

		#endregion // PaddingTopResolved

		#region PaddingBottomResolved

		internal override int PaddingBottomResolved
		{
			get { return this.SettingsResolved.PaddingBottomResolved; }
		}

		#endregion // PaddingBottomResolved
    
		#region PaddingLeftResolved

		internal override int PaddingLeftResolved
		{
			get { return this.SettingsResolved.PaddingLeftResolved; }
		}

		#endregion // PaddingLeftResolved

		#region PaddingRightResolved

		internal override int PaddingRightResolved
		{
			get { return this.SettingsResolved.PaddingRightResolved; }
		}

		#endregion // PaddingRightResolved
        
		#region QuickCustomizeToolMinHeight

		/// <summary>
		/// Fixed minimum height, in pixels, for the quick customize tool on this toolbar.
		/// </summary>
		internal override int QuickCustomizeToolMinHeight
		{
			get { return 22; }
		}

		#endregion // QuickCustomizeToolMinHeight

		#region Reset
		/// <summary>
		/// Resets all properties to their default values
		/// </summary>
		/// <seealso cref="UltraToolbarBase.Reset"/>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.UltraToolbarBase.ShouldSerialize()"/>
		public override void Reset( )
		{
			// Location is reset through its property setter, so VerifyCanBeModified runs and a
			// change notification fires if the value was not already the default.
			this.ResetLocation( );
			// Setting Visible to true cannot hit the enforcement exception in the setter, since
			// that exception only guards hiding.
			this.Visible = DefaultVisible;
			
			// Settings are reset only when they already exist; the field is checked so that
			// reading Settings does not create an object just to reset it.
			if ( null != this.settings )
				this.Settings.Reset( );

			base.Reset();
		}

		#endregion //Reset

		#region ResolveDefaultAppearance

		/// <summary>
		/// Only BackColor and BackGradientStyle are resolved here: a transparent background with no
		/// gradient, so whatever lies behind the toolbar shows through.
		/// </summary>
		internal override void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// we want a background appearance
			//
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = Color.Transparent;
				// XOR clears the flag because the bit was just checked to be set; removing it
				// tells the caller that this property is now resolved.
				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
			{
				appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
				requestedProps ^= AppearancePropFlags.BackGradientStyle;
			}
		}

		#endregion // ResolveDefaultAppearance

		#region RestrictToolToToolbarWidth

		/// <summary>
		/// Tools may never be wider than the toolbar itself.
		/// </summary>
		internal override bool RestrictToolToToolbarWidth
		{
			get
			{
				return true;
			}
		}

		#endregion // RestrictToolToToolbarWidth

		#region SettingsInternal

		internal override ToolbarSettingsBase SettingsInternal { get { return this.Settings; } }

		#endregion // SettingsInternal

		#region ShowQuickCustomizeTool

		internal override bool ShowQuickCustomizeTool
		{
			get 
			{
				// The quick customize tool is drawn on the toolbar only below the ribbon; above
				// it, the navigation methods reach the tool separately.
				return this.Location == QuickAccessToolbarLocation.BelowRibbon;
			}
		}

		#endregion // ShowQuickCustomizeTool

		#region ShowToolTipsResolved

		internal override bool ShowToolTipsResolved
		{
			get			
			{
				return this.SettingsResolved.ShowToolTipsResolved;
			}
		}

		#endregion // ShowToolTipsResolved

		#region ToolbarsManager
		/// <summary>
		/// Gets the UltraToolbarsManager for this Ribbon
		/// </summary>
		public sealed override UltraToolbarsManager ToolbarsManager 
		{ 
			get 
			{
				// Returns null both when there is no ribbon and while the manager is still
				// initializing, so callers must treat null as "not ready yet".
				UltraToolbarsManager manager = ribbon != null ? ribbon.ToolbarsManager : null;
				return manager != null && manager.Initializing == false ? manager : null; 
			}
		}

		#endregion // ToolbarsManager

		#region ToolDisplayStyleResolved

		internal override ToolDisplayStyle ToolDisplayStyleResolved
		{
			get 
			{ 
				return this.SettingsResolved.ToolDisplayStyleResolved;
			}
		}

		#endregion // ToolDisplayStyleResolved

		#region ToolbarType

		internal override ToolbarType ToolbarType
		{
			get { return ToolbarType.QuickAccessToolbar; }
		}

		#endregion // ToolbarType

        #region ToolSpacingResolved

        internal override int ToolSpacingResolved
        {
            get { return this.SettingsResolved.ToolSpacingResolved; }
        }

        #endregion ToolSpacingResolved
        
		#region UIElementType

		internal override Type UIElementType 
		{
			get 
			{ 
				// Uses the common toolbar UI element type rather than one of its own.
				return typeof( ToolbarUIElement );
			}
		}

		#endregion // UIElementType

		#region UIRole

		/// <summary>
		/// Gets the UIRole for this object
		/// </summary>
		public override UIRole UIRole
		{
			get 
			{
				// The manager is null during initialization or before a ribbon is assigned, and
				// the role lookup needs it.
				UltraToolbarsManager manager = this.ToolbarsManager;

				// We shouldn't assume that the manager is never null.
				if (manager == null)
					return null;

				// Application styling uses a different role for each position:
				// QuickAccessToolbarTop above the ribbon, QuickAccessToolbarBottom below it.
				return this.Location == QuickAccessToolbarLocation.AboveRibbon
					? StyleUtils.GetRole(manager, StyleUtils.Role.QuickAccessToolbarTop )
					: StyleUtils.GetRole(manager, StyleUtils.Role.QuickAccessToolbarBottom);
			}
		}

		#endregion // UIRole

		#region UseLargeImagesResolved

		internal override bool UseLargeImagesResolved
		{
			get { return this.SettingsResolved.UseLargeImagesResolved; }
		}

		#endregion //UseLargeImagesResolved

		#region VisibleResolvedInternal

		internal override bool VisibleResolvedInternal
		{
			get
			{
				// Visible when the user made it visible, or when the manager's
				// EnforceOffice2007Resolution forces it; in both cases the ribbon must also be
				// visible and its area not hidden by metrics.
				UltraToolbarsManager manager = this.ToolbarsManager;

                // Don't null ref when the ribbon is null.
                if (this.IsVisible || manager != null && manager.EnforceOffice2007Resolution)
                {
                    // The ribbon null check keeps this from throwing before Initialize has set the
                    // ribbon; in that case the toolbar counts as not visible.
                    if (this.ribbon != null && ribbon.VisibleResolved)
                        return false == ribbon.Metrics.HideRibbonArea;
                }

                return false;
			}
		}

		#endregion // VisibleResolvedInternal
		#endregion //Base class overrides

		#region Properties

			#region Ribbon
		
		/// <summary>
		/// Returns a reference to the <see cref="Ribbon"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Ribbon Ribbon 
		{ 
			get
			{
				// Set by the constructor or Initialize; can be null for a deserialized instance
				// until Initialize assigns its owner.
				return this.ribbon;
			}
		}

			#endregion //Ribbon

            #region ContextMenuTools
        
        /// <summary>
        /// A collection of <see cref="ToolBase"/> objects that are shown when the user rights clicks
        /// on the <see cref="QuickAccessToolbar"/> or an empty portion of the <see cref="Ribbon"/>.
        /// </summary>
        [Editor(typeof(QuickAccessToolbar.ContextMenuToolsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_QuickAccessToolbar_P_ContextMenuTools")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter( typeof(TypeConverter))]
        public ToolsCollection ContextMenuTools
        {
            // Created lazily and subscribed once, so property changes from the collection are
            // reported through OnSubObjectPropChanged under PropertyIds.ContextMenuTools.
            get 
            {
                if ( null == this.contextMenuTools )
                {
                    this.contextMenuTools = new ToolsCollection( this );

                    this.contextMenuTools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.contextMenuTools; 
            }
        }

        /// <summary>
        /// Method for Xml serialization
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="ContextMenuTools" />
        protected bool ShouldSerializeContextMenuTools()
        {
            // The collection itself is never serialized; ContextMenuToolKeys carries its contents
            // as keys instead.
            return false;
        }
        
        /// <summary>
        /// Resets the <see cref="ContextMenuTools"/> to its default state.
        /// </summary>
        /// <seealso cref="ContextMenuTools"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetContextMenuTools()
        {
            // Only clears an existing collection; it is not created just to be emptied.
            if ( this.contextMenuTools != null )
                this.contextMenuTools.Clear();
        }

        /// <summary>
        /// Included for serialization purposes.
        /// </summary>
        /// <seealso cref="ContextMenuTools"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string[] ContextMenuToolKeys
        {
            // Returns null, not an empty array, when there are no context menu tools; for tools
            // with keys "A" and "B" it returns ["A", "B"].
            get
            {
                string[] keys = null;

                if (this.ContextMenuTools.Count > 0)
                {
                    keys = new string[ this.ContextMenuTools.Count ];

                    for (int i = 0, count = this.ContextMenuTools.Count; i < count; i++)
                        keys[i] = this.ContextMenuTools[i].Key;
                }

                return keys;
            }
            set 
            {
                // The setter only records pending keys; the collection does not change until
                // LoadContextMenuTools runs, so reading right after setting still returns the old
                // tools.
                this.contextMenuToolKeys = value;
            }
        }

        /// <summary>
        /// Method for Xml serialization
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="ContextMenuToolKeys" />
        protected bool ShouldSerializeContextMenuToolKeys()
        {
            // Checks the field rather than the property so that this test does not create the
            // collection.
            return this.contextMenuTools != null && this.contextMenuTools.Count > 0;
        }

            #endregion //ContextMenuTools

			#region Location

        /// <summary>
		/// Returns or sets the Quick Access Toolbar's Location
		/// </summary>
		[ LocalizedDescription("LD_QuickAccessToolbar_P_Location") ]
		[ LocalizedCategory("LC_Layout") ]
		public QuickAccessToolbarLocation Location
		{
			// Setting the current value is a no-op; a different value must pass
			// VerifyCanBeModified and be a defined enum member before it is stored and announced.
			get { return this.location; }
			set
			{
				if ( value != this.location )
				{
					this.VerifyCanBeModified( );

					if ( !Enum.IsDefined( typeof( QuickAccessToolbarLocation), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( QuickAccessToolbarLocation ) );

					this.location = value;

					this.NotifyPropChange( PropertyIds.Location );
				}
			}
		}

		/// <summary>
		/// Method for Xml serialization
		/// </summary>
		/// <returns></returns>
		/// <seealso cref="Location" />
		protected bool ShouldSerializeLocation()
		{
            // A non-default location is written unless the ribbon is in design mode with
            // EnforceOffice2007Resolution on; with a null ribbon or manager it is always written
            // when non-default.
            UltraToolbarsManager manager = this.ToolbarsManager;

            // The Ribbon can be null here because it is assigned after the underlying toolbars are created.
            return DefaultLocation != this.location
                && (
                this.Ribbon == null
                || !this.Ribbon.IsDesignMode
                || manager == null
                || !manager.EnforceOffice2007Resolution
                );
		}
		
		/// <summary>
		/// Resets Location to its default value
		/// </summary>
		/// <seealso cref="Location"/>
		/// <seealso cref="ShouldSerializeLocation "/>
		public void ResetLocation( )
		{
			// Routed through the setter so the usual checks and change notification apply.
			this.Location = DefaultLocation;
		}

			#endregion //Location

			#region Settings

		/// <summary>
		/// Returns an object representing the settings for the Quick Access Toolbar
		/// </summary>
		[ LocalizedDescription("LD_QuickAccessToolbar_P_Settings") ]
		[ LocalizedCategory("LC_Data") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]		
		public QuickAccessToolbarSettings Settings
		{
			get
			{
				// Lazily created and subscribed in one step, so every settings instance this
				// getter hands out reports changes upward; a deserialized instance is subscribed
				// in OnDeserialization instead.
				if ( null == this.settings )
				{
					this.settings = new QuickAccessToolbarSettings( this );

					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}		
		}

		/// <summary>
		/// Method for Xml serialization
		/// </summary>
		/// <returns></returns>
		/// <seealso cref="QuickAccessToolbar.Settings"/>
		protected bool ShouldSerializeSettings()
		{
			// False while settings have never been created, and otherwise defers to the settings
			// object's own check.
			return this.settings != null && this.settings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Settings"/> to the default values.
		/// </summary>
		/// <seealso cref="Settings"/>
		/// <seealso cref="QuickAccessToolbar.ShouldSerialize"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSettings()
		{
			// Resets only existing settings, without creating them.
			if (this.settings != null)
				this.settings.Reset();
		}

			#endregion //Settings

			#region SettingsResolved

		/// <summary>
		/// Returns an object representing the resolved settings for the Quick Access Toolbar
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public QuickAccessToolbarSettingsResolved SettingsResolved
		{
			get
			{
				if ( null == this.settingsResolved )
				{
					// Created once and reused; it reads the current settings whenever asked, so it
					// needs no rebuilding when Settings change.
					this.settingsResolved = new QuickAccessToolbarSettingsResolved( this );
				}

				return this.settingsResolved;
			}		
		}

			#endregion //SettingsResolved

			#region Visible

		/// <summary>
		/// Gets or sets a value indicating whether the Quick Access Toolbar is visible.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The Quick Access Toolbar will not be visible if the <see cref="RibbonSettings.ApplicationButtonVisible"/> property is false.</para>
		/// <seealso cref="UltraToolbarBase.VisibleResolved"/>
		/// </remarks>
		[DefaultValue( DefaultVisible )]
		[ LocalizedDescription("LD_QuickAccessToolbar_P_Visible") ]
		[ LocalizedCategory("LC_Layout")]
		public bool Visible 
		{
			// Same no-op rule as Location: an unchanged value does nothing, and a change is
			// checked before it is stored and announced.
			get { return this.visible; }
			set
			{
				if ( value != this.visible )
				{
					this.VerifyCanBeModified( );

					UltraToolbarsManager manager = this.ToolbarsManager;
					// Hiding is refused with InvalidOperationException when the manager enforces
					// EnforceOffice2007Resolution; showing is always allowed.
					if ( false == value && null != manager && manager.EnforceOffice2007Resolution )
						throw new InvalidOperationException( SR.GetString( "ChangeHideQatWhenCompatibilityIsEnabled" ) );

					this.visible = value;

					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}
			#endregion //Visible
		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region AddQatMenuItems

		/// <summary>
		/// Rebuilds the right-click menu from scratch: visible context menu tools come first, under
		/// one header, then the toolbar position item and the minimize-ribbon item.
		/// </summary>
		internal void AddQatMenuItems(MenuAgentBase menuAgent, ToolBase qatCustomizeTool)
		{
			QatCustomizeMenuTool customiseTool = qatCustomizeTool as QatCustomizeMenuTool;
			menuAgent.MenuItems.Clear();

			// When no customize tool is passed and tools have been bumped, the cleared menu is
			// left empty.
			if ( null != customiseTool || ToolsHaveBeenBumped == false )
			{
				if ( null != this.contextMenuTools )
				{
                    // The header is added lazily before the first visible tool, so when no context
                    // tool is visible there is no header at all.
                    bool gotHeader = false;
                    for ( int i = 0, count = this.ContextMenuTools.Count; i < count; i++ )
                    {
                        ToolBase tool = this.contextMenuTools[i];

                        if ( tool.SharedProps.Visible )
                        {
                            if ( gotHeader == false )
                            {
                                menuAgent.MenuItems.Add( new QatCustomizeHeaderMenuItem(menuAgent) );
                                gotHeader = true;
                            }

                            menuAgent.MenuItems.Add( new QatCustomizeToolMenuItem( tool ) );
                        }
                    }
				}

				// The position item is told whether any items already come before it, i.e. whether
				// a header and tools were added above.
				menuAgent.MenuItems.Add( new QuickAccessToolbarPositionMenuItem( menuAgent.MenuItems.Count > 0 ) );

				menuAgent.MenuItems.Add( new MinimizeRibbonMenuItem(false) );
			}
		}

		#endregion //AddQatMenuItems

		#region DisconnectMergedItems

        /// <summary>
        /// Only touches the tools collection when the toolbar has tools, undoing links made by
        /// MergeMdiChild.
        /// </summary>
        internal void DisconnectMergedItems()
        {
            if (this.HasTools)
                this.Tools.DisconnectMergedTools();
        }

		#endregion //DisconnectMergedItems
        
		#region GetKeyTipAtIndex

		/// <summary>
		/// Maps a zero-based position to a key tip, skipping reserved digits. With nothing
		/// reserved: index 0 gives "1", 8 gives "9", 9 gives "09", 17 gives "01", 18 gives "0A"; a
		/// negative index gives null.
		/// </summary>
		internal string GetKeyTipAtIndex(int index)
		{
			if (index < 0)
				return null;

			KeyTipManager ktm = this.ToolbarsManager.Ribbon.KeyTipManager;

			// The loop bound is re-read each pass, so every reserved digit pushes the target one
			// further and the next digit is checked too. If '1' is reserved, index 0 becomes
			// startIndex 2 and returns "2".
			int startIndex = index + 1;
			for (int i = 1; i <= startIndex; i++)
			{
				// If we are 'keyTipReserved', skip a key tip!!
				if (i < 10)
				{
					char character = (i).ToString(CultureInfo.CurrentCulture)[0];
					if (ktm.IsReserved(character))
						startIndex++;
				}
			}

			// Single digits 1 to 9 are used first; beyond them every key tip begins with '0', so a
			// reserved '0' makes the rest unusable.
			if (startIndex <= 9)
			{
				return (startIndex).ToString(CultureInfo.CurrentCulture);
			}
			// If the RibbonTab with 0 is reserved, nothing can be shown, so get out of here..
			else if (ktm.IsReserved(0.ToString(CultureInfo.CurrentCulture)[0]))
			{
				return null;
			}
			else // index is > 9
			{
				if (startIndex <= 18)
				{
					// Two-digit tips count down: startIndex 10 gives 19 - 10 = 9, formatted as
					// "09", and startIndex 18 gives "01".
					return (19 - startIndex).ToString("00", CultureInfo.CurrentCulture);
				}
				else
				{
					// 65 is 'A'
					char lastChar = Convert.ToChar(65 + (startIndex - 19));
					// A character that is not a letter gives no key tip, e.g. startIndex 45 maps
					// to '['.
					if (!Char.IsLetter(lastChar))
						return null;

					return 0.ToString(CultureInfo.CurrentCulture) + lastChar;
				}
			}
		}

		#endregion //GetKeyTipAtIndex

		#region GetNextTool

		/// <summary>
		/// Searches the real tools first; only when none qualifies does the quick customize tool
		/// count as the next stop, and only when it exists and is not shown on the toolbar.
		/// </summary>
		internal ToolBase GetNextTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly)
		{
			ToolBase tool = null;

			if ( this.Tools.Count > 0 )
				tool = this.Tools.GetNextTool( startAtTool, visibleToolsOnly, selectableToolsOnly, false, false );

			if ( null == tool && this.QuickCustomizeTool != null && !this.ShowQuickCustomizeTool )
			{
				// Starting from the customize tool means the end has already been reached, so no
				// tool is returned.
				if (startAtTool is QatQuickCustomizeTool )
					startAtTool = null;
				else
				{
					// The customize tool is subject to the same filters as the real tools: it must
					// be visible when only visible tools are wanted, and enabled and able to
					// activate when only selectable ones are.
					if ( !( visibleToolsOnly ) || this.QuickCustomizeTool.VisibleResolved )
					{
						if ( !( selectableToolsOnly ) ||
							( this.QuickCustomizeTool.EnabledResolved && this.QuickCustomizeTool.CanActivate ) )
						{
							tool = this.QuickCustomizeTool;
						}
					}
				}
			}

			return tool;
		}

		#endregion // GetNextTool
    
		#region GetPreviousTool

		/// <summary>
		/// Reverse order to GetNextTool: when starting before the real tools (no start tool, or one
		/// not in this collection), the customize tool comes first, after which the search moves to
		/// the real tools.
		/// </summary>
		internal ToolBase GetPreviousTool(ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly)
		{
			ToolBase tool = null;

			if ( null == startAtTool ||
				startAtTool.Index < 0 )
			{
				if ( this.QuickCustomizeTool != null && !this.ShowQuickCustomizeTool )
				{
					// When starting from the customize tool itself, the start is cleared and the
					// search over the real tools begins with no start tool.
					if (startAtTool == this.QuickCustomizeTool )
						startAtTool = null;
					else
					{
						if ( !( visibleToolsOnly ) || this.QuickCustomizeTool.VisibleResolved )
						{
							if ( !( selectableToolsOnly ) ||
								( this.QuickCustomizeTool.EnabledResolved && this.QuickCustomizeTool.CanActivate ) )
							{
								tool = this.QuickCustomizeTool;
							}
						}
					}
				}
			} 

			// Falls back to the real tools when the customize tool did not qualify or the start
			// tool is one of the real tools.
			if ( null == tool && this.Tools.Count > 0 )
				tool = this.Tools.GetPreviousTool( startAtTool, visibleToolsOnly, selectableToolsOnly, false, false );

			return tool;
		}

		#endregion // GetPreviousTool    

		#region GetQatCustomizeMenuTool

		/// <summary>
		/// Keeps one customize menu tool per bumped toolbar: asking for a different owner disposes
		/// the old tool and creates a new one, while the same owner reuses the cached one.
		/// </summary>
		internal ToolBase GetQatCustomizeMenuTool( UltraToolbar bumpedToolbar )
		{
			if ( null == this.qatCustomizeMenuTool || this.qatCustomizeMenuTool.Owner != bumpedToolbar  )
			{
				if ( null != this.qatCustomizeMenuTool )
					this.qatCustomizeMenuTool.Dispose();

				this.qatCustomizeMenuTool = new QatCustomizeMenuTool( bumpedToolbar );
			}

			return this.qatCustomizeMenuTool;
		}

		#endregion //GetQatCustomizeMenuTool

		#region HookupAllSubObjects

		/// <summary>
		/// Hooks up the tools before loading the context menu tools from their pending keys.
		/// </summary>
		internal void HookupAllSubObjects()
		{
			this.HookupTools();
			this.LoadContextMenuTools();
		}

		#endregion //HookupAllSubObjects

		#region Initialize

		internal override void Initialize( object owner )
		{
			// The ribbon is assigned before base.Initialize so that members reached during base
			// initialization, such as ToolbarsManager, can already see it.
			Ribbon ribbon = owner as Ribbon;

			this.ribbon = ribbon;

			base.Initialize( owner );

            // Existing settings, such as deserialized ones, are pointed back at this toolbar;
            // settings never created stay null.
            if (null != this.settings)
                this.settings.Initialize(this);
        }

		#endregion //Initialize

		#region LoadContextMenuTools

        /// <summary>
        /// Turns pending keys into context menu tools; with no pending keys it does nothing, and
        /// the existing collection is kept.
        /// </summary>
        private void LoadContextMenuTools()
        {
            if (this.contextMenuToolKeys != null)
            {
                // The collection is emptied even when no manager is ready, but the keys stay
                // pending so a later call can fill it.
                this.ContextMenuTools.ClearInternal();

                UltraToolbarsManager manager = this.ToolbarsManager;

                if (null != manager)
                {
                    // Make sure that if we modify the tools in the collection, the reference to the
                    // underlying tool doesn't get modified
                    this.contextMenuTools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    foreach (string key in this.contextMenuToolKeys)
                    {
                        int index = manager.Tools.IndexOf(key);

                        // Keys missing from the manager's tools are skipped without error, so a
                        // removed tool simply drops out of the list.
                        if (index >= 0)
                            this.ContextMenuTools.AddTool(key);
                    }

                    // The handler is reattached only after all adds, so the bulk reload raises no
                    // property change notifications.
                    this.contextMenuTools.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    // Cleared only after a successful load, so the next call is a no-op unless new
                    // keys are set.
                    this.contextMenuToolKeys = null;
                }
            }
        }

		#endregion //LoadContextMenuTools
        
		#region MergeMdiChild

		/// <summary>
		/// Merging proceeds when either side has tools, so a parent with no tools still receives
		/// the child's tools.
		/// </summary>
		internal void MergeMdiChild(QuickAccessToolbar childQat)
		{
			if (this.HasTools || childQat.HasTools)
				this.Tools.MergeMdiChildTools(childQat.Tools);
		}

		#endregion //MergeMdiChild

		#endregion //Internal Methods

		#region Protected Methods

		#region OnDeserialization

		/// <summary>
		/// Called when Xml serialization is finished
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(Object sender)
		{
		}

		#endregion //OnDeserialization

		#endregion //Protected Methods

		#region Public Methods

		#region ResetState

		/// <summary>
		/// Resets the state of the toolbar
		/// </summary>
		public void ResetState()
		{
			// Tool customizations are undone first; the parent element's children are then dirtied
			// so the toolbar is rebuilt with the reset tools.
			this.Tools.ResetCustomizations();

			// force the elements to be recreated
			if (this.UIElement != null)
				this.UIElement.Parent.DirtyChildElements();
		}

		#endregion //ResetState

		#region ShouldSerialize
		
		/// <summary>
		/// Returns true if any properties whose values will produce a serialized object that is different than this object had
		/// </summary>
		/// <returns></returns>
		/// <seealso cref="UltraToolbarBase.Reset"/>
		public bool ShouldSerialize()
		{
			// True when there are any tools or any property differs from its default, using the
			// same checks that GetObjectData and the designer rely on.
			bool isDefaultValue = DefaultVisible;

			return this.Tools.Count > 0 || 
				this.ShouldSerializeAccessibleDescription() ||
				this.ShouldSerializeAccessibleName() ||
				this.ShouldSerializeSettings() ||			
				this.ShouldSerializeLocation() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeKey() ||
				this.Visible != isDefaultValue;
		}

		#endregion //ShouldSerialize
		#endregion //Public Methods

		#region Internal

		/// <summary>
		/// Only existing settings are synced; no settings object is created for this.
		/// </summary>
		internal void SyncAppearances(AppearancesCollection appearances)
		{
			if (this.settings != null)
				this.settings.SyncAppearances(appearances);
		}

		#endregion Internal

		#endregion //Methods

		#region IDeserializationCallback Members

		/// <summary>
		/// The deserialization constructor bypasses the lazy Settings getter, so the settings
		/// change handler is attached here, and only once the object graph is complete.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.settings != null)
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization(sender);
		}

		#endregion

		#region IToolsCollectionOwner Members

		/// <summary>
		/// Duplicate keys are accepted only for the merge placeholder case.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			return AllowDuplicates.AllowMergePlaceholderDuplicates;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection)
		{
			// Only the main Tools collection clones added tools; ContextMenuTools keeps references
			// to the manager's own tools.
			return toolsCollection == this.Tools;
		}

        bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
            // A tool is accepted only when it exists and reports that it can go on this toolbar;
            // this holds for both collections.
            return null != tool && tool.CanAddToQuickAccessToolbar;
        }

        void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
            // When a popup ribbon group tool leaves the main Tools, its underlying group is told
            // to drop its root popup group tool; removals from ContextMenuTools need no such step.
            if ( toolsCollection == this.Tools )
            {
                PopupRibbonGroupTool groupTool = tool as PopupRibbonGroupTool;

                if ( null != groupTool )	
                {
                    RibbonGroup group = groupTool.Group;

                    if (null != group && null != group.UnderlyingGroup)
                        group.UnderlyingGroup.RemoveRootPopupGroupTool(false);
                }
            }
        }

		#endregion //IToolsCollectionOwner Members

		#region ContextMenuToolsEditor

		/// <summary>
		/// Design-time editor that opens a modal dialog for ContextMenuTools; a snapshot of the
		/// keys is taken first so Cancel can put them back.
		/// </summary>
		internal class ContextMenuToolsEditor : System.Drawing.Design.UITypeEditor
		{
			public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle( System.ComponentModel.ITypeDescriptorContext context )
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}

			public override object EditValue( System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value )
			{
				if ( null != provider )
				{
					System.Windows.Forms.Design.IWindowsFormsEditorService srv = 
						(System.Windows.Forms.Design.IWindowsFormsEditorService) provider.GetService( typeof( System.Windows.Forms.Design.IWindowsFormsEditorService ) );

					if ( null != srv )
					{
						ToolsCollection toolCollection = value as ToolsCollection;

						if (null != toolCollection && toolCollection.Owner is QuickAccessToolbar)
						{
							QuickAccessToolbar qatool = toolCollection.Owner as QuickAccessToolbar;
							
							// Null when the collection is empty; that is turned into an empty
							// array so that a Cancel still restores an empty list.
							string[] toolKeys = qatool.ContextMenuToolKeys;

							if ( null == toolKeys )
								toolKeys = new string[ 0 ];
						
							QatContextMenuToolsDialog dialog = new QatContextMenuToolsDialog( toolCollection.ToolbarsManager );

							// On Cancel the snapshot becomes the pending keys and is reloaded at
							// once, undoing whatever the dialog changed in the collection.
							if ( srv.ShowDialog( dialog ) == System.Windows.Forms.DialogResult.Cancel )
							{
								qatool.ContextMenuToolKeys = toolKeys;
								qatool.LoadContextMenuTools();
							}
						}
					}
				}

				// The same collection instance is returned in every case; changes are made to it
				// in place, never by replacing it.
				return value;
			}
		}

		#endregion //ContextMenuToolsEditor

        #region QuickAccessToolbarAccessibleObject

        /// <summary>
        /// A class representing accessibility information for a <see cref="QuickAccessToolbar"/> instance.
        /// </summary>
        /// <seealso cref="Ribbon.AccessibilityObject"/>
        public partial class QuickAccessToolbarAccessibleObject : UltraToolbarBase.ToolbarAccessibleObject
        {
            /// <summary>
            /// The toolbar this object describes; Name reads and writes its AccessibleName, and
            /// Parent goes through its Ribbon.
            /// </summary>
            private QuickAccessToolbar quickAccessToolbar;

            /// <summary>
            /// Initializes a new instance of the <see cref="T:QuickAccessToolbarAccessibleObject"/> class.
            /// </summary>
            /// <param name="quickAccessToolbar"></param>
            public QuickAccessToolbarAccessibleObject(QuickAccessToolbar quickAccessToolbar) : base(quickAccessToolbar)
            {
                this.quickAccessToolbar = quickAccessToolbar;
            }

            /// <summary>
            /// Gets or sets the name of the Object
            /// </summary>
            /// <returns>
            /// The Accessible name of the Object.
            /// </returns>
            public override string Name
            {
                get
                {
                    // A non-empty AccessibleName set on the toolbar wins; null or empty falls back
                    // to the localized default name.
                    string name = this.quickAccessToolbar.AccessibleName;

                    if (null != name && name.Length > 0)
                        return name;

                    return SR.GetString("AccessibleName_QuickAccessToolbar");
                }
                set
                {
                    this.quickAccessToolbar.AccessibleName = value;
                }
            }

            /// <summary>
            /// Gets an AccessibleObject that represents the Parent of this object
            /// </summary>
            /// <returns>
            /// AccessibleObject that represents the Parent of the object.
            /// </returns>
            public override AccessibleObject Parent
            {
                get
                {
                    // The accessible parent is the ribbon's accessibility object, which matches
                    // the toolbar's Navigate method handing directional moves to the ribbon.
                    return this.QuickAccessToolbar.Ribbon.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the Quick Access Toolbar used by this object.
            /// </summary>
            public QuickAccessToolbar QuickAccessToolbar { get { return this.quickAccessToolbar; } }
        }
        #endregion // QuickAccessToolbarAccessibleObject
	}

	#endregion // QuickAccessToolbar
}
