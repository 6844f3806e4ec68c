#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design; 
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;


using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars.Design;



using Infragistics.Win.UltraWinStatusBar;



using System.Runtime.Remoting.Messaging;

#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager

	/// <summary>
	/// Class which contains the functionality to manage a toolbar.
	/// </summary>
	/// <remarks>
	/// <p class="body">An instance of UltraToolbarsManager coordinates and manages the appearance and functionality of 
	/// a set of toolbars/menus/menubars.</p>
	/// </remarks>
    public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner,
		IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
        #region Extra implementation




        private void OnDragToolbarMoveHelper()
		{
			if( null != toolbarBeingDragged )
			{
				// Keep the drag point within the working area of the screen under the mouse, since
				// the mouse is captured while dragging and may be outside of it.
				//
				Point mousePosition					= Control.MousePosition;
				Screen screenFromPoint				= Utilities.ScreenFromPoint(mousePosition);
				Rectangle screenBounds;

				if( null != screenFromPoint )
				{
					screenBounds = screenFromPoint.WorkingArea;
					screenBounds.Inflate(-5, -5);

					if( ! screenBounds.Contains(mousePosition) )
					{
						// The point is clamped to the working area shrunk by 5 pixels on each
						// side. On a 1920-wide working area starting at 0, X ends up between 5 and
						// 1915.
						mousePosition.X = Math.Min(Math.Max(screenBounds.Left, mousePosition.X), screenBounds.Right);
						mousePosition.Y = Math.Min(Math.Max(screenBounds.Top, mousePosition.Y), screenBounds.Bottom);
					}
				}

				// If the mouse hasn't moved then this message is spurious.
				//
				bool isShiftDownOrToolbarFloating;

				// Shift flips the meaning of floating here, so this flag is true when exactly one
				// of "Shift is down" and "the toolbar is floating" holds. When it is true, the
				// unchanged-position checks below are skipped and the move is processed even if
				// the mouse has not moved.
				if ((Control.ModifierKeys & Keys.Shift) != 0)
					isShiftDownOrToolbarFloating = toolbarBeingDragged.DockedPosition != DockedPosition.Floating;
				else
					isShiftDownOrToolbarFloating = toolbarBeingDragged.DockedPosition == DockedPosition.Floating;
                
				if ( ! isShiftDownOrToolbarFloating )
				{
					// These two early returns apply only when the flag above is false, and they
					// drop repeated moves to the same point.
					if( mousePosition == toolbarCapturePoint )
						return;

					if( mousePosition == toolbarLastDragPoint )
					{
						return;
					}
				}

				toolbarLastDragPoint = mousePosition;
            
				// If the toolbar dragging hasn't been decided as a 4-way move yet then perform this check.
				//
				if( toolbarDragTypePending ) 
				{
					Size designerDragSize = SystemInformation.DoubleClickSize;

					// This builds a square of eight double-click sizes centred on the original
					// press point. With a 4x4 double-click size, the mouse must leave a 32x32 area
					// (about 16 pixels each way) before the drag stops being pending.
					Rectangle previewInitClickRect = new Rectangle(
						originalCapturePoint.X - (designerDragSize.Width * 4), 
						originalCapturePoint.Y - (designerDragSize.Height * 4),
						designerDragSize.Width * 8,
						designerDragSize.Height * 8);

					// If the mouse has moved too far then it's time to convert to a 4-way move.
					//
					if( false == previewInitClickRect.Contains(mousePosition) )
					{
						toolbarDragTypePending = false;

						// Notify design time.
						//
						NotifyToolbarDragStart();

						UltraToolbarsDockArea dockArea = toolbarBeingDragged.UIElement.Control as UltraToolbarsDockArea;

						// If this toolbar has its tools bumped to where a resizing is seemingly legal then
						// we need to detect the resize case and lock the dragging to that one axis so the
						// toolbar can be properly resized.
						//
						if( null != dockArea &&
							toolbarBeingDragged.DockedRow < dockArea.DockRows.Count )
						{
							bool hasBumpedTools = false;

							DockRow                        parentDockRow = dockArea.DockRows[toolbarBeingDragged.DockedRow] as DockRow;

							if( parentDockRow.Toolbars.Count > 1 )
							{
								for( int i = 0; i < parentDockRow.Toolbars.Count; i++ )
								{
									UltraToolbar tb = parentDockRow.Toolbars[i] as UltraToolbar;

									if( null != tb && tb.ToolsHaveBeenBumped )
									{
										hasBumpedTools = true;
										break;
									}
								}
							}

							if ( hasBumpedTools )
							{
								if( toolbarBeingDragged.IsVertical )
								{
									// For a vertical toolbar, a sideways drift within one
									// double-click width plus a pixel locks the drag to a vertical
									// resize along its row. Otherwise it stays a four-way move.
									if( Math.Abs(originalCapturePoint.X - mousePosition.X) <= (designerDragSize.Width + 1) )
									{
										Cursor.Current          = Cursors.SizeNS;
										toolbarDragTypeFourWay  = false;
									}
								}
								else
								{
									if( Math.Abs(originalCapturePoint.Y - mousePosition.Y) <= (designerDragSize.Height + 1) )
									{
										Cursor.Current          = Cursors.SizeWE;
										toolbarDragTypeFourWay  = false;
									}
								}
							}
						}
					}
				}

				// The StartDrag event does not occur until _after_ the toolbar has been
				// moved slightly from its origin.
				//
				if( false == toolbarDragStartDragEventFired )
				{
					// Only the StartDrag event uses this 2x2 threshold around the press point,
					// which is much smaller than the one for deciding a four-way move.
					Size designerDragSize = new Size( 1, 1 );

					Rectangle previewInitClickRect = new Rectangle(
						originalCapturePoint.X - designerDragSize.Width, 
						originalCapturePoint.Y - designerDragSize.Height,
						designerDragSize.Width * 2,
						designerDragSize.Height * 2);

					if( false == previewInitClickRect.Contains(mousePosition) )
					{
						// StartDrag fires at most once per drag. OnDragToolbarEnd raises EndDrag
						// only if this flag is set.
						FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(this.toolbarBeingDragged, ToolbarChangeType.StartDrag));

						toolbarDragStartDragEventFired = true;
					}
				}
            
				// Find the toolbar docking area being moused-over.
				//
				UltraToolbarsDockArea toolbarDockArea;

				// Holding Shift forces a null dock area, so the toolbar can only float.
				if( (Control.ModifierKeys & Keys.Shift) != 0 )
					toolbarDockArea = null;
				else
				{
					// A resize-locked drag keeps the toolbar's current dock area instead of
					// looking up the area under the mouse.
					if( toolbarDragTypeFourWay )
						toolbarDockArea = DockAreaFromDragPoint(mousePosition);
					else
						toolbarDockArea = GetToolbarDockArea(this.toolbarBeingDragged);
				}

				// If an appropriate dockarea has been found then calculate what docked position/row/column
				// the toolbar should assume if it were dropped where it was currently located.
				//
				int newRow = 0, newCol = 0;
				bool isValidSnapposhotMove = false;
				bool wasItemsRemoved = false;

				if( null != toolbarDockArea )
				{
					// Staying on the same dock side is always accepted. The AllowDock settings are
					// only checked when moving to a different side.
					if( toolbarDockArea.DockedPosition == toolbarBeingDragged.DockedPosition )
						isValidSnapposhotMove = true;
					else
					{
						// Notify design time if a dragging operation is pending.
						//
						if( toolbarDragTypePending )
							NotifyToolbarDragStart();

						toolbarDragTypePending = false;

						// If the shift key is down then it shouldn't 'dock' but just 'float' so check for that.
						//
						if( (Control.ModifierKeys & Keys.Shift) != 0 )
							isValidSnapposhotMove = false;
						else
						{
							switch( toolbarDockArea.DockedPosition )
							{
								case DockedPosition.Left:
									isValidSnapposhotMove = toolbarBeingDragged.SettingsResolved.AllowDockLeftResolved;
									break;

								case DockedPosition.Top:
									isValidSnapposhotMove = toolbarBeingDragged.SettingsResolved.AllowDockTopResolved;
									break;

								case DockedPosition.Right:
									isValidSnapposhotMove = toolbarBeingDragged.SettingsResolved.AllowDockRightResolved;
									break;

								case DockedPosition.Bottom:
									isValidSnapposhotMove = toolbarBeingDragged.SettingsResolved.AllowDockBottomResolved;
									break;
							}
						}
					}
				}
			
				DockedPosition newPosition  = toolbarBeingDragged.DockedPosition;
				// The position is captured before repositioning so that a Docked or Undocked event
				// can be raised below when it changes.
				DockedPosition oldPosition  = toolbarBeingDragged.DockedPosition;
				bool duplicateCurrentPosition = false;

				if( null != toolbarDockArea && isValidSnapposhotMove ) 
				{
					// Transform the mouse point from the coordinates of whatever control it's over
					// into keeping it relative to the toolbar which is being dragged.
					//
					Point transformedMousePos = toolbarDockArea.PointToClient(mousePosition);
					Point transformedScreenPos = mousePosition; 				
					// The grab offset is removed so that the stored target position is the
					// toolbar's leading edge, not the mouse point.
					transformedMousePos.Offset(-toolbarDragOffset.X, -toolbarDragOffset.Y);
					transformedScreenPos.Offset(-toolbarDragOffset.X, -toolbarDragOffset.Y); 

					if( toolbarDragTypeFourWay ) 
					{ 
						// Calculate the dockrow index and check if it is valid for dropping. 
						//
						newRow = toolbarDockArea.DockRowIndexFromDragPoint(mousePosition, toolbarBeingDragged, toolbarBeingDragged.DockedRow, out wasItemsRemoved);

						// When no row is found or items were removed from a row, the column is
						// reset to 0 instead of being computed.
						if( -1 == newRow || wasItemsRemoved )
							newCol = 0; 
						else 
							newCol = toolbarDockArea.DockColumnIndexFromDragPoint(
								toolbarBeingDragged, transformedScreenPos, newRow, toolbarBeingDragged.DockedRow, toolbarBeingDragged.DockedColumn);

						if( newRow != toolbarBeingDragged.DockedRow ||
							newCol != toolbarBeingDragged.DockedColumn ||
							wasItemsRemoved )
						{
							// Notify design time if a dragging operation is pending.
							//
							if( toolbarDragTypePending )
								NotifyToolbarDragStart();

							toolbarDragTypePending = false;
							// The cached location snapshot is stale once the row or column
							// changes.
							toolbarDockArea.ClearLocationSnaphot(); 
						}
					} 
					else
					{
						newRow = toolbarBeingDragged.DockedRow;
						newCol = toolbarBeingDragged.DockedColumn;
					}

					newPosition = toolbarDockArea.DockedPosition;

					if( toolbarBeingDragged.IsVertical )
						toolbarBeingDragged.TargetPositionInDockedRow = transformedMousePos.Y;
					else
						toolbarBeingDragged.TargetPositionInDockedRow = transformedMousePos.X;

					// Ensure dockrow metrics are calculated before performing positioning operations.
					//
					DockRow row = newRow >= 0 && newRow < toolbarDockArea.DockRows.Count ? toolbarDockArea.DockRows[newRow] as DockRow : null;

					if( row != null ) 
						row.CalculateMetrics(); 

				}
				else
				{
					// If the toolbar cannot be docked here, it floats when floating is allowed.
					//
					if( toolbarBeingDragged.DockedPosition != DockedPosition.Floating )
					{
						// Notify design time if a dragging operation is pending.
						//
						if( toolbarDragTypePending )
							NotifyToolbarDragStart();

						toolbarDragTypePending = false;

						// If floating is not allowed, this returns before RepositionToolbar, so
						// the toolbar stays where it is and no Docked or Undocked event fires.
						if( false == toolbarBeingDragged.SettingsResolved.AllowFloatingResolved )
							return;
					}

					newPosition = DockedPosition.Floating;

				}
            
				// A docked toolbar that is being moved no longer has its initial dock pending.
				//
				if( null != toolbarBeingDragged && 
					toolbarBeingDragged.DockedPosition != DockedPosition.Floating && 
					toolbarBeingDragged.InitialDockPending )
				{
					toolbarBeingDragged.InitialDockPending = false;
				}

				// If this toolbar isn't going to be the exact same location as before.
				//
				if( false == duplicateCurrentPosition )
				{
					RepositionToolbar(toolbarBeingDragged, newPosition, newRow, newCol, wasItemsRemoved);

					// Ensure that the dock area is repainted.
					//
					if( toolbarDockArea != null )
						toolbarDockArea.Update();

					// Notify the designer--need to do it after repositioning since the NotifyComponentChange call
					// checks the dockrow/column and docked position. Otherwise if after you docked the toolbar in a
					// different location it didn't update the designer information.
					// 
					if( toolbarBeingDragged != null )
					{
						if( toolbarBeingDragged.DockedPosition != newPosition ||
							toolbarBeingDragged.DockedRow != newRow ||
							toolbarBeingDragged.DockedColumn != newCol )
						{
							if( this.IsDesignMode )
								this.NotifyDesignEnvironmentOfChange();

							
						}
					}
				}

				// If the toolbar being dragged is floating, then move the floating window itself.
				//
				if( toolbarBeingDragged != null &&
					toolbarBeingDragged.DockedPosition == DockedPosition.Floating && 
					floatingWindowBeingDragged != null )
				{
					// Ensure the window is completely visible when moving
					floatingWindowBeingDragged.OnFloatingToolbarFadeTimer();

					Point newLocation = floatingWindowBeingDragged.Location;

					// The floating window moves by the mouse delta, and the capture point then
					// advances to the mouse. The next move is measured from here. For example,
					// with the capture point at (100,100) and the mouse at (110,95), the window
					// moves by (+10,-5) and the capture point becomes (110,95).
					newLocation.Offset(mousePosition.X - toolbarCapturePoint.X, mousePosition.Y - toolbarCapturePoint.Y);
					toolbarCapturePoint.Offset(mousePosition.X - toolbarCapturePoint.X, mousePosition.Y - toolbarCapturePoint.Y);

					floatingWindowBeingDragged.Location = newLocation;
				}

				if( toolbarBeingDragged != null )
				{
					// Mouse capture follows the dock area under the drag.
					if( toolbarDockArea != null )
						this.TransferToolbarDragMouseCapture(toolbarDockArea);

					// If our docked position changed, then we need to raise a
					// Docked or Undocked event
					if( oldPosition != toolbarBeingDragged.DockedPosition )
					{
						ToolbarModifiedEventArgs e;
						if( toolbarBeingDragged.DockedPosition == DockedPosition.Floating )
							e = new ToolbarModifiedEventArgs(toolbarBeingDragged, ToolbarChangeType.Undocked);
						else
							e = new ToolbarModifiedEventArgs( toolbarBeingDragged, ToolbarChangeType.Docked );

						this.FireEvent(ToolbarEventIds.ToolbarModified, e);
					}
				}
			}
		}

        internal void OnDragToolbarEnd()
		{
			// Clear the location snapshot.
			//
			if( dockAreas != null )
				for( int i = 0; i < this.dockAreas.Length; i++ )
					if( null != this.dockAreas[i] )
						this.dockAreas[i].ClearLocationSnaphot();

			if ( this.toolbarBeingDragged != null )
			{
				// A local copy is kept because the field is cleared below, but the window is still
				// needed for fading and for recording the final floating location.
				FloatingToolbarWindowBase tempWindow = this.floatingWindowBeingDragged;

				if ( this.floatingWindowBeingDragged != null )
				{
					// The toolbar was docked during the drag, so its floating window is removed
					// and destroyed. Its location is not recorded.
					if ( this.toolbarBeingDragged.DockedPosition != DockedPosition.Floating )
					{
						//Destroy the window
						this.floatingWindowBeingDragged.DockArea.RemoveToolbar(toolbarBeingDragged);
						this.floatingWindowBeingDragged.Close();
						this.floatingWindowBeingDragged.Dispose();

						// So we don't move the window below
						tempWindow = null;
					}

					// We also have to set this to null, otherwise we get NullReferenceException in TransferToolbarDragMouseCapture called by OnToolMouseMove
					this.floatingWindowBeingDragged = null;
				}

				// The drag never got past the pending threshold, so it is treated as a click. No
				// EndDrag event fires, no docked position is saved and the designer is not
				// notified.
				if ( this.toolbarDragTypePending )
				{
					this.toolbarBeingDragged = null;

					if ( tempWindow != null )
						tempWindow.OnFloatingToolbarFadeTimer();

					return;
				}

				UltraToolbar toolbar = this.toolbarBeingDragged;
				// A held target position of -1 or less means there is nothing to restore.
				if (toolbar.DockedPosition == DockedPosition.Floating  && holdToolbarTargetPositionInDockRow > -1)
					toolbar.TargetPositionInDockedRow = holdToolbarTargetPositionInDockRow;

				// The drag field is cleared before controls are reparented and before EndDrag
				// fires.
				this.toolbarBeingDragged = null;

				// Reparent all the controls contained in this toolbar since they
				// may have been reparented to the form
				//
				UltraToolbarsDockArea dockArea = this.GetToolbarDockArea(toolbar);

				if ( dockArea != null )
					dockArea.ReparentContainedControls((UltraToolbarBase)toolbar, true);

				// EndDrag is raised only when StartDrag was raised, so the two events stay paired.
				if ( toolbarDragStartDragEventFired )
					FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(toolbar, ToolbarChangeType.EndDrag));

				toolbar.SaveDockedPosition();

				if ( tempWindow != null )
				{
					// Ensure the window is completely visible when releasing
					tempWindow.OnFloatingToolbarFadeTimer();
					// The final location of the floating window is stored on the toolbar.
					toolbar.InternalSetFloatingLocation(tempWindow.Location);
				}

				this.NotifyToolbarDragEnd();
			}
		}

        internal void OnDrawToolResizeRect(Control control, ref UIElementDrawParams drawParams)
		{
			if( null == toolBeingResized || toolResizeLastRect == Rectangle.Empty )
				return;

			if( null == control || control.IsDisposed || control.Disposing )
				return;

			// The frame is drawn only when it lies entirely inside this control's display area. It
			// is shrunk by one pixel on each side, so a 100x20 rectangle at (10,10) becomes 98x18
			// at (11,11).
			if ( control.RectangleToScreen( control.DisplayRectangle ).Contains( toolResizeLastRect ) )
			{
				Rectangle rectToDraw = control.RectangleToClient( toolResizeLastRect );
				rectToDraw.Offset(1, 1);
				rectToDraw.Width -= 2;
				rectToDraw.Height -= 2;
				DrawToolSelectionRect(rectToDraw, ref drawParams);
			}
		}

        internal void OnEnforceOffice2007ResolutionChanged()
		{
			// Nothing is done while initializing.
			if (this.Initializing == false)
			{
				bool enforcingOffice2007 = this.EnforceOffice2007Resolution;
				Hashtable tableHiddenToolbarLocations = null;

				// When turning on office2007 resolution, first we need to 
				// remove hidden toolbars from dockarea, so that other toolbars can be
				// appropriately measured.
				if ( enforcingOffice2007 )
				{
					// Hidden toolbars have their column and row recorded (X is the column, Y is
					// the row) before they are removed from the dock areas, and these are restored
					// afterwards.
					tableHiddenToolbarLocations = new Hashtable();
					UltraToolbar tb;
					ToolbarsCollection.ToolbarEnumerator tbsEnumerator = this.Toolbars.GetEnumerator();
					while ( tbsEnumerator.MoveNext() )
					{
						tb = tbsEnumerator.Current;
						if (enforcingOffice2007 && !tb.VisibleResolved)
							tableHiddenToolbarLocations.Add(tb, new Point(tb.DockedColumn, tb.DockedRow));
					}
				}

				// Add/remove toolbars locations from dockareas with docking positions.
				// When turning on office2007, we remove hidden toolbars from dock areas because
				// their location would cause wrong measurements. When turning
				// "off" office2007, we add hidden toolbars back to those same dockareas.
				UltraToolbar toolbar;
				ToolbarsCollection.ToolbarEnumerator enumerator = this.Toolbars.GetEnumerator();
				while (enumerator.MoveNext())
				{
					toolbar = enumerator.Current;
					if (enforcingOffice2007 && !toolbar.VisibleResolved)
						this.RemoveToolbarFromDockArea(toolbar);
					else if (!enforcingOffice2007 && !toolbar.VisibleResolved)
						this.AddToolbarToDockArea(toolbar);
				}

				// Restore the Hidden toolbars' docked column and docked rows.
				if (tableHiddenToolbarLocations != null)
				{
					foreach (DictionaryEntry toolbarLocation in tableHiddenToolbarLocations)
					{
						UltraToolbar hiddenToolbar = (UltraToolbar)toolbarLocation.Key;
						Point col_row = (Point)toolbarLocation.Value;
						hiddenToolbar.InternalSetDockedColumn(col_row.X);
						hiddenToolbar.InternalSetDockedRow(col_row.Y);
					}
				}
			}
		}

        internal void OnResizeToolBegin(ToolBase tool, ToolResizeEdges toolResizeInitialEdge)
		{
			if( ToolResizeEdges.None == toolResizeInitialEdge )
				return;

			// A tool can only be resized while the customize dialog is open.
			if( null == customizeDialog )
			{
				return;
			}

			this.SetCustomizeDialogCapture(true);

			this.toolBeingResized           = tool;
			// The initial rect and the last rect both start as the tool's bounds in screen
			// coordinates.
			this.toolResizeLastRect			= this.toolResizeInitialRect		= tool.UIElement.Control.RectangleToScreen(tool.UIElement.Rect);
			this.toolResizeInitialEdge      = toolResizeInitialEdge;

			// Turn on the selection rectangle.
			//
			// If there is a UIElement source then ensure that it gets repainted for the initial state.
			//
			this.toolBeingResized.UIElement.Invalidate(true);

			Rectangle initialRect = this.GetToolResizeFrame( this.toolResizeInitialRect );
			// A reversible frame inverts the screen pixels. Drawing the same rectangle again
			// erases it, so every frame drawn here must later be redrawn with the identical
			// rectangle.
			ControlPaint.DrawReversibleFrame( initialRect, SystemColors.Control , FrameStyle.Thick );

        }

        internal void OnResizeToolMove()
		{
			// Make sure the user is performing a valid tool resize operation.
			//
			if( null == this.toolBeingResized )
				return;

			Point mousePosition				= Control.MousePosition;
			Rectangle previousDeltaRect		= this.toolResizeLastRect;		
			Rectangle tmpBounds				= this.toolResizeLastRect;

			// For Top and Bottom edges this holds a height, not a width. The edge opposite the
			// dragged one stays fixed. For example, when dragging the Left edge with the last
			// rect's Right at 200 and the mouse at X 150, the result is 50.
			int newToolWidth = 0;

			if( this.toolResizeInitialEdge == ToolResizeEdges.Left )
				newToolWidth = toolResizeLastRect.Right - mousePosition.X;

			if( this.toolResizeInitialEdge == ToolResizeEdges.Right )
				newToolWidth = mousePosition.X - toolResizeLastRect.Left;

			if( this.toolResizeInitialEdge == ToolResizeEdges.Top )
				newToolWidth = toolResizeLastRect.Bottom - mousePosition.Y;

			if( this.toolResizeInitialEdge == ToolResizeEdges.Bottom )
				newToolWidth = mousePosition.Y - toolResizeLastRect.Top;

			// We cannot make a menu smaller on the left
			if ( this.toolBeingResized.OwnerIsMenuInternal && this.toolResizeInitialEdge == ToolResizeEdges.Left &&
				mousePosition.X > this.toolResizeInitialRect.X )
			{
				tmpBounds = this.toolResizeInitialRect;
			}
			else if( newToolWidth < toolBeingResized.MinWidthResolved  )
			{
				// If the new size would be too small, then fix it at the minimum.
				//
				if( this.toolResizeInitialEdge == ToolResizeEdges.Left )
				{
					tmpBounds.X						= tmpBounds.Right - toolBeingResized.MinWidthResolved;
					tmpBounds.Width					= toolBeingResized.MinWidthResolved;
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Right )
				{
					tmpBounds.Width					= toolBeingResized.MinWidthResolved;
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Top )
				{
					tmpBounds.Y						= tmpBounds.Bottom - toolBeingResized.MinWidthResolved;
					tmpBounds.Height				= toolBeingResized.MinWidthResolved;
				}
				else
				{
					tmpBounds.Height				= toolBeingResized.MinWidthResolved;
				}
			}
			else if( this.toolBeingResized.MaxWidthResolved > 0 && newToolWidth > this.toolBeingResized.MaxWidthResolved )
			{
				// If the new size would be too large, then fix it at the maximum.
				//
				if( this.toolResizeInitialEdge == ToolResizeEdges.Left )
				{
					tmpBounds.X						= tmpBounds.Right - toolBeingResized.MaxWidthResolved;
					tmpBounds.Width					= toolBeingResized.MaxWidthResolved;
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Right )
				{
					tmpBounds.Width					= toolBeingResized.MaxWidthResolved;
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Top )
				{
					tmpBounds.Y						= tmpBounds.Bottom - toolBeingResized.MaxWidthResolved;
					tmpBounds.Height				= toolBeingResized.MaxWidthResolved;
				}
				else
				{
					tmpBounds.Height				= toolBeingResized.MaxWidthResolved;
				}
			}
			// Restrict the resizing based on where the toolbar is
			//
			else if ( toolBeingResized.OwnerIsToolbarInternal && !toolBeingResized.IsOrientationSwitched )
			{
				Rectangle displayRect = this.toolBeingResized.UIElement.Control.RectangleToScreen(this.toolBeingResized.UIElement.Control.DisplayRectangle);
				
				if( this.toolResizeInitialEdge == ToolResizeEdges.Left && 
					mousePosition.X < displayRect.Left )
				{
					tmpBounds.X = displayRect.Left;
					tmpBounds.Width = toolResizeInitialRect.Right - displayRect.Left;					
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Right && 
					mousePosition.X > displayRect.Right )
				{
					tmpBounds.Width = displayRect.Right - tmpBounds.Left;
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Top && 
					mousePosition.Y < displayRect.Top )
				{
					tmpBounds.Y = displayRect.Top;
					tmpBounds.Height = toolResizeInitialRect.Bottom - displayRect.Top;					
				}
				else if( this.toolResizeInitialEdge == ToolResizeEdges.Bottom && 
					mousePosition.Y > displayRect.Bottom )
				{
					tmpBounds.Height = displayRect.Bottom - tmpBounds.Top;
				}
				else
				{
					if( this.toolResizeInitialEdge == ToolResizeEdges.Left )
					{
						tmpBounds.X						= tmpBounds.Right - newToolWidth;
						tmpBounds.Width					= newToolWidth;
					}
					else if( this.toolResizeInitialEdge == ToolResizeEdges.Right )
					{
						tmpBounds.Width					= newToolWidth;
					}
					else if( this.toolResizeInitialEdge == ToolResizeEdges.Top )
					{
						tmpBounds.Y						= tmpBounds.Bottom - newToolWidth;
						tmpBounds.Height				= newToolWidth;
					}
					else
					{
						tmpBounds.Height				= newToolWidth;
					}
				}
			}
			else if( this.toolResizeInitialEdge == ToolResizeEdges.Left )
			{
				tmpBounds.X						= tmpBounds.Right - newToolWidth;
				tmpBounds.Width					= newToolWidth;
			}
			else if( this.toolResizeInitialEdge == ToolResizeEdges.Right )
			{
				tmpBounds.Width					= newToolWidth;
			}
			else if( this.toolResizeInitialEdge == ToolResizeEdges.Top )
			{
				tmpBounds.Y						= tmpBounds.Bottom - newToolWidth;
				tmpBounds.Height				= newToolWidth;
			}
			else
			{
				tmpBounds.Height				= newToolWidth;
			}


			// If the old rect isn't equal to the new rect, then it needs to be erased and redrawn.
			//
			if( previousDeltaRect.Equals( tmpBounds ) == false )
			{
				// Erase the old rect
				//
				Rectangle rectToDraw = this.GetToolResizeFrame( previousDeltaRect );
				ControlPaint.DrawReversibleFrame( rectToDraw, SystemColors.Control , FrameStyle.Thick );

				// Draw the new resized rect
				//
				rectToDraw = this.GetToolResizeFrame( tmpBounds );
				ControlPaint.DrawReversibleFrame( rectToDraw, SystemColors.Control , FrameStyle.Thick );


				// This becomes the rectangle erased by the next move and by OnResizeToolEnd.
				this.toolResizeLastRect = tmpBounds;
			}
		}


        // The frame of a resize rectangle: one pixel smaller than the painted rect for accurate
        // measurement, except along the edge being dragged. The start, every move and the end all
        // draw it through here, so each frame is erased with the rectangle that drew it.
        private Rectangle GetToolResizeFrame( Rectangle bounds )
		{
			if( this.toolResizeInitialEdge == ToolResizeEdges.Left || this.toolResizeInitialEdge == ToolResizeEdges.Top )
				return new Rectangle( bounds.X + 1, bounds.Y + 1, bounds.Width - 1, bounds.Height - 1 );
			if( this.toolResizeInitialEdge == ToolResizeEdges.Right )
				return new Rectangle( bounds.X, bounds.Y + 1, bounds.Width, bounds.Height - 1 );
			return new Rectangle( bounds.X + 1, bounds.Y, bounds.Width - 1, bounds.Height );
		}

        internal void OnResizeToolEnd()
		{
			// Restore the original cursor.
			//
			Cursor.Current = Cursors.Default;

			// Take down the graphical display of the resizer.
			//
			Rectangle rectToDraw = this.GetToolResizeFrame( this.toolResizeLastRect );
			// This erases the last frame drawn during the move.
			ControlPaint.DrawReversibleFrame( rectToDraw, SystemColors.Control , FrameStyle.Thick );

			// Set the actual size of the tool, substracting the difference of the initial width
			// from the difference of the new width.
			//
			if( this.toolResizeInitialEdge == ToolResizeEdges.Left || this.toolResizeInitialEdge == ToolResizeEdges.Right )
			{
				int delta = 0;
				// The tool's extent grows by the change in the frame width. For example, going
				// from 80 to 120 adds 40 to ResizableExtentResolved. A tool on a menu also adds
				// the menu agent's width delta.
				if( this.toolBeingResized.OwnerIsToolbarInternal )
					delta = toolResizeLastRect.Width - toolResizeInitialRect.Width;
				else
				{
					MenuItemBase menu = this.toolBeingResized.UIElement.GetContext( typeof( MenuItemBase ), true ) as MenuItemBase;

					if ( menu != null )
						delta = toolResizeLastRect.Width - toolResizeInitialRect.Width + menu.MenuAgent.GetMenuItemWidthDelta( menu );
					else
						delta = toolResizeLastRect.Width - toolResizeInitialRect.Width;
				}

				this.toolBeingResized.UnderlyingTool.InstanceProps.Width =
					this.toolBeingResized.ResizableExtentResolved + delta;
			}
			else
			{
				// For a Top or Bottom resize, the change in height is stored in the Width
				// property.
				this.toolBeingResized.UnderlyingTool.InstanceProps.Width = 
					this.toolBeingResized.ResizableExtentResolved + (toolResizeLastRect.Height - toolResizeInitialRect.Height);
			}

			// Call into the menu agent to reposition the menu window.
			if ( this.toolBeingResized.OwnerIsMenuInternal )
				this.toolBeingResized.OwningMenuInternal.MenuAgent.RecalculateDropdownSize();

			this.toolBeingResized               = null;
			// An empty rectangle makes OnDrawToolResizeRect stop drawing the frame.
			this.toolResizeLastRect				= Rectangle.Empty;

			this.SetCustomizeDialogCapture(false);

			// Make sure the dock toolbars will recalculate their sizes since their sizes might
			// have changed.
			// 
			DirtyChildElements();
		}





        internal void OnRibbonVisibleChanged( )
        {
            // The cached resolved style is reset first, before any of the steps below read it.
            this.ResetCachedResolvedStyle();

            if (CanInitializeRoundedForm)
            {
                this.ForceExitEditMode();
                this.DirtyChildElements();

                this.SynchronizeFormBorderStyle(false);
                
                // We should only refresh the preferred styles when our initialzing is complete.
                if (this.Initializing == false)
                    this.RefreshPreferredViewStyleOnSiblingComponents();
            }
        }

        internal void OnTaskPaneContentControlLeave(UltraTaskPaneToolbar toolbar)
        {
            // If we don't have a task pane, just get out
            //
            if (toolbar == null)
                return;

            // If this was the last active task pane, then clear it and let the
            // manager determine which task pane toolbar should be active.
            //
            if (toolbar == this.LastActiveTaskPane)
            {
                // The last active pane is cleared before verifying, so the verify step picks the
                // active task pane toolbar again from scratch.
                this.LastActiveTaskPane = null;
                this.VerifyActiveTaskPaneToolbar();
            }
        }


		/// <summary>
		/// Called when a control belonging to the ActiveTaskPane gets focus.
		/// </summary>
		/// <param name="toolbar">The task pane toolbar whose content control received focus.</param>
		internal void OnTaskPaneContentControlEnter(UltraTaskPaneToolbar toolbar)
		{
			this.LastActiveTaskPane = toolbar;
		}


        internal static bool OwnerIsPopup(object owner)
        {
            // A ribbon group counts as a popup while the ribbon's tab menu is open, while its own
            // group popup is open, or when it is hosted by a popup tool.
            RibbonGroup itemsGrp = owner as RibbonGroup;

            if (itemsGrp != null)
            {
                if (itemsGrp.Ribbon.HasTabMenuAgent && itemsGrp.Ribbon.TabMenuAgent.IsOpen)
                    return true;

                if (itemsGrp.IsGroupPopupOpen)
                    return true;

                if (itemsGrp.OwningPopupTool != null)
                    return true;
            }

			// The application menu is always in popup mode.
			if (owner is ApplicationMenuArea ||
				owner is ApplicationMenuFooterToolbar)
				return true;

            return owner is PopupToolBase ||
                   owner is UltraToolbar && ((UltraToolbar)owner).ToolbarType == ToolbarType.Popup;
        }


		internal void PerformExitEditModeTasks()
		{
			if (this.ToolBeingEdited != null)
			{
				FontListTool fontList = this.ToolBeingEdited.UnderlyingTool as FontListTool;
				FontNameEditor fontListEditor = this.ToolBeingEdited.Editor as FontNameEditor;

				// The font list's most-recently-used items are copied from the editor to the tool
				// so that they outlast the edit session.
				if ( fontList != null && fontListEditor != null )
					fontList.MruItems.All = fontListEditor.MRUList;
			}
		}


		internal static bool PointInToolResizeArea( ToolResizeEdges resizeArea, Rectangle toolRect, Point point )
		{
			if( resizeArea == ToolResizeEdges.None )
				return false;

			Rectangle rectArea = Rectangle.Empty;

			// Each flagged edge has a 5-pixel strip along it. For example, the Right strip of
			// (0,0,100,20) is (95,0,5,20), covering X 95 to 99. Flags can be combined, and the
			// first strip that contains the point returns true.
			int handleExtent = 5;

			ArrayList edgeList = new ArrayList( 4 );

            if( ( resizeArea & ToolResizeEdges.Top ) == ToolResizeEdges.Top )
                edgeList.Add( ToolResizeEdges.Top );
			if( ( resizeArea & ToolResizeEdges.Bottom ) == ToolResizeEdges.Bottom )
				edgeList.Add( ToolResizeEdges.Bottom );
			if( ( resizeArea & ToolResizeEdges.Left ) == ToolResizeEdges.Left )
				edgeList.Add( ToolResizeEdges.Left );
			if( ( resizeArea & ToolResizeEdges.Right ) == ToolResizeEdges.Right )
				edgeList.Add( ToolResizeEdges.Right );

			foreach ( ToolResizeEdges edge in edgeList )
			{
				rectArea = toolRect;

				switch ( edge )
				{
					case ToolResizeEdges.Top:
						rectArea.Height = handleExtent;
						break;
					case ToolResizeEdges.Bottom:
						rectArea.Y = rectArea.Bottom - handleExtent;
						rectArea.Height = handleExtent;
						break;
					case ToolResizeEdges.Left:
						rectArea.Width = handleExtent;
						break;
					case ToolResizeEdges.Right:
						rectArea.X = rectArea.Right - handleExtent;
						rectArea.Width = handleExtent;
						break;
				}

				if( rectArea.Contains( point ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Navigates to the next toolbar which can have focus.
		/// </summary>
		/// <returns>Returns true if we moved to another toolbar.</returns>
		internal bool ProcessCtrlTabNavigation()
		{
			// Return if we are editing, resizing, or dragging.
			//
			if(  null != this.ToolBeingEdited || null != this.ToolBeingResized || Customizing || 
				null != toolbarBeingDragged || null != this.ToolBeingDragged || null != this.tearawayBeingDragged )
				return false;

			// When nothing has focus, an active last task pane counts as the focused item.
			object itemWithFocus = this.ObjectWithFocus;

			if ( null == itemWithFocus && null != LastActiveTaskPane && IsTaskPaneToolbarActive( LastActiveTaskPane ) )
				itemWithFocus = LastActiveTaskPane;

			// Return if we don't have a toolbar with focus.
			//
			if ( null == itemWithFocus )
				return false;

			// Return if CTRL isn't down.
			//
			if( ( Control.ModifierKeys & Keys.Control ) != Keys.Control )
				return false;

			object toolbar = null;

			if ( ! ( itemWithFocus is Ribbon ) )
			{
				// If the tool with focus is a ToolBase, the get its parent toolbar.
				//
				if ( itemWithFocus is ToolBase )
					toolbar = this.GetRootToolbar( ( ToolBase )itemWithFocus );
				else
					toolbar = itemWithFocus as UltraToolbarBase;
			}

			else
				// If the tool with focus is the Ribbon itself, just use it as the toolbar
				//
				toolbar = this.Ribbon;

			// Return if we don't have a toolbar.
			//
			if ( null == toolbar )
				return false;

			// If moving forward we want to start with the next toolbar in the collection,
			// otherwise start with the previous.
			//
			bool movingForward = 0 == ( Control.ModifierKeys & Keys.Shift );
			int direction = movingForward ? 1 : -1;

			// Add the ribbon to the end of the list of toolbars we are going to index through,
			// if we have a ribbon and it's visible.
			//
			ArrayList toolbars = new ArrayList( this.Toolbars );

			if ( this.HasRibbon && this.Ribbon.VisibleResolved )
				toolbars.Add( this.Ribbon );

			// Get a count of the toolbars.
			//
			int toolbarCount = toolbars.Count;

			// Get the index of the toolbar that has focus.
			//
			int index = toolbars.IndexOf( toolbar );

			// Offset the index so that the loop starts with the adjacent toolbar.
			//
			index += direction + toolbarCount;

			// Navigate through each toolbar until we find one that can have focus.
			//
			for ( int i = 0; i < toolbarCount - 1; i++ )
			{
				object target = toolbars[ index % toolbarCount ];

				UltraToolbarBase targetToolBar = target as UltraToolbarBase;

				// If this is a toolbar and visible, then evaluate it.
				//
				if ( null != targetToolBar )
				{
					if ( targetToolBar.VisibleResolved )
					{
						// Get the next/previous tool which can have focus.
						//
						ToolBase tool = targetToolBar.Tools.GetNextTool( null, true, true, true, false );

						if ( null != tool )
						{
							// Notify the ribbon to reset since were going to focus another item.
							//
							if ( toolbar is Ribbon )
								( ( Ribbon )toolbar ).ClearItemWithFocus( );

							this.CloseAllOpenToolbarSubmenus( );

							// If the toolbar is the task pane, then let that control the focus.
							//
							if ( targetToolBar is UltraTaskPaneToolbar )
							{
								// Make sure the ToolOwnerWithCapture and ActiveTool is set to
								// null before the task pane is activated.
								//
								this.ToolOwnerWithCapture = null;
								this.ActiveTool = null;
								( ( UltraTaskPaneToolbar )targetToolBar ).Activate( false );
							}
							else
							{
								// Set the ToolOnwnerWithCapture and Active tools so that
								// the new toolbar gets focus.
								//
								this.ToolOwnerWithCapture = targetToolBar;
								this.ActiveTool = tool;
							}
							return true;
						}
					}
				}
					// If the targetToolBar is null but the target is a ribbon, then we need to set focus to
					// the ribbon
				else if ( target is Ribbon )
				{
					// A ribbon target takes focus through its own toggle, without a tool being
					// looked up.
					this.Ribbon.ToggleItemWithFocus( );
					return true;
				}


				// Move the index in the direction of travel.
				//
				index += direction;
			}

			// If we didn't find a toolbar to navigate to, then return false;
			//
			return false;
		}

		#endregion //Extra implementation





	}
	#endregion //UltraToolbarsManager
}
