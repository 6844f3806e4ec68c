using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsDockAreaUIElement

	/// <summary>
	/// The UI element used to represent a dock area on its container.
	/// </summary>
	public partial class UltraToolbarsDockAreaUIElement : ControlUIElementBase
	{
		#region Private Vars

		private UltraToolbarsDockArea ultraToolbarsDockArea;
		private UltraToolbar toolbarBeingDragged;
		private bool isPopupArea = false;

        //array of ui elements that are used to resize the toolbar area
        private UltraToolbarsDockAreaResizeUIElement[] resizeAreas;

		#endregion //Private Vars

        #region AdjustMousePosition(override)

        /// <summary>
        /// Adjusts the mouse position.  This is only intended to be used by our 
        /// internal method which generates mouse positions in certain instances
        /// <i>for</i> the MouseMove event.
        /// </summary>
        /// <param name="clientPt">The mouse position as is, but in the container's client coordinate system.</param>
        /// <returns>The adjusted point.</returns>
        /// <remarks>
        /// <p class="note"><b>Note</b> Don't let the name fool you.  This is specifically only for 
        /// the MouseMove event (which is intended to be a general purpose routine but which
        /// happens to be only used by the events manager for mouse move).</p>
        /// </remarks>
        protected override Point AdjustMousePosition(Point clientPt)
        {
            // While the form is maximized with the QAT above the ribbon, a mouse at Y below 6 over
            // the QAT top area is moved down to Y = 6, so that hovering at the very top of the
            // screen reaches the QAT.
            if (this.ultraToolbarsDockArea.IsRibbonVisibleInDockArea
                && this.ToolbarsManager != null
                && this.ToolbarsManager.CurrentFormWindowState == FormWindowState.Maximized
                && this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon 
                && clientPt.Y < 6)
            {
                UIElement elem = this.ElementFromPoint(clientPt, false, UIElementInputType.MouseMove);

                if (elem is QatTopAreaUIElement)
                    clientPt.Y = 6;
            }

            return clientPt;
        }

        #endregion //AdjustMousePosition

        #region DrawBackColor (override)
        /// <summary>
        /// Draws the back color of the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams for this element</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            base.DrawBackColor(ref drawParams);
        }
        #endregion

        #region Interface Implementation

		#region Overrides

		#region BorderStyle (override)

		/// <summary>
        /// Returns the border style for the element.
        /// <seealso cref="UIElement.BorderStyle"/>
        /// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Browsable( false )]
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                return UIElementBorderStyle.None;
			}
		}
		#endregion BorderStyle

		#region ChildElementArrayCapacity (override)
		/// <summary>
		/// The maximum number of child elements that this element requires. This is an 
		/// optimization that can be used to cause the child elements collection to allocate 
		/// enough space to hold all the child elements when this context elemetn is 
		/// initialized. If more child elements are added later then the collection will have 
		/// to reallocate its space. The default value is -1 which causes the collection to 
		/// use its default capacity.
		/// </summary>
		protected override int ChildElementArrayCapacity
		{
			get
			{
				return 5;
			}
		}
		#endregion ChildElementArrayCapacity

		#region DefaultToolTipDisplayStyle (override)

		/// <summary>
		/// Returns the presumptive <see cref="ToolTipDisplayStyle"/> for this <see cref="UIElement"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Override this property to provide this behavior for a subclassed element.
		/// </para>
		/// <para>
		/// This value only comes into play when the <see cref="Control.ToolTip"/> does not return <b>null</b>
		/// for this element. (<b>Note</b>, merely setting some text for a tooltip does not constitute assigning 
		/// a <b>non</b>-null value to the tooltip. To do that, you would assign some<see cref="ToolTip"/> instance 
		/// to the <see cref="Control.ToolTip"/> value.)
		/// </para>
		/// </remarks>
		protected override Infragistics.Win.ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get
			{
				// Otherwise we get the big yellow default tooltip.
				//
				if ( null != this.ToolbarsManager && Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007 == this.ToolbarsManager.StyleResolved )
					return Infragistics.Win.ToolTipDisplayStyle.Office2007;

				return base.DefaultToolTipDisplayStyle;
			}
		}

		#endregion // DefaultToolTipDisplayStyle 

		
		/// <summary>
		/// Called by draw elements in order to get the specified glyph type.
		/// </summary>
		/// <param name="glyphType">Type of the glyph to get the metric for.</param>
		/// <param name="glyphInfo">Variable to set to the glyph and actual padding used.</param>
		/// <returns>False to fallback on the default implementation.</returns>
		protected override bool GetGlyphInfo( GlyphType glyphType, out Infragistics.Win.GlyphInfoBase glyphInfo )
		{
			// This dereferences ToolbarsManager without a null check. Returning true with a null
			// glyphInfo for other glyph types still suppresses the default lookup under Office
			// 2007.
			if ( this.ToolbarsManager.StyleResolved != ToolbarStyle.Office2007 )
			{
				glyphInfo = null;
				return false;
			}

			switch( (GlyphType)glyphType )
			{
				case GlyphType.CheckBox:
					glyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
					break;
				case GlyphType.RadioButton:
					glyphInfo = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
					break;
				default:
					glyphInfo = null;
					break;
			}

			return true;
		}

		/// <summary>
		/// Initializes the appearance for this control element.
		/// </summary>
		/// <param name="appearance">An uninitialized AppearanceData object.</param>
		/// <param name="requestedProps">Requested properties for the AppearanceDataObject</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            if (this.ToolbarsManager == null) return;

            this.ToolbarsManager.ResolveDockAreaAppearance(this.ultraToolbarsDockArea, ref appearance, ref requestedProps);
        }


		/// <summary>
		/// Called after the element is drawn.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		protected override void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
			if ( null != this.ToolbarsManager && this.ToolbarsManager.Customizing &&
				null != this.ToolbarsManager.ToolBeingResized )
				this.ToolbarsManager.OnDrawToolResizeRect( this.Control, ref drawParams );			
		}

        /// <summary>
        /// Called when the UIElement's Control's capture is aborted.
        /// </summary>
        protected override void OnCaptureAborted()
        {
            // Losing capture ends any toolbar drag that this element started. The field is cleared
            // either way.
            if (null != this.toolbarBeingDragged && null != this.ToolbarsManager &&
                this.ToolbarsManager.IsToolbarBeingDragged(this.toolbarBeingDragged))
                this.ToolbarsManager.OnDragToolbarEnd();

            this.toolbarBeingDragged = null;


            if (null != this.ToolbarsManager)
            {
                // If customizing, it should be ok to end drag and resize operations here.
                //
                if (this.ToolbarsManager.Customizing)
                {
                    if (null != this.ToolbarsManager.ToolBeingDragged)
                        this.ToolbarsManager.OnDragToolEnd();
                    if (null != this.ToolbarsManager.ToolBeingResized)
                        this.ToolbarsManager.OnResizeToolEnd();
                }
            }


            base.OnCaptureAborted();
        }

		/// <summary>
		/// Called when the control/element hosting a ui element gets a MouseEnter notification.
		/// </summary>
		protected override void OnMouseEnter()
		{			
            if (null == this.ToolbarsManager)
                return;
            
            if (this.ToolbarsManager.Customizing)
                return;

            // If the dock area is floating and it contains a single docked tool, then make sure
            // any pending closeup for quick customize popup (if it exists) is canceled.

            if ( DockedPosition.Floating == this.ultraToolbarsDockArea.DockedPosition &&
                1 == this.ultraToolbarsDockArea.DockRows.Count &&
                1 == ((DockRow)this.ultraToolbarsDockArea.DockRows[0]).Toolbars.Count )
            {
                UltraToolbar toolbar = ((DockRow)this.ultraToolbarsDockArea.DockRows[0]).Toolbars[0] as UltraToolbar;

                if ( null != toolbar && null != toolbar.RootToolbars )
                {
                    foreach ( UltraToolbarBase rootToolbar in toolbar.RootToolbars )
                    {
                        if ( null != rootToolbar && null != rootToolbar.QuickCustomizeTool && rootToolbar.QuickCustomizeTool.IsOpen )
                        {
                            this.ToolbarsManager.DropdownCloseupManager.CancelPendingCloseup( rootToolbar.QuickCustomizeTool.MenuAgent );
                            break;
                        }
                    }
                }
            }

			base.OnMouseEnter();
		}

		/// <summary>
		/// Called when the control/element hosting a ui element gets a MouseMove message.
		/// </summary>
		/// <param name="e">Standard event args.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            if (null != this.toolbarBeingDragged && null != this.ToolbarsManager &&
                this.ToolbarsManager.IsToolbarBeingDragged(this.toolbarBeingDragged))
            {
                // If this element has lost the mouse capture, then end the drag operation.
                //
                if (this == this.ControlElement.ElementWithMouseCapture)
                    this.ToolbarsManager.OnDragToolbarMove();
                else
                    this.ToolbarsManager.OnDragToolbarEnd();
            }
            else
                this.toolbarBeingDragged = null;
		}


		/// <summary>
		/// Called when a mouse message is routed to the control.
		/// </summary>
		/// <param name="e">Mouse event that is being routed.</param>
		/// <returns>True to abort further message routing</returns>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			if ( null != this.toolbarBeingDragged && null != this.ToolbarsManager &&
				this.ToolbarsManager.IsToolbarBeingDragged(this.toolbarBeingDragged) )
				this.ToolbarsManager.OnDragToolbarEnd();

			this.toolbarBeingDragged = null;

			return base.OnMouseUp(e);
		}


		/// <summary>
		/// This method gets called when the control receives a WM_LBUTTONDOWN, WM_MBUTTONDOWN or WM_RBUTTONDOWN
		/// message from windows. It gives the control an opportunity to process the mouse down action.
		/// It returns a boolean value indicating whether default processing should be performed or nor.
		/// In cases where the return value is false, it is the responsibility of this method to 
		/// perform the default processing.
		/// </summary>
		/// <param name="msgInfo"></param>
		/// <returns></returns>
		protected override bool OnPreMouseDown( ref Infragistics.Win.MouseMessageInfo msgInfo )
		{
			// This line dereferences ToolbarsManager before the null checks below it.
			if ( this.ToolbarsManager.IsDesignMode )
				this.ToolbarsManager.EnsureComponentIsSelectedInDesigner( );
			
			// Added Context menu for dock area.
			//
			if ( 0 != ( MouseButtons.Right & msgInfo.Buttons ) )
			{
				if ( null != this.ToolbarsManager && this.ToolbarsManager.Customizing )
				{
					// While customizing, a right click shows the customize dialog's toolbar list,
					// when enabled, and consumes the click.
					if ( this.ToolbarsManager.CustomizeDialog.ShouldDisplayToolbarList )
					{
						Point pt = new Point( msgInfo.X, msgInfo.Y );
						Point screenPt = this.Control.PointToScreen( pt );
						this.ToolbarsManager.CustomizeDialog.DisplayToolbarList( screenPt );
						return true;
					}
				}
				else
				{
					if ( null != this.ToolbarsManager && !this.ToolbarsManager.IsDesignMode && this.ToolbarsManager.Enabled )
					{
						Point pt = new Point( msgInfo.X, msgInfo.Y );
						UIElement elem = this.ElementFromPoint( pt, false, UIElementInputType.MouseDown );

						// Don't display the toolbar list menu when right clicking on a tool.
						//
                        ToolBase tool = null == elem ? null : elem.GetContext( typeof( ToolBase ) ) as ToolBase;

                        // Return false if ToolsHaveBeenBumped is false. Otherwise after OnPreMouseDown is called,
                        // the control brings up the context menu.
                        // 
                        if ( tool is QatQuickCustomizeTool )
                        {
                            // On a QAT quick customize tool whose tools were not bumped, returning
                            // false lets the control show its own context menu.
                            QatQuickCustomizeTool quickCustomizeTool = ( QatQuickCustomizeTool )tool;
                            if ( null != quickCustomizeTool.Toolbar && ! quickCustomizeTool.Toolbar.ToolsHaveBeenBumped )
                                return false;
                        }


                        // The condition "tool is ToolBase" is true exactly when a tool was found
                        // under the point.
                        bool showToolbarListOnToolRightClick = !this.ultraToolbarsDockArea.OnlyShowToolbarListForTools
                            || tool is ToolBase;

                        // Right clicking on tabs should show the toolbar list even if the 
                        // OnlyShowToolbarListForTools is set to True.
                        // 
                        if ( null != this.ultraToolbarsDockArea.OwningMenuAgent && 
                            this.ultraToolbarsDockArea.OwningMenuAgent is RibbonMenuAgentBase )
                            showToolbarListOnToolRightClick = true;

                        // Don't display the toolbar list while the tool is in edit mode.
                        // 
                        if ( tool != null && tool.IsToolInEditMode )
                            showToolbarListOnToolRightClick = false;

                        // Check if elem is a RibbonCaptionButtonUIElement and don't show the toolbar list in
                        // that case.
                        // 
                        if ( null != elem && null != elem.GetAncestor( typeof( RibbonCaptionButtonUIElement ) ) )
                            showToolbarListOnToolRightClick = false;

                        // If the mouse if over the menu bar, then don't display the toolbar list since selecting
                        // a pop up menu bar item will bring up a context menu.
                        // 
                        if ( null != elem )
                        {
                            UltraToolbarBase toolbar = elem.GetContext( typeof( UltraToolbarBase ) ) as UltraToolbarBase;
                            if ( toolbar is MdiParentMainMenuBar )
                                showToolbarListOnToolRightClick = false;
                        }


						if ( showToolbarListOnToolRightClick )
						{
                            // If we are right big right clicking on an element that doesn't represent
                            // a tool, then find the top level popup that represents the context tool
                            // of the element. Will use this top level tool for displaying the dock/undock
                            // menu items.
                            // 
                            if ( null == tool && null != elem )
                            {
                                RibbonGroupCaptionAreaUIElement captionElem = elem.GetAncestor( typeof( RibbonGroupCaptionAreaUIElement ) ) as RibbonGroupCaptionAreaUIElement;
                                RibbonGroup group = null == captionElem ? null : captionElem.Group;

                                if ( null == group )
                                {
                                    RibbonGroupButtonUIElement buttonElem = elem.GetAncestor( typeof( RibbonGroupButtonUIElement ) ) as RibbonGroupButtonUIElement;
                                    group = null == buttonElem ? null : buttonElem.Group;
                                }

                                if ( null != group && null == group.OwningPopupTool )
                                {
                                    tool = group.GetRootPopupTool( );
                                }
                                else if ( null != group && null != group.UnderlyingGroup )
                                {
                                    tool = group.UnderlyingGroup.GetRootPopupTool( );
                                }
                            }

                            this.ToolbarsManager.ShowToolbarListPopup( this.Control.PointToScreen( pt ), tool, this.Control );
							// return true to indicate that we've handled this mouse down.
							//
							return true;
						}
					}				
				}
			}


			return base.OnPreMouseDown (ref msgInfo);
		}

        /// <summary>
        /// Gets the <see cref="Infragistics.Win.UIRole"/> object associated with the element.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property returns an object associated with the UI element. This role object defines how the UI Element 
        /// containing it is to be styled.
        /// </para>
        /// </remarks>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return this.ultraToolbarsDockArea != null ? this.ultraToolbarsDockArea.UIRole : null; }
        }

		/// <summary>
		/// Positions all the child ui elements.
		/// </summary>
		protected override void PositionChildElements()
		{
            if (this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Floating)
            {
                this.PositionChildElementsFloating();
                return;
            }


			Rectangle rect = new Rectangle( 0, 0, 0, 0 );

			
			// We don't want to clear the entire child elements collection because that will
			// cause us to loose the scroll buttons which we don't want.
			UIElementsCollection elements = this.ChildElements;


			// Clear out the child elements collection.
			//
			this.childElementsCollection = null;
			Rectangle dockAreaRect = this.RectInsideBorders;
			
			UltraToolbarsManager mgr = this.ToolbarsManager,
				rootMgr = null == mgr ? null : mgr.MdiParentManagerInternal;
			bool hasRoundedBorders = false;

			// Can be optimized but for simplicity of code do this.
			//
			if ( null == rootMgr )
				rootMgr = mgr;

			if ( null != rootMgr && rootMgr.IsFormRounded )
			{
                // Only the dock area that contains a resizing area draws the outer border itself.
                // The other dock areas only add side strips when a neighbouring area owns the
                // resize edge.
                if ( this.ultraToolbarsDockArea.ContainsResizingArea( false ) )
                {
                    hasRoundedBorders = true;
                    // Resize handles are squares of resizeAreaSize (8) on each side; edge strips
                    // use RoundedFormBorderWidth. For example, with a 4 pixel border, a corner
                    // handle starts 8 - 4 = 4 pixels above the bottom of the dock area so it also
                    // covers the bottom border strip.
                    int borderSize, resizeAreaSize = 8;
                    // Index 1 of GetDockAreas() is used as the bottom-corner reference here. The
                    // corner handles are only added when that area is outermost and exactly one
                    // border high, meaning the area holds nothing but the border.
                    UltraToolbarsDockArea right = mgr.GetDockAreas( )[1];

                    switch ( this.ultraToolbarsDockArea.DockedPosition )
                    {
                        case DockedPosition.Left:
                            borderSize = mgr.RoundedFormBorderWidth;
                            InitBorderElement( 0, 10, new Rectangle( dockAreaRect.X, dockAreaRect.Y, borderSize, dockAreaRect.Height ) );
                            if ( right != null && right.IsOutermostDockArea && right.Size.Height == borderSize )
                                InitBorderElement( 1, 16, new Rectangle( dockAreaRect.X, dockAreaRect.Bottom + borderSize - resizeAreaSize, resizeAreaSize, resizeAreaSize ) );
                            else UnInitBorderElement( 1 );
                            dockAreaRect.X += borderSize;
                            dockAreaRect.Width -= borderSize;
                            break;
                        case DockedPosition.Right:
                            borderSize = mgr.RoundedFormBorderWidth;
                            InitBorderElement( 0, 11, new Rectangle( dockAreaRect.Right - borderSize, dockAreaRect.Y, borderSize, dockAreaRect.Height ) );

                            if ( right != null && right.IsOutermostDockArea && right.Size.Height == borderSize )
                                InitBorderElement( 1, 17, new Rectangle( dockAreaRect.Right - resizeAreaSize, dockAreaRect.Bottom + borderSize - resizeAreaSize, resizeAreaSize, resizeAreaSize ) );
                            else UnInitBorderElement( 1 );
                            dockAreaRect.Width -= borderSize;
                            break;
                        case DockedPosition.Top:
                        case DockedPosition.Bottom:
                            borderSize = mgr.RoundedFormBorderWidth;
                            // If glass is currently on top of ribbon, then always enable top left, top and top right resize areas
                            // since the glass will hide them.
                            // 
                            if ( DockedPosition.Top == this.ultraToolbarsDockArea.DockedPosition )
                            {
                                // When the ribbon is on the glass area, the top strip is fixed at
                                // 4 pixels instead of the border width.
                                int topRectHeight = this.ToolbarsManager.Ribbon.IsOnGlassArea ? 4 : borderSize;
                                InitBorderElement( 0, 12, new Rectangle( dockAreaRect.X, dockAreaRect.Top, dockAreaRect.Width, topRectHeight ) );

                                int size = resizeAreaSize;
                                InitBorderElement( 3, 13, new Rectangle( dockAreaRect.X, dockAreaRect.Y, size, size ) );
                                InitBorderElement( 4, 14, new Rectangle( dockAreaRect.Right - resizeAreaSize, dockAreaRect.Y, resizeAreaSize, resizeAreaSize ) );
                            }
                            else
                            {
                                InitBorderElement( 0, 15, new Rectangle( dockAreaRect.X, dockAreaRect.Bottom - borderSize, dockAreaRect.Width, borderSize ) );
                                InitBorderElement( 3, 16, new Rectangle( dockAreaRect.X, dockAreaRect.Bottom - resizeAreaSize, resizeAreaSize, resizeAreaSize ) );
                                InitBorderElement( 4, 17, new Rectangle( dockAreaRect.Right - resizeAreaSize, dockAreaRect.Bottom - resizeAreaSize, resizeAreaSize, resizeAreaSize ) );
                            }
                            // For the bottom area, the side strips are dropped when the reference
                            // area is no taller than the border. Otherwise they run the full
                            // height of this area.
                            if ( DockedPosition.Bottom == this.ultraToolbarsDockArea.DockedPosition && right.Size.Height <= borderSize )
							{
								UnInitBorderElement(1);
								UnInitBorderElement(2);
							}
							else
							{
								InitBorderElement( 1, 10, new Rectangle( dockAreaRect.X, dockAreaRect.Y, borderSize, dockAreaRect.Height ) );
								InitBorderElement( 2, 11, new Rectangle( dockAreaRect.Right - borderSize, dockAreaRect.Y, borderSize, dockAreaRect.Height ) );
							}

                            // Side strips are taken off both sides. For example, with a border of
                            // 4 and a width of 200, the content becomes X + 4 and width 192.
                            dockAreaRect.Width -= borderSize * 2;
                            dockAreaRect.X += borderSize;

                            if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Bottom )
                                dockAreaRect.Height -= borderSize;

                            break;
                    }
                }
                else
                {
                    // This dock area does not own the resizing edge, so any leftover handles from
                    // an earlier layout are disposed first.
                    if ( null != this.resizeAreas )
                    {
                        for ( int i = 0, count = this.resizeAreas.Length; i < count; i++ )
                            UnInitBorderElement( i );
                    }


                    DockedPosition dp = this.ultraToolbarsDockArea.DockedPosition;
                    int borderSize = mgr.RoundedFormBorderWidth;
                    // A bottom area that is only a border high gets no side strips.
                    if ( DockedPosition.Top == dp ||
						DockedPosition.Bottom == dp && this.ultraToolbarsDockArea.Size.Height > borderSize )
                    {
                        UltraToolbarsDockArea left = this.ToolbarsManager.GetValidDockArea( DockedPosition.Left );

                        if ( null != left && left.ContainsResizingArea( false ) )
                        {
                            InitBorderElement( 1, 10, new Rectangle( dockAreaRect.X, dockAreaRect.Y, borderSize, dockAreaRect.Height ) );
							
							
							dockAreaRect.Width -= borderSize;							 
                            dockAreaRect.X += borderSize;
                        }
                        else
                        {
                            UnInitBorderElement( 1 );
                        }

                        UltraToolbarsDockArea right = this.ToolbarsManager.GetValidDockArea( DockedPosition.Right );

                        if ( null != right && right.ContainsResizingArea( false ) )
                        {
                            InitBorderElement( 2, 11, new Rectangle( dockAreaRect.Right - borderSize, dockAreaRect.Y, borderSize, dockAreaRect.Height ) );
                            
							dockAreaRect.Width -= borderSize;							 
                        }
                        else
                        {
                            UnInitBorderElement(2);
                        }                        
                    }
                }
            }
	

			// Add ribbon onto the dock area. Go through the dock area and find the ribbon and position
			// if at the top.
			//
			// Can't exclude checking for HasRibbon here because if we did the ribbon would disappear to nothing
			// and keep the dock area's border.
			// 
			if ( hasRoundedBorders || null != mgr && mgr.HasRibbon 
				&& mgr.Ribbon.VisibleResolved )
			{
				// Ribbon
				if ( DockedPosition.Top == this.ultraToolbarsDockArea.DockedPosition )
				{
					RibbonAreaUIElement ribbonElem = Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( RibbonAreaUIElement ), true ) as RibbonAreaUIElement;
					if ( null == ribbonElem )
						ribbonElem = new RibbonAreaUIElement( this );

					Rectangle ribbonRect = dockAreaRect;

					// Clip the ribbon rect to the remaining size.
					//
					ribbonRect.X = RectInsideBorders.X;
					ribbonRect.Width = RectInsideBorders.Width;
					ribbonRect.Height = System.Math.Min( ribbonRect.Height, mgr.Ribbon.Metrics.RibbonHeight );

					ribbonElem.Rect = ribbonRect;

					this.ChildElements.Add( ribbonElem );

					// The space taken by the ribbon and the MDI menu bar is consumed from the top
					// before the toolbar rows are laid out.
					dockAreaRect.Y += ribbonRect.Height;
					dockAreaRect.Height -= ribbonRect.Height;
				}

				if ( this.ultraToolbarsDockArea.IsMdiParentMenuBarInDockArea )
				{
					MdiParentMainMenuBar toolbar = this.ultraToolbarsDockArea.ToolbarsManager.MdiParentMainMenuBar;
					ToolbarUIElement toolbarElem = Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( ToolbarUIElement ), true, toolbar ) as ToolbarUIElement;
					if ( null == toolbarElem )
						toolbarElem = new ToolbarUIElement( this, toolbar, this.ultraToolbarsDockArea );

					Rectangle toolbarRect = dockAreaRect;
					toolbarRect.Height = System.Math.Min( toolbarRect.Height, toolbar.Height );
					toolbarElem.Rect = toolbarRect;

					this.ChildElements.Add( toolbarElem );

					dockAreaRect.Y += toolbarRect.Height;
					dockAreaRect.Height -= toolbarRect.Height;
				}
			}


            // Rows stack away from the form edge. Right and bottom areas count down from the far
            // edge; left and top areas count up from the near edge.
            int origin;
            switch ( this.ultraToolbarsDockArea.DockedPosition )
            {
                case DockedPosition.Right:
                    origin = dockAreaRect.Right;
                    break;
                case DockedPosition.Left:
                    origin = dockAreaRect.Left;
                    break;
                case DockedPosition.Bottom:
                    origin = dockAreaRect.Bottom;
                    break;
                case DockedPosition.Top:
                default:
                    origin = dockAreaRect.Top;
                    break;
            }


            foreach ( object rowObj in this.ultraToolbarsDockArea.DockRows )
            {
                DockRow row = rowObj as DockRow;

				// Use padding / 2 as there is padding on each side of the rows.
				//
                int padding = null != this.ToolbarsManager.MSColors 
					? ( row.Padding + 1 ) / 2 : row.Padding;

                int rowHeight = row.CachedLogicalHeight;
				
				// If the toolbar row is empty then don't bother laying out it's tool collection.
				//
				if ( 0 != rowHeight )
				{
                    Rectangle[] toolbarPositions = row.CachedToolbarPositions;
					bool bumpTools = false;

					for ( int i = 0; i < row.Toolbars.Count; i++ )
                    {
                        // rowHeight takes the height of the last toolbar in the loop, including
                        // hidden ones, and that value is used for the row advance below.
                        rowHeight = toolbarPositions[i].Height;

						UltraToolbarBase toolbar = row.Toolbars[ i ] as UltraToolbarBase;
						if ( toolbar.VisibleResolved )
						{						
							bumpTools = toolbar.ToolsHaveBeenBumped;

                            // A toolbar stretches to the far edge only when its tools were bumped,
                            // it is the last one on its line (it is the last in the row, or the
                            // next one starts a new line), and it does not already fill the row.
                            bool fillRowHeight = bumpTools && 
								( i == row.Toolbars.Count - 1 || toolbarPositions[i].Y != toolbarPositions[i + 1].Y ) && 
								// The toolbar takes up the rest of the row only if it's the last one in the row
								// and doesn't already fill the entire row.
								// 
								!toolbar.FillEntireRowResolved;

							UIElement toolbarElem;
							if ( toolbar is UltraTaskPaneToolbar )
							{
								toolbarElem = (TaskPaneToolbarUIElement)Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( TaskPaneToolbarUIElement ), true );
								if ( null == toolbarElem )
									toolbarElem = new TaskPaneToolbarUIElement( this, toolbar as UltraTaskPaneToolbar, this.ultraToolbarsDockArea );
								else
									((TaskPaneToolbarUIElement)toolbarElem).InitializeElement( toolbar as UltraTaskPaneToolbar );
							}
							else
							{
								toolbarElem = (ToolbarUIElement)Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( ToolbarUIElement ), true );
								if ( null == toolbarElem )
									toolbarElem = new ToolbarUIElement( this, toolbar, this.ultraToolbarsDockArea );
								else
									((ToolbarUIElement)toolbarElem).InitializeElement( toolbar );
							}

							int pos;
							if ( this.IsVertical )
								pos = dockAreaRect.Y;
							else
								pos = dockAreaRect.X;

							int height;
							if ( toolbar.FillEntireRowResolved )
							{
								if ( this.IsVertical )
									height = dockAreaRect.Height;
								else
									height = dockAreaRect.Width;
							}
							else
							{
                                pos += toolbarPositions[i].X;
                                height = toolbarPositions[i].Width;
							}
						
							if ( this.IsVertical )
							{
								rect.Width = rowHeight;
								rect.Height = height;
								if ( fillRowHeight )
									rect.Height = dockAreaRect.Bottom - pos;
							}
							else
							{
								rect.Width = height;
								rect.Height = rowHeight;
								if ( fillRowHeight )
									rect.Width = dockAreaRect.Right - pos;
							}
							

                            // The advance is zero for the last toolbar in the
                            // row. The row advance is the Y difference between this toolbar's
                            // cached position and the next one, and it is zero when both sit on
                            // the same line.
                            int diff = i < row.Toolbars.Count - 1 && ( toolbarPositions[i + 1].Y - toolbarPositions[i].Y ) != 0 ? toolbarPositions[i + 1].Y - toolbarPositions[i].Y : 0;
							switch ( this.ultraToolbarsDockArea.DockedPosition )
							{
								case DockedPosition.Right:
                                    // On the right and bottom, the toolbar is placed before the
                                    // origin and offset by half the padding rounded down. On the
                                    // left and top, the offset is half the padding rounded up.
                                    rect.X = origin - (rowHeight + row.Padding / 2);
									rect.Y = pos;
                                    origin -= diff;
									break;
								case DockedPosition.Left:
                                    rect.X = origin + (row.Padding + 1) / 2;
									rect.Y = pos;
                                    origin += diff;
									break;
								case DockedPosition.Bottom:
									rect.X = pos;
                                    rect.Y = origin - (row.Padding / 2 + rect.Height);
                                    origin -= diff;
									break;
								case DockedPosition.Top:
								default:
                                    rect.X = pos;
                                    rect.Y = origin + (row.Padding + 1) / 2;
                                    origin += diff;
									break;
							}

							toolbarElem.Rect = rect;
							
							this.ChildElements.Add( toolbarElem );
						}
					}
					
					// Adjust the height for the next toolbar row. Has to be done after we've positioned it.
					//
					switch ( this.ultraToolbarsDockArea.DockedPosition )
					{
						case DockedPosition.Right:
                            origin -= rowHeight + padding;
							break;
						case DockedPosition.Left:
                            origin += rowHeight + padding;
							break;
						case DockedPosition.Bottom:
                            origin -= rowHeight + padding;
							break;
						case DockedPosition.Top:
							origin += rowHeight + padding;
							break;
					}
				}
				
			}


            // Position the designer buttons.
            //
            if ( this.ultraToolbarsDockArea.DisplayDesignerButtons )
            {
                Rectangle buttonRect = dockAreaRect;

                // Position the New Toolbar button, the Toggle Ribbon button, the
                // Office 2007 UI Compatibility button and the Mini Toolbar button.
                //
                for ( int i = 0; i < 4; i ++ )
                {
                    string text = null;
                    Size size = Size.Empty;
                    Infragistics.Win.ImageAndTextButtonExUIElement buttonElem = null;

                    if ( 0 == i )
                    {
                        buttonElem = Infragistics.Win.UIElement.ExtractExistingElement( elements,
                            typeof( Infragistics.Win.UltraWinToolbars.Design.NewToolbarButtonUIElement ), true, null ) as Infragistics.Win.UltraWinToolbars.Design.NewToolbarButtonUIElement;
                        if ( null == buttonElem )
                            buttonElem = new Infragistics.Win.UltraWinToolbars.Design.NewToolbarButtonUIElement( this );

                        text = SR.GetString( "NewToolbarButtonCaption" );
                        size = mgr.NewToolbarButtonSize;
                    }
                    else if ( 1 == i )
                    {
                        if ( mgr.SupportsOffice2007ViewStyle )
                        {
                            buttonElem = Infragistics.Win.UIElement.ExtractExistingElement( elements,
                                typeof( Infragistics.Win.UltraWinToolbars.Design.ShowRibbonButtonUIElement ), true, null ) as Infragistics.Win.UltraWinToolbars.Design.ShowRibbonButtonUIElement;
                            if ( null == buttonElem )
                                buttonElem = new Infragistics.Win.UltraWinToolbars.Design.ShowRibbonButtonUIElement( this );

                            text = mgr.Ribbon.Visible ? SR.GetString( "HideRibbonButtonCaption" ) : SR.GetString( "ShowRibbonButtonCaption" );
                            size = mgr.ShowRibbonButtonSize;
                        }
                    }
                    else if ( 2 == i )
                    {
                        if ( mgr.Ribbon.Visible && mgr.SupportsOffice2007ViewStyle )
                        {
                            buttonElem = Infragistics.Win.UIElement.ExtractExistingElement( elements,
                                typeof( Infragistics.Win.UltraWinToolbars.Design.Office2007UICompatibilityButtonUIElement ), true, null ) as Infragistics.Win.UltraWinToolbars.Design.Office2007UICompatibilityButtonUIElement;
                            if ( null == buttonElem )
                                buttonElem = new Infragistics.Win.UltraWinToolbars.Design.Office2007UICompatibilityButtonUIElement( this );

                            text = mgr.Office2007UICompatibility ? SR.GetString( "DisableOffice2007UICompatibility" ) : SR.GetString( "EnableOffice2007UICompatibility" );

                            size = mgr.ToggleOffice2007CompatibilityButtonSize;
                        }
                    }
                    else if ( 3 == i )
                    {
                        buttonElem = Infragistics.Win.UIElement.ExtractExistingElement( elements,
                            typeof( Infragistics.Win.UltraWinToolbars.Design.DesignMiniToolbarButtonUIElement ), true, null ) as Infragistics.Win.UltraWinToolbars.Design.DesignMiniToolbarButtonUIElement;
                        if ( null == buttonElem )
                            buttonElem = new Infragistics.Win.UltraWinToolbars.Design.DesignMiniToolbarButtonUIElement( this );

                        text = SR.GetString( "DesignMiniToolbar" );
                        size = mgr.DesignMiniToolbarButtonSize;
                    }

                    if ( null != buttonElem )
                    {
                        buttonElem.ImageAndTextElement.Text = text;
                        buttonElem.Style = Infragistics.Win.UIElementButtonStyle.ThemedButton;
                        buttonElem.ImageAndTextElement.UseTextPlacement = false;
                        buttonElem.ImageAndTextElement.TextHAlign = Infragistics.Win.HAlign.Center;
                        buttonElem.ImageAndTextElement.TextVAlign = Infragistics.Win.VAlign.Middle;
                        buttonElem.ImageAndTextElement.ImageHAlign = Infragistics.Win.HAlign.Left;
                        buttonElem.ImageAndTextElement.ImageVAlign = Infragistics.Win.VAlign.Middle;

                        // Buttons are bottom-aligned and placed left to right with a 4 pixel gap
                        // before each one.
                        Rectangle elemRect = new Rectangle( buttonRect.X + 4, buttonRect.Bottom - size.Height, size.Width, size.Height );

                        buttonRect.X += size.Width + 4;
                        buttonRect.Width -= size.Width + 4;

                        // The MouseOver state is always set, so the designer buttons draw as hot.
                        buttonElem.ButtonState = buttonElem.ButtonState | Infragistics.Win.UIElementButtonState.MouseOver;

                        buttonElem.Rect = elemRect;
                        this.ChildElements.Add( buttonElem );
                    }
                }
            }


            // Resize elements are added last so they sit above the other children.
            if ( hasRoundedBorders || null != rootMgr && rootMgr.IsFormRounded )
            {
				if ( null != this.resizeAreas )
				{
					// Only position the top area when the ribbon is on the glass.
					// 
					bool onlyPositionTop = this.ToolbarsManager.Ribbon.IsOnGlassArea && this.ToolbarsManager.Ribbon.VisibleResolved;

					for ( int i = 0; i < this.resizeAreas.Length; i++ )
					{
						if ( null != this.resizeAreas[i]  )
						{
							if ( ! onlyPositionTop || onlyPositionTop && this.resizeAreas[i].IsTop )
								this.ChildElements.Add( this.resizeAreas[i] );
						}
					}
				}
			}
        }

        /// <summary>
        /// Positions the child elements when a dock area is floating. Used to position child elements in the dock area that
        /// get displayed in the popup.
        /// </summary>
        protected void PositionChildElementsFloating()
        {
            // We don't want to clear the entire child elements collection because that will
            // cause us to loose the scroll buttons which we don't want.
            UIElementsCollection elements = this.ChildElements;


            // The same reuse pattern as PositionChildElements: the child list is dropped and
            // elements are taken back out of the saved 'elements' collection.
            this.childElementsCollection = null;
            Rectangle dockAreaRect = this.RectInsideBorders;

            if ( this.ultraToolbarsDockArea.OwningMenuAgent is RibbonTabMenuAgent )
            {
                RibbonTabMenuAgent agent = this.ultraToolbarsDockArea.OwningMenuAgent as RibbonTabMenuAgent;

                RibbonTabPageUIElement tabPageElem = (RibbonTabPageUIElement)Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( RibbonTabPageUIElement ), true );
                if ( null == tabPageElem )
                    tabPageElem = new RibbonTabPageUIElement( this );

                tabPageElem.Initialize( agent.Ribbon.SelectedTab );

                tabPageElem.Rect = this.RectInsideBorders;

                this.ChildElements.Add( tabPageElem );

                return;
            }
            else if ( this.ultraToolbarsDockArea.OwningMenuAgent is RibbonGroupMenuAgent )
            {
                RibbonGroupMenuAgent agent = this.ultraToolbarsDockArea.OwningMenuAgent as RibbonGroupMenuAgent;

                RibbonTabPageUIElement tabPageElem = (RibbonTabPageUIElement)Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( RibbonTabPageUIElement ), true, agent.Group );
                if ( null == tabPageElem )
                    tabPageElem = new RibbonTabPageUIElement( this );

                tabPageElem.Initialize( agent.Group.Tab, agent );				

                tabPageElem.Rect = this.RectInsideBorders;

                this.ChildElements.Add( tabPageElem );

                return;
            }


            // A floating area that is not a ribbon popup is expected to hold exactly one toolbar,
            // in row 0.
            DockRow row = this.ultraToolbarsDockArea.DockRows[0] as DockRow;
            UltraToolbarBase toolbar = row.Toolbars[0] as UltraToolbarBase;
            UIElement toolbarElem;
            if ( toolbar is UltraTaskPaneToolbar )
            {
                toolbarElem = (TaskPaneToolbarUIElement)Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( TaskPaneToolbarUIElement ), true );
                if ( null == toolbarElem )
                    toolbarElem = new TaskPaneToolbarUIElement( this, toolbar as UltraTaskPaneToolbar, this.ultraToolbarsDockArea );
                else
                    ((TaskPaneToolbarUIElement)toolbarElem).InitializeElement( toolbar as UltraTaskPaneToolbar );
            }
            else
            {
                toolbarElem = (ToolbarUIElement)Infragistics.Win.UIElement.ExtractExistingElement( elements, typeof( ToolbarUIElement ), true );
                if ( null == toolbarElem )
                    toolbarElem = new ToolbarUIElement( this, toolbar, this.ultraToolbarsDockArea );
                else
                    ((ToolbarUIElement)toolbarElem).InitializeElement( toolbar );
            }


            Rectangle rect = this.RectInsideBorders;

            if ( toolbar.TearawayToolOwnerInternal != null && toolbar.TearawayToolOwnerInternal.IsControlContainer )
            {
                // A control container tearaway is shifted by 1 pixel. A floating toolbar with a
                // caption loses 1 pixel at the top and the bottom.
                rect.Offset( 1, 1 );
            }
            else
            {
                if ( toolbar.ShowFloatingWindowCaption )
                {
                    rect.Inflate( 0, -1 );
                }
                else
                {
                    rect.Inflate( 0, 0 );
                }
            }

            toolbarElem.Rect = rect;
            this.ChildElements.Add( toolbarElem );
        }

        private void InitBorderElement( int index, int hitTestCode, Rectangle rect )
        {
            // Five slots are allocated. Slot 0 is the outer edge, slots 1 and 2 are the left and
            // right strips, and slots 3 and 4 are the corner handles. The hit test code is fixed
            // when a slot is first created, so later calls only move the rectangle.
            if ( null == this.resizeAreas )
                this.resizeAreas = new UltraToolbarsDockAreaResizeUIElement[ 5 ];

            if ( null == this.resizeAreas[index] )
                this.resizeAreas[index] = new UltraToolbarsDockAreaResizeUIElement( this, this.ultraToolbarsDockArea, hitTestCode );

            this.resizeAreas[index].Rect = rect;
        }

        internal void InvalidateResizeAreas( )
        {
            if ( null != this.resizeAreas )
            {
                for ( int i = 0; i < this.resizeAreas.Length; i++ )
                {
                    if ( null != this.resizeAreas[i] )
                        this.resizeAreas[i].Invalidate( );
                }
            }
        }

        internal void OnDragToolbarBegin( UltraToolbar toolbar )
        {
            this.toolbarBeingDragged = toolbar;
        }

        internal void TransferToolbarDragCapture( UltraToolbarsDockAreaUIElement dockAreaToReceiveCapture )
        {
            // Capture is handed over only by the element that currently owns both the drag and the
            // mouse capture.
            if ( null == this.toolbarBeingDragged ||
                this != ControlUIElementBase.ControlElementWithMouseCapture )
                return;


            if ( null == dockAreaToReceiveCapture )
            {
                return;
            }

            // The field is cleared before TerminateCapture. This keeps the resulting
            // capture-aborted notification from ending the drag, which then continues on the
            // receiving dock area.
            UltraToolbar toolBeingDragged = this.toolbarBeingDragged;

            // Reset the toolbar being dragged variable.
            //
            this.toolbarBeingDragged = null;

            // End the drag operation.
            //
            this.TerminateCapture( );

            // Start the drag operation on the dock area that is going 
            // to receive the capture.
            //
            dockAreaToReceiveCapture.OnDragToolbarBegin( toolBeingDragged );

            // Capture the mouse.
            //
            dockAreaToReceiveCapture.CaptureMouseForElement( dockAreaToReceiveCapture );
        }

        /// <summary>
        /// Disposing the element and clearing the slot means the next InitBorderElement call builds
        /// a fresh element with the hit test code it is given.
        /// </summary>
        private void UnInitBorderElement( int index )
        {
            if ( null == this.resizeAreas )
                return;

            if ( null == this.resizeAreas[index] )
                return;

            this.resizeAreas[index].Dispose( );
            this.resizeAreas[index] = null;
        }

		#endregion

        #region Properties

        #region IsVertical
        /// <summary>
        /// True if the dock area is docked on the left or right.
        /// </summary>
        public bool IsVertical
        {
            get
            {
                return this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Left ||
                    this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Right;
            }
        }
        #endregion

        #region ToolbarsManager
		/// <summary>
		/// Returns the UltraToolbarsManager instance that owns the dock area.
		/// </summary>
        public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.ultraToolbarsDockArea.ToolbarsManager;
			}
        }
        #endregion

        #region IsPopupArea

        internal bool IsPopupArea
        {
            get
            {
                // isPopupArea is only ever read here; it stays false.
                return this.isPopupArea;
            }
        } 

        #endregion

        #endregion
		
        #endregion
    }
	#endregion
}
