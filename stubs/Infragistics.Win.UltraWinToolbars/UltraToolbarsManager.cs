// Stand-in: the part of the toolbars component's UltraToolbarsManager that its partial source uses
// but does not hold: the initialization and message filter interfaces and the mouse hook's event data.
// Written from the callers in the toolbars source and the program's designer code in TalraBex.GUI. A new manager starts with its popup
// menu metrics (Metrics), which the menu agents read.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class UltraToolbarsManager
	{
		/// <summary>A manager with no dock areas yet (each registers itself when its position and manager are set).</summary>
		public UltraToolbarsManager()
		{
			// One slot per docked side (DockedPosition Top, Bottom, Left, Right); floating areas are not kept here.
			this.dockAreas = new UltraToolbarsDockArea[4];
			// The image sizes start at the defaults that ResetImageSizeSmall/ResetImageSizeLarge restore.
			this.imageSizeSmall = new Size(16, 16);
			this.imageSizeLarge = new Size(32, 32);
			// The sizes that the manager's popup menus lay their borders, items and strips out by.
			this.Metrics = new PopupMenuMetrics();
			this.Initialize();
		}

		/// <summary>A manager that its container (the form's components) disposes.</summary>
		public UltraToolbarsManager(IContainer container) : this()
		{
			this.container = container;
			if (container != null)
				container.Add(this);
		}

		/// <summary>Marks the start of the designer code's initialization.</summary>
		public void BeginInit()
		{
			this.initializing = true;
			this.OnBeginInit();
		}

		/// <summary>Ends initialization: hooks the form, puts the toolbars in their dock areas and waits for the form to load.</summary>
		public void EndInit()
		{
			this.initializing = false;
			// The designer adds tool instances to toolbars and menus apart from the root tools: join them now.
			this.HookupAllSubObjects();
			this.HookFormEvents();
			this.InitializeDockAreaToolbars();
			// The container's Load finishes the set-up (OnFormLoad): the dock areas are filled again and the message
			// filter that routes shortcut keys to the tools is added.
			if (this.dockWithinContainer is Form)
				this.HookEndInitForm((Form)this.dockWithinContainer);
			else if (this.dockWithinContainer is UserControl)
				this.HookEndInitUserControl((UserControl)this.dockWithinContainer);
			this.OnEndInit();
		}

		/// <summary>Runs the tool whose shortcut a key-down message carries; other messages pass on.</summary>
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			if (m.Msg != (int)Win32.Msg.WM_KEYDOWN && m.Msg != (int)Win32.Msg.WM_SYSKEYDOWN)
				return false;
			return this.TryProcessShortcut((int)m.WParam.ToInt64() & 0xFFFF, Control.ModifierKeys);
		}

		private ArrayList popupControls = new ArrayList();

		/// <summary>The popup controls that are open, the last opened last.</summary>
		internal ArrayList PopupControls { get { return this.popupControls; } }

		/// <summary>Whether a menu of the manager is dropped down.</summary>
		bool IPopupItemProvider.IsDroppedDown
		{
			get { return this.ActiveMenuAgent != null; }
		}

		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
			return true;
		}

		/// <summary>Stand-in: the code the mouse hook is called with (the system's HC_ACTION = 0, HC_NOREMOVE = 3).
		/// The caller tells a double click's mouse-down from its mouse-up by it; the message is taken off the queue
		/// (HC_ACTION) for the mouse-down that starts the double click.</summary>
		internal enum MouseHookCode { MouseDownOrMouseDoubleClickEvent = 0, NoRemove = 3 }

		/// <summary>Stand-in: one mouse message seen by the mouse hook.</summary>
		internal class MouseHookEventArgs : EventArgs
		{
			private MouseHookCode hookCode;
			private int messageId;
			private Point point;
			private IntPtr hwnd;
			private bool eatMessage;

			internal MouseHookEventArgs(int hookCode, int messageId, Point point, IntPtr hwnd)
			{
				this.hookCode = (MouseHookCode)hookCode; this.messageId = messageId; this.point = point; this.hwnd = hwnd;
			}

			internal MouseHookCode HookCode { get { return this.hookCode; } }
			internal int MessageId { get { return this.messageId; } }
			internal Point Point { get { return this.point; } }
			internal IntPtr Hwnd { get { return this.hwnd; } }
			internal bool EatMessage { get { return this.eatMessage; } set { this.eatMessage = value; } }
		}
	}
}
