// Stand-in: the overridable members of the design-time toolbar customizer's base
// (DesignTimeToolbarCustomizerBase) that the designer's customizer overrides but that no file declares,
// and MenuItemBase.GetTextSize(). At run time the customize dialog's customizer (CustomizerDialogCustomizer)
// derives from it: the base shows the customizer's dialogs owned by the manager's container, is enabled
// while it exists and takes the mouse capture in that container. Left with the plain "no / none" answer:
// IsDesignMode (false at run time), the designer's buttons and place holders, ManagerBeingDesigned (the
// designer's customizers say; the dialog's customizer keeps its own dialog), IsPointInCurrentOpenSubForm
// (the base opens no sub form) and the tool context menu and drag notifications (the designer's
// customizers handle them). GetTextSize() measures the item's text as GetTextSize(ref appearance) does.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class DesignTimeToolbarCustomizerBase
	{
		/// <summary>The control that takes the mouse capture while the customizer drags: the manager's container.</summary>
		protected virtual Control ControlToReceiveCapture { get { return this.DockWithinContainer; } }
		/// <summary>The window the customizer's dialogs are owned by: the manager's container.</summary>
		public virtual IWin32Window DialogOwner { get { return this.DockWithinContainer; } }
		/// <summary>The container of the manager being customized.</summary>
		protected virtual Control DockWithinContainer { get { return null == this.ManagerBeingDesigned ? null : this.ManagerBeingDesigned.DockWithinContainer; } }
		public virtual void DragItemEnd( DragItemType itemType ) { }
		public virtual void DragItemStart( DragItemType itemType ) { }
		public virtual bool IsCustomizeDialogHandle( IntPtr handle ) { return default(bool); }
		protected virtual bool IsDesignMode { get { return default(bool); } }
		/// <summary>A customizer that exists is customizing.</summary>
		public virtual bool IsEnabled { get { return true; } }
		public virtual bool IsPointInCurrentOpenSubForm( Point pt ) { return default(bool); }
		public virtual bool IsPointOverCustomizer( Point screenPt ) { return default(bool); }
		protected internal virtual UltraToolbarsManager ManagerBeingDesigned { get { return default(UltraToolbarsManager); } }
		public virtual void OnExistingToolsInserted( ToolsCollectionBase destination ) { }
		public virtual void OnNewCustomizeToolSelected( ToolBase tool, Point mousePoint  ) { }
		public virtual void OnNewToolAdded( ToolBase tool ) { }
		protected virtual void OnToolContextMenuClick( object sender, ToolClickEventArgs e ) { }
		protected virtual void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e ) { }
		protected virtual void OnToolContextMenuDropDown( object sender, ToolDropdownEventArgs e ) { }
		public virtual void OnToolbarClicked( UltraToolbarBase toolbar ) { }
		public virtual void OnToolbarsManagerInitialized( UltraToolbarsManager manager ) { }
		public virtual bool ShouldDisplayDesignerButtons { get { return default(bool); } }
		public virtual bool ShouldDisplayNewToolPlaceHolder( object toolsOwner ) { return default(bool); }
		public virtual bool ShouldDisplayRibbonAddButtons { get { return default(bool); } }
		public virtual bool ShouldDisplayToolbarList { get { return default(bool); } }
		/// <summary>Shows the customizer's dialog, owned by the DialogOwner, and hands back how it closed.</summary>
		public virtual DialogResult ShowDialog( Form form ) { return form.ShowDialog( this.DialogOwner ); }
	}

	partial class MenuItemBase
	{
		/// <summary>The size of the item's text in the menu's font.</summary>
		protected internal virtual Size GetTextSize( )
		{
			AppearanceData appearance = new AppearanceData( );
			return this.GetTextSize( ref appearance );
		}
	}

}
