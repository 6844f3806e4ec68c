using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;

using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.ControlLib.Grid
{
	/// <summary>
	/// Asks, while a contact is being deleted, which remaining contact takes over its
	/// responsibilities. The contacts being deleted in the same go are not offered.
	/// </summary>
	public class ContactSelect : Form
	{
		private Label mText;
		private ComboBox mContacts;
		private Button mOK;
		private Button mCancel;

		public ContactSelect()
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactSelect.ContactSelect()");

			mText = new Label();
			mContacts = new ComboBox();
			mOK = new Button();
			mCancel = new Button();

			mText.Location = new Point(12, 12);
			mText.Size = new Size(300, 40);

			mContacts.DropDownStyle = ComboBoxStyle.DropDownList;
			mContacts.Location = new Point(12, 56);
			mContacts.Size = new Size(300, 21);
			mContacts.SelectedIndexChanged += new EventHandler(mContacts_SelectedIndexChanged);

			mOK.DialogResult = DialogResult.OK;
			mOK.Location = new Point(156, 90);
			mOK.Text = StringCache.Instance[Tags.DIALOGUE_OK_TAG];

			mCancel.DialogResult = DialogResult.Cancel;
			mCancel.Location = new Point(237, 90);
			mCancel.Text = StringCache.Instance[Tags.DIALOGUE_CANCEL_TAG];

			this.Text = StringCache.Instance[Tags.DIALOGUE_CONTACT_SELECT_TITLE_TAG];
			this.ClientSize = new Size(324, 125);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = mOK;
			this.CancelButton = mCancel;
			this.Controls.AddRange(new Control[] { mText, mContacts, mOK, mCancel });

			Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactSelect.ContactSelect()");
		}

		/// <summary>
		/// The contact chosen to take over, or null while none is chosen.
		/// </summary>
		public IContactRO SelectedContact
		{
			get { return mContacts.SelectedItem as IContactRO; }
		}

		/// <summary>
		/// Fills the list with the project's contacts except those being deleted, and selects the
		/// one named xiDefaultContact if it is among them.
		/// </summary>
		public void Initialise(IContactRO xiContactToDelete, DataObjectBase[] xiAllObjectsToDelete, string xiDefaultContact)
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactSelect.Initialise()");

			mText.Text = StringCache.Instance[Tags.CONTACT_SELECT_DIALOGUE_TEXT_TAG] + " " + xiContactToDelete.ToString();

			ArrayList lDeleted = new ArrayList();
			if (xiAllObjectsToDelete != null)
			{
				lDeleted.AddRange(xiAllObjectsToDelete);
			}

			mContacts.Items.Clear();
			foreach (IContactRO lContact in Interface.Instance.CurrentProject.Contacts)
			{
				if (lContact != xiContactToDelete && !lDeleted.Contains(lContact))
				{
					mContacts.Items.Add(lContact);
					if (lContact.ToString() == xiDefaultContact)
					{
						mContacts.SelectedItem = lContact;
					}
				}
			}

			mOK.Enabled = (mContacts.SelectedItem != null);

			Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactSelect.Initialise()");
		}

		private void mContacts_SelectedIndexChanged(object sender, EventArgs e)
		{
			mOK.Enabled = (mContacts.SelectedItem != null);
		}
	}
}
