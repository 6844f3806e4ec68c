// Stand-in: the overridable members of the toolbars component's bases (ToolBase and the stand-in
// bases) that its subclasses override but that no file declares. Each gives the plain default; the
// subclasses supply the behaviour.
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
		protected virtual Control ControlToReceiveCapture { get { return default(Control); } }
		public virtual IWin32Window DialogOwner { get { return default(IWin32Window); } }
		protected virtual Control DockWithinContainer { get { return default(Control); } }
		public virtual void DragItemEnd( DragItemType itemType ) { }
		public virtual void DragItemStart( DragItemType itemType ) { }
		public virtual bool IsCustomizeDialogHandle( IntPtr handle ) { return default(bool); }
		protected virtual bool IsDesignMode { get { return default(bool); } }
		public virtual bool IsEnabled { get { return default(bool); } }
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
		public virtual DialogResult ShowDialog( Form form ) { return default(DialogResult); }
	}

	partial class MenuItemBase
	{
		protected internal virtual Size GetTextSize( ) { return default(Size); }
	}

}
