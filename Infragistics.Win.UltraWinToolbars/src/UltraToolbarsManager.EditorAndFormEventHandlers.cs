/*
 * Handles events raised by the embeddable editors hosted in tools, and by the host form, its
 * floating windows and modal forms. An edit session moves through these handlers in order. Before
 * entering edit mode, the focused control and the tool's value are saved and the tool is made
 * active. After entering, focus and capture are settled. Before exiting, the editor value is
 * validated and written to the tool, with ToolEditError raised on failure. After exiting, focus is
 * restored. The handlers share per-session fields: editorOriginalValue,
 * activeControlBeforeEditMode, isForceExitRequested, isInBeforeExitEditMode and
 * editorWantedLastKeyDown. Form handlers force edit mode to end, show or hide floating windows and
 * coordinate MDI toolbar merging.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Resources;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;

	using Infragistics.Win;
	using FontNameEditor = Infragistics.Win.FontNameEditor;
	using Infragistics.Win.Misc;
	using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win.UltraWinToolbars.Design;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinStatusBar;

	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, 
		System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Shared.IUltraLicensedComponent, Shared.Serialization.ICodeDomSerializableEX, Shared.Serialization.ICodeDomSerializable
    {
        /// <summary>
        /// Runs once the editor is in edit mode. If the editor cannot take focus itself, its
        /// hosting control is focused, and the handler stops if that ends edit mode. It then
        /// records the tool's ribbon group or toolbar as the capture owner and makes the tool
        /// active. The tool is marked as being edited only if edit mode survived that. Finally
        /// AfterToolEnterEditMode is fired.
        /// </summary>
        private void OnEditor_AfterEnterEditMode( object sender, System.EventArgs e )
        {
            this.editorWantedLastKeyDown = false;

            Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

            if ( null == editor )
                return;

            if ( !editor.IsInEditMode )
                return;

            if ( !editor.CanFocus )
            {
                if ( null != editor.ElementBeingEdited )
                {
                    try
                    {
                        // Controls sharing the manager's public key are activated and focused
                        // through the utility helpers. Any other control goes through
                        // FindForm().Activate() and Focus(). Any exception from either path is
                        // swallowed, so a failed focus attempt never stops the handler.
                        if ( DisposableObject.HasSamePublicKey( editor.ElementBeingEdited.Control.GetType() ) )
                        {
                            Form form = FindFormHelper( editor.ElementBeingEdited.Control );

                            if ( null != form )
                                ToolbarsManagerUtilities.ActivateForm( form );

                            ToolbarsManagerUtilities.FocusControl( editor.ElementBeingEdited.Control );
                        }
                        else
                        {
                            editor.ElementBeingEdited.Control.FindForm().Activate();
                            editor.ElementBeingEdited.Control.Focus();
                        }
                    }
                    catch ( Exception ) { }
                }

                // Activating a form or moving focus can end the edit session, so the edit state is
                // checked again before the tool is touched.
                if ( !editor.IsInEditMode )
                    return;
            }

            ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

            if ( null == tool )
                return;

			// Populate the font name editor's mru list with the font list tool's mru items.
			//
			FontNameEditor editor_FontNameEditor = editor as FontNameEditor;
			FontListTool fontTool = tool as FontListTool;

			if ( null != fontTool && null != editor_FontNameEditor )
			{
				// Only a font list tool edited by a font name editor gets its MRU items copied;
				// every other pairing skips this step.
				editor_FontNameEditor.MRUList = fontTool.MruItems.All;
			}

            // A ribbon group wins over a toolbar as capture owner. If the tool has neither,
            // ToolOwnerWithCapture keeps its previous value.
            if ( tool.OwnerIsRibbonGroup )
            {
                this.ToolOwnerWithCapture = tool.OwningRibbonGroup;
            }
            else if ( null != tool.OwningToolbarInternal )
            {
                this.ToolOwnerWithCapture = tool.OwningToolbarInternal;
            }

            this.InternalSetActiveTool( tool, true, true );

            // The edit state is tested again after activation, so a tool whose edit mode ended
            // during activation is not recorded as the tool being edited.
            if ( editor.IsInEditMode )
            {
                this.InternalSetToolBeingEdited( tool );
            }

            this.FireEvent( ToolbarEventIds.AfterToolEnterEditMode,	new AfterToolEnterEditModeEventArgs( tool ) );
        }

        /// <summary>
        /// Fires AfterToolCloseup for the tool that owns the editor. With a non-editor sender, any
        /// open drop-down is closed through DropDownManager and nothing is fired.
        /// </summary>
        private void OnEditor_AfterCloseup( object sender, System.EventArgs e )
		{
			Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

			if ( null == editor )
            {
				Infragistics.Win.DropDownManager.CloseDropDown( null );
                return;
            }

			if( null == editor.ElementBeingEdited )
				return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;

			this.FireEvent( ToolbarEventIds.AfterToolCloseup,
				new ToolDropdownEventArgs( tool, null ) );
		}

        /// <summary>
        /// Maps the editor back to its tool through the element's context and fires
        /// AfterToolDropdown with no extra data.
        /// </summary>
        private void OnEditor_AfterDropdown( object sender, System.EventArgs e )
		{
			Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

			if ( null == editor )
                return;

			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;

			this.FireEvent( ToolbarEventIds.AfterToolDropdown,
				new ToolDropdownEventArgs( tool, null ) );
		}

		/// <summary>
		/// Ends an edit session. Per-session state is cleared, and the editor is unhooked unless it
		/// is a shared tool editor. If a tool was being edited, exit tasks are run and focus is
		/// restored or the tool element is redrawn. The task pane toolbar is then refreshed, and
		/// AfterToolExitEditMode is fired.
		/// </summary>
		private void OnEditor_AfterExitEditMode( object sender, System.EventArgs e )
		{
			// suspend is never changed here, so DirtyChildElements receives true exactly when the
			// element is not drawing and its control has a handle.
			bool suspend = true;
			
			this.editorWantedLastKeyDown = false;

			this.editorOriginalValue = null;

			Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

			// Editors reported as shared by IsSharedToolEditor keep their handlers hooked after
			// the session; all other editors are unhooked here.
			if ( null != editor && !this.IsSharedToolEditor( editor ) )
				this.UnhookEditorEvents( editor );

			ToolBase tool = this.ToolBeingEdited;

			if ( null != tool )
			{
				this.PerformExitEditModeTasks( );

				// If the editor is back in edit mode by now, the tool stays recorded as being
				// edited.
				if ( null == editor || !editor.IsInEditMode )
					this.InternalSetToolBeingEdited( null );
				
				UIElement tool_UIElement = tool.UIElement;

                // Focus is moved only while no popup is showing; with a popup open, the tool's
                // element is redrawn instead.
                if ( null != tool && null == this.CurrentPopupControl )
                {
					// Focus is restored only when the tool's control still holds it and the dock
					// container has a window handle to select into.
					if ( null != tool_UIElement && tool_UIElement.Control.Focused &&
						null != this.DockWithinContainer && this.DockWithinContainer.IsHandleCreated )
					{
                        // Focus the control that was active before edit mode. 
                        Control targetContol = null == this.activeControlBeforeEditMode || !this.activeControlBeforeEditMode.IsAlive
                            ? null
                            : this.activeControlBeforeEditMode.Target as Control;

                        // The control must be selectable or else the Select fails silently. 
                        if ( null != targetContol && targetContol.CanSelect )
						{
                            targetContol.Select( );
						}
						else
						{
						// Fallback when the saved control is gone or cannot be selected: the next
						// control in tab order gets focus instead.
						Form mdiParentForm = this.DockWithinContainer as Form;

						// A SecurityException from SelectNextControl is ignored, leaving focus
						// where it was.
						try
						{
							// If the dock within container is an mdi parent form that has an active child,
							// set the focus to the next control in the child form.  Otherwise,
							// select the next control in the dock within container.
							// 
							const bool SCROLL_INTO_VIEW = true;
							if ( null != mdiParentForm && mdiParentForm.IsMdiContainer && null != mdiParentForm.ActiveMdiChild )
							{
								mdiParentForm.ActiveMdiChild.SelectNextControl( null, true, true, true, SCROLL_INTO_VIEW );
							}
							else
							{
								this.DockWithinContainer.SelectNextControl( null, true, true, true, SCROLL_INTO_VIEW );
							}
						}
						catch ( System.Security.SecurityException )
						{
						}
						}						
					}
				}
				else 
				{
					if ( null != tool_UIElement )
					{
						// Example: with IsDrawing false and the control's handle created, the
						// argument is true == true, which is true; while drawing, it is false.
						tool_UIElement.DirtyChildElements( ! tool_UIElement.IsDrawing && tool_UIElement.Control.IsHandleCreated == suspend );
					}
				}

				// If the last active task pane's toolbar is still active it is only invalidated;
				// otherwise VerifyActiveTaskPaneToolbar re-evaluates which toolbar is active.
				if ( this.IsTaskPaneToolbarActive( this.LastActiveTaskPane ) )
					this.InvalidateActiveTaskPaneToolbar( );
				else
					this.VerifyActiveTaskPaneToolbar( );

				this.FireEvent( ToolbarEventIds.AfterToolExitEditMode, 
					new AfterToolExitEditModeEventArgs( tool ) );
			}
		}

		/// <summary>
		/// Fires BeforeToolDropdown and copies its Cancel onto the editor's event, so a handler of
		/// the tool event can stop the list from dropping down.
		/// </summary>
		private void OnEditor_BeforeDropDown( object sender, System.ComponentModel.CancelEventArgs e )
		{
			Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

			if ( null == editor )
				return;
					
			ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( null == tool )
				return;

			BeforeToolDropdownEventArgs args1 = new BeforeToolDropdownEventArgs( tool, null );

			this.FireEvent( ToolbarEventIds.BeforeToolDropdown, args1 );

			e.Cancel = args1.Cancel;
		}

		/// <summary>
		/// Prepares a new edit session. A session still open is closed first. The focused control
		/// is saved for later restoration, and the tool is made active. Edit mode is cancelled if
		/// activation did not take or if a BeforeToolEnterEditMode handler cancels. Only an
		/// accepted session counts a click and captures the original value.
		/// </summary>
		private void OnEditor_BeforeEnterEditMode( object sender, System.ComponentModel.CancelEventArgs e )
		{
            Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

            if ( null == editor )
                return;

            ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

            if ( null == tool )
                return;

            //  Exit edit mode if we are already editing something
            //
            if ( this.toolBeingEdited != null )
                this.PerformExitEditModeTasks();

            // Store the control that was active before entering edit mode.
            //
            Control activeControlBeforeEditMode = this.ActiveControlOfActiveForm;

            // Skip the embeddable text box when storing active control
            //
            if( activeControlBeforeEditMode != null && activeControlBeforeEditMode is EmbeddableTextBox)
                activeControlBeforeEditMode = ToolbarsManagerUtilities.GetParent( activeControlBeforeEditMode );

            // A WeakReference does not keep the control alive; OnEditor_AfterExitEditMode checks
            // IsAlive before using it.
            this.activeControlBeforeEditMode = new WeakReference( activeControlBeforeEditMode );
            // Both fields are reset at the start of every session, so a value or forced-exit
            // request left from an earlier edit cannot leak into this one.
            this.editorOriginalValue = null;
            this.isForceExitRequested = false;

            // Set the active tool if not what is passed in.
			//
			if ( tool != this.ActiveTool )
			{
				// Exceptions while switching the active tool are swallowed; the comparison below
				// decides whether edit mode may continue.
				try
				{
					// The owning menu's popup, when there is one, is repainted so it reflects the
					// change of active tool.
					if ( null != tool && null != tool.OwningMenuInternal && null != tool.OwningMenuInternal.MenuAgent && null != tool.OwningMenuInternal.MenuAgent.PopupControl )
						tool.OwningMenuInternal.MenuAgent.PopupControl.Invalidate();

                    this.ActiveTool = tool;
				}
				catch
				{
				}
			}
            
            // If ActiveTool did not end up as this tool, because the setter threw or did not apply
            // it, edit mode is cancelled before BeforeToolEnterEditMode is even fired.
            e.Cancel = !( tool == this.ActiveTool );

            if ( !e.Cancel )
            {
				BeforeToolEnterEditModeEventArgs args1 = new BeforeToolEnterEditModeEventArgs( tool );

				this.FireEvent( ToolbarEventIds.BeforeToolEnterEditMode, args1 );

				e.Cancel = args1.Cancel;
            }

            if ( !e.Cancel )
            {
					// The value saved here is what RestoreOriginalValue writes back to the tool
					// when the session exits.
					tool.IncrementClickCount();

                // Save the original value before entering the edit mode.
                this.editorOriginalValue = tool.EditValue;
            }
        }

		private void OnEditor_BeforeExitEditMode( object sender, Infragistics.Win.BeforeExitEditModeEventArgs e )
		{
			// Guard against re-entrance. If a forced exit is requested while we are
			// already processing, remember it so the outer call honors it.
			// 
			if ( this.isInBeforeExitEditMode )
			{
				if ( e.IsForcingExit )
					this.isForceExitRequested = true;

				return;
			}

			// The flag is cleared in finally, so an exception in the helper cannot leave later
			// exit requests silently ignored.
			try
			{
				this.isInBeforeExitEditMode = true;
					
				this.OnEditor_BeforeExitEditModeHelper( sender, e );
			}
			finally
			{
				this.isInBeforeExitEditMode = false;
			}
		}

		/// <summary>
		/// Does the work of an exit request. It validates mask sections, writes a valid editor
		/// value to the tool and fires BeforeToolExitEditMode. If the value is invalid, it raises
		/// ToolEditError and may show a message box. A forced exit requested during the call
		/// overrides any cancel.
		/// </summary>
		private void OnEditor_BeforeExitEditModeHelper( object sender, Infragistics.Win.BeforeExitEditModeEventArgs e )
		{
            Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

            if ( null == editor )
                return;

            ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

            if ( null == tool )
                return;

            // If the editor has a masked style, validate its sections
            // when we exit edit mode.
            //
            if ( editor is Infragistics.Win.EditorWithMask )
            {
                Infragistics.Win.EditorWithMask maskedEditor = (Infragistics.Win.EditorWithMask)editor;

                int i;

                // Each mask section is validated in order; items that are not EditSectionBase are
                // skipped.
                for ( i = 0; i < maskedEditor.Sections.Count; i++ )
                {
                    Infragistics.Win.UltraWinMaskedEdit.EditSectionBase section = 
                        maskedEditor.Sections[i] as Infragistics.Win.UltraWinMaskedEdit.EditSectionBase;

                    if ( null != section )
                        section.ValidateSection( true );
                }
            }

            // If the editor is not valid then don't allow it to set the Value.
            // 
            if ( editor.IsValid )
            	tool.EditValue = editor.Value;

            // The event receives e.IsForcingExit and the negation of e.ApplyChanges.
            BeforeToolExitEditModeEventArgs args1 = new BeforeToolExitEditModeEventArgs( tool,
                e.IsForcingExit, !e.ApplyChanges );

            this.FireEvent( ToolbarEventIds.BeforeToolExitEditMode, args1 );

            e.Cancel = args1.Cancel;

			// Restoring writes back the value captured on entry and returns at once, skipping
			// value validation and ToolEditError. e.Cancel keeps whatever the handler chose.
			if( args1.RestoreOriginalValue )
			{
				tool.EditValue = this.editorOriginalValue;
				return;
			}

            if ( !e.Cancel )
            {
                string errorMessage = null;
                Exception exception = null;

                // When the editor reports an invalid value with no message, Value is read to get
                // an exception message. Example: a read that throws with message M sets
                // errorMessage to M and keeps the exception. A read that does not throw leaves the
                // message empty.
                bool isEditValueValid = editor.IsValidValue( out errorMessage );

                if ( !isEditValueValid && ( null == errorMessage || 0 == errorMessage.Length ) )
                {
                    try
                    {
                        object val = editor.Value;
					}
                    catch ( Exception exc1 )
                    {
						exception = exc1;
						errorMessage = exc1.Message;
                    }
                }

                // Check if the tool has a valid value.
                //
                if ( tool.UnderlyingTool is Infragistics.Win.UltraWinToolbars.ComboBoxTool &&
                    ( (Infragistics.Win.UltraWinToolbars.ComboBoxTool)tool.UnderlyingTool ).SelectedIndex < 0 && 
					null != editor.ElementBeingEdited &&
                    EmbeddableEditorOwner.IsNullable( editor.ElementBeingEdited.OwnerContext ) &&
                    EmbeddableEditorOwner.MustSelectFromList( editor.ElementBeingEdited.OwnerContext ) )
                    isEditValueValid = true;

                if ( !isEditValueValid )
                {
                    // The detail message, possibly null or empty, is inserted into the
                    // ToolEditErrorInvalidValue resource text.
                    errorMessage = SR.GetString( "ToolEditErrorInvalidValue", errorMessage );

                    ToolEditErrorEventArgs args2 =
                        new ToolEditErrorEventArgs( tool, e.IsForcingExit, exception, errorMessage, !e.ApplyChanges );

                    // ToolEditError handlers decide whether to restore the original value, stay in
                    // edit mode and show the message.
                    this.OnToolEditError( args2 );

                    if (args2.RestoreOriginalValue )
					{                        
						tool.EditValue = this.editorOriginalValue;
					}

                    // StayInEditMode can only turn cancellation on; when it is false, any cancel
                    // already set is kept.
                    if ( args2.StayInEditMode )
                        e.Cancel = true;

                    if ( args2.ShowErrorMessage )
                    {
                        // Set this flag to prevent The LostFocus event from causing the editing of the tool to
                        // cease thus making the editor look as if it has disappeared
                        bool storedisShowingMessageBoxState = this.isShowingMessageBox;

                        // The previous state is saved and restored rather than reset to false, so
                        // an outer message box still in progress keeps its flag set.
                        this.isShowingMessageBox = true;

                        try
                        {
                            MessageBox.Show( args2.ErrorText, SR.GetString( "ToolEditErrorMessageTitle" ), 
                                MessageBoxButtons.OK, MessageBoxIcon.Information );
                        }
                        finally
                        {
                            // Reset the flag
                            this.isShowingMessageBox = storedisShowingMessageBoxState;
                        }
                    }
                }                

                // A forced exit that arrived re-entrantly while this call ran overrides
                // cancellation, including StayInEditMode, and the request is consumed.
                if ( this.isForceExitRequested )
                {
                    this.isForceExitRequested = false;

                    ((CancelEventArgs)e).Cancel = false;
                }
            }
        }

		/// <summary>
		/// Fires ToolKeyDown for ActiveTool, which need not be the edited tool. A handled key stops
		/// here. Escape ends edit mode without applying, unless the editor needs the key. Enter
		/// clicks the tool and closes popups for menu tools.
		/// </summary>
		private void OnEditor_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
            Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;
            ToolBase tool = ( null == editor || null == editor.ElementBeingEdited ) ? null :
				editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

			// Fire ToolKeyDown event.
			//
			ToolKeyEventArgs cea = new ToolKeyEventArgs( this.ActiveTool, e.KeyData );

			this.FireEvent( ToolbarEventIds.ToolKeyDown, cea );

			if ( cea.Handled )
			{
				e.Handled = true;
				return;
			}

			//  Escape key
			//
			if ( e.KeyCode == Keys.Escape )
			{
				if ( null == editor )
					return;

				// Escape is left to the editor when it is not editing, has its list dropped down,
				// or treats the key as an input key.
				if ( !editor.IsInEditMode || editor.IsDroppedDown || editor.IsInputKey( e.KeyData ) )
					return;

                // The exit goes through the tool when the editor belongs to that tool; otherwise
                // it goes straight to the editor.
                if ( null != tool && editor == tool.Editor )
                    tool.ExitEditMode( false, false );
                else
                    editor.ExitEditMode( false, false );

                e.Handled = true;
            } 

			//	Enter key
			//
			if ( e.KeyCode == Keys.Enter )
			{
                if ( null == editor )
					return;

                if ( null == tool )
                    return;

				// Enter counts as a click and raises the tool's click handling.
				tool.IncrementClickCount();
				tool.OnToolClick();

                e.Handled = true;

				// Tools on a menu or in the application menu area close every open popup after the
				// click.
				if ( tool.OwnerIsMenuInternal || tool.OwnerIsApplicationMenuArea )
				{
                    this.PopupManager.CloseAllPopups( true );
				}
			}
		}

		/// <summary>
		/// Only fires ToolKeyPress for ActiveTool; a handled result marks the editor's key press
		/// handled.
		/// </summary>
		private void OnEditor_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			// Fire ToolKeyPress event.
			//
			ToolKeyPressEventArgs cea = new ToolKeyPressEventArgs( this.ActiveTool, e.KeyChar );

			this.FireEvent( ToolbarEventIds.ToolKeyPress, cea );

			if ( cea.Handled )
			{
				e.Handled = true;
				return;
			}
		}

        /// <summary>
        /// Only fires ToolKeyUp for ActiveTool; a handled result marks the editor's key up handled.
        /// </summary>
        private void OnEditor_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// Fire ToolKeyUp event.
			//
			ToolKeyEventArgs cea = new ToolKeyEventArgs( this.ActiveTool, e.KeyData );

			this.FireEvent( ToolbarEventIds.ToolKeyUp, cea );

			if ( cea.Handled )
			{
				e.Handled = true;
				return;
			}
		}

        /// <summary>
        /// Forwards an editor selection change to the tool that owns the edited element; it does
        /// nothing when there is no element or tool.
        /// </summary>
        private void OnEditor_SelectionChanged( object sender, System.EventArgs e )
		{
            Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

            if ( null == editor )
                return;

            if ( null == editor.ElementBeingEdited )
				return;

            ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

            if ( null == tool )
                return;

			tool.OnSelectionChanged();
		}

        /// <summary>
        /// Forwards an editor value change to the owning tool's OnValueChanged.
        /// </summary>
        private void OnEditor_ValueChanged( object sender, System.EventArgs e )
		{
            Infragistics.Win.EmbeddableEditorBase editor = sender as Infragistics.Win.EmbeddableEditorBase;

            if ( null == editor )
                return;

            ToolBase tool = editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

            if ( null == tool )
                return;

			tool.OnValueChanged();
		}

        /// <summary>
        /// Drops a closed floating window from FloatingWindows and unhooks this handler so it does
        /// not run again for the same form.
        /// </summary>
        private void OnFloatingWindowClosed( object sender, System.EventArgs e )
        {
            Form form = sender as Form;
            this.FloatingWindows.Remove( form );
            
            if ( null != form )
                form.Closed -= new System.EventHandler( this.OnFloatingWindowClosed );
        }

        /// <summary>
        /// Disposal does the same removal as closing, since either event may be the one that
        /// arrives for a given floating window.
        /// </summary>
        private void OnFloatingWindowDisposed( object sender, System.EventArgs e )
		{
			Form form = sender as Form;
			this.FloatingWindows.Remove( form );

			// Also unhook our handler which gets installed only once when the floating window is
			// created.
			//
			if ( null != form )
				form.Disposed -= new EventHandler( this.OnFloatingWindowDisposed );
		}

        /// <summary>
        /// Form activation always forces edit mode to end. Floating windows follow Visible only
        /// when this manager is not merged into an MDI parent's manager. The task pane toolbar and
        /// non-client areas are then refreshed.
        /// </summary>
        private void OnFormActivated( object sender, System.EventArgs e )
		{
			// Exit edit mode in any case.
			//
			this.ForceExitEditMode( true );

			if ( null == this.mdiParentManager )
			{
				this.ShowFloatingWindows( this.Visible );
			}

			this.VerifyActiveTaskPaneToolbar();
			this.InvalidateActiveTaskPaneToolbar();

            this.InvalidateNonClientAreas();
		}

        /// <summary>
        /// Moving the form closes popups, except while the message filter is active or when this
        /// manager is merged into an MDI parent's manager.
        /// </summary>
        private void OnFormLocationChanged( object sender, System.EventArgs e )
        {
            if ( !this.messageFilterActive && null == this.mdiParentManager )
            	this.PopupManager.CloseAllPopups(); 
        }

        /// <summary>
        /// Closes popups like a move does, and tracks WindowState changes through
        /// cachedFormWindowState. Example: Normal to Minimized hides floating windows. Minimized to
        /// Normal shows them again only if the form is active.
        /// </summary>
        private void OnFormSizeChanged( object sender, System.EventArgs e )
        {
            if ( !this.messageFilterActive && null == this.mdiParentManager )
                this.PopupManager.CloseAllPopups(); 

            //  Check to see if the Form.WindowState property has changed
            //
            Form form = sender as Form;

            if ( null != form && cachedFormWindowState != form.WindowState )
            {
                cachedFormWindowState = form.WindowState;
		            
                if ( null != ribbon )
                    ribbon.OnFormWindowStateChanged();

                //  Don't display floating windows if the form is minimized.
                //
                if ( !form.Visible || form.WindowState == FormWindowState.Minimized )
                    this.ShowFloatingWindows( false );
                else
                {
                    if ( this.IsFormActiveInternal )
                        this.ShowFloatingWindows( true );
                }
            }
        }
		
		#region OnFormClosed

        /// <summary>
        /// Closing the non-managed active MDI child only clears that reference. Otherwise the MDI
        /// parent's menus are restored, edit mode is forced to end and floating windows are hidden.
        /// </summary>
        private void OnFormClosed( object sender, System.EventArgs e )
		{
			if ( sender == this.nonManagedActiveMdiChildForm )
			{
				this.SetNonManagedActiveMdiChildForm( null );
				return;
			}

            if ( null != this.MdiParentManagerInternal )
                this.MdiParentManagerInternal.RestoreMenus();

            this.ForceExitEditMode( );

            this.ShowFloatingWindows( false );
    	}

		#endregion // OnFormClosed
		
        #region OnFormDeactivate

        /// <summary>
        /// Key tips are hidden unless the deactivation comes from activating the form during
        /// reparenting. The task pane toolbar is then repainted, the active form rechecked and the
        /// tooltip hidden.
        /// </summary>
        private void OnFormDeactivate( object sender, System.EventArgs e )
		{
			if ( this.AreKeyTipsShown && ! this.activatingFormInReparent )
				this.Ribbon.KeyTipManager.HideKeyTips();

			this.InvalidateActiveTaskPaneToolbar();

			this.CheckActiveForm();

			this.HideToolTip(true);

            this.InvalidateNonClientAreas();
		}
		
		#endregion // OnFormDeactivate
		
        #region OnFormDisposed
        /// <summary>
        /// Floating windows are destroyed together with the form.
        /// </summary>
        private void OnFormDisposed( object sender, System.EventArgs e )
		{
			this.DestroyFloatingWindows();
		}
		
		#endregion // OnFormDisposed
		
        #region OnFormHandleCreated      
        /// <summary>
        /// Only Form senders are handled: the cached style is reset, sibling components refresh
        /// their view style, and the toolbar form border style is synchronized.
        /// </summary>
        private void OnFormHandleCreated( object sender, EventArgs e )
		{
			if ( sender is Form )
			{
                this.ResetCachedResolvedStyle();

				this.RefreshPreferredViewStyleOnSiblingComponents();

				this.SynchronizeToolbarFormBorderStyle( );
			}
		}
		
		#endregion // OnFormHandleCreated
		
        #region OnFormLayout
        /// <summary>
        /// For the non-managed MDI child, only its window state is checked. For a merged child, the
        /// parent checks window state when this is its active child manager and no child is
        /// initializing. If this manager is the initializing child, the parent restores its menus.
        /// </summary>
        private void OnFormLayout( object sender, System.Windows.Forms.LayoutEventArgs e )
		{
                if ( sender == this.nonManagedActiveMdiChildForm )
                {
                    this.CheckMdiChildWindowState();
                    return;
                }

                if ( null != this.mdiParentManager )
                {
                    if ( null == this.mdiParentManager.NewMdiChildInitializing &&
                        this.mdiParentManager.ActiveMdiChildManager == this )
                    {
                        this.mdiParentManager.CheckMdiChildWindowState();
                    }
                    else if ( this.mdiParentManager.NewMdiChildInitializing == this )
                        this.mdiParentManager.RestoreMenus();
                }
		}
		
		#endregion // OnFormLayout
		
		#region OnFormLoad

        private void OnFormLoad( object sender, System.EventArgs e )
        {
            try
            {
                // Cache graphics so bitmaps that are rendered aren't rendered 
                // more than once.
                DrawUtility.BeginGraphicsCaching();

                Form form = sender as Form;

                if (sender is Form)
                {
                    // Form senders and user control senders each unhook their own EndInit handler;
                    // any other sender unhooks neither.
                    this.UnhookEndInitForm();

                    this.ResetCachedResolvedStyle();

                    this.RefreshPreferredViewStyleOnSiblingComponents();

                    // The resolved form display style at load time is kept as
                    // initialFormDisplayStyle before the border style is synchronized.
                    this.initialFormDisplayStyle = this.FormDisplayStyleResolved;

                    this.SynchronizeFormBorderStyle( true );
                }
                else // We must be a user control, so unhook that event 
                    if (sender is System.Windows.Forms.UserControl)
                        this.UnhookEndInitUserControl();

                // For a user control, the form is found through FindForm; the MDI client
                // subclasser check runs only for a Form sender.
                if ( null == form )
                    form = this.FindForm( );
				else 
				{
					this.CheckIfMdiClientSubclasserNeeded( form );
				}

                this.HookFormEvents();

                #region Merged Toolbars
                // A mergeable MDI child whose parent's manager is also mergeable sets
                // hasBeenMergedAtLeastOnce and returns early. It skips dock area initialization,
                // redraw and the message filter.
                if ( null != form && this.MdiMergeableResolved &&
                    form == this.dockWithinContainer )
                {
                    bool isMergedToolbarsManagersAssertGranted = false;

                    try
                    {
                        // MdiParent is read under an asserted UIPermission for all windows. The
                        // assert is reverted only if it was granted, and failures fall through to
                        // normal initialization.
                        System.Security.Permissions.UIPermission permisson =
                            new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
                        permisson.Assert( );
                        isMergedToolbarsManagersAssertGranted = true;

                        Form mdiParent = form.MdiParent;
                        if ( null != mdiParent )
                        {
                            UltraToolbarsManager mdiParentManager = FromForm( mdiParent );
                            if ( null != mdiParentManager && mdiParentManager.MdiMergeableResolved )
                            {
                                this.hasBeenMergedAtLeastOnce = true;
                                return;
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if ( isMergedToolbarsManagersAssertGranted )
                            System.Security.CodeAccessPermission.RevertAssert( );
                    }
                }
                #endregion			// Merged Toolbars

				this.InitializeDockAreaToolbars();

				this.DirtyAllElements();

				this.AddMessageFilter();

				// Floating windows of a modal form need their enabled state reset once
				// the form's handle has been created.
				//
				if ( null != form && form.Modal && null != this.floatingWindows &&
					this.floatingWindows.Count > 0 )
				{
					// BeginInvoke defers ToggleFloatingWindowEnabledSettings to a later message,
					// after the modal form's load completes.
					this.dockWithinContainer.BeginInvoke( new MethodInvoker( this.ToggleFloatingWindowEnabledSettings ) );
				}

                // The loop visits the four entries of dockAreas and has each non-null area cache
                // its paint.
                for ( int i = 0; i < 4; i++ )
                {
                    UltraToolbarsDockArea area = this.dockAreas[i];
                    if ( null != area )
                        area.CachePaint();
                }
            }
            finally
            {
                DrawUtility.EndGraphicsCaching();
                // formLoadProcessingDone is set even when load returns early or throws.
                this.formLoadProcessingDone = true;
            }
        }

		#endregion // OnFormLoad
		
        #region OnFormMdiChildActivated

        /// <summary>
        /// Acts only when the dock container is a Form. Layout is suspended while the active MDI
        /// child manager is re-resolved with isInMdiChildActivate set. Pending invalidation is
        /// processed once the flag is cleared, even on an exception.
        /// </summary>
        private void OnFormMdiChildActivated( object sender, System.EventArgs e )
		{
			//Do nothing if we are not the mdi parent
			//
			if ( ! ( dockWithinContainer is Form ) )
				return; 

            Control container = dockWithinContainer;
			
			container.SuspendLayout( );

			#region MDI Floating Toolbars

			this.isInMdiChildActivate = true;

			try
			{
				this.InternalSetActiveMdiChildManager( null, true, true );
			}
			finally
			{
				this.isInMdiChildActivate = false;

				this.ProcessPendingInvalidation();
			}
			
			#endregion	// MDI Floating Toolbars

			container.ResumeLayout( true );
		}
		
		#endregion // OnFormMdiChildActivated

		#region OnFormMenuStart
		/// <summary>
		/// Opening the form's menu forces the current edit session to end.
		/// </summary>
		private void OnFormMenuStart(object sender, System.EventArgs e)
		{
			// Exit edit mode of the edit control.
			//
            this.ForceExitEditMode();
		}
		#endregion // OnFormMenuStart
		
		#region OnFormMove

        /// <summary>
        /// Moving the form forces the current edit session to end.
        /// </summary>
        private void OnFormMove(object sender, System.EventArgs e)
		{
			// Exit edit mode of the edit control.
			//
			this.ForceExitEditMode();
		}
		#endregion // OnFormMove
		
		#region OnFormPaint

        /// <summary>
        /// Toolbar visibility is re-evaluated on every paint of the form.
        /// </summary>
        private void OnFormPaint(object sender, System.Windows.Forms.PaintEventArgs pe)
		{
			this.EvaluateToolbarVisibility( );
		}
		#endregion // OnFormPaint
		
		#region OnFormParentChanged

        /// <summary>
        /// Runs only while no MDI parent manager is set. It hooks the MDI parent's events, and for
        /// a child whose parent is a created MdiClient it looks up the parent's manager. The
        /// reference is stored only when both managers are mergeable. The parent is notified of the
        /// initializing child either way, and exceptions are swallowed.
        /// </summary>
        private void OnFormParentChanged( object sender, System.EventArgs e )
		{	
			if (this.mdiParentManager != null)
			{
				// We are already listening to an MdiParent so don't do anything
				//
				return;
			}
			
			if (sender is System.Windows.Forms.Form)
			{
				Form form = (System.Windows.Forms.Form)sender;

				if( null != form )
				{
					try
					{
						System.Security.Permissions.UIPermission permisson =
							new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
						permisson.Assert( );

						this.HookMdiParentEvents( form.MdiParent );

						if ( form.Parent is MdiClient && form.Parent.IsHandleCreated )
						{
							// resolve toolbarmanager of MdiParent if the parent is the MDIClient window
							Form mdiParent = form.MdiParent;

							if( null != mdiParent )
							{
								UltraToolbarsManager mdiParentManager = FromForm( mdiParent );

								if( null != mdiParentManager )
								{
                                    //  Set only if both forms support toolbar merging
                                    //
									if ( this.MdiMergeableResolved && mdiParentManager.MdiMergeableResolved )
                                    {
                                        this.mdiParentManager = mdiParentManager;

										this.hasMdiParentManagerBeenSet = true;
                                    }

									// The parent is handed this manager and the MdiClient window
									// handle whether or not merging was enabled above.
									mdiParentManager.OnNewMdiChildInitializing( this, form.Parent.Handle );
                                }
							}
						}
					}
					catch ( Exception )
					{
					}
				}
			}
		}
		#endregion // OnFormParentChanged
		
        #region OnFormResize

        /// <summary>
        /// Resizing forces edit mode to end before the form region is updated.
        /// </summary>
        private void OnFormResize(object sender, System.EventArgs e)
		{
			// Exit edit mode of the edit control.
			//
			this.ForceExitEditMode( );

            // Adjust the region of the form to account for any docked
            // toolbars that may have caused the client area to change
            //
            this.UpdateFormRegion();
		}
		#endregion // OnFormResize
		
		#region OnFormResizeBegin

        /// <summary>
        /// Height correction stays suspended until OnFormResizeEnd clears the flag; the flag is set
        /// only when a form subclasser exists.
        /// </summary>
        private void OnFormResizeBegin(object sender, System.EventArgs e)
		{
			// Suspend correcting the height/width of the window
			// until the resizing is complete.
			//
			if ( null != this.formSubClasser )
				this.formSubClasser.suspendWindowHeightCorrection = true;            
		}
		#endregion // OnFormResizeBegin
		
		#region OnFormResizeEnd

        private void OnFormResizeEnd(object sender, System.EventArgs e)
		{
			if ( null != this.formSubClasser )
				this.formSubClasser.suspendWindowHeightCorrection = false;
		}

		#endregion // OnFormResizeEnd
		
        #region OnFormTextChanged
        /// <summary>
        /// The ribbon, when present, is told about the caption change.
        /// </summary>
        private void OnFormTextChanged(object sender, System.EventArgs e)
		{
			if ( null != this.ribbon )
                this.ribbon.OnFormCaptionChanged();
		}

		#endregion // OnFormTextChanged

		#region OnFloatingToolbarFadeTimer

        /// <summary>
        /// The timer state is checked first, then floating windows are notified of the change.
        /// </summary>
        private void OnFloatingToolbarFadeTimer( object sender, System.EventArgs e )
		{
			this.CheckFloatingToolbarFadeTimerState();

			this.NotifyFloatingWindowsOfToolbarFadeTimerChange();
		}
		#endregion // OnFloatingToolbarFadeTimer

        #region OnManagerAddedAfterLoad

        /// <summary>
        /// Marks dock area toolbars initialized. At design time, with no dock container yet and a
        /// site whose designer host has finished loading, it hooks host activation. It then picks a
        /// container control and, if another manager already owns it, may ask the user to choose.
        /// Docking is set up inside a designer transaction.
        /// </summary>
        private void OnManagerAddedAfterLoad()
        {
			this.dockAreaToolbarsInitialized = true;

			// If we are here and the dockWithinContainer is null and this control is sited, 
			// then lets see if we can find the parent control and initialize
			// ourselves
			if ( null != this.dockWithinContainer )
				return;

            {
				if ( null == this.Site )
					return;

				Control control = null;

				IDesignerHost host = this.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if (host != null && !host.Loading)
				{
					host.Activated += new EventHandler( this.OnDesignerHost_Activated );
					host.Deactivated += new EventHandler( this.OnDesignerHost_Deactivated );

					#region Get Component
                    // Search for the container control thru the components
					//
					for ( int i = 0; i < host.Container.Components.Count; i++ )
					{
						control = host.Container.Components[ i ] as Control;
						if ( null != control && control is ContainerControl )
							break;
					}
					#endregion // Get Component
					
                    if ( null == control || !(control is ContainerControl) )
						return;

                    // Determine if the container already has a toolbars manager.
                    //
                    bool alreadyHaveDockContainer = false;

                    // A non-null FromContainer result means another manager already docks within
                    // this control.
                    if ( null != UltraToolbarsManager.FromContainer( control ) )
                    {
                        alreadyHaveDockContainer = true;
                    }

                     if(alreadyHaveDockContainer)
                     {
                        bool suppressDialog = false;
                        bool isRegistryAssertGranted = false;

                        try
                        {
                            // The suppress flag is read from a current-user registry subkey and
                            // defaults to false. CreateSubKey creates the key if missing, and any
                            // failure leaves the dialog enabled.
                            RegistryPermission regset = new RegistryPermission( RegistryPermissionAccess.AllAccess, Microsoft.Win32.Registry.CurrentUser.Name );

                            regset.Assert( );
                            isRegistryAssertGranted = true;

                            Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REG_KEY);

                            // Skip the dialog if the user does not want to see it
                            if (Key != null)
                            {
                                suppressDialog = Convert.ToBoolean(Key.GetValue("SuppressDockWithinContainerResolutionDialog", false));
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if ( isRegistryAssertGranted )
                                System.Security.CodeAccessPermission.RevertAssert( );
                        }

                        if (suppressDialog)
                        {
                            return;
                        }

                        // The dialog's selected container replaces the found control. With no
                        // selection, the method returns without changing anything.
                        ResolveDockWithinContainerDialog dialog = new ResolveDockWithinContainerDialog( this );

                        dialog.ShowDialog();

                        if ( null != dialog.SelectedDockWithinContainer )
                        {
                            control = dialog.SelectedDockWithinContainer;

                            dialog.Close();
                        }
                        else
                        {
                            // User clicked on cancel.
                            //
                            dialog.Close();
                            return;
                        }
                     }

				// Start a transaction. This is required to persist to the form.
				//
				DesignerTransaction transaction = host.CreateTransaction( );

				// Raise the ComponentChanging and ComponentChanged notifications for the Controls property
				//
				MemberDescriptor member = TypeDescriptor.GetProperties( control )[ "Controls" ];
				// The change service brackets the work with OnComponentChanging and
				// OnComponentChanged for the Controls property. The second call sits in finally so
				// the pair stays balanced if setup throws.
				IComponentChangeService service = host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

				if (service != null && member != null)
					service.OnComponentChanging(control,member);

				try
				{
					// The order is: check for a fill control, create the dock areas on the
					// container, initialize it as the dock container, then raise the property
					// change.
					CheckForFillControl( control );

					CreateDockingAreas( control );

                    this.InitializeDockWithinContainer(control );
			
					this.NotifyPropChange( PropertyIds.DockWithinContainer );
				}
				finally
				{
					if ( null != service && null != member )
						service.OnComponentChanged(control,member,null,null);
				}

				// Finally commit the transaction
				//
				if (transaction != null)
					transaction.Commit();
				}
            }
        }

		#endregion // OnManagerAddedAfterLoad

		#region OnModalForm_XXX
		// Event handlers for modal forms. We hook into the Load, HandleCreated and Disposed
		// events of the modal form to find out when the form first appears to the user.
		//

        private void OnModalFormLoad( object sender, System.EventArgs e )
		{
			// If the modal form already has a handle, the floating windows' enabled state is reset
			// on a later message. Otherwise the reset waits for HandleCreated, and Disposed is
			// hooked so both handlers come off if the form dies first.
			Form form = sender as Form;

			if ( !form.Modal || form.IsDisposed || form.Disposing )
				return;

			if ( form.IsHandleCreated )
			{
				form.BeginInvoke( new MethodInvoker( this.ResetFloatingWindowsEnabledState ) );
			}
			else
			{
				form.HandleCreated += new EventHandler( this.OnModalFormHandleCreated );
				form.Disposed +=new EventHandler (this.OnModalFormDisposed);
			}
		}

        /// <summary>
        /// Both handlers are unhooked so the reset is queued only once per form.
        /// </summary>
        private void OnModalFormHandleCreated( object sender, EventArgs e )
		{
			Form form = sender as Form;

			// Unhook since we should do this only once
			//
			form.HandleCreated -= new EventHandler( this.OnModalFormHandleCreated );
			form.Disposed -= new EventHandler( this.OnModalFormDisposed );

			form.BeginInvoke( new MethodInvoker( this.ResetFloatingWindowsEnabledState ) );
		}

        /// <summary>
        /// A form disposed before its handle existed drops both pending handlers without touching
        /// floating windows.
        /// </summary>
        private void OnModalFormDisposed( object sender, EventArgs e )
		{
			Form form = sender as Form;
			form.HandleCreated -= new EventHandler( this.OnModalFormHandleCreated );
			form.Disposed -= new EventHandler( this.OnModalFormDisposed );
		}
		#endregion	// OnModalForm_XXX
    }
}
