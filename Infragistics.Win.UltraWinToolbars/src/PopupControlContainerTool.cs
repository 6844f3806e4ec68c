namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;

	#region PopupControlContainerAgent class

	/// <summary>
	/// The agent for popup control containers
	/// </summary>
	internal partial class PopupControlContainerAgent : PopupToolAgentBase
	{
		#region Member Variables

		private ToolBase						parentTool;
		private PopupControlContainerToolBase	popupControlTool;

		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the PopupControlContainerAgent class
		/// </summary>
		/// <param name="tool">The owning tool for the agent</param>
		public PopupControlContainerAgent( ToolBase tool ) : base( tool.PopupTool  )
		{
			this.parentTool			= tool;
			this.popupControlTool	= tool.UnderlyingTool as PopupControlContainerToolBase;

			tool.AttachToUnderlyingTool();
		}
		#endregion //Constructor

		#region Base class overrides

		#region AfterDropDown

		/// <summary>
		/// Invoked after the drop-down menu of the tool has been shown
		/// </summary>
		protected internal override void AfterDropDown()
		{
			// Fire AfterToolDropdown
			this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolDropdown, 
				new ToolDropdownEventArgs(this.PopupControlTool, this.SourceControl));

			base.AfterDropDown();
		}

		#endregion //AfterDropDown

		#region AllowTearaway

		protected internal override bool AllowTearaway 
		{
			get 
			{
				// Tearaway needs both the tool's setting and a tearaway tool. TearawayTool also
				// re-attaches the underlying tool.
				return this.PopupControlTool.AllowTearaway && this.TearawayTool != null; 
			}
		}
		#endregion //AllowTearaway

		#region BeforeDropDown

		/// <summary>
		/// Invoked prior to showing the popup UI for the tool.
		/// </summary>
		/// <param name="cancel">Set if drop down is canceled.</param>
		protected internal override void BeforeDropDown( ref bool cancel )
		{
			// ensure that the underlying tool is connected to it
			this.parentTool.AttachToUnderlyingTool();
			
			#region Fire BeforeToolDropdown Event

			// The event is raised even when the result is ignored, so handlers always see
			// BeforeToolDropdown.
			BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs( this.PopupControlTool, this.SourceControl ) ;
			this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeToolDropdown, e ) ;

			// For a tool in the application menu area under enforced Office 2007 resolution, a
			// handler's Cancel is ignored and the drop-down goes ahead.
			if ( this.parentTool.OwnerIsApplicationMenuArea == false || ToolbarsManager.EnforceOffice2007Resolution == false )
				cancel = e.Cancel;
			#endregion  // Fire BeforeToolDropdown Event

			base.BeforeDropDown(ref cancel);
		}
		#endregion //BeforeDropDown 

		#region CalculateRequiredDropDownSize 

		internal override void CalculateRequiredDropDownSize(out Size minSize,	out Size preferredMinSize, out Size preferredSize,	out Size maxSize)
		{
			Size size;

			// All four sizes are the same, which matches CanResize being false. A missing control
			// falls back to 8x8.
			if (null != this.PopupControl)
				size = this.PopupControl.Size;
			else
				size = new Size(8, 8);

			minSize				= size;
			preferredMinSize	= size;		
			preferredSize		= size;
			maxSize				= size;
		}
		#endregion //CalculateRequiredDropDownSize

		#region CanResize

		protected internal override bool CanResize 
		{ 
			get 
			{
				// The control containers are not resizable.
				return false;
			}
		}
		#endregion //CanResize

        #region ContainedControl
        protected internal override System.Windows.Forms.Control ContainedControl
        {
            get 
            {
                return this.PopupControlTool.Control;
            }
        }
        #endregion //ContainedControl

		#region DropDownFailed

		/// <summary>
		/// Invoked if the displaying of the drop-down menu failed
		/// </summary>
		protected override void DropDownFailed()
		{
			base.DropDownFailed();

			// Releases the contained-control link even when the drop-down fails, so the tool does
			// not keep claiming a control that is not shown.
			this.ReleaseContainedControl();
		}

		#endregion //DropDownFailed

		#region GetPopupControl

		protected internal override PopupControlBase GetPopupControl()
		{
			Control containedControl = this.PopupControlTool.Control;

			// create a dock area for the toolbar containing the control
			UltraToolbarsDockArea intermediateDockArea = new UltraToolbarsDockArea(DockStyle.None);

			// initialize the dock area to the one owning the tool
			intermediateDockArea.ToolbarsManager = this.ToolbarsManager;

			// add the popup toolbar to the intermediate dock area
			intermediateDockArea.AddToolbar(this.PopupControlTool.PopupToolbar, 0, 0);

			// calculate the size of the control
			Size controlSize;
			if (containedControl != null)
			{
				// make sure that the control has a handle before it is measured
				if ( containedControl.IsDisposed == false &&
					 containedControl.Disposing == false &&
					 containedControl.IsHandleCreated == false
					 )
				{
					// Reading Handle forces creation of the window handle so the control can be
					// measured; the value itself is discarded.
					IntPtr handle = containedControl.Handle;
				}

			    bool parentChanged = false;
			    Control oldParent = null;

				// The control is reparented only temporarily, and only when it is shared or the
				// tool is not a control container. Otherwise it is added to the dock area further
				// down and never moved back.
				if ( this.PopupTool.IsControlContainer == false || this.PopupTool.IsContainedControlShared )
				{
					try 
					{
						// Reparenting needs the all-windows UI permission. If the assert or the
						// read of Parent throws a SecurityException, parentChanged stays false and
						// the control is measured where it already sits.
						new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows).Assert();
						oldParent = containedControl.Parent;
						parentChanged = true;
					}
					catch (System.Security.SecurityException) 
					{
					}
				}

                if (parentChanged)
                {
                    // The control is measured while it is parented to the intermediate dock area,
                    // then handed back to its old parent. A shared control is therefore never left
                    // inside this popup.
                    ToolbarsManagerUtilities.SetParent(containedControl, intermediateDockArea);
                }

				controlSize = containedControl.Bounds.Size;

				if (parentChanged)
					ToolbarsManagerUtilities.SetParent(containedControl, oldParent);

				// allow for a border around the control
				controlSize.Height += 2;
				// Adds 1 pixel of border on each side, so a 100x50 control gives a controlSize of
				// 102x52.
				controlSize.Width += 2;
            }
			else
				controlSize = new Size(10,20);

			intermediateDockArea.Size = controlSize;	
			
			// The floating size is set to match, so a torn-away toolbar opens at the same size as
			// the dock area inside the popup.
			this.PopupControlTool.PopupToolbar.InternalSetFloatingSize( controlSize );

			// create a popup menu control to host the intermediate dock area
			PopupMenuControl popup = PopupMenuControl.Create( this, intermediateDockArea );

			Size popupSize = controlSize;

			// set the size of the popup control based on the size of the control
			popupSize.Height += 2 * this.ToolbarsManager.Metrics.MenuBorderThickness;
			// The menu border is added on both sides. With a border of 2, a 102x52 controlSize
			// becomes a 106x56 popup.
			popupSize.Width += 2 * this.ToolbarsManager.Metrics.MenuBorderThickness;

			// if there is a tearaway strip then add its height also
			if (this.AllowTearaway == true)
			{
				// add the height of the tearaway strip
				popupSize.Height += this.ToolbarsManager.Metrics.TearawayStripHeight + this.ToolbarsManager.Metrics.PaddingAroundMenuitem;

				// set the size of the popup
				popup.Size = popupSize;

				// now position the intermediate dock area
				intermediateDockArea.Location = new Point(this.ToolbarsManager.Metrics.MenuBorderThickness,
					this.ToolbarsManager.Metrics.TearawayStripHeight + this.ToolbarsManager.Metrics.PaddingAroundMenuitem + this.ToolbarsManager.Metrics.MenuBorderThickness);
			}
			else
			{
				// set the size of the popup
				popup.Size = popupSize;

				// now position the intermediate dock area
				intermediateDockArea.Location = new Point(this.ToolbarsManager.Metrics.MenuBorderThickness, this.ToolbarsManager.Metrics.MenuBorderThickness);
			}

			// add the dock area to the popup control
			popup.Controls.Add( intermediateDockArea );

			// a shared contained control is parented elsewhere and must not be added again
			if (this.PopupTool.IsControlContainer == true && this.PopupTool.IsContainedControlShared == false
					)
			{
				// add the control container control to the intermediate dock area
				intermediateDockArea.Controls.Add(this.PopupTool.Control);
			}

			return popup;
		}
		#endregion //GetPopupControl

		#region IsControlContainer

		protected internal override bool IsControlContainer 
		{
			get {return true;}
		}
		#endregion //IsControlContainer

		#region IsMenuAnimationActive

		protected internal override bool IsMenuAnimationActive 
		{
			get 
			{ 
				return false;
			}
			set 
			{
			}
		}

		#endregion //IsMenuAnimationActive

		#region IsSideStripVisible

		protected internal override bool IsSideStripVisible 
		{ 
			get 
			{
				return false;
			}
		}
		#endregion //IsSideStripVisible

		#region OkToDropDown
		/// <summary>
		/// Property that returns whether or not we should even attempt to drop down
		/// </summary>
		protected internal override bool OkToDropDown 
		{
			get 
			{
				// The drop-down is refused when the tool is disabled or has no control, which also
				// keeps GetPopupControl off its fallback size.
				return this.popupControlTool.EnabledResolved && null != this.popupControlTool.Control;
			}
		}
		#endregion //OkToDropDown

		#region OnPopupClosed
		/// <summary>
		/// Invoked when the popup menu corresponding to this popup tool is closed.
		/// </summary>
		/// <param name="sender">Popup menu that sent this notification.</param>
		/// <param name="e">Arguments.</param>
	    protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			// The control is released before AfterToolCloseup fires, so handlers see it already
			// detached from the popup toolbar.
			this.ReleaseContainedControl();

			this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs(this.PopupControlTool, this.SourceControl) );
			
            if ( null != this.PopupTool )
			{
				UIElement element = this.parentTool.UIElement;

				// A tool with no UI element cannot be under the mouse, so it stops being the
				// active tool.
				if (element == null)
				{
					this.parentTool.ToolbarsManager.InternalSetActiveTool(this.parentTool, false, true);
				}
				else if ( this.parentTool.ToolbarsManager.ActiveTool == this.parentTool )
				{
					Control control = element.Control;

					// The tool stays active only while the mouse is still over it. The check is
					// skipped while the hosting control is disposed or being disposed.
					if ( control != null &&
						false == control.IsDisposed &&
						false == control.Disposing )
					{
						Point mousePos = control.PointToClient( System.Windows.Forms.Control.MousePosition );

						if ( element.Rect.Contains( mousePos ) == false )
							this.parentTool.ToolbarsManager.InternalSetActiveTool( this.parentTool, false, true );
					}
				}
			}

			base.OnPopupClosed( sender, e );
	    }

		#endregion //OnPopupClosed

		#region PopupStyle

		protected internal override PopupStyle PopupStyle 
		{
			get 
			{
				return PopupStyle.Toolbar; 
			}
		}

		#endregion //PopupStyle

		#region SideStripWidth

		protected internal override int SideStripWidth 
		{ 
			get 
			{
				return 0;
			}
		}

		#endregion //SideStripWidth

		#region SideStripText

		protected internal override string SideStripText 
		{
			get 
			{
				return string.Empty;
			}
		}
		#endregion //SideStripText

		#region TearawayTool

		protected internal override TearawayToolBase TearawayTool 
		{ 
			get 
			{
				// ensure that the underlying tool is connected to it
				this.parentTool.AttachToUnderlyingTool();

				return this.popupControlTool;
			}
		}
		#endregion //TearawayTool 

		#region UIRole
		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if (manager != null)
					return StyleUtils.GetRole(manager, StyleUtils.Role.PopupControlContainer);

				return null;
			}
		}

		#endregion //UIRole

		#endregion // Base class overrides

		#region Properties

		#region PopupControlTool

		internal PopupControlContainerToolBase PopupControlTool
		{
			get
			{
				return this.popupControlTool;
			}
		}

		#endregion // PopupControlTool
		#endregion // Properties

		#region Helper methods

		#region ReleaseContainedControl

		private void ReleaseContainedControl()
		{
			// clear out the property values before releasing the control
			PopupControlContainerToolBase tool = this.PopupControlTool;

			// Clears the link only if the popup toolbar's first tool still holds the control, so a
			// link taken by another tool is left alone.
			if (tool != null && tool.PopupToolbar.Tools.Count > 0 && 
				tool.ToolWithContainedControl == tool.PopupToolbar.Tools[0])
				tool.PopupToolbar.Tools[0].SetToolWithContainedControl(false, null);

			// If a tearaway toolbar exists, its first tool takes the control back, parented to
			// that toolbar's dock area.
			if (tool != null && tool.IsTearawayToolbarCreated && tool.TearawayToolbar.Tools.Count > 0)
				tool.TearawayToolbar.Tools[0].SetToolWithContainedControl(true, this.ToolbarsManager.GetToolbarDockArea(tool.TearawayToolbar));
		}
		#endregion //ReleaseContainedControl

		#endregion // Helper methods
	}

	#endregion // PopupControlContainerAgent class

	#region PopupControlContainerTool class

	/// <summary>
	/// A tool that displays a contained control in a popup when it is dropped down.
	/// </summary>
	[ Serializable() ]
	[ TypeConverter( typeof( PopupControlContainerTool.PopupControlContainerToolConverter ) ) ]
	public partial class PopupControlContainerTool : PopupControlContainerToolBase, ISerializable
	{
		#region Member Variables

		// Name of the contained control, kept until the control can be resolved.
		private string controlName = null;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PopupControlContainerTool class
		/// </summary>
		/// <param name="key">The key of the tool</param>
		public PopupControlContainerTool(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info">The SerializationInfo</param>
		/// <param name="context">The StreamingContext</param> 
		protected PopupControlContainerTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch ((string)entry.Name)
				{
					case "Control":
						this.controlName = (string) Utils.DeserializeProperty(entry, typeof(string), this.controlName);
						break;
				}
			}
		}

		#endregion // Constructors

		#region ISerializable implementation

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData(info, context);
		}
		#endregion // ISerializable implementation

		#region Control

		/// <summary>
		/// The control being contained (embedded) by the container control.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_PopupControlContainerTool_P_Control") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ TypeConverter(typeof(Design.ContainerToolControlConverter)) ]
		[ EditorBrowsable( EditorBrowsableState.Always ) ]
		[ Browsable( true ) ]
		public override System.Windows.Forms.Control Control
		{
			get
			{
				return this.ExtraSharedProps.Control;
			}
			set
			{
                if (value == this.ExtraSharedProps.Control)
                    return;

				// Make sure control is not a part of another tool
				//
				if ( null != this.ToolbarsManager )
				{
					ToolBase toolWithControl = this.ToolbarsManager.GetControlContainerTool( value );
					// A control may belong to only one set of shared props. Tools that share props
					// with this one may reuse it, but any other owner throws.
					if ( null != toolWithControl && toolWithControl.SharedProps != this.SharedProps )
						throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LER_Exception_2", toolWithControl.ToString( ) ) );
				}

                this.ExtraSharedProps.Control = value;

                // The deserialized name is cleared once a control is set directly, so Initialize
                // cannot later overwrite it.
                this.controlName = null; 
			}
		}

		#endregion // Control

		#region ShouldSerializeControl

		/// <summary>
		/// Indicates whether the <see cref="Control"/> property has been modified and needs to be persisted. This property only returns true for top-level tools, tools that are returned via the TopLevelTools collection.
		/// </summary>
		protected bool ShouldSerializeControl()
		{
			// Only root tools persist the control reference, which keeps instances that share
			// props from writing it more than once.
			return this.IsRootTool && ControlContainerTool.ShouldSerializeControlReference( this );
		}

		#endregion // ShouldSerializeControl

		#region ResetControl

		/// <summary>
		/// Resets the value of the <see cref="Control"/> property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetControl()
		{
			this.ExtraSharedProps.Control = null;
		}

		#endregion // ResetControl

		#region ControlName

		/// <summary>
		/// The name of the contained control. This property is used when serializing the tool.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		public string ControlName
		{
			get { return this.ExtraSharedProps.ControlName; }
			set { this.ExtraSharedProps.ControlName = value; }
		}

		#endregion // ControlName

		#region ShouldSerializeControlName

		/// <summary>
		/// Indicates whether the <see cref="ControlName"/> property has been modified and needs to be persisted
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeControlName()
		{
			// The control name is persisted only for root tools with a control name
			// whose control reference is not serialized.
			//
			return this.IsRootTool && this.ExtraSharedProps.ControlName != null && !this.ShouldSerializeControl();
		}

		#endregion // ShouldSerializeControlName

		#region Reset

		/// <summary>
		/// Resets all properties that have values that can be persisted to their default values.
		/// </summary>
		public override void Reset( ) 
		{
			this.ResetControl( );
		}

		#endregion // Reset

		#region SyncControlWithName

		// This gets called after the property values have been matched up.
		//
		internal void SyncControlWithName( )
		{
			this.ExtraSharedProps.SyncControlWithName( );
			// If no tool holds the control after syncing, the manager is asked to assign one for
			// this tool.
			if ( null == this.ToolWithContainedControl )
				this.ToolbarsManager.InternalSetToolWithControlHelper( null, this, null );
		}

		#endregion // SyncControlWithName

		#region CloneCore

		/// <summary>
		/// Used internally.
		/// </summary>
		/// <returns></returns>
		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			PopupControlContainerTool tool = new PopupControlContainerTool( this.Key );
			tool.InitializeFrom( this, cloneNewInstance );
			return tool;
		}

		#endregion // CloneCore

		#region DefaultAccessibleRole

		/// <summary>
		/// Returns the default accessible role for the tool.
		/// </summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return AccessibleRole.ButtonDropDown;
			}
		}
		#endregion // DefaultAccessibleRole

		#region GetObjectData

		/// <summary>
		/// Populates a serialization info with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
		/// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
		/// <remarks>
		/// <br />
		/// <p class="body">
		/// 	This method is called during serialization when a formatter's Serialize() method
		/// 	is invoked with this object. This is an implementation of <b>ISerializable</b>'s
		/// 	<b>GetObjectData</b> interface method. When overriding, substitute appropriate
		/// 	<b>SerializationInfo</b> Name-Value pairs.</p>
		/// </remarks>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// A tool cannot serialize both the control and the control name.
			if ( this.ShouldSerializeControl( ) )
			{
				// The control is stored by name under the "Control" key. The deserializing
				// constructor reads it back into controlName.
				Utils.SerializeProperty( info, "Control", ToolbarsManagerUtilities.GetName( this.Control ) );
				return;
			}

			if ( this.ShouldSerializeControlName( ) )
				Utils.SerializeProperty( info, "Control", this.ControlName );
		}

		#endregion // GetObjectData

		#region Initialize

		/// <summary>
		/// Initializes the tool. This is called by the ToolsCollection when in InitializeCollection
		/// </summary>
		/// <param name="parentCollection">Parent ToolsCollection</param>
		internal protected override void Initialize(ToolsCollectionBase parentCollection)
		{
			base.Initialize(parentCollection);

			// only set the control if we had a name
			if (this.controlName == null)
				return;

			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if ( null == toolbarsManager )
				return;

			// Going through the Control setter also runs the one-owner check and clears
			// controlName.
			this.Control = toolbarsManager.GetControlFromName(this.controlName);
		}

		#endregion // Initialize

		#region InitializeFrom

		/// <summary>
		/// Used internally only.
		/// </summary>
		/// <param name="sourceTool"></param>
		/// <param name="cloneNewInstance"></param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance ) 
		{
			base.InitializeFrom( sourceTool, cloneNewInstance );

			// Also copy over the control name.
			//
			if ( sourceTool is PopupControlContainerTool )
				this.controlName = ( (PopupControlContainerTool)sourceTool ).controlName;
		}
		
		#endregion // InitializeFrom	

		#region InternalSetToolWithContainedControl

		internal protected override void InternalSetToolWithContainedControl( ToolBase tool )
		{
			this.ExtraSharedProps.ToolWithControl = tool;
		}

		#endregion

		#region IsControlContainer

		/// <summary>
		/// Indicates that this tool contains a control.
		/// </summary>
		public override bool IsControlContainer
		{
			get { return true; }
		}

		#endregion // IsControlContainer

		#region IsContainedControlShared

		/// <summary>
		/// If true, then the control is shared by multiple container tools. The control can only be associated with one container tool at a time.
		/// </summary>
		protected internal override bool IsContainedControlShared
		{
			get { return true; }
		}

		#endregion // IsContainedControlShared

		#region OnCustomizeModeBegin

		/// <summary>
		/// Invoked when entering customize mode.
		/// </summary>
		protected internal override void OnCustomizeModeBegin()
		{
            this.ExtraSharedProps.OnCustomizeModeBegin(); 
		}
		#endregion // OnCustomizeModeBegin

		#region OnCustomizeModeEnd

		/// <summary>
		/// Invoked when exiting customize mode.
		/// </summary>
		protected internal override void OnCustomizeModeEnd( )
		{
			this.ExtraSharedProps.OnCustomizeModeEnd(); 
		}
		#endregion // OnCustomizeModeEnd

		#region OnToolbarManagerDisposing

		internal override void OnToolbarManagerDisposing()
		{
			if (null != this.Control)
			{
				// The tool's link to the control is dropped before the control is cleared, so no
				// tool keeps pointing at the released control.
				this.SetToolWithContainedControl( false, null );
				this.Control = null;
			}

			base.OnToolbarManagerDisposing();
		}
		#endregion // OnToolbarManagerDisposing

		#region OnToolbarsManagerInitialized

		// Maps the control name to the control.
		internal override void OnToolbarsManagerInitialized()
		{
			this.SyncControlWithName();

			base.OnToolbarsManagerInitialized();
		}
		#endregion // OnToolbarsManagerInitialized

		#region ToolWithContainedControl

		internal protected override ToolBase ToolWithContainedControl
		{
			get { return this.ExtraSharedProps.ToolWithControl; }
		}

		#endregion // ToolWithContainedControl

		#region UIRoleOnMenus

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> instance used to determine the UI element appearance
		/// resolution for this object when it is displayed on menus.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemPopupControlContainer ); }
		}
		#endregion //UIRoleOnMenus	
	
		#region UIRoleOnRibbonGroups

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> instance on the UltraToolbarsManager,
		/// or one of its subobjects.
		/// </summary>
		/// <remarks>
		/// <para class="body">This is the Ribbon UIRole that is applied to this item when it's within a Ribbon Group.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups 
		{
			get
			{ 
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;
				if (manager == null)
					return null;

				return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonGroupItemPopupControlContainer); 
			}
		}

		#endregion //UIRoleOnRibbonGroups		
    
		#region UIRoleOnToolbars

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> instance used to determine the UI element appearance
		/// resolution for this object when it is displayed on toolbars.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarItemPopupControlContainer ); }
		}

		#endregion //UIRoleOnToolbars	

		#region ExtraSharedPropsCount

		/// <summary>
		/// Returns the number of extra shared property objects used by the tool.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected override int ExtraSharedPropsCount
		{
			// This tool's props object takes the slot just after the base class's slots. The
			// ExtraSharedProps getter uses base.ExtraSharedPropsCount as its index.
			get { return base.ExtraSharedPropsCount + 1; }
		}

		#endregion //ExtraSharedPropsCount

		#region ExtraSharedProps

		private PopupControlContainerToolExtraSharedProps ExtraSharedProps
		{
			get
			{
				PopupControlContainerToolExtraSharedProps propsObj 
					= this.GetExtraSharedProps( base.ExtraSharedPropsCount ) as PopupControlContainerToolExtraSharedProps;

				if ( null == propsObj )
				{
					// The props object is created lazily. It is owned by the root tool where there
					// is one, so every instance sharing props uses the same owning tool.
					if ( null != this.SharedProps.RootTool )
						propsObj = new PopupControlContainerToolExtraSharedProps( this.SharedProps.RootTool as PopupControlContainerTool );
					else
						propsObj = new PopupControlContainerToolExtraSharedProps( this );

					this.SetExtraSharedProps( propsObj, base.ExtraSharedPropsCount );					
				}

				return propsObj;
			}
		}

		#endregion // ExtraSharedProps

		#region PopupControlContainerToolConverter

		/// <summary>
		/// Converter which facilitates design-time serialization for the ToolbarsManager.Tools collection.
		/// </summary>
		public class PopupControlContainerToolConverter : ExpandableObjectConverter
		{
			public override bool CanConvertTo(
				ITypeDescriptorContext context,
				Type destinationType)
			{
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			public override Object ConvertTo(
				ITypeDescriptorContext context,
				CultureInfo culture,
				Object value,
				Type destinationType)
			{
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
				{
					ConstructorInfo cInfo = typeof( PopupControlContainerTool ).GetConstructor( new Type[] { typeof( string ) } );
					PopupControlContainerTool st = (PopupControlContainerTool)value;
					// The designer rebuilds the tool through the key-only constructor. Other
					// properties are serialized separately.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor( cInfo, new object[] { (string)st.Key }, false );
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}

		#endregion // PopupControlContainerToolConverter

		#region PopupControlContainerToolExtraSharedProps

		/// <summary>
		/// Holds the control, its name and the tool that currently shows it. Tools that share props
		/// share this object.
		/// </summary>
		private class PopupControlContainerToolExtraSharedProps : SubObjectBase
		{
			// Stores the name of the control held in this tool.
			//
			private string controlName;

			private PopupControlContainerTool owningTool = null;
			private Control control  = null;
			private ToolBase toolWithControl = null;

			//Customize mode members
			private bool customizing = false;
			private bool enabledPreCustomize;

			internal PopupControlContainerToolExtraSharedProps(PopupControlContainerTool owningTool)
			{
				this.owningTool = owningTool;
			}

			#region Control

			internal Control Control
			{
				get 
				{ 
					return this.control; 
				}

				set 
				{
					if (value != this.control)
					{
						this.owningTool.VerifyCanBeModified();							

						#region Remove reference from the tool with the contained control

						// The old control's host link is cleared before the new control is stored.
						if (this.owningTool.ToolWithContainedControl != null)
							this.owningTool.ToolWithContainedControl.SetToolWithContainedControl(false, null);

						#endregion //Remove reference from the tool with the contained control

						this.control = value;

						this.controlName = ToolbarsManagerUtilities.GetName(this.control);

						// Host assignment is deferred until the manager is initialized. Before
						// that, OnToolbarsManagerInitialized syncs it by name.
						if (this.control != null && this.owningTool.ToolbarsManager != null && 
							this.owningTool.ToolbarsManager.Initialized)
							this.owningTool.ToolbarsManager.InternalSetToolWithControlHelper( this.owningTool.ToolWithContainedControl, this.owningTool.SharedProps.RootTool, null );

						this.owningTool.CallNotifyPropChange(PropertyIds.Control);
					}
				}
			}

			#endregion // Control

			#region Customize Mode

			internal void OnCustomizeModeBegin()
			{
				// Ignored on repeat calls, so the saved Enabled state is not overwritten with
				// false. It is also skipped when there is no control or in design mode.
				if (this.customizing || this.control == null)
					return;

				if (this.owningTool.ToolbarsManagerInControl != null && this.owningTool.ToolbarsManagerInControl.IsDesignMode)
					return;

				this.customizing = true;

				this.enabledPreCustomize = this.control.Enabled;
				this.control.Enabled = false;
			}

			internal void OnCustomizeModeEnd()
			{
				if (!this.customizing)
					return;

				this.customizing = false;

                // The control may have been cleared during customizing. In that case there is
                // nothing to restore.
                if (this.control != null)
                    this.control.Enabled = this.enabledPreCustomize;
            }
        
			#endregion // Customize Mode

			#region ControlName

			internal string ControlName
			{
				get
				{
					// While a control is set, its current name wins over the stored name.
					if (this.control != null)
						return  ToolbarsManagerUtilities.GetName(this.control);

					return this.controlName;
				}
				set
				{
					// An empty name is treated as null, which clears the control on sync.
					if (value != null && value.Length == 0)
						value = null;

					if (value != this.controlName)
					{
						this.owningTool.VerifyCanBeModified();							

						this.controlName = value;
						
						this.SyncControlWithName();
					}
				}
			}

			#endregion // ControlName		
			
			#region ToolWithControl

			internal ToolBase ToolWithControl
			{
				get
				{
					if (this.toolWithControl == null)
						return null;

					// A control with no parent is treated as not hosted by any tool, even if a
					// tool was recorded.
					if (ToolbarsManagerUtilities.GetParent(this.Control) == null)
						return null;

					return this.toolWithControl;
				}
				set
				{
					if (value != this.toolWithControl)
						this.toolWithControl = value;
				}
			}

			#endregion // ToolWithControl		

			#region SyncControlWithName

			// Matches the control up with the control name.
			//
			public bool SyncControlWithName( )
			{
				if ( null == this.controlName )
				{
					this.Control = null;

					return true;
				}

				// Nothing to do when the current control already carries the stored name.
				if (this.control != null && ToolbarsManagerUtilities.GetName(this.control)== this.controlName)
					return true;
				
				UltraToolbarsManager toolbarsManager = this.owningTool.ToolbarsManager;

				if ( null != toolbarsManager && toolbarsManager.Initialized )
				{
					Control newCtl = toolbarsManager.GetControlFromName( this.controlName );

					if ( null != newCtl )
					{
						this.Control = newCtl;
						return true;
					}
				}

				// When the name cannot be resolved, for example because the manager is not yet
				// initialized, the control is cleared and false is returned. The name is kept
				// by restoring it after the setter assigns GetName of null.
				string name = this.controlName;
				this.Control = null;
				this.controlName = name;

				return false;
			}

			#endregion // SyncControlWithName
		}
		#endregion // PopupControlContainerToolExtraSharedProps
	}

	#endregion // PopupControlContainerTool class
}
