// Stand-in for the spell checker component's default dialog, SpellCheckForm (Infragistics.Win.UltraWinSpellChecker),
// which UltraSpellChecker.CreateSpellCheckDialog and SpellCheckDialogBase use but the partial source does not hold.
// A plain form over SpellCheckDialogBase: it shows the misspelt word and its suggestions, and its buttons call the
// base class's Ignore, Ignore All, Add to Dictionary, Change, Change All and Undo.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
	public class SpellCheckForm : SpellCheckDialogBase
	{
		private TextBox txtWord = new TextBox();
		private ListBox lstSuggestions = new ListBox();
		private Button btnIgnore = new Button();
		private Button btnIgnoreAll = new Button();
		private Button btnAdd = new Button();
		private Button btnChange = new Button();
		private Button btnChangeAll = new Button();
		private Button btnUndo = new Button();
		private Button btnClose = new Button();

		public SpellCheckForm(UltraSpellChecker spellChecker, object spellCheckTarget) : base(spellCheckTarget, spellChecker)
		{
			this.Text = "Spelling";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(400, 230);

			this.txtWord.SetBounds(8, 8, 260, 20);
			this.lstSuggestions.SetBounds(8, 36, 260, 186);
			this.lstSuggestions.DoubleClick += delegate { this.Change(false); };
			this.lstSuggestions.SelectedIndexChanged += delegate
			{
				if (this.lstSuggestions.SelectedItem != null)
					this.txtWord.Text = (string)this.lstSuggestions.SelectedItem;
			};
			this.Controls.Add(this.txtWord);
			this.Controls.Add(this.lstSuggestions);

			this.AddButton(this.btnIgnore, "Ignore", 0, delegate { this.IgnoreCurrentError(); });
			this.AddButton(this.btnIgnoreAll, "Ignore All", 1, delegate { this.IgnoreAllMatchingCurrentError(); });
			this.AddButton(this.btnAdd, "Add to Dictionary", 2, delegate { this.AddCurrentErrorToUserDictionary(); });
			this.AddButton(this.btnChange, "Change", 3, delegate { this.Change(false); });
			this.AddButton(this.btnChangeAll, "Change All", 4, delegate { this.Change(true); });
			this.AddButton(this.btnUndo, "Undo", 5, delegate
			{
				if (this.UndoContext.CanUndo)
					this.UndoContext.Undo();
			});
			this.AddButton(this.btnClose, "Close", 6, delegate { this.Close(); });
			this.CancelButton = this.btnClose;
		}

		private void AddButton(Button button, string text, int row, EventHandler click)
		{
			button.Text = text;
			button.SetBounds(276, 8 + row * 30, 116, 24);
			button.Click += click;
			this.Controls.Add(button);
		}

		private void Change(bool all)
		{
			if (this.CurrentErrorIndex < 0 || this.txtWord.Text.Length == 0)
				return;
			if (all)
				this.ChangeAllMatchingCurrentError(this.txtWord.Text, false);
			else
				this.ChangeCurrentError(this.txtWord.Text, false);
		}

		protected override void OnCurrentErrorIndexChanged()
		{
			this.lstSuggestions.Items.Clear();
			this.txtWord.Text = string.Empty;
			if (this.CurrentErrorIndex < 0 || this.Errors == null || this.CurrentErrorIndex >= this.Errors.Count)
				return;
			Error error = this.Errors[this.CurrentErrorIndex];
			this.txtWord.Text = error.CheckedWord;
			if (error.Suggestions != null)
			{
				foreach (string suggestion in error.Suggestions)
					this.lstSuggestions.Items.Add(suggestion);
			}
			if (this.lstSuggestions.Items.Count > 0)
				this.lstSuggestions.SelectedIndex = 0;
			this.btnUndo.Enabled = this.UndoContext.CanUndo;
		}

		/// <summary>
		/// Passes the dialog's app styling settings on to the controls on it.
		/// </summary>
		internal static void SynchAppStyleSettingsOnChildControls(Control control, bool useAppStyling, string styleSetName)
		{
			Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(control, useAppStyling, styleSetName, true, null);
		}
	}
}
