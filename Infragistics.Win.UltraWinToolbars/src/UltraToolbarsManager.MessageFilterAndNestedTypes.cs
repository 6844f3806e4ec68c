/*
 * Nested helper types of UltraToolbarsManager: a factory that registers and builds the built-in
 * tool types, a per-thread message filter that routes input messages to toolbar managers, an
 * accessibility object for dock areas, a helper that saves and restores MDI child tab stops, and a
 * CodeDom serializer, plus private enums and delegates. The message filter keeps one list of
 * managers for each thread. It installs a single filter while that list is non-empty. It then
 * offers each mouse or key message to the managers, starting from the active control and climbing
 * its parent chain, and offers it to each manager at most once.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Text;
	using System.Windows.Forms;
	using System.Windows.Forms.VisualStyles;

	using Infragistics.Shared;
	using Infragistics.Win;
	using System.Security.Permissions;
	using Infragistics.Win.UltraWinToolbars.Design;
	using Infragistics.Shared.Serialization;

	/// <summary>
	/// UltraToolbarsManager control.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable
	{
		#region ToolProvider Class

		/// <summary>
		/// Connects each built-in tool type's GUID to a display name and to a concrete ToolBase
		/// subclass; the constructor registers the IDs and CreateToolInstance builds the matching
		/// tools.
		/// </summary>
		private class ToolProvider : IToolProvider
		{
			/// <summary>
			/// Registers 16 tool types, each under its GUID with two localized strings from SR. All
			/// calls share one try block, so an exception in any call skips the registrations after
			/// it and is not rethrown.
			/// </summary>
			internal ToolProvider()
			{
				try
				{
					RegisterToolType( this, UltraToolbarsManager.BUTTON_TOOLID, SR.GetString( "CustomizeToolTypeButton" ), SR.GetString( "CustomizeToolTypeButtonInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.COMBOBOX_TOOLID, SR.GetString( "CustomizeToolTypeCombobox" ), SR.GetString( "CustomizeToolTypeComboboxInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.CONTROLCONTAINER_TOOLID, SR.GetString( "CustomizeToolTypeControlContainer" ), SR.GetString( "CustomizeToolTypeControlContainerInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.FONTLIST_TOOLID, SR.GetString( "CustomizeToolTypeFontList" ), SR.GetString( "CustomizeToolTypeFontListInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.LABEL_TOOLID, SR.GetString( "CustomizeToolTypeLabel" ), SR.GetString( "CustomizeToolTypeLabelInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.LIST_TOOLID, SR.GetString( "CustomizeToolTypeList" ), SR.GetString( "CustomizeToolTypeListInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.MDIWINDOWLIST_TOOLID, SR.GetString( "CustomizeToolTypeMDIWindowList" ), SR.GetString( "CustomizeToolTypeMDIWindowListInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.POPUPCOLORLIST_TOOLID, SR.GetString( "CustomizeToolTypePopupColorList" ), SR.GetString( "CustomizeToolTypePopupColorListInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.POPUPCONTROLCONTAINER_TOOLID, SR.GetString( "CustomizeToolTypePopupControlContainer" ), SR.GetString( "CustomizeToolTypePopupControlContainerInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.POPUPMENU_TOOLID, SR.GetString( "CustomizeToolTypePopupMenu" ), SR.GetString( "CustomizeToolTypePopupMenuInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.STATEBUTTON_TOOLID, SR.GetString( "CustomizeToolTypeStateButton" ), SR.GetString( "CustomizeToolTypeStateButtonInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.TEXTBOX_TOOLID, SR.GetString( "CustomizeToolTypeTextbox" ), SR.GetString( "CustomizeToolTypeTextboxInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.TASKPANE_TOOLID, SR.GetString( "CustomizeToolTypeTaskPane" ), SR.GetString( "CustomizeToolTypeTaskPaneInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.PROGRESSBAR_TOOLID, SR.GetString( "CustomizeToolTypeProgressBar" ), SR.GetString( "CustomizeToolTypeProgressBarInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.MASKEDEDIT_TOOLID, SR.GetString( "CustomizeToolTypeMaskedEdit" ), SR.GetString( "CustomizeToolTypeMaskedEditInstanceName" ), false );
					RegisterToolType( this, UltraToolbarsManager.POPUPGALLERY_TOOLID, SR.GetString( "CustomizeToolTypePopupGallery" ), SR.GetString( "CustomizeToolTypePopupGalleryInstanceName" ), false );
				}
				catch ( Exception )
				{
				}
			}

			/// <summary>
			/// Maps each of the 16 GUIDs registered in the constructor to a new tool built with the
			/// given key; for example POPUPCOLORLIST_TOOLID yields a PopupColorPickerTool. Any
			/// other GUID returns null, so callers must handle a null tool.
			/// </summary>
			ToolBase IToolProvider.CreateToolInstance( Guid toolID, string key )
			{
				if ( toolID == UltraToolbarsManager.BUTTON_TOOLID ) 
					return new ButtonTool( key );
				else if ( toolID == UltraToolbarsManager.COMBOBOX_TOOLID )
					return new ComboBoxTool( key );
				else if ( toolID == UltraToolbarsManager.CONTROLCONTAINER_TOOLID )
					return new ControlContainerTool( key );
				else if ( toolID == UltraToolbarsManager.FONTLIST_TOOLID ) 
					return new FontListTool( key );
				else if ( toolID == UltraToolbarsManager.LABEL_TOOLID )
					return new LabelTool( key );
				else if ( toolID == UltraToolbarsManager.LIST_TOOLID )
					return new ListTool( key );
				else if ( toolID == UltraToolbarsManager.MDIWINDOWLIST_TOOLID )
					return new MdiWindowListTool( key );
				else if ( toolID == UltraToolbarsManager.POPUPCOLORLIST_TOOLID )
					return new PopupColorPickerTool( key );
				else if ( toolID == UltraToolbarsManager.POPUPCONTROLCONTAINER_TOOLID )
					return new PopupControlContainerTool( key );
				else if ( toolID == UltraToolbarsManager.POPUPMENU_TOOLID )
					return new PopupMenuTool( key );
				else if ( toolID == UltraToolbarsManager.STATEBUTTON_TOOLID )
					return new StateButtonTool( key );
				else if ( toolID == UltraToolbarsManager.TEXTBOX_TOOLID )
					return new TextBoxTool( key );
				else if ( toolID == UltraToolbarsManager.TASKPANE_TOOLID )
					return new TaskPaneTool( key );
				else if ( toolID == UltraToolbarsManager.PROGRESSBAR_TOOLID )
					return new ProgressBarTool( key );
				else if ( toolID == UltraToolbarsManager.MASKEDEDIT_TOOLID )
					return new MaskedEditTool( key );
				else if ( toolID == UltraToolbarsManager.POPUPGALLERY_TOOLID )
					return new PopupGalleryTool( key );
				else
					return null;
			}
		}

		#endregion // ToolProvider Class

		#region MessageFilterManager Class
		
		// Class to manage the message filter. 
		// In win98 we can only remove the message filter on the window's thread. So we need to only do the 
		// RemoveMessageFilter on the same thread on which the filter was installed. Because of that we cant remove
		// the message filter from Dispose method since the DesignerSupport might dispose off the 
		// the component on a different thread.
		private class MessageFilterManager : IMessageFilter
		{
			#region Static Variables

			/// <summary>
			/// ThreadStatic gives each thread its own instance, so managers added on one thread are
			/// kept in a separate list, with a separate filter, from managers added on another.
			/// </summary>
			[ThreadStatic]
			private static MessageFilterManager instance = null;

			#endregion // Static Variables

			#region Properties

			/// <summary>
			/// Creates the calling thread's instance on first use; no locking is needed because the
			/// backing field is per thread.
			/// </summary>
			private static MessageFilterManager Instance
			{
				get
				{ 
					if ( null == instance ) 
						instance = new MessageFilterManager( );
							
					return instance;
				}
			}

			#endregion // Properties

			#region Methods

			#region Internal

			#region AddManager

			/// <summary>
			/// Uses the calling thread's instance, so RemoveManager must run on the same thread as
			/// AddManager to reach the same list.
			/// </summary>
			internal static void AddManager( UltraToolbarsManager manager )
			{
				MessageFilterManager.Instance.AddToolbarManager( manager );
			}

			#endregion // AddManager
			
			#region RemoveManager
			
			internal static void RemoveManager( UltraToolbarsManager manager )
			{
				MessageFilterManager.Instance.RemoveToolbarManager( manager );
			}

			#endregion // RemoveManager
			
			#endregion // Internal

			#endregion // Methods
		

			#region Member Variables

		
			/// <summary>
			/// Managers registered on this thread, in order of addition; null until the first
			/// AddToolbarManager call.
			/// </summary>
			private ArrayList managerList;

			/// <summary>
			/// True only after the filter was registered successfully; it keeps the filter from
			/// being added twice and tells RemoveToolbarManager whether there is a filter to
			/// remove.
			/// </summary>
			private bool isMessageFilterActive = false;

			#endregion Member Variables		

			#region Constructors

			private MessageFilterManager()
			{
				
			}

			#endregion // Constructors
		     
			#region AddToolbarManager/RemoveToolbarManager Methods

			/// <summary>
			/// Adds the manager once, even if it is passed again, and installs this object as a
			/// message filter when none is active yet.
			/// </summary>
			private void AddToolbarManager( UltraToolbarsManager manager )
			{
				if ( null == managerList )
					managerList = new ArrayList( 3 );

				if ( !managerList.Contains( manager ) )
					managerList.Add( manager );

				if ( !this.isMessageFilterActive )
				{
					try
					{
						// security check.
						SecurityPermission p = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						// Asserting UnmanagedCode ends the permission stack walk here, so callers
						// higher up need not hold that permission for the filter registration.
						p.Assert(); 	
                        
						Utilities.AddMessageFilter( this );

						// Set only after AddMessageFilter returns; if it throws, the catch leaves
						// the flag false and the next AddToolbarManager call tries again.
						this.isMessageFilterActive = true;
					}
					catch 
					{
					}
				}
			}

			private void RemoveToolbarManager( UltraToolbarsManager manager )
			{
				// With no registered managers there is nothing to remove and no filter to take
				// down.
				if ( null == managerList || managerList.Count == 0 )
					return;

				if ( null == managerList ) 
					managerList = new ArrayList( 3 );

				managerList.Remove( manager );

				// The filter is removed only when the last manager leaves. For example, with two
				// managers, the first removal keeps the filter and the second removes it.
				if ( this.isMessageFilterActive && this.managerList.Count == 0 )
				{
					try
					{
						// security check.
						SecurityPermission p = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						p.Assert(); 	

						Utilities.RemoveMessageFilter( this );

						this.isMessageFilterActive = false;
					}
					catch 
					{
					}
				}
			}

			#endregion // AddToolbarManager/RemoveToolbarManager Methods

			#region IMessageFilter.PreFilterMessage

			/// <summary>
			/// Returning false lets the message continue to its window; returning true, per
			/// IMessageFilter, stops it from being dispatched.
			/// </summary>
			bool IMessageFilter.PreFilterMessage( ref Message msg )
			{
				if ( null == this.managerList || this.managerList.Count == 0 ) 
					return false;

				// Only button-down messages (client and non-client, left, right and middle), mouse
				// wheel, and key or system-key up/down messages reach the managers; every other
				// message returns false.
				switch ( msg.Msg )
				{
					case (int)Win32.Msg.WM_LBUTTONDOWN:
					case (int)Win32.Msg.WM_RBUTTONDOWN:
					case (int)Win32.Msg.WM_MBUTTONDOWN:
					case (int)Win32.Msg.WM_MOUSEWHEEL:

					case (int)Win32.Msg.WM_NCLBUTTONDOWN:
					case (int)Win32.Msg.WM_NCRBUTTONDOWN:
					case (int)Win32.Msg.WM_NCMBUTTONDOWN:

					case (int)Win32.Msg.WM_KEYDOWN:
					case (int)Win32.Msg.WM_KEYUP:
					case (int)Win32.Msg.WM_SYSKEYDOWN:
					case (int)Win32.Msg.WM_SYSKEYUP:
						break;
					default:
						return false;
				}    
         
				return this.ProcessMessage( ref msg );
			}   
		

			/// <summary>
			/// Offers the message to the managers level by level up the control chain, beginning
			/// with the active control of the active form. At each level it first asks the manager
			/// docked directly in that control, then the managers docked deeper inside it. It
			/// returns true as soon as any manager consumes the message.
			/// </summary>
			private bool ProcessMessage( ref Message msg )
			{
				// A copy of the list, so that setting entries to null marks managers as already
				// asked without changing managerList.
				UltraToolbarsManager[] managers = 
					(UltraToolbarsManager[])this.managerList.ToArray( typeof( UltraToolbarsManager ) );

				try
				{
					if ( 0 == managers.Length )
						return false;

					// The first manager supplies the starting control; the walk then climbs from
					// it through parents and owner forms.
					Control ctl = managers[0].ActiveControlOfActiveForm;
					Control lastCheckedControl = null;

					while ( null != ctl )
					{
						UltraToolbarsManager activeMgr = null;
                        
						// Finds the manager docked directly in the current control; at most one is
						// taken at each level because of the break.
						for ( int i = 0; i < managers.Length; i++ )
						{
							UltraToolbarsManager tbm = managers[i];

							if ( null != tbm && tbm.dockWithinContainer == ctl )
							{
								if ( ( (IMessageFilter)tbm ).PreFilterMessage( ref msg ) )
									return true;

								managers[i] = null; // already done
								activeMgr = tbm;

								break;
							}
						} 

						// If the message is being handled by any of the tool bars managers that are
						// children of the same container, break.
						//
						if ( IsMessageHandledBySiblingToolbarManager( ref msg, ctl, lastCheckedControl, activeMgr, managers ) )
							return true;

						// A modal form ends the climb, so managers in its owner forms never see
						// the message.
						if ( ctl is Form && ((Form)ctl).Modal )
							return false;

                        // set lastCheckedControl         
						lastCheckedControl = ctl;

						// Example: with a text box T in panel P on form F, a manager M2 docked in
						// P and M1 docked in F, the walk visits T (no match), then P (asks M2),
						// then F (asks M1).
						Control par = ToolbarsManagerUtilities.GetParent( ctl );

						if ( null != par )
							ctl = par;
						else
						{
							// at the top.. get the owner and check if it 
							// has an activemdichild.
							if ( ctl is Form )
							{
								// A top-level form has no parent, so the walk continues in its
								// owner's active control. lastCheckedControl is cleared because
								// the owner's tree has not been searched yet.
								ctl = UltraToolbarsManager.GetActiveControl( 
									ToolbarsManagerUtilities.GetOwner( ((Form)ctl) ) );

								lastCheckedControl = null;
							}
							else
								ctl = null;
						}
					}
				}
				catch ( SecurityException )
				{
					// under partial trust
				}

				return false;
			}

			// A given control should not be handled by more than one tool bars manager.
			// That's because if both the tool bars managers recognize the control that the mouse
			// cursor is on and try adjusting the cursor, they will get into recursion and
			// cause stack overflow. Repro: Have two UltraToolbarsManager instances, one docked in
			// the form and another one in a docked panel. Run a sample application that has
			// a scrollbar at run-time and mouse over the scrollbar. This launches a stackoverflow.
			// 
			// Added the code below that finds whether any of the tool bars managers (that are docked
			// to the given container) handled the message. If one of them handled the message, we
			// don't proceed further.
			// 
			/// <summary>
			/// Returns true if the specified message is handled by any of the toolbar managers
			/// that are immediate children of the specified container.
			/// </summary>
			private static bool IsMessageHandledBySiblingToolbarManager( ref Message msg, 
				Control container, Control lastCheckedContainer, 
				UltraToolbarsManager mgrToSkip, UltraToolbarsManager[] mgrList )
			{
				// Each manager that matches is set to null in the shared array before it is asked,
				// so later levels of ProcessMessage skip it whether or not it handled the message.
				for ( int i = 0; i < mgrList.Length; i++ )
				{
					UltraToolbarsManager mgr = mgrList[i];

					if ( mgr != mgrToSkip && null != mgr
						&& IsSiblingToolbarManagerContainer( mgr.DockWithinContainer, container, lastCheckedContainer ) )
					{
						// Avoid handling the same message twice.
						//
						mgrList[i] = null;

						if ( ( (IMessageFilter)mgr ).PreFilterMessage( ref msg ) )
							return true;
					}
				}

				return false;
			}

			/// <summary>
			/// Climbs from the manager's dock container and returns true if it reaches container.
			/// It returns false if it first reaches lastContainerChecked, whose subtree was
			/// searched at a lower level, or an MDI child form. Example: form F holds panels A and
			/// B, the walk came up from A, and a manager is docked in B; B to F reaches the
			/// container, so the result is true. A manager docked inside A stops at A and gives
			/// false.
			/// </summary>
			private static bool IsSiblingToolbarManagerContainer( 
				Control mgrContainer, Control container, Control lastContainerChecked )
			{
				for ( ; null != mgrContainer; mgrContainer = ToolbarsManagerUtilities.GetParent( mgrContainer ) )
				{
					if ( mgrContainer == lastContainerChecked )
						return false;

					// If a toolbars manager is placed directly on another mdi child then don't
					// include those toolbars. Handle those toolbars in the first loop.
					//
					Form mgrContainerForm = mgrContainer as Form;
					if ( null != mgrContainerForm && mgrContainerForm.IsMdiChild )
						return false;

					if ( mgrContainer == container )
						return true;
				}

				return false;
			}
			#endregion // IMessageFilter.PreFilterMessage
		}

		#endregion // MessageFilterManager Class

		#region DockAreaAccessibleObject Class

		/// <summary>
		/// Accessibility object for a dock area. Its children are listed in this order: the
		/// toolbars, then the manager's focused object if there is one, then the ribbon or the
		/// ribbon menu agent's object, then the base class children.
		/// </summary>
		public class DockAreaAccessibleObject : UltraControlBase.UltraControlAccessibleObject
		{
			private UltraToolbarsDockArea dockArea;

			public DockAreaAccessibleObject( UltraToolbarsDockArea dockArea )
				: base( dockArea ) 
			{ 
				this.dockArea = dockArea; 
			}

			public override Rectangle Bounds
			{
				get
				{
					return base.Bounds;
				}
			}
			
			public override string DefaultAction
			{
				get
				{
					return base.DefaultAction;
				}
			}

			public override void DoDefaultAction()
			{
				
			}

			/// <summary>
			/// Example: with 2 toolbars, a focused object and a visible ribbon, index 0 and 1
			/// return toolbars, 2 the focused object, 3 the ribbon, and 4 becomes base.GetChild(0).
			/// Any exception makes the method return null.
			/// </summary>
			public override AccessibleObject GetChild( int index )
			{
				try
				{
					if ( index < dockArea.ToolbarCount )
					{
						return dockArea.GetToolbarAtIndex( index ).AccessibilityObject;
					}

					// From here on, index counts past the toolbars and is lowered by one for each
					// optional child it passes.
					index -= dockArea.ToolbarCount;

                    if (dockArea.ToolbarsManager.HasFocusedAccessibleObject())
					{
                        if (index == 0)
                        {
                            return dockArea.ToolbarsManager.GetFocusedAccessibleObject();
                        }

                        index--;
                    }

                    if (dockArea.IsRibbonVisibleInDockArea)
                    {
                        if (index == 0)
                        {
                            return dockArea.ToolbarsManager.Ribbon.AccessibilityObject;
                        }

                        index--;
                    }
                    else if (this.DockArea.OwningMenuAgent is RibbonMenuAgentBase)
                    {
                        if (index == 0)
                        {
                            if (this.DockArea.OwningMenuAgent is RibbonTabMenuAgent)
                                return dockArea.ToolbarsManager.Ribbon.RibbonGroupAreaAccessibilityObject;

                            if (this.DockArea.OwningMenuAgent is RibbonGroupMenuAgent)
                                return ((RibbonGroupMenuAgent)this.DockArea.OwningMenuAgent).Group.RibbonGroupAccessiblilityObject;
                        }
                        else
                            index--;
                    }


					return base.GetChild( index );
				}
				catch ( Exception )
				{
				}
				
				return null;
			}

			/// <summary>
			/// Adds one for the focused object only when the area is docked at Top, and one for the
			/// ribbon or a ribbon menu agent, to the toolbar count and the base class child count.
			/// </summary>
			public override int GetChildCount()
			{
				int count = dockArea.ToolbarCount;

                if (dockArea.DockedPosition == DockedPosition.Top && dockArea.ToolbarsManager.HasFocusedAccessibleObject())
                    count++;

                if (dockArea.IsRibbonVisibleInDockArea)
                {
                    count++;
                }
                else if (this.DockArea.OwningMenuAgent is RibbonMenuAgentBase)
                {
                    count++;

                }

				count += base.GetChildCount();

				return count;
			}

			/// <summary>
			/// Prefers the manager's focused object and falls back to the base class result when
			/// that object is null.
			/// </summary>
			public override AccessibleObject GetFocused()
			{
				AccessibleObject ao;

				ao = dockArea.ToolbarsManager.GetFocusedAccessibleObject();

				if ( null != ao )
					return ao;

				return base.GetFocused();
			}

			public override AccessibleObject GetSelected()
			{
				return dockArea.ToolbarsManager.GetSelectedAccessibleObject();
			}

			public override AccessibleObject HitTest( int x, int y )
			{
				return base.HitTest( x, y );
			}

			/// <summary>
			/// A non-empty base name wins; otherwise a localized name is chosen by docked position,
			/// and a position other than the four listed gives null.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if ( name != null && name.Length > 0 )
						return name;

					name = null;

					switch ( dockArea.DockedPosition )
					{
						case DockedPosition.Top:
							name = SR.GetString("AccessibleName_DockTop");
							break;

						case DockedPosition.Left:
							name = SR.GetString("AccessibleName_DockLeft");
							break;

						case DockedPosition.Right:
							name = SR.GetString("AccessibleName_DockRight");
							break;

						case DockedPosition.Bottom:
							name = SR.GetString("AccessibleName_DockBottom");
							break;
					}

					return name;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Handles only FirstChild and LastChild; any other direction returns null.
			/// </summary>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				int count, navPos;
				AccessibleObject newObj;

				switch ( navdir )
				{
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:

						count = this.GetChildCount();

						if ( count == 0 )
							return null;

						if ( navdir == AccessibleNavigation.FirstChild )
							return GetChild( 0 );

						navPos = count - 1;

						// If the focused object is the last child, we don't want
						// the navigation to go there.
						newObj = this.GetChild( navPos );

						// LastChild skips the focused object. Example: with 3 children where child
						// 2 is focused, child 1 is returned; with a single child that is focused,
						// null is returned.
						if (newObj == dockArea.ToolbarsManager.GetFocusedAccessibleObject())
						{
							navPos--;

							if (navPos < 0)
								return null;

							newObj = this.GetChild(navPos);
						}

						return newObj;
				}

				return null;
			}

			public override void Select( AccessibleSelection flags )
			{
				
			}

			/// <summary>
			/// Always None, whatever the dock area's visibility or focus.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					return AccessibleStates.None;
				}
			}

			public UltraToolbarsDockArea DockArea
			{
				get { return this.dockArea; }
			}
		}

		#endregion // DockAreaAccessibleObject Class

		#region MdiTabStopHelper Class

		/// <summary>
		/// Saves and clears TabStop on the inactive MDI children of a form; Restore puts the saved
		/// values back, so the two calls must be made as a pair.
		/// </summary>
		private class MdiTabStopHelper
		{
			/// <summary>
			/// Maps each changed child form to the TabStop value it had before; forms left
			/// unchanged are not stored.
			/// </summary>
			private Hashtable/*Hashtable<Form,Boolean>*/ oldTabStops;

			private MdiTabStopHelper(Form mdiForm)
			{
				Form[] children = mdiForm.MdiChildren;
				this.oldTabStops = new Hashtable(children.Length);
				for (int i = 0; i < children.Length; i++)
				{
					Form childForm = children[i];
					// The active child keeps its TabStop and is not recorded; when there is no
					// active child, every child is changed.
					if (childForm != mdiForm.ActiveMdiChild)
					{
						this.oldTabStops.Add(childForm, childForm.TabStop);
						childForm.TabStop = false;
					}
				}
			}

			/// <summary>
			/// Returns null when the form is null or is not an MDI container, so callers must check
			/// for null before calling Restore.
			/// </summary>
			internal static MdiTabStopHelper PrepareTabStops(System.Windows.Forms.Form mdiForm)
			{
				if ((mdiForm != null) && mdiForm.IsMdiContainer)
					return new MdiTabStopHelper(mdiForm);

				return null;
			}

			/// <summary>
			/// Forms that are disposing or already disposed by the time of the call are skipped
			/// rather than reset.
			/// </summary>
			public void Restore()
			{
				System.Collections.IDictionaryEnumerator e = this.oldTabStops.GetEnumerator();
				while (e.MoveNext())
				{
					System.Windows.Forms.Form childForm = (System.Windows.Forms.Form)e.Key;
					bool oldTabStop = (bool)e.Value;
					if (!childForm.Disposing && !childForm.IsDisposed)
						childForm.TabStop = oldTabStop;
				}
			}
		}

		#endregion // MdiTabStopHelper Class

		#region UltraToolbarsManagerCodeDomSerializer Class

		internal class UltraToolbarsManagerCodeDomSerializer : UltraCodeDomSerializer
		{
			/// <summary>
			/// This is a control we want to generate extra code for so we must 
			/// override this property and return the component type that we 
			/// want the extra code to be generated for.
			/// </summary>
			protected override Type BaseComponentType
			{
				get 
				{
					// By the class declaration this is UltraComponentControlManagerBase.
					return typeof( UltraToolbarsManager ).BaseType;
				}
			}

			public UltraToolbarsManagerCodeDomSerializer() 
				: base()
			{
				
			}
		}

		#endregion // UltraToolbarsManagerCodeDomSerializer Class

		#region Private/Internal Members

		#region DisposeToolTip

		/// <summary>
		/// Signature for passing a tooltip to a method that disposes it.
		/// </summary>
		private delegate void DisposeToolTipDelegate( Infragistics.Win.ToolTip toolTip );

		#endregion // DisposeToolTip

		#endregion // Private/Internal Members

		#region MouseAction Enums

		/// <summary>
		/// Kinds of mouse action.
		/// </summary>
		internal enum MouseAction
		{
			MouseDown, 
			MouseUp,
			MouseMove,
			MouseDoubleClick
		}
		
		#endregion // MouseAction Enums

		#region Delegates

		/// <summary>
		/// Handler signature for mouse hook events raised by the manager.
		/// </summary>
		internal delegate void MouseHookEventHandler( object sender, UltraToolbarsManager.MouseHookEventArgs e );

		private delegate void SynchronizeFormDisplayStyleDelegate( bool initializing );

		#endregion // Delegates

		#region Cached Bitmaps

		/// <summary>
		/// Indexes for cached bitmaps. Values run in order from 0, except that
		/// ApplicationMenuNormalBlue is set to 48, so 46 and 47 have no name. The count then goes
		/// on to InsertTool at 80, and NextIndex at 81 is one past the last distinct value.
		/// </summary>
		private enum CachedBitmapIndex
		{
			CloseWindow,
			ChevronDownLarge,
			ChevronDownSmall,
			ChevronRightLarge,
			ChevronRightSmall,
			ArrowRightSmall,
			ArrowDownSmall,
			ArrowLeftSmall,
			ArrowUpSmall,
			ArrowRightMedium,
			ArrowDownMedium,
			ArrowLeftMedium,
			ArrowUpMedium,
			ArrowRightExtraLarge,
			ArrowDownExtraLarge,
			ArrowLeftExtraLarge,
			ArrowUpExtraLarge,
			CheckMark,
			DefaultButtonImage,
			DefaultPopupColorPicker,
			RestoreWindow,
			MinimizeWindow,
			MaximizeWindow,
			DefaultForm,
			DefaultVerticalTextboxToolImage,

			QuickCustomizeHorzSmall2003,
			QuickCustomizeVertSmall2003,
			QuickCustomizeHorzLarge2003,
			QuickCustomizeVertLarge2003,
			QuickCustomizeHorzBumpedSmall2003,
			QuickCustomizeVertBumpedSmall2003,
			QuickCustomizeHorzBumpedLarge2003,
			QuickCustomizeVertBumpedLarge2003,

			TaskPaneNavigationHome,
			TaskPaneNavigationBack,
			TaskPaneNavigationForward,
			TaskPaneNavigationHome2003,
			TaskPaneNavigationBack2003,
			TaskPaneNavigationForward2003,

            ArrowRightLarge,
            ArrowDownLarge,
            ArrowLeftLarge,
            ArrowUpLarge,

			RibbonGroupDialogBoxLauncher,
            CheckMarkOffice2007,
            NewRibbonTab,
            /// <summary>
            /// The explicit 48 moves every following member up; NewRibbonTab is 45.
            /// </summary>
            ApplicationMenuNormalBlue = 48,
            ApplicationMenuPressed,
            ApplicationMenuHotTrack,
            ApplicationMenuNormalBlack,
            CustomizeHorzSmall2007,
            CustomizeHorzBumpedSmall2007,
			CloseWindow2007Blue,
			MinimizeWindow2007Blue,
			RestoreWindow2007Blue,
			MinimizeWindowMdi2007Blue,
			MaximizeWindow2007Blue,
			MaximizeWindowMdi2007Blue,
			RestoreWindowMdi2007Blue,
			CloseWindowMdi2007Blue,
			CloseWindow2007Black,
			MinimizeWindow2007Black,
			RestoreWindow2007Black,
			MinimizeWindowMdi2007Black,
			MaximizeWindow2007Black,
			MaximizeWindowMdi2007Black,
			RestoreWindowMdi2007Black,
			CloseWindowMdi2007Black,
			CloseWindow2007Silver,
			MinimizeWindow2007Silver,
			RestoreWindow2007Silver,
			MinimizeWindowMdi2007Silver,
			MaximizeWindow2007Silver,
			MaximizeWindowMdi2007Silver,
			RestoreWindowMdi2007Silver,
			CloseWindowMdi2007Silver,

			ArrowUp,
			ArrowDown,
            InsertTool,
			/// <summary>
			/// The alias members below reuse existing values, so they do not change NextIndex.
			/// </summary>
			NextIndex,

			// The names the bitmap callers use for the Office 2007 caption buttons.
			CloseWindowBlue2007 = CloseWindow2007Blue,
			/// <summary>
			/// Each alias equals its counterpart in the block above and adds no new index; for
			/// example CloseMdiChildBlue2007 equals CloseWindowMdi2007Blue, which is 61.
			/// </summary>
			CloseMdiChildBlue2007 = CloseWindowMdi2007Blue,
			MinimizeWindowBlue2007 = MinimizeWindow2007Blue,
			MinimizeMdiChildBlue2007 = MinimizeWindowMdi2007Blue,
			MaximizeWindowBlue2007 = MaximizeWindow2007Blue,
			MaximizeMdiChildBlue2007 = MaximizeWindowMdi2007Blue,
			RestoreWindowBlue2007 = RestoreWindow2007Blue,
			RestoreMdiChildBlue2007 = RestoreWindowMdi2007Blue,
			CloseWindowBlack2007 = CloseWindow2007Black,
			CloseMdiChildBlack2007 = CloseWindowMdi2007Black,
			MinimizeWindowBlack2007 = MinimizeWindow2007Black,
			MinimizeMdiChildBlack2007 = MinimizeWindowMdi2007Black,
			MaximizeWindowBlack2007 = MaximizeWindow2007Black,
			MaximizeMdiChildBlack2007 = MaximizeWindowMdi2007Black,
			RestoreWindowBlack2007 = RestoreWindow2007Black,
			RestoreMdiChildBlack2007 = RestoreWindowMdi2007Black,
			CloseWindowSilver2007 = CloseWindow2007Silver,
			CloseMdiChildSilver2007 = CloseWindowMdi2007Silver,
			MinimizeWindowSilver2007 = MinimizeWindow2007Silver,
			MinimizeMdiChildSilver2007 = MinimizeWindowMdi2007Silver,
			MaximizeWindowSilver2007 = MaximizeWindow2007Silver,
			MaximizeMdiChildSilver2007 = MaximizeWindowMdi2007Silver,
			RestoreWindowSilver2007 = RestoreWindow2007Silver,
			RestoreMdiChildSilver2007 = RestoreWindowMdi2007Silver,
        }

		#endregion
	}
}
