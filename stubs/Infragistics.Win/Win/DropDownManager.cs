// Stand-in for the absent Infragistics.Win drop-down manager, written from its callers (UltraWinToolbars' menu
// agents). A drop-down is a control shown in a borderless top-level window placed beside an
// exclusion rectangle (below it by default, kept on the screen); it closes when CloseDropDown is
// called or, with AutoCloseUp, when the user clicks outside it or presses Escape, and then its
// close-up handler runs.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Stand-in: how a drop-down is placed when it does not fit on one monitor.</summary>
	public class DropDownRepositionInfo
	{
		public DropDownRepositionInfo() : this(SplitMonitorAction.Undefined) { }
		public DropDownRepositionInfo(SplitMonitorAction splitMonitorAction) { this.SplitMonitorAction = splitMonitorAction; }

		public SplitMonitorAction SplitMonitorAction { get; set; }
		public Size MinimumSize { get; set; }
		public bool LeaveRoomForShadows { get; set; }
	}

	/// <summary>Stand-in: what a drop-down is shown with.</summary>
	public class DropDownManagerParameters
	{
		public DropDownManagerParameters(Control owningControl, Control dropDownControl, EventHandler dropDownHandler, EventHandler closeUpHandler,
			Rectangle exclusionRect, Size size, Point location, bool alignRight)
		{
			this.OwningControl = owningControl;
			this.DropDownControl = dropDownControl;
			this.DropDownHandler = dropDownHandler;
			this.CloseUpHandler = closeUpHandler;
			this.ExclusionRect = exclusionRect;
			this.Size = size;
			this.Location = location;
			this.AlignRight = alignRight;
			this.AutoCloseUp = true;
			this.ClearExisting = true;
		}

		public Control OwningControl { get; private set; }
		public Control DropDownControl { get; private set; }
		public EventHandler DropDownHandler { get; private set; }
		public EventHandler CloseUpHandler { get; private set; }
		public Rectangle ExclusionRect { get; set; }
		public Size Size { get; set; }
		public Point Location { get; set; }
		public bool AlignRight { get; set; }
		public bool ClearExisting { get; set; }
		public bool AutoCloseUp { get; set; }
		public bool IgnoreClicksInExclusionArea { get; set; }
		public bool EatMouseMessageOnAutoCloseup { get; set; }
		public DropDownPosition DropDownPosition { get; set; }
		public Corners RoundedCorners { get; set; }
		public DropDownManager.AutoCloseUpDelegate AutoCloseUpHandler { get; set; }
		public DropDownRepositionInfo RepositionInfo { get; set; }
	}

	/// <summary>Stand-in: shows, moves and closes drop-downs, one per owning control.</summary>
	public static class DropDownManager
	{
		/// <summary>Stand-in: a click that may close a drop-down.</summary>
		public class AutoCloseUpInfo
		{
			internal AutoCloseUpInfo(Control control, MouseButtons button, bool isNonClientAreaMessage)
			{
				this.Control = control;
				this.Button = button;
				this.IsNonClientAreaMessage = isNonClientAreaMessage;
				this.EatMouseMessage = false;
			}

			public Control Control { get; private set; }
			public MouseButtons Button { get; private set; }
			public bool IsNonClientAreaMessage { get; private set; }
			public bool EatMouseMessage { get; set; }
			public bool Cancel { get; set; }
		}

		public delegate void AutoCloseUpDelegate(AutoCloseUpInfo closeUpInfo);
		public delegate void ActivationChangedEventHandler(object sender, EventArgs e);

		/// <summary>Raised when a drop-down window is activated or deactivated.</summary>
		public static event ActivationChangedEventHandler ActivationChanged;

		private sealed class DropDownWindow : Form
		{
			internal DropDownManagerParameters Parameters;
			internal Rectangle OriginalRequestedRect;

			internal DropDownWindow()
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				this.KeyPreview = true;
			}

			protected override bool ShowWithoutActivation { get { return true; } }

			protected override void OnActivated(EventArgs e) { base.OnActivated(e); RaiseActivationChanged(this); }
			protected override void OnDeactivate(EventArgs e) { base.OnDeactivate(e); RaiseActivationChanged(this); }
		}

		private static readonly Hashtable windows = new Hashtable();
		private static int autoCloseUpSuspended;
		private static MouseFilter filter;

		private static void RaiseActivationChanged(object sender)
		{
			ActivationChangedEventHandler h = ActivationChanged;
			if (h != null)
				h(sender, EventArgs.Empty);
		}

		private static DropDownWindow WindowOf(Control owningControl)
		{
			return owningControl == null ? null : windows[owningControl] as DropDownWindow;
		}

		/// <summary>Shows the drop-down control beside the exclusion rectangle.</summary>
		public static void DropDown(DropDownManagerParameters p)
		{
			if (p == null || p.DropDownControl == null)
				return;
			if (p.ClearExisting)
				CloseDropDown(null);
			else
				CloseDropDown(p.OwningControl);
			Rectangle requested = new Rectangle(p.Location, p.Size);
			Rectangle rect = CalculateDropRect(p.ExclusionRect, requested, p.OwningControl, p.AlignRight, p.DropDownPosition, p.RepositionInfo);
			DropDownWindow w = new DropDownWindow();
			w.Parameters = p;
			w.OriginalRequestedRect = requested;
			w.Bounds = rect;
			p.DropDownControl.Dock = DockStyle.Fill;
			w.Controls.Add(p.DropDownControl);
			w.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Escape && p.AutoCloseUp)
				{
					e.Handled = true;
					CloseDropDown(p.OwningControl);
				}
			};
			windows[p.OwningControl ?? (object)p.DropDownControl] = w;
			if (filter == null)
			{
				filter = new MouseFilter();
				Application.AddMessageFilter(filter);
			}
			w.Show();
			if (p.DropDownHandler != null)
				p.DropDownHandler(p.DropDownControl, EventArgs.Empty);
		}

		/// <summary>Closes the owning control's drop-down (all drop-downs for null) and runs its close-up handler.</summary>
		public static void CloseDropDown(Control owningControl)
		{
			ArrayList keys = new ArrayList();
			if (owningControl == null)
				keys.AddRange(windows.Keys);
			else if (windows.ContainsKey(owningControl))
				keys.Add(owningControl);
			foreach (object key in keys)
			{
				DropDownWindow w = (DropDownWindow)windows[key];
				windows.Remove(key);
				Control content = w.Parameters.DropDownControl;
				if (content != null && content.Parent == w)
					w.Controls.Remove(content);
				w.Close();
				w.Dispose();
				EventHandler h = w.Parameters.CloseUpHandler;
				if (h != null)
					h(content, EventArgs.Empty);
			}
		}

		public static bool IsDroppedDown(Control owningControl) { return WindowOf(owningControl) != null; }

		public static void HideDropDown(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			if (w != null)
				w.Hide();
		}

		public static void UnHideDropDown(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			if (w != null)
				w.Show();
		}

		public static Rectangle GetDropDownScreenRect(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			return w == null ? Rectangle.Empty : w.Bounds;
		}

		public static Rectangle GetOriginalRequestedScreenRect(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			return w == null ? Rectangle.Empty : w.OriginalRequestedRect;
		}

		public static Rectangle GetExclusionScreenRect(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			return w == null ? Rectangle.Empty : w.Parameters.ExclusionRect;
		}

		public static void SetExclusionScreenRect(Control owningControl, Rectangle rect)
		{
			DropDownWindow w = WindowOf(owningControl);
			if (w != null)
				w.Parameters.ExclusionRect = rect;
		}

		public static bool GetAlignRight(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			return w != null && w.Parameters.AlignRight;
		}

		public static DropDownPosition GetDropDownPosition(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			return w == null ? DropDownPosition.BelowExclusionRect : w.Parameters.DropDownPosition;
		}

		public static DropDownPosition GetActualDropDownPosition(Control owningControl) { return GetDropDownPosition(owningControl); }

		public static DropDownRepositionInfo GetRepositionInfo(Control owningControl)
		{
			DropDownWindow w = WindowOf(owningControl);
			return w == null || w.Parameters.RepositionInfo == null ? new DropDownRepositionInfo() : w.Parameters.RepositionInfo;
		}

		/// <summary>Moves and sizes the owning control's drop-down.</summary>
		public static void ResetDropDownPositionAndSize(Control owningControl, Rectangle dropDownRect, Rectangle exclusionRect, bool keepExclusionRect, DropDownRepositionInfo repositionInfo)
		{
			DropDownWindow w = WindowOf(owningControl);
			if (w == null)
				return;
			if (!keepExclusionRect)
				w.Parameters.ExclusionRect = exclusionRect;
			if (repositionInfo != null)
				w.Parameters.RepositionInfo = repositionInfo;
			w.Bounds = dropDownRect;
		}

		public static void ResetDropDownPositionAndSize(Control owningControl, Rectangle dropDownRect, Rectangle exclusionRect, bool keepExclusionRect)
		{
			ResetDropDownPositionAndSize(owningControl, dropDownRect, exclusionRect, keepExclusionRect, null);
		}

		public static GrabHandleLocation GetRequiredGrabHandleLocation(Rectangle exclusionRect, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition position, DropDownRepositionInfo repositionInfo)
		{
			return GrabHandleLocation.None;
		}

		/// <summary>The screen area the drop-down must stay within: the working area of the exclusion rectangle's screen.</summary>
		public static Rectangle CalculateRestrictToRect(Rectangle exclusionRect, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition position, DropDownRepositionInfo repositionInfo)
		{
			Point anchor = exclusionRect.IsEmpty ? requestedRect.Location : exclusionRect.Location;
			return Screen.FromPoint(anchor).WorkingArea;
		}

		/// <summary>Where the drop-down goes: at the requested point (below or beside the exclusion
		/// rectangle), its size limited to the screen and moved to stay on it.</summary>
		public static Rectangle CalculateDropRect(Rectangle exclusionRect, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition position, DropDownRepositionInfo repositionInfo)
		{
			Rectangle screen = CalculateRestrictToRect(exclusionRect, requestedRect, owningControl, alignRight, position, repositionInfo);
			Rectangle r = requestedRect;
			r.Width = Math.Min(r.Width, screen.Width);
			r.Height = Math.Min(r.Height, screen.Height);
			if (repositionInfo != null)
			{
				r.Width = Math.Max(r.Width, repositionInfo.MinimumSize.Width);
				r.Height = Math.Max(r.Height, repositionInfo.MinimumSize.Height);
			}
			if (!exclusionRect.IsEmpty)
			{
				switch (position)
				{
					case DropDownPosition.RightOfExclusionRect:
						r.X = exclusionRect.Right; r.Y = exclusionRect.Top; break;
					case DropDownPosition.LeftOfExclusionRect:
						r.X = exclusionRect.Left - r.Width; r.Y = exclusionRect.Top; break;
					case DropDownPosition.Above:
						r.Y = exclusionRect.Top - r.Height; break;
					case DropDownPosition.BelowExclusionRect:
						r.Y = exclusionRect.Bottom; break;
				}
				if (alignRight)
					r.X = exclusionRect.Right - r.Width;
			}
			if (r.Right > screen.Right)
				r.X = position == DropDownPosition.RightOfExclusionRect && !exclusionRect.IsEmpty ? exclusionRect.Left - r.Width : screen.Right - r.Width;
			if (r.Bottom > screen.Bottom)
				r.Y = !exclusionRect.IsEmpty && exclusionRect.Top - r.Height >= screen.Top ? exclusionRect.Top - r.Height : screen.Bottom - r.Height;
			if (r.X < screen.Left) r.X = screen.Left;
			if (r.Y < screen.Top) r.Y = screen.Top;
			return r;
		}

		public static void SuspendAutoCloseUp() { autoCloseUpSuspended++; }
		public static void ResumeAutoCloseUp() { if (autoCloseUpSuspended > 0) autoCloseUpSuspended--; }
		public static bool AutoCloseUpSuspended { get { return autoCloseUpSuspended > 0; } }

		/// <summary>Closes auto-close drop-downs on a click outside them (and outside their exclusion area
		/// when asked), letting each one's handler see the click first.</summary>
		private sealed class MouseFilter : IMessageFilter
		{
			private const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MBUTTONDOWN = 0x207, WM_NCLBUTTONDOWN = 0xA1, WM_NCRBUTTONDOWN = 0xA4;

			public bool PreFilterMessage(ref Message m)
			{
				if (windows.Count == 0 || autoCloseUpSuspended > 0)
					return false;
				if (m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_MBUTTONDOWN && m.Msg != WM_NCLBUTTONDOWN && m.Msg != WM_NCRBUTTONDOWN)
					return false;
				Control target = Control.FromHandle(m.HWnd);
				Point screen = Control.MousePosition;
				MouseButtons button = m.Msg == WM_RBUTTONDOWN || m.Msg == WM_NCRBUTTONDOWN ? MouseButtons.Right : m.Msg == WM_MBUTTONDOWN ? MouseButtons.Middle : MouseButtons.Left;
				bool eat = false;
				foreach (object key in new ArrayList(windows.Keys))
				{
					DropDownWindow w = windows[key] as DropDownWindow;
					if (w == null || !w.Parameters.AutoCloseUp || !w.Visible || w.Bounds.Contains(screen))
						continue;
					if (w.Parameters.IgnoreClicksInExclusionArea && w.Parameters.ExclusionRect.Contains(screen))
						continue;
					AutoCloseUpInfo info = new AutoCloseUpInfo(target, button, m.Msg == WM_NCLBUTTONDOWN || m.Msg == WM_NCRBUTTONDOWN);
					info.EatMouseMessage = w.Parameters.EatMouseMessageOnAutoCloseup;
					if (w.Parameters.AutoCloseUpHandler != null)
						w.Parameters.AutoCloseUpHandler(info);
					if (info.Cancel)
						continue;
					eat |= info.EatMouseMessage;
					CloseDropDown(key as Control);
				}
				return eat;
			}
		}
	}
}
