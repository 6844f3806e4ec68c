using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TalraBex.Controller;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.GUI.FindAndReplace
{
	/// <summary>
	/// The Find and Replace dialogue of the Edit menu. It searches the text fields shown in the
	/// main window (the active view's text boxes, in tab order), selects each match in turn, and
	/// replaces the selected match or all matches through the field itself, so that the field's
	/// own edit handling stores the change.
	/// </summary>
	public class FindAndReplace : Form
	{
		public FindAndReplace()
		{
			Text						= StringCache.Instance[Tags.DIALOGUE_FIND_TITLE_TAG];
			FormBorderStyle				= FormBorderStyle.FixedDialog;
			MinimizeBox					= false;
			MaximizeBox					= false;
			ShowInTaskbar				= false;
			StartPosition				= FormStartPosition.CenterParent;
			ClientSize					= new Size(420, 130);

			lblFind.Text				= StringCache.Instance[Tags.DIALOGUE_FIND_CONTEXT_LABEL_TAG];
			lblFind.SetBounds(10, 12, 100, 20);
			txtFind.SetBounds(115, 10, 190, 20);
			lblReplace.Text				= StringCache.Instance[Tags.DIALOGUE_REPLACE_LABEL_TAG];
			lblReplace.SetBounds(10, 40, 100, 20);
			txtReplace.SetBounds(115, 38, 190, 20);
			chkMatchCase.Text			= StringCache.Instance[Tags.DIALOGUE_FIND_MATCHCASE_CHECK_TAG];
			chkMatchCase.SetBounds(10, 70, 290, 20);
			chkMatchWords.Text			= StringCache.Instance[Tags.DIALOGUE_FIND_MATHCHWORDS_CHECK_TAG];
			chkMatchWords.SetBounds(10, 94, 290, 20);

			btnFindNext.Text			= StringCache.Instance[Tags.DIALOGUE_FIND_FINDNEXT_BUTTON_TAG];
			btnFindNext.SetBounds(315, 8, 95, 24);
			btnReplace.Text				= StringCache.Instance[Tags.DIALOGUE_REPLACE_BUTTON_TAG];
			btnReplace.SetBounds(315, 36, 95, 24);
			btnReplaceAll.Text			= StringCache.Instance[Tags.DIALOGUE_REPLACEALL_BUTTON_TAG];
			btnReplaceAll.SetBounds(315, 64, 95, 24);
			btnCancel.Text				= StringCache.Instance[Tags.DIALOGUE_FIND_CANCEL_BUTTON_TAG];
			btnCancel.SetBounds(315, 92, 95, 24);
			btnCancel.DialogResult		= DialogResult.Cancel;

			btnFindNext.Click			+= new EventHandler(btnFindNext_Click);
			btnReplace.Click			+= new EventHandler(btnReplace_Click);
			btnReplaceAll.Click			+= new EventHandler(btnReplaceAll_Click);

			AcceptButton				= btnFindNext;
			CancelButton				= btnCancel;
			Controls.AddRange(new Control[] { lblFind, txtFind, lblReplace, txtReplace, chkMatchCase, chkMatchWords, btnFindNext, btnReplace, btnReplaceAll, btnCancel });
			ShowReplace(false);
		}

		/// <summary>
		/// Shows the replace field and buttons (Edit / Replace).
		/// </summary>
		public void OpenReplaceFunctions()
		{
			Text						= StringCache.Instance[Tags.DIALOGUE_REPLACE_TITLE_TAG];
			ShowReplace(true);
		}

		private void ShowReplace(bool xiShow)
		{
			lblReplace.Visible			= xiShow;
			txtReplace.Visible			= xiShow;
			btnReplace.Visible			= xiShow;
			btnReplaceAll.Visible		= xiShow;
		}

		/// <summary>
		/// The text fields of the main window that can be searched, in tab order.
		/// </summary>
		private List<TextBoxBase> SearchFields()
		{
			List<TextBoxBase> fields = new List<TextBoxBase>();
			Form main = ApplicationStateManager.Instance.MainForm;
			if (main != null)
			{
				AddFields(main, fields);
			}
			return fields;
		}

		private static void AddFields(Control xiParent, List<TextBoxBase> xiFields)
		{
			List<Control> children = new List<Control>();
			foreach (Control c in xiParent.Controls)
			{
				children.Add(c);
			}
			children.Sort(delegate(Control a, Control b) { return a.TabIndex.CompareTo(b.TabIndex); });
			foreach (Control c in children)
			{
				if (!c.Visible)
				{
					continue;
				}
				TextBoxBase box = c as TextBoxBase;
				if (box != null)
				{
					if (!box.ReadOnly && box.Enabled)
					{
						xiFields.Add(box);
					}
				}
				else
				{
					AddFields(c, xiFields);
				}
			}
		}

		/// <summary>
		/// Index of the next match in xiText at or after xiStart, or -1.
		/// </summary>
		private int IndexOfMatch(string xiText, int xiStart)
		{
			string find = txtFind.Text;
			CompareOptions options = chkMatchCase.Checked ? CompareOptions.None : CompareOptions.IgnoreCase;
			string punctuation = StringCache.Instance[Tags.FINDREPLACE_PUNCTUATION_CHARS];
			int index = xiStart;
			while (index <= xiText.Length - find.Length)
			{
				index = CultureInfo.CurrentCulture.CompareInfo.IndexOf(xiText, find, index, options);
				if (index < 0)
				{
					return -1;
				}
				if (!chkMatchWords.Checked
					|| (IsWordBoundary(xiText, index - 1, punctuation) && IsWordBoundary(xiText, index + find.Length, punctuation)))
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		private static bool IsWordBoundary(string xiText, int xiIndex, string xiPunctuation)
		{
			if (xiIndex < 0 || xiIndex >= xiText.Length)
			{
				return true;
			}
			char c = xiText[xiIndex];
			return char.IsWhiteSpace(c) || (xiPunctuation != null && xiPunctuation.IndexOf(c) >= 0);
		}

		/// <summary>
		/// Selects the next match after the current selection; true when one was found.
		/// </summary>
		private bool FindNext()
		{
			if (txtFind.Text.Length == 0)
			{
				return false;
			}
			List<TextBoxBase> fields = SearchFields();
			int startField = fields.IndexOf(mLastField);
			int startChar = (startField >= 0) ? mLastField.SelectionStart + mLastField.SelectionLength : 0;
			if (startField < 0)
			{
				startField = 0;
			}
			for (int i = 0; i < fields.Count; i++)
			{
				TextBoxBase field = fields[(startField + i) % fields.Count];
				int index = IndexOfMatch(field.Text, (i == 0) ? startChar : 0);
				if (index >= 0)
				{
					mLastField = field;
					field.Focus();
					field.Select(index, txtFind.Text.Length);
					field.ScrollToCaret();
					return true;
				}
			}
			return false;
		}

		private bool SelectionIsMatch()
		{
			return mLastField != null
				&& mLastField.SelectionLength == txtFind.Text.Length
				&& IndexOfMatch(mLastField.Text, mLastField.SelectionStart) == mLastField.SelectionStart;
		}

		private void btnFindNext_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: FindAndReplace.btnFindNext_Click()");
			if (!FindNext())
			{
				if (mLastField == null)
				{
					MessageBox.Show(this, StringCache.Instance[Tags.FINDREPLACE_NOTEXTFOUND_BODY], StringCache.Instance[Tags.FINDREPLACE_NOTEXTFOUND_CAPTION]);
				}
				else
				{
					MessageBox.Show(this, StringCache.Instance[Tags.FINDREPLACE_NOMOREMATCHES_BODY], StringCache.Instance[Tags.FINDREPLACE_NOMOREMATCHES_CAPTION]);
				}
			}
			Trace.Write(eTraceLevel.DEBUG, "Exit: FindAndReplace.btnFindNext_Click()");
		}

		private void btnReplace_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: FindAndReplace.btnReplace_Click()");
			if (SelectionIsMatch())
			{
				mLastField.SelectedText = txtReplace.Text;
			}
			btnFindNext_Click(sender, e);
			Trace.Write(eTraceLevel.DEBUG, "Exit: FindAndReplace.btnReplace_Click()");
		}

		private void btnReplaceAll_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: FindAndReplace.btnReplaceAll_Click()");
			int count = 0;
			if (txtFind.Text.Length > 0)
			{
				foreach (TextBoxBase field in SearchFields())
				{
					int index = IndexOfMatch(field.Text, 0);
					while (index >= 0)
					{
						field.Select(index, txtFind.Text.Length);
						field.SelectedText = txtReplace.Text;
						count++;
						index = IndexOfMatch(field.Text, index + txtReplace.Text.Length);
					}
				}
			}
			if (count == 0)
			{
				MessageBox.Show(this, StringCache.Instance[Tags.FINDREPLACE_NOTEXTFOUND_BODY], StringCache.Instance[Tags.FINDREPLACE_NOTEXTFOUND_CAPTION]);
			}
			Trace.Write(eTraceLevel.DEBUG, "Exit: FindAndReplace.btnReplaceAll_Click()");
		}

		private TextBoxBase mLastField;
		private Label lblFind = new Label();
		private TextBox txtFind = new TextBox();
		private Label lblReplace = new Label();
		private TextBox txtReplace = new TextBox();
		private CheckBox chkMatchCase = new CheckBox();
		private CheckBox chkMatchWords = new CheckBox();
		private Button btnFindNext = new Button();
		private Button btnReplace = new Button();
		private Button btnReplaceAll = new Button();
		private Button btnCancel = new Button();
	}
}
