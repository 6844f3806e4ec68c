using System;
using System.IO;
using System.Windows.Forms;

using TalraBex.DataModel;
using TalraBex.Dialogues;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Dialogues
{
	/// <summary>
	/// Asks for the name and the type of the file that an exported view is e-mailed as. The name
	/// starts as the project's file name; EmailFileName is the name with the chosen type's
	/// extension.
	/// </summary>
	public class EmailFileDialogue : SinglePageDialogueBase
	{
		private TextBox txtFileName;
		private ComboBox cbxFileType;

		public EmailFileDialogue(FileType[] xiFileTypes)
		{
			Trace.Write(eTraceLevel.FUNCTION, "EmailFileDialogue.EmailFileDialogue()-->");

			Label lblFileName = new Label();
			lblFileName.Text = StringCache.Instance["EmailFileDialogueFileNameLabelTag"];
			lblFileName.SetBounds(8, 8, 120, 20);
			txtFileName = new TextBox();
			txtFileName.SetBounds(130, 6, 220, 20);

			Label lblFileType = new Label();
			lblFileType.Text = StringCache.Instance["EmailFileDialogueFileTypeLabelTag"];
			lblFileType.SetBounds(8, 38, 120, 20);
			cbxFileType = new ComboBox();
			cbxFileType.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxFileType.SetBounds(130, 36, 220, 20);
			foreach (FileType lType in xiFileTypes)
			{
				cbxFileType.Items.Add(lType);
			}
			if (cbxFileType.Items.Count > 0)
			{
				cbxFileType.SelectedIndex = 0;
			}

			pnlControls.Controls.AddRange(new Control[] { lblFileName, txtFileName, lblFileType, cbxFileType });

			string lPath = Interface.Instance.CurrentFilePath;
			txtFileName.Text = string.IsNullOrEmpty(lPath) ? StringCache.Instance.GetString("ApplicationTitle") : Path.GetFileNameWithoutExtension(lPath);

			this.Text = StringCache.Instance["EmailFileDialogueTitleTag"];
			btnOK.Text = StringCache.Instance["EmailFileDialogueEmailButtonTag"];
			btnCancel.Text = StringCache.Instance["EmailFileDialogueCancelButtonTag"];

			Trace.Write(eTraceLevel.FUNCTION, "EmailFileDialogue.EmailFileDialogue()<--");
		}

		/// <summary>
		/// The file name with the extension of the chosen file type.
		/// </summary>
		public string EmailFileName
		{
			get
			{
				string lName = txtFileName.Text.Trim();
				if (cbxFileType.SelectedItem is FileType)
				{
					string lExtension = ((FileType)cbxFileType.SelectedItem).FileExtension;
					if (lExtension != null && !lName.EndsWith(lExtension, StringComparison.OrdinalIgnoreCase))
					{
						lName += lExtension;
					}
				}
				return lName;
			}
		}

		/// <summary>
		/// A name is needed, and it must be one a file can have.
		/// </summary>
		public override bool ValidateDialogue()
		{
			string lName = txtFileName.Text.Trim();
			return lName.Length > 0 && lName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}
	}
}
