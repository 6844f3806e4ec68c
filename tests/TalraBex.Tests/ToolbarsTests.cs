using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TalraBex.GUI;
using TalraBex.GUI.UIControls;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The main window's menu bar and toolbars, built as MainForm.CreateMenusAndToolbars builds them: root tools on the manager,
	/// instances of them on the toolbars.
	/// </summary>
	internal static class ToolbarsFixture
	{
		internal static UltraToolbar AddLayout(UltraToolbarsManager manager)
		{
			PopupMenuTool file = new PopupMenuTool("File");
			file.SharedProps.Caption = "&File";
			ButtonTool open = new ButtonTool("Open  ");
			open.SharedProps.Caption = "&Open";
			open.SharedProps.Shortcut = Shortcut.F5;
			ButtonTool save = new ButtonTool("Save");
			save.SharedProps.Caption = "&Save";
			save.SharedProps.Shortcut = Shortcut.CtrlS;
			manager.Tools.AddRange(new ToolBase[] { file, open, save });
			file.Tools.AddRange(new ToolBase[] { new ButtonTool("Open  "), new ButtonTool("Save") });

			UltraToolbar menuBar = new UltraToolbar("MainMenu");
			menuBar.DockedPosition = DockedPosition.Top;
			menuBar.IsMainMenuBar = true;
			menuBar.Tools.AddRange(new ToolBase[] { new PopupMenuTool("File") });
			UltraToolbar standard = new UltraToolbar("Standard");
			standard.DockedPosition = DockedPosition.Top;
			standard.DockedRow = 1;
			standard.Tools.AddRange(new ToolBase[] { new ButtonTool("Open  "), new ButtonTool("Save") });
			manager.Toolbars.AddRange(new UltraToolbar[] { menuBar, standard });
			return standard;
		}

		/// <summary>A form whose manager docks its toolbars at the top, shown.</summary>
		internal static Form ShowForm(UltraToolbarsManager manager, out UltraToolbarsDockArea top)
		{
			Form form = new Form();
			((System.ComponentModel.ISupportInitialize)manager).BeginInit();
			manager.DockWithinContainer = form;
			top = new UltraToolbarsDockArea();
			top.DockedPosition = DockedPosition.Top;
			top.ToolbarsManager = manager;
			form.Controls.Add(top);
			AddLayout(manager);
			((System.ComponentModel.ISupportInitialize)manager).EndInit();
			form.Show();
			Application.DoEvents();
			return form;
		}
	}

	/// <summary>
	/// The layout MainForm saves to ToolbarConfig.xml on closing (SaveAsXml) and MainForm.CreateMenusAndToolbars reads back into
	/// a second manager (LoadFromXml) to place the toolbars as the user left them.
	/// </summary>
	public class ToolbarLayoutXmlTests : IDisposable
	{
		private readonly string mPath = Path.Combine(Path.GetTempPath(), "ToolbarConfig_" + Guid.NewGuid().ToString("N") + ".xml");

		public void Dispose()
		{
			if (File.Exists(mPath))
				File.Delete(mPath);
		}

		private UltraToolbarsManager SaveAndLoad(Action<UltraToolbarsManager> change)
		{
			UltraToolbarsManager saved = new UltraToolbarsManager();
			ToolbarsFixture.AddLayout(saved);
			if (change != null)
				change(saved);
			saved.SaveAsXml(mPath, false);

			UltraToolbarsManager loaded = new UltraToolbarsManager();
			loaded.LoadFromXml(mPath);
			return loaded;
		}

		[Fact]
		public void LoadedLayoutHoldsTheToolbarsToolsAndCaptions()
		{
			UltraToolbarsManager loaded = SaveAndLoad(null);

			Assert.True(loaded.Toolbars.Exists("Standard"));
			Assert.True(loaded.Toolbars.Exists("MainMenu"));
			Assert.Equal(2, loaded.Toolbars["Standard"].Tools.Count);
			Assert.Equal("Open  ", loaded.Toolbars["Standard"].Tools[0].Key);
			Assert.Equal("&Save", loaded.Tools["Save"].SharedProps.Caption);
			Assert.Equal("&File", loaded.Toolbars["MainMenu"].Tools[0].SharedProps.Caption);
			Assert.Equal(2, ((PopupMenuTool)loaded.Tools["File"]).Tools.Count);
		}

		[Fact]
		public void LoadedLayoutKeepsTheShortcuts()
		{
			UltraToolbarsManager loaded = SaveAndLoad(null);

			Assert.Equal(Shortcut.CtrlS, loaded.Tools["Save"].SharedProps.Shortcut);
			Assert.Equal(Shortcut.F5, loaded.Toolbars["Standard"].Tools[0].SharedProps.Shortcut);
		}

		[Fact]
		public void LoadedLayoutKeepsWhereTheUserDockedAToolbar()
		{
			UltraToolbarsManager loaded = SaveAndLoad(m =>
			{
				m.Toolbars["Standard"].DockedPosition = DockedPosition.Left;
				m.Toolbars["Standard"].Visible = false;
			});

			Assert.Equal(DockedPosition.Left, loaded.Toolbars["Standard"].DockedPosition);
			Assert.False(loaded.Toolbars["Standard"].Visible);
		}

		[Fact]
		public void LoadedLayoutKeepsTheManagersCompatibilityKeyTipAndTransitionSettings()
		{
			UltraToolbarsManager loaded = SaveAndLoad(m =>
			{
				m.Office2007UICompatibility = false;
				m.AutoGenerateKeyTips = false;
				m.TransitionAreas = ToolbarTransitionAreas.None;
			});

			Assert.False(loaded.Office2007UICompatibility);
			Assert.False(loaded.AutoGenerateKeyTips);
			Assert.Equal(ToolbarTransitionAreas.None, loaded.TransitionAreas);
		}

		[Fact]
		public void ToolbarHiddenFromItsDockAreaIsSavedAndLoadsBackHidden()
		{
			UltraToolbarsManager saved = new UltraToolbarsManager();
			UltraToolbarsDockArea top;
			using (Form form = ToolbarsFixture.ShowForm(saved, out top))
			{
				saved.Toolbars["Standard"].Visible = false;
				saved.SaveAsXml(mPath, false);
			}

			UltraToolbarsManager loaded = new UltraToolbarsManager();
			loaded.LoadFromXml(mPath);
			Assert.False(loaded.Toolbars["Standard"].Visible);
			Assert.True(loaded.Toolbars["MainMenu"].Visible);
		}
	}

	/// <summary>
	/// A click on a tool and a tool's shortcut key reach the form's ToolClick handler with the tool's key.
	/// </summary>
	public class ToolClickTests : IDisposable
	{
		/// <summary>The manager of a form that has the focus (under Xvfb no window manager activates one).</summary>
		private class ActiveFormToolbarsManager : UltraToolbarsManager
		{
			protected override bool IsFormActive { get { return true; } }
		}

		private readonly ActiveFormToolbarsManager mManager = new ActiveFormToolbarsManager();
		private readonly Form mForm;
		private readonly UltraToolbarsDockArea mTop;
		private string mClicked;

		public ToolClickTests()
		{
			mForm = ToolbarsFixture.ShowForm(mManager, out mTop);
			mManager.ToolClick += (sender, e) => mClicked = e.Tool.Key;
		}

		public void Dispose()
		{
			mForm.Close();
			mForm.Dispose();
		}

		private bool PressKey(Keys key)
		{
			Message m = Message.Create(IntPtr.Zero, 0x100 /* WM_KEYDOWN */, (IntPtr)(int)key, IntPtr.Zero);
			return ((IMessageFilter)mManager).PreFilterMessage(ref m);
		}

		private void ClickAt(int x, int y)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
			MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
			down.Invoke(mTop, new object[] { e });
			up.Invoke(mTop, new object[] { e });
		}

		[Fact]
		public void ClickOnAToolbarButtonFiresToolClickWithItsKey()
		{
			// The Standard toolbar is the second row; its first tool sits just after the grab handle.
			Rectangle row = new Rectangle(0, mTop.Height / 2, mTop.Width, mTop.Height / 2);
			ClickAt(12, row.Top + row.Height / 2);

			Assert.Equal("Open  ", mClicked);
		}

		[Fact]
		public void ShortcutKeyRunsItsTool()
		{
			Assert.True(PressKey(Keys.F5));
			Assert.Equal("Open  ", mClicked);
		}

		[Fact]
		public void KeyWithoutAToolPassesOn()
		{
			Assert.False(PressKey(Keys.F7));
			Assert.Null(mClicked);
		}

		[Fact]
		public void ShortcutCancelledBeforeProcessingRunsNothing()
		{
			mManager.BeforeShortcutKeyProcessed += (sender, e) => e.Cancel = true;

			PressKey(Keys.F5);

			Assert.Null(mClicked);
		}
	}

	/// <summary>
	/// The menus the program opens by key (the right-click menu through ShowPopup): the program fills a menu in its
	/// BeforeToolDropdown handler, and only popup tools can be opened.
	/// </summary>
	public class ToolbarPopupTests : IDisposable
	{
		private readonly UltraToolbarsManager mManager = new UltraToolbarsManager();
		private readonly Form mForm;

		public ToolbarPopupTests()
		{
			UltraToolbarsDockArea top;
			mForm = ToolbarsFixture.ShowForm(mManager, out top);
		}

		public void Dispose()
		{
			mForm.Close();
			mForm.Dispose();
		}

		[Fact]
		public void ShowPopupRaisesBeforeToolDropdownForTheMenu()
		{
			string dropped = null;
			mManager.BeforeToolDropdown += (sender, e) =>
			{
				dropped = e.Tool.Key;
				e.Cancel = true;
			};

			mManager.ShowPopup("File", new Point(20, 20));

			Assert.Equal("File", dropped);
		}

		[Fact]
		public void ShowPopupRaisesTheMenusOwnBeforeToolDropdown()
		{
			// MainForm.CreateMenusAndToolbars hooks the File menu's own event to fill in the recent files.
			string dropped = null;
			PopupMenuTool file = (PopupMenuTool)mManager.Tools["File"];
			file.BeforeToolDropdown += (sender, e) =>
			{
				dropped = e.Tool.Key;
				e.Cancel = true;
			};

			mManager.ShowPopup("File", new Point(20, 20));

			Assert.Equal("File", dropped);
		}

		[Fact]
		public void ShowPopupOfAToolThatIsNotAPopupThrows()
		{
			Assert.Throws<ArgumentException>(() => mManager.ShowPopup("Save", new Point(20, 20)));
		}

		[Fact]
		public void ShowPopupOfAnUnknownKeyThrows()
		{
			Assert.Throws<ArgumentException>(() => mManager.ShowPopup("NoSuchMenu", new Point(20, 20)));
		}
	}

	/// <summary>
	/// The Window menu's entry for this copy of the program, its Tag the window handle as the menu's dropdown sets it:
	/// clicking it goes through user32's window functions (IsIconic, ShowWindowAsync, SetForegroundWindow), under Mono the stand-in.
	/// </summary>
	public class WindowMenuEntryTests
	{
		[Fact]
		public void EntryForThisWindowRuns()
		{
			TalraBexProcessInfo lThis = Array.Find(WindowMenuHelper.GetActiveProcesses(), p => p.Current);
			TalraBexButtonTool lEntry = new TalraBexButtonTool("Window1");
			lEntry.SharedProps.Tag = lThis.WindowHandle;

			Assert.Null(Record.Exception(() => UIControlHandler.ChangeActiveWindow(lEntry, EventArgs.Empty)));
		}
	}
}
