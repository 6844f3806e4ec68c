/*
 * Subclasses the form that hosts the toolbars manager's dock areas so that the form can show a
 * custom-drawn caption and frame in place of the standard Windows one. While the subclasser is
 * active, WndProcImpl filters the form's messages. Depending on the message, it may pass it to the
 * base procedure with some style bits briefly removed. It may rewrite the size and position
 * structures that Windows passes in LParam. It may record state on the owning manager, or swallow
 * the message. Several flags pass information from one message to a later one: WM_SHOWWINDOW and
 * designer size changes arm a correction that WM_WINDOWPOSCHANGING consumes through
 * ShouldFixSizeOnNextWindowPosChanging, and WM_NCCALCSIZE on glass stores a height correction that
 * the next WM_WINDOWPOSCHANGING applies once. A small helper form closes itself when a popup
 * tool's drop-down closes up.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager Class

	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region FormSubClasser private class

		private partial class FormSubClasser : NativeWindow
		{
			/// <summary>
			/// Standard Win32 message identifiers that WndProcImpl switches on.
			/// </summary>
			private const int WM_CREATE				= 0x0001;
			private const int WM_DESTROY			= 0x0002;
			private const int WM_SETTEXT			= 0x000C;
			private const int WM_PAINT				= 0x000F;
			private const int WM_ERASEBKGND			= 0x0014;
			private const int WM_SHOWWINDOW			= 0x0018;
			private const int WM_SETCURSOR			= 0x0020;
			private const int WM_GETMINMAXINFO		= 0x0024;
			private const int WM_WINDOWPOSCHANGING	= 0x0046;
			private const int WM_WINDOWPOSCHANGED	= 0x0047;
			private const int WM_STYLECHANGED		= 0x007D;
			private const int WM_SETICON			= 0x0080;
			private const int WM_NCCALCSIZE			= 0x0083;
			private const int WM_NCHITTEST			= 0x0084;
			private const int WM_NCPAINT			= 0x0085;
			private const int WM_NCACTIVATE			= 0x0086;
			private const int WM_NCLBUTTONDOWN		= 0x00A1;
			private const int WM_NCLBUTTONDBLCLK	= 0x00A3;
			private const int WM_NCRBUTTONUP		= 0x00A5;
			private const int WM_NCUAHDRAWCAPTION	= 0x00AE;
			private const int WM_NCUAHDRAWFRAME		= 0x00AF;
			private const int WM_SYSCOMMAND			= 0x0112;
			private const int WM_INITMENUPOPUP		= 0x0117;
			private const int WM_UNINITMENUPOPUP	= 0x0125;
			private const int WM_QUERYUISTATE		= 0x0129;
			private const int WM_MDIACTIVATE		= 0x0222;
			private const int WM_ENTERSIZEMOVE		= 0x0231;
			private const int WM_EXITSIZEMOVE		= 0x0232;
			private const int WM_POPUPSYSTEMMENU	= 0x0313;
			private const int WM_PRINT				= 0x0317;

			/// <summary>
			/// Indexes passed to GetWindowLong and SetWindowLong to select the window style or the
			/// extended style.
			/// </summary>
			private const int GWL_STYLE				= -16;
			private const int GWL_EXSTYLE			= -20;

			/// <summary>
			/// WS_VISIBLE and WS_CAPTION are the bits CallWndProcBaseWithoutBits strips;
			/// WM_STYLECHANGED compares only the three caption-button bits.
			/// </summary>
			private const int WS_VISIBLE			= 0x10000000;
			private const int WS_CAPTION			= 0x00C00000;
			private const int WS_SYSMENU			= 0x00080000;
			private const int WS_MINIMIZEBOX		= 0x00020000;
			private const int WS_MAXIMIZEBOX		= 0x00010000;

			/// <summary>
			/// Hit-test codes; HTCAPTION is also compared with the wParam of non-client mouse
			/// messages.
			/// </summary>
			private const int HTCLIENT				= 1;
			private const int HTCAPTION				= 2;
			private const int HTMINBUTTON			= 8;
			private const int HTMAXBUTTON			= 9;
			private const int HTCLOSE				= 20;

			/// <summary>
			/// System command values; WM_SYSCOMMAND masks off the low four bits of wParam before
			/// comparing, because Windows uses those bits internally.
			/// </summary>
			private const int SC_KEYMENU			= 0xF100;
			private const int SC_MOUSEMENU			= 0xF090;

			/// <summary>
			/// WINDOWPOS flag meaning cx and cy are to be ignored; it is tested before any size
			/// edit and forced on while the region updates.
			/// </summary>
			private const uint SWP_NOSIZE			= 0x0001;

			/// <summary>
			/// WM_PRINT flag requesting the non-client area; it is removed so the standard frame is
			/// not printed.
			/// </summary>
			private const int PRF_NONCLIENT			= 0x0002;

			/// <summary>
			/// Compared against the high word of lParam in WM_INITMENUPOPUP and WM_UNINITMENUPOPUP.
			/// </summary>
			private const int MF_DEFAULT			= 0x1000;
			private const int MF_SYSMENU			= 0x2000;

			/// <summary>
			/// When not active, every message goes straight to the final base call. Cases that
			/// return have already called the base procedure themselves or deliberately suppressed
			/// it. Cases that break fall through to the single base.WndProc at the end, possibly
			/// with an altered message.
			/// </summary>
			private void WndProcImpl( ref Message m )
			{
				if (this.active)
				{
					switch( m.Msg )
					{
						// WM_CREATE enables the WM_NCCALCSIZE correction, and WM_DESTROY clears
						// both correction flags so a recreated handle starts unarmed.
						case WM_CREATE:
							correctFormSizeInNCCalcSize = true;
							break;
						case WM_DESTROY:
							correctFormSizeInNCCalcSize = false;
							correctFormSizeInWindowPosChanging = false;
							break;
						// While a designer loads a form that inherits the manager from a base
						// form, the next WM_WINDOWPOSCHANGING shrinks the proposed size by the
						// frame.
						case WM_QUERYUISTATE:
							if ( DesignMode && IsDesignerLoading && IsManagerDefinedOnBaseForm )
								correctFormSizeInWindowPosChanging = true;
							break;
						// A nonzero wParam means the window is being shown. During designer load,
						// a count of 1 makes ShouldFixSizeOnNextWindowPosChanging return true once
						// more, so a second WM_WINDOWPOSCHANGING is also corrected; the matching
						// auto-scale count allows a third, checked one.
						case WM_SHOWWINDOW:
							if ( m.WParam != IntPtr.Zero 
								&& DesignMode && IsManagerDefinedOnBaseForm )
							{
								correctFormSizeInWindowPosChanging = true;

								if ( this.IsDesignerLoading )
								{
									this.correctFormSizeInWindowPosChangingCount = 1;
									this.performAutoScaleBaseSizeCheckCount = this.correctFormSizeInWindowPosChangingCount;
								}
							}
							break;
						// Text changes are processed with WS_CAPTION removed so the default
						// procedure does not paint a standard caption over the custom one.
						case WM_SETTEXT:
							CallWndProcBaseWithoutCaption( ref m );
							return;
						// When the manager blocks MDI parent painting, WM_PAINT is answered with
						// zero and never reaches the base procedure.
						case WM_PAINT:
							if ( this.toolbarsManager.PreventMdiParentPaintProcessing )
							{
								m.Result = IntPtr.Zero;
								return;
							}
							break;
						// A blocked erase is first recorded through
						// UpdateMdiParentInvalidationFlags so the manager knows an erase was
						// skipped, then it is swallowed.
						case WM_ERASEBKGND:
							if ( this.toolbarsManager.PreventMdiParentPaintProcessing )
							{
								this.toolbarsManager.UpdateMdiParentInvalidationFlags( WmPaintEvents.WM_ERASEBKGND );
								m.Result = IntPtr.Zero;
								return;
							}
							break;
						case WM_NCHITTEST:
						{
							// The default hit test runs first, so m.Result holds the standard code
							// unless one of the overrides below replaces it.
							base.WndProc( ref m );

							if ( toolbarsManager.Ribbon.IsOnGlassArea )
							{
								int hitTestResult;
								NativeWindowMethods.DwmDefWindowProc( this.Handle, (uint)m.Msg, m.WParam, m.LParam, out hitTestResult );

								// Let the desktop window manager handle its own caption buttons.
								if ( 
									HTCLOSE == hitTestResult 
									|| HTMINBUTTON == hitTestResult 
									|| HTMAXBUTTON == hitTestResult 
									)
								{
									m.Result = new IntPtr( hitTestResult );
									return;
								}
							}

							// The code stored on the manager is read and reset to 0, so each
							// stored value affects at most one hit test. It replaces the default
							// only for a non-Standard display style, outside tabbed MDI, with a
							// Form container; for example, a stored 2 (HTCAPTION) lets the custom
							// caption drag the form.
							int ncHitTestResult = toolbarsManager.LastNCHitTestCode;
							toolbarsManager.LastNCHitTestCode = 0;

							FormDisplayStyle style = toolbarsManager.currentFormDisplayStyle;

							if ( FormDisplayStyle.Standard == style || 0 == ncHitTestResult 
								|| toolbarsManager.IsTabbedMdiChild	)
								return;

							Form parentForm = toolbarsManager.DockWithinContainer as Form;
							if ( null == parentForm )
								return;
							
							m.Result = new IntPtr( ncHitTestResult );
							return;
						}
						case WM_NCCALCSIZE:
						{
							// First stage, armed by WM_CREATE and skipped for the Standard style.
							// A zero wParam means lParam is a plain RECT, which is shrunk by the
							// frame size from GetNonClientSize. For example, 800x600 with a 16x39
							// frame becomes 784x561.
							if ( correctFormSizeInNCCalcSize 
								&& FormDisplayStyle.Standard != toolbarsManager.FormDisplayStyleResolved )
							{
								if ( m.WParam == IntPtr.Zero )
								{
									// check the MSDN doc for WM_NCCALCSIZE
									NativeWindowMethods.RECT rect = (NativeWindowMethods.RECT)m.GetLParam( typeof( NativeWindowMethods.RECT ) );
									Size nonClentSize = this.GetNonClientSize( rect.Rect.Size );
									rect.right -= nonClentSize.Width;
									rect.bottom -= nonClentSize.Height;
									Marshal.StructureToPtr( rect, m.LParam, false );

									// The form is resized to the shrunk rectangle with the
									// WM_WINDOWPOSCHANGING correction switched off, so that size
									// is not reduced by the frame a second time. The finally block
									// restores the flag even if setting Size throws.
									bool oldCorrectFormSizeInWindowPosChanging = this.correctFormSizeInWindowPosChanging;
									try
									{
										this.correctFormSizeInWindowPosChanging = false;
										this.form.Size = rect.Rect.Size;
									}
									finally
									{
										this.correctFormSizeInWindowPosChanging = oldCorrectFormSizeInWindowPosChanging;
									}
								}
								else if ( ! this.DesignMode )
								{
									// With a nonzero wParam outside design mode, the WINDOWPOS
									// that NCCALCSIZE_PARAMS points to has its cx and cy reduced
									// by the frame size instead.
									NativeWindowMethods.NCCALCSIZE_PARAMS textRect = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
									NativeWindowMethods.WINDOWPOS pos = (NativeWindowMethods.WINDOWPOS)Marshal.PtrToStructure( textRect.ptrWindowPos, typeof( NativeWindowMethods.WINDOWPOS ) );
									Size nonClentSize = this.GetNonClientSize( new Size( pos.cx, pos.cy ) );
									pos.cx -= nonClentSize.Width;
									pos.cy -= nonClentSize.Height;
									Marshal.StructureToPtr( pos, textRect.ptrWindowPos, false );
								}
							}
							
							// Second stage. It applies only when wParam is 1, so the params
							// structure is valid, and the form is not minimized. The parameters
							// are read before base processing, so textRect keeps the proposed
							// window rectangle, and base.WndProc then writes the default client
							// rectangle into lParam.
							if ( this.toolbarsManager.currentFormDisplayStyle != FormDisplayStyle.Standard )
							{
								Form parentForm = toolbarsManager.DockWithinContainer as Form;
								FormWindowState parentFormWindowState = NativeWindowMethods.GetWindowState( parentForm );

								// If the parent form is minimized then don't perform the correction.
								//
								if ( null != parentForm 
									&& ( 1 == m.WParam.ToInt64( ) && FormWindowState.Minimized != parentFormWindowState ) )
								{
									NativeWindowMethods.NCCALCSIZE_PARAMS textRect = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
									base.WndProc( ref m );

									// For a maximized MDI child, the default client rectangle is
									// re-read and widened by the border width on every side. It is
									// written back at the end, so with a width of 4, a client
									// rectangle of (4,30,796,596) becomes (0,26,800,600).
									if ( parentForm.IsMdiChild && FormWindowState.Maximized == parentFormWindowState )
									{
										textRect = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );

										int formSizingBorderWidth = this.toolbarsManager.RoundedFormBorderWidth;
										textRect.rectProposed.left -= formSizingBorderWidth;
										textRect.rectProposed.top -= formSizingBorderWidth;
										textRect.rectProposed.right += formSizingBorderWidth;
										textRect.rectProposed.bottom += formSizingBorderWidth;
									}
									else
									{
										if ( this.toolbarsManager.Ribbon.IsOnGlassArea )
										{
											// On glass, oldTextRect is the default client
											// rectangle after base processing. Its top is raised
											// to the original window top, so the client area
											// covers the caption while keeping the default side
											// and bottom borders.
											NativeWindowMethods.NCCALCSIZE_PARAMS oldTextRect = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );

											if ( FormWindowState.Normal == parentFormWindowState )
											{
												// In the Normal state, the height removed by the
												// default caption is stored for the next
												// WM_WINDOWPOSCHANGING. For example, a window top of
												// 100 and a client top of 131 store 31. The
												// ignore-on-restore flag suppresses this once and is
												// then cleared, while the suspend flag suppresses it
												// for as long as it is set.
												if ( this.ignoreWindowHeightCorrectionOnRestore || this.suspendWindowHeightCorrection )
												{
													this.windowHeightCorrection = 0;
													if ( this.ignoreWindowHeightCorrectionOnRestore )
														this.ignoreWindowHeightCorrectionOnRestore = false;
												}
												else
												{
													this.windowHeightCorrection = oldTextRect.rectProposed.top - textRect.rectProposed.top;
												}
											}
											else
												this.windowHeightCorrection = 0;

											if ( FormWindowState.Maximized == parentFormWindowState )
												oldTextRect.rectProposed.bottom -= 1;
											oldTextRect.rectProposed.top = textRect.rectProposed.top;

											Marshal.StructureToPtr( oldTextRect, m.LParam, false );

											return;
										}
										else if ( Environment.OSVersion.Version.Major > 5 
											&& FormWindowState.Maximized == parentFormWindowState 
											&& ! NativeWindowMethods.IsDWMCompositionEnabled )
										{
											// The height of the non client area doesn't match the caption area height 
											// so adjust the area occupied by the non-client area of the maximized form.
											//
											int formSizingBorderWidth = this.toolbarsManager.RoundedFormBorderWidth;
											NativeWindowMethods.NCCALCSIZE_PARAMS newTextRect = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
											newTextRect.rectProposed.bottom -= 1;
											newTextRect.rectProposed.top = textRect.rectProposed.top + formSizingBorderWidth;
											newTextRect.rectProposed.left -= formSizingBorderWidth;
											newTextRect.rectProposed.right += formSizingBorderWidth;
											Marshal.StructureToPtr( newTextRect, m.LParam, false );

											return;
										}
									}

									// For a maximized top-level form that is not an MDI child, the
									// default client rectangle keeps its sides but starts at the
									// window top, and its bottom is reduced by 1.
									if ( FormWindowState.Maximized == parentFormWindowState && ! parentForm.IsMdiChild )
									{
										NativeWindowMethods.NCCALCSIZE_PARAMS newTextRect = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
										newTextRect.rectProposed.bottom -= 1;
										newTextRect.rectProposed.top = textRect.rectProposed.top;
										Marshal.StructureToPtr( newTextRect, m.LParam, false );

										return;
									}
									
									// In all remaining cases, the pre-base rectangle is written
									// back, making the client area equal to the whole proposed
									// window rectangle so that no standard frame is left.
									Marshal.StructureToPtr( textRect, m.LParam, false );
									return;
								}
								break;
							}
							break;
						}
						case WM_NCLBUTTONDBLCLK:
							// Treat a double click on the caption of a fixed form as a single click.
							//
							if ( HTCAPTION == m.WParam.ToInt32( ) 
								&& FormDisplayStyle.RoundedFixed == this.toolbarsManager.currentFormDisplayStyle )
							{
								// The switch has already chosen this case, so the rewritten
								// message goes straight to the final base call and skips the
								// caption handling of the WM_NCLBUTTONDOWN case.
								m.Msg = WM_NCLBUTTONDOWN;
							}
							break;

						case WM_GETMINMAXINFO:
						{
							// The default procedure fills MINMAXINFO first. Only the minimum
							// tracking size is then raised, and only in the Normal state; Math.Max
							// keeps the system minimum if it is larger. The message returns here
							// because the base procedure has already run.
							base.WndProc( ref m );

							Form parentForm = this.toolbarsManager.DockWithinContainer as Form;

							if ( null != parentForm )
							{
								NativeWindowMethods.MINMAXINFO minmaxInfo = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure( m.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );

								if ( NativeWindowMethods.GetWindowState( parentForm ) == FormWindowState.Normal )
								{
									Size minSize = this.CalculateMinSize();
									minmaxInfo.ptMinTrackSize.X = Math.Max( minmaxInfo.ptMinTrackSize.X, minSize.Width );
									minmaxInfo.ptMinTrackSize.Y = Math.Max( minmaxInfo.ptMinTrackSize.Y, minSize.Height );
								}

								Marshal.StructureToPtr( minmaxInfo, m.LParam, false );
							}

							return;
						}
						case WM_NCUAHDRAWCAPTION:
						case WM_NCUAHDRAWFRAME:

							// Both messages are answered with zero and never reach the base
							// procedure.
							m.Result = IntPtr.Zero;
							return;

						case WM_SYSCOMMAND:
							{
								// When ShowSystemMenu(false, form) reports that it showed the
								// manager's own menu, the keyboard or mouse menu command is
								// consumed; otherwise it continues to the default handling.
								int value = m.WParam.ToInt32() & 0xfff0;

								//	SC_KEYMENU or SC_MOUSEMENU
								if ( ( SC_KEYMENU == value || SC_MOUSEMENU == value ) &&
									this.toolbarsManager.ShowSystemMenu( false, this.form ) )
								{
									m.Result = IntPtr.Zero;
									return;
								}
							}							

							break;

						case WM_SETCURSOR:
							{
								// The low word of lParam is the hit-test code; the cast to short
								// keeps negative codes negative. The special path runs only for
								// this window itself, outside the client area, in the Normal
								// state, and when the non-client area is not themed.
								int val = m.LParam.ToInt32( );
								int eventKind = (short)( val & 0xffff );

								if ( m.WParam == m.HWnd && eventKind != HTCLIENT &&
									FormWindowState.Normal == this.form.WindowState && 
									( ! ( XPThemes.IsThemeActive && XPThemes.NonClientAreaThemed ) ) )
								{
									// Keep the system from painting the caption over the one we draw.
									//
									CallWndProcBaseWithoutCaption( ref m );
									return;
								}
								
								break;
							}

						case WM_NCACTIVATE:
							// Activation is recorded before anything else. A minimized form or a
							// ribbon on glass takes the plain base path at the end.
							this.toolbarsManager.IsApplicationActive = m.WParam != IntPtr.Zero;

							if ( FormWindowState.Minimized == this.form.WindowState || this.toolbarsManager.Ribbon.IsOnGlassArea )
								break;

							// The default activation handling runs with WS_VISIBLE cleared for the
							// duration of the call, and the original style is restored afterwards.
							this.CallWndProcBaseWithoutBits( ref m, WS_VISIBLE );
						
							// Invalidate the form and its children so the caption area is repainted 
							// in the new activation state.
							//
							this.form.Invalidate( true );
							return;

						case WM_MDIACTIVATE:
							// For a tabbed MDI child, the caption is stripped only when wParam
							// carries this window's own handle; other activations take the plain
							// path.
							if ( this.toolbarsManager.IsTabbedMdiChild && m.WParam == m.HWnd )
							{
								this.CallWndProcBaseWithoutCaption( ref m );
								return;
							}
							break;

						case WM_STYLECHANGED:
						{
							NativeWindowMethods.STYLESTRUCT styleStruct = (NativeWindowMethods.STYLESTRUCT)m.GetLParam( typeof( NativeWindowMethods.STYLESTRUCT ) );
							int captionButtonStyles = WS_SYSMENU | WS_MINIMIZEBOX | WS_MAXIMIZEBOX;
							// Only a GWL_STYLE change that alters WS_SYSMENU, WS_MINIMIZEBOX or
							// WS_MAXIMIZEBOX reacts. The caption area is always dirtied. Toggling
							// only the maximize box while the system menu stays on stops here, but
							// removing every button or the system menu also dirties the caption
							// height and the dock area's child elements.
							if ( NativeWindowMethods.AreBitsPresent( m.WParam, GWL_STYLE ) &&
								( styleStruct.styleOld & captionButtonStyles ) !=
								( styleStruct.styleNew & captionButtonStyles ) )
							{
								// When the caption buttons are hidden or shown, we need to update the
								// position of the buttons on the ribbon and repaint the area.
								//
								this.toolbarsManager.Ribbon.DirtyCaptionArea( );
								this.toolbarsManager.Ribbon.DirtyRibbonCaptionElement( );

								if ( ( styleStruct.styleOld & captionButtonStyles ) != 0 && 
									( styleStruct.styleNew & captionButtonStyles ) != 0 &&
									( styleStruct.styleOld & WS_SYSMENU ) != 0 && 
									( styleStruct.styleNew & WS_SYSMENU ) != 0 )
								{
									break;
								}

								this.toolbarsManager.Ribbon.Metrics.Dirty( Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetricsFlags.CaptionAreaHeight );

								UltraToolbarsDockArea ribbonContainer = this.toolbarsManager.Ribbon.RibbonContainer;
								// Child elements are left alone when there is no ribbon container
								// or the manager is updating.
								if ( null == ribbonContainer || this.toolbarsManager.IsUpdating )
									break;

								ribbonContainer.DirtyChildElements( );
							}

							break;
						}

						case WM_SETICON:
							
							// Both branches process the icon change without the caption. When a
							// caption system menu exists, it is also flagged for rebuilding and
							// the caption is redrawn.
							if ( null != this.toolbarsManager.captionSystemMenu )
							{
								CallWndProcBaseWithoutCaption( ref m );
							
								this.toolbarsManager.isCaptionSystemMenuDirty = true;
								this.toolbarsManager.Ribbon.DirtyCaptionArea( );
								this.toolbarsManager.Ribbon.DirtyRibbonCaptionElement( );
							}
							else
							{
								CallWndProcBaseWithoutCaption( ref m );
							}
							
							return;

						case WM_NCLBUTTONDOWN: 
						case WM_POPUPSYSTEMMENU:
							// Caption clicks and system menu pop-ups are stripped of the caption
							// unless the form is minimized, in which case they take the plain
							// path.
							if ( FormWindowState.Minimized != NativeWindowMethods.GetWindowState( this.form ) )
							{
								CallWndProcBaseWithoutCaption( ref m );
								return;
							}
							break;

						case WM_INITMENUPOPUP:
						case WM_UNINITMENUPOPUP:
						{
							// The high word of lParam is compared with the two flag values; init
							// and uninit are handled identically.
							int menuFlags = ( m.LParam.ToInt32( ) >> 16 ) & 0xffff;
							if ( MF_SYSMENU == menuFlags || MF_DEFAULT == menuFlags )
							{
								CallWndProcBaseWithoutCaption( ref m );
								return;
							}
							break;
						}

						case WM_WINDOWPOSCHANGED:
						{
							// The default handling runs first. In design mode, a change that
							// includes a resize, meaning SWP_NOSIZE is clear, recomputes the form
							// region, while a move alone does not.
							base.WndProc( ref m );

							if ( this.toolbarsManager.IsDesignMode )
							{
								NativeWindowMethods.WINDOWPOS windowPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam( typeof( NativeWindowMethods.WINDOWPOS ) );
								if ( 0 == ( windowPos.flags & SWP_NOSIZE ) )
								{
									toolbarsManager.UpdateFormRegion( );
								}
							}

							// If we've gone into a non-restored state, need to layout
							// the form before repainting it.
							//
							if ( this.needsLayoutWhenRestored && FormWindowState.Minimized != this.form.WindowState )
							{
								this.needsLayoutWhenRestored = false;
								this.form.PerformLayout();
							}

							return;
						}

						case WM_NCRBUTTONUP:
						{
							// Non-client lParam holds screen coordinates, so the point is used
							// directly to drop the menu below an empty exclusion rectangle on the
							// ribbon container.
							base.WndProc( ref m );

							// Show the caption system menu when the caption is right clicked.
							//
							if ( HTCAPTION == m.WParam.ToInt32( ) && toolbarsManager.Ribbon.IsCaptionAreaVisible && null != toolbarsManager.CaptionSystemMenu )
							{
								Point pt = ToolbarsManagerUtilities.PointFromLParam( m.LParam );
								SystemMenuTool captionSystemMenu = toolbarsManager.CaptionSystemMenu;

								captionSystemMenu.DropDown( this.toolbarsManager.Ribbon.RibbonContainer, pt, Rectangle.Empty, DropDownPosition.BelowExclusionRect, false, true, this.toolbarsManager.RightAlignedMenusResolved, true, null );
							}

							return;
						}

						case WM_WINDOWPOSCHANGING:
						{
							// Three edits are applied in order, and each re-reads lParam so that
							// it sees the earlier writes. In the first, the armed flag is consumed
							// and re-armed only if ShouldFixSizeOnNextWindowPosChanging returns
							// true; the proposed size is then shrunk by the frame, unless
							// SWP_NOSIZE is set.
							if ( this.correctFormSizeInWindowPosChanging 
								&& ! this.toolbarsManager.updatingFormRegion 
								&& FormDisplayStyle.Standard != this.toolbarsManager.FormDisplayStyleResolved )
							{
								this.correctFormSizeInWindowPosChanging = this.ShouldFixSizeOnNextWindowPosChanging;

								NativeWindowMethods.WINDOWPOS windowPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam( typeof( NativeWindowMethods.WINDOWPOS ) );
								if ( 0 == ( windowPos.flags & SWP_NOSIZE ) )
								{
									Size nonClentSize = this.GetNonClientSize( new Size( windowPos.cx, windowPos.cy ) );
									windowPos.cx -= nonClentSize.Width;
									windowPos.cy -= nonClentSize.Height;
									Marshal.StructureToPtr( windowPos, m.LParam, false );
								}
							}

							// The height stored by glass WM_NCCALCSIZE is applied once, in the
							// Normal state, and is cleared whether or not it was used. For
							// example, cy 600 minus 31 gives 569, while a cy at or below the
							// correction is left unchanged.
							if ( 0 != this.windowHeightCorrection && FormWindowState.Normal == NativeWindowMethods.GetWindowState( this.form ) )
							{
								NativeWindowMethods.WINDOWPOS correctedPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam( typeof( NativeWindowMethods.WINDOWPOS ) );
								if ( correctedPos.cy > this.windowHeightCorrection )
								{
									correctedPos.cy -= this.windowHeightCorrection;
									Marshal.StructureToPtr( correctedPos, m.LParam, false );
								}

								this.windowHeightCorrection = 0;
							}

							// Don't let the form be resized while its region is being updated.
							//
							if ( this.toolbarsManager.updatingFormRegion )
							{
								NativeWindowMethods.WINDOWPOS regionPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam( typeof( NativeWindowMethods.WINDOWPOS ) );
								if ( 0 == ( regionPos.flags & SWP_NOSIZE ) )
								{
									regionPos.flags |= SWP_NOSIZE;
									Marshal.StructureToPtr( regionPos, m.LParam, false );
								}
							}

							base.WndProc( ref m );
							return;
						}

						case WM_ENTERSIZEMOVE:
							// isInResize marks the modal size or move loop. Entered elements on
							// the dock areas are refreshed on both entry and exit, and both
							// messages still reach the base procedure.
							this.toolbarsManager.isInResize = true;
							this.toolbarsManager.RefreshEnteredElementsOnDockAreas( );
							break;

						case WM_EXITSIZEMOVE:
							this.toolbarsManager.isInResize = false;
							this.toolbarsManager.RefreshEnteredElementsOnDockAreas( );
							break;

						case WM_PRINT:
							if ( NativeWindowMethods.AreBitsPresent( m.LParam, PRF_NONCLIENT ) 
								&& FormWindowState.Minimized != this.form.WindowState )
							{
								// Only the non-client flag is removed; the rest of the print
								// request continues to the base procedure.
								m.LParam = NativeWindowMethods.RemoveBits( m.LParam, PRF_NONCLIENT );
							}
							break;

						default:
							break;
					}
				}

				base.WndProc (ref m);
			}

			/// <summary>
			/// Calls the NativeWindow's wndproc with the specified bits of the Window style removed.
			/// </summary>
			/// <param name="excludedBits">Bits of the window style to remove before invoking the base.WndProc</param>
			private void CallWndProcBaseWithoutBits( ref Message m, int excludedBits )
			{
				// On glass, the style is not touched. Otherwise the style is read, the bits are
				// removed, and it is written only if that changed something. The base procedure
				// runs, and the original value is then written back, so the bits are absent only
				// for the duration of this one call.
				if ( toolbarsManager.Ribbon.IsOnGlassArea )
				{
					base.WndProc( ref m );
					return;
				}

				IntPtr styleVal = NativeWindowMethods.GetWindowLong( m.HWnd, GWL_STYLE );
				IntPtr newVal = NativeWindowMethods.RemoveBits( styleVal, excludedBits );

				if ( newVal != styleVal )
					NativeWindowMethods.SetWindowLong( m.HWnd, GWL_STYLE, newVal );

				base.WndProc( ref m );

				if ( newVal != styleVal )
					NativeWindowMethods.SetWindowLong( m.HWnd, GWL_STYLE, styleVal );
			}

			/// <summary>
			/// Calls the NativeWindow's wndproc with the WS_CAPTION style removed.
			/// </summary>
			private void CallWndProcBaseWithoutCaption( ref Message m )
			{
				this.CallWndProcBaseWithoutBits( ref m, WS_CAPTION );
			}

			/// <summary>
			/// Left and Top docked controls accumulate in westSize, while Right and Bottom controls
			/// accumulate in eastSize. Hidden controls and Fill or None docking are ignored. For
			/// example, Left widths of 200 and 50 with a Right width of 100 give max(250,100)+4 =
			/// 254 for a border width of 4. The width is finally raised to at least the ribbon's
			/// minimum caption area width.
			/// </summary>
			private Size CalculateMinSize()
			{
				Size westSize, eastSize;
				westSize = eastSize = Size.Empty;

				// determine the minimum size based on the form's docked controls
				Control.ControlCollection controls = this.form.Controls;
				int count;
				count			= controls.Count;

				for (int i = 0; i < count; i++)
				{
					Control ctrl;
					ctrl = controls[i];

					if (ctrl.Visible == false)
						continue;

					switch (ctrl.Dock)
					{
						case DockStyle.Left:
							westSize.Width	+= ctrl.Size.Width;
							break;
						case DockStyle.Right:
							eastSize.Width	+= ctrl.Size.Width;
							break;
						case DockStyle.Top:
							westSize.Height += ctrl.Size.Height;
							break;
						case DockStyle.Bottom:
							eastSize.Height += ctrl.Size.Height;
							break;
						default:
							break;
					}
				}

				Size minSize;
				minSize = Size.Empty;
				int formSizingBorderWidth = this.toolbarsManager.RoundedFormBorderWidth;

				minSize.Width = Math.Max(westSize.Width, eastSize.Width) + formSizingBorderWidth;
				minSize.Height = Math.Max(westSize.Height, eastSize.Height) + formSizingBorderWidth;

				// Calculate the minimum width within which the ribbon container can display
				// itself.
				//
				int minRibbonContainerWidth = toolbarsManager.Ribbon.Metrics.MinimumCaptionAreaWidth;
				minSize.Width = Math.Max( minSize.Width, minRibbonContainerWidth );

				return minSize;
			}

			/// <summary>
			/// If the correction is already armed, the counter is incremented so one more
			/// WM_WINDOWPOSCHANGING is corrected later; otherwise the correction is simply armed.
			/// </summary>
			private void FixSizeOnNextWindowPosChanging()
			{
				if (this.correctFormSizeInWindowPosChanging)
				{
					this.correctFormSizeInWindowPosChangingCount++;
					return;
				}
				
				this.correctFormSizeInWindowPosChanging = true;
			}

			/// <summary>
			/// AdjustWindowRectEx grows a client rectangle to the window rectangle for the current
			/// style, extended style and menu, so the difference is the frame. For example, 800x600
			/// growing to 816x639 returns 16x39. A SecurityException yields Size.Empty, so callers
			/// subtract nothing.
			/// </summary>
			private Size GetNonClientSize(Size clentSize)
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT( 0, 0, clentSize.Width, clentSize.Height );

				try
				{
					int style = (int)NativeWindowMethods.GetWindowLong( this.form.Handle, GWL_STYLE ).ToInt64( );
					int exStyle = (int)NativeWindowMethods.GetWindowLong( this.form.Handle, GWL_EXSTYLE ).ToInt64( );

					NativeWindowMethods.AdjustWindowRectExApi( ref rect, style, this.FormHasMenu, exStyle );
					Size rectSize = rect.Rect.Size;
					return new Size( rectSize.Width - clentSize.Width, rectSize.Height - clentSize.Height );
				}
				catch ( System.Security.SecurityException )
				{
				}

				return Size.Empty;
			}

			/// <summary>
			/// A designer change to this form's ClientSize arms the size correction, except inside
			/// a designer transaction.
			/// </summary>
			private void OnComponentChanging(object sender, System.ComponentModel.Design.ComponentChangingEventArgs e)
			{
				System.ComponentModel.PropertyDescriptor prop = e.Member as System.ComponentModel.PropertyDescriptor;
				if ( e.Component == this.form 
					&& null != prop && "ClientSize" == prop.Name )
				{
					IDesignerHost host = this.DesignerHost;
					if ( null == host || ! host.InTransaction )
						this.FixSizeOnNextWindowPosChanging( );
				}
			}
			
			/// <summary>
			/// When the form no longer has a handle and neither it nor the manager is disposed,
			/// this flags that the handle must be assigned again and asks the manager to install
			/// its hook before the base notification runs.
			/// </summary>
			protected override void OnHandleChange()
			{
				if ( ! this.form.IsHandleCreated && !this.form.IsDisposed && !this.toolbarsManager.IsDisposed )
				{
					this.assignHandleNeeded = true;
					this.toolbarsManager.InstallHook();
				}

				base.OnHandleChange();
			}

			/// <summary>
			/// Both service lookups return null when the form has no Site.
			/// </summary>
			private System.ComponentModel.Design.IComponentChangeService ComponentChangeService
			{
				get
				{
					System.ComponentModel.ISite site = this.form.Site;
					return null != site
						? (System.ComponentModel.Design.IComponentChangeService)site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService))
						: null;
				}
			}

			private IDesignerHost DesignerHost
			{
				get
				{
					System.ComponentModel.ISite site = this.form.Site;
					return null != site
						? (IDesignerHost)site.GetService( typeof( IDesignerHost ) )
						: null;
				}
			}

			private bool DesignMode
			{
				get
				{
					System.ComponentModel.ISite site = this.form.Site;
					return null != site && site.DesignMode;
				}
			}

			/// <summary>
			/// In design mode, this is the form's own runtime type; otherwise it is that type's
			/// base type. IsManagerDefinedOnBaseForm compares the result with the type recorded by
			/// the manager.
			/// </summary>
			private Type FormBaseType
			{
				get
				{
					System.ComponentModel.ISite site = this.form.Site;
					Type formType = ((object)this.form).GetType();
					return null != site && site.DesignMode
						? formType 
						: formType.BaseType;
				}
			}

			/// <summary>
			/// Only a top-level form with a legacy menu that has at least one item counts, and the
			/// result is passed as the menu argument of AdjustWindowRectEx.
			/// </summary>
			private bool FormHasMenu
			{
				get
				{
					if (!this.form.TopLevel)
						return false;

					Menu menu = form.Menu;
					return null != menu && menu.MenuItems.Count > 0;
				}
			}

			private bool IsDesignerLoading
			{
				get
				{
					// Returns false when the form is not hosted by a designer.
					IDesignerHost host = this.DesignerHost;
					if ( null == host )
						return false;

					return host.Loading;
				}
			}

			private bool IsManagerDefinedOnBaseForm
			{
				get
				{
					return this.toolbarsManager.dockWithinContainerBaseType != this.FormBaseType;
				}
			}

			/// <summary>
			/// Reading this property consumes state. A positive correction count is decremented and
			/// returns true. Otherwise a positive auto-scale count is decremented and returns true
			/// only if the form's private autoScaleBaseSize field, read by reflection, is
			/// non-empty; any failure in that lookup yields false.
			/// </summary>
			public bool ShouldFixSizeOnNextWindowPosChanging
			{
				get
				{
					if ( this.correctFormSizeInWindowPosChangingCount > 0 )
					{
						this.correctFormSizeInWindowPosChangingCount--;
						return true;
					}

					if ( this.performAutoScaleBaseSizeCheckCount > 0 )
					{
						this.performAutoScaleBaseSizeCheckCount--;

						try
						{
							FieldInfo fieldInfo = typeof( Form ).GetField( "autoScaleBaseSize", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
							Size autoScaleBaseSize = (Size)fieldInfo.GetValue( this.form );
							if ( ! autoScaleBaseSize.IsEmpty )
								return true;
						}
						catch
						{
						}
					}

					return false;
				}
			}

		}
		#endregion FormSubClasser private class

        #region NotifyIconOwnerForm private class
        /// <summary>
        /// Subscribes to the tool's AfterToolCloseup on construction. On the first close-up it
        /// unsubscribes and closes itself, so each instance lasts for one drop-down.
        /// </summary>
        private class NotifyIconOwnerForm : Form
        {
            private PopupToolBase tool;

            internal NotifyIconOwnerForm(PopupToolBase tool)
            {
                this.tool = tool;
                this.tool.AfterToolCloseup += new ToolDropdownEventHandler(OnToolCloseUp);
            }

            private void OnToolCloseUp(object sender, ToolDropdownEventArgs e)
            {
                this.tool.AfterToolCloseup -= new ToolDropdownEventHandler(OnToolCloseUp);
                this.Close();
            }
            
        }
        #endregion NotifyIconOwnerForm private class        
    }

	#endregion // UltraToolbarsManager Class
}
