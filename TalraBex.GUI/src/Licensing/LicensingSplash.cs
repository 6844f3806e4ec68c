using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Controller;
using TalraBex.Language;
using Tags = TalraBex.Constants.Language.Tags;

namespace TalraBex.GUI.Licensing
{
	/// <summary>
	/// The licensing dialogue shown at start while the program runs as a trial or holds no valid
	/// licence. Continue (OK) goes on with an unexpired trial, Quit (Cancel) leaves; a key can be
	/// entered, and Buy Now opens the shop's page.
	/// </summary>
	public class LicensingSplash : Form
	{
		private const int KEY_PARTS = TalraBex.Constants.Settings.Licensing.LICENSEKEYLENGTH / TalraBex.Constants.Settings.Licensing.LICENSEKEYGROUPLENGTH;

		private eLicensingDialogueState mState = eLicensingDialogueState.ActivationOptions;
		private readonly Label lblBlurb = new Label();
		private readonly Button btnContinue = new Button();
		private readonly Button btnEnterSerial = new Button();
		private readonly Button btnBuyNow = new Button();
		private readonly Button btnQuit = new Button();
		private readonly Panel pnlSerial = new Panel();
		private readonly LicenseKeyTextBox[] txtKey = new LicenseKeyTextBox[KEY_PARTS];
		private readonly Button btnActivate = new Button();
		private readonly Button btnBack = new Button();

		public LicensingSplash()
		{
			StringCache strings = StringCache.Instance;
			Text = strings[Tags.LICENSING_SPLASH_TITLE];
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(480, 220);

			lblBlurb.Name = "lblBlurb";
			lblBlurb.SetBounds(12, 12, 456, 60);
			Controls.Add(lblBlurb);

			AddButton(btnContinue, "btnContinue", strings[Tags.LICENSING_CONTINUE], delegate { DialogResult = DialogResult.OK; });
			AddButton(btnEnterSerial, "btnEnterSerial", strings[Tags.LICENSING_ENTERSERIAL], delegate { SetState(eLicensingDialogueState.EnterSerialNumber); });
			AddButton(btnBuyNow, "btnBuyNow", strings[Tags.LICENSING_BUYNOW], delegate { BuyNow(); });
			AddButton(btnQuit, "btnQuit", strings[Tags.LICENSING_QUIT], delegate { DialogResult = DialogResult.Cancel; });
			CancelButton = btnQuit;

			pnlSerial.Name = "pnlSerial";
			pnlSerial.SetBounds(12, 80, 456, 90);
			Label lblSerial = new Label();
			lblSerial.Text = strings[Tags.LICENSINGDLG_SERIALNUMBER];
			lblSerial.SetBounds(0, 0, 456, 20);
			pnlSerial.Controls.Add(lblSerial);
			for (int i = 0; i < KEY_PARTS; i++)
			{
				txtKey[i] = new LicenseKeyTextBox();
				txtKey[i].Name = "txtKey" + i;
				txtKey[i].MaxLength = TalraBex.Constants.Settings.Licensing.LICENSEKEYGROUPLENGTH;
				txtKey[i].CharacterCasing = CharacterCasing.Upper;
				txtKey[i].SetBounds(i * 76, 24, 70, 20);
				txtKey[i].PasteReceived += new EventHandler(KeyPasteReceived);
				pnlSerial.Controls.Add(txtKey[i]);
			}
			Controls.Add(pnlSerial);
			AddButton(btnActivate, "btnActivate", strings[Tags.LICENSING_ENTERSERIALACTIVATE], delegate { Activate(KeyText()); });
			AddButton(btnBack, "btnBack", strings[Tags.LICENSINGDLG_ENTERSERIALBACKBUTTON], delegate { SetState(eLicensingDialogueState.ActivationOptions); });

			SetState(eLicensingDialogueState.ActivationOptions);
		}

		private void AddButton(Button xiButton, string xiName, string xiText, EventHandler xiClick)
		{
			xiButton.Name = xiName;
			xiButton.Text = xiText;
			xiButton.Size = new Size(108, 28);
			xiButton.Click += xiClick;
			Controls.Add(xiButton);
		}

		/// <summary>
		/// Shows the page of the state: the options (with Continue only while the trial is
		/// unexpired) or the key entry.
		/// </summary>
		private void SetState(eLicensingDialogueState xiState)
		{
			mState = xiState;
			bool serial = xiState == eLicensingDialogueState.EnterSerialNumber;
			bool canContinue = LicenseManager.Instance.LicenseValid();
			lblBlurb.Text = serial ? StringCache.Instance[Tags.LICENSINGDLG_SERIALTOREGISTERBLURB] : Blurb(canContinue);
			pnlSerial.Visible = serial;
			btnContinue.Visible = !serial && canContinue;
			btnEnterSerial.Visible = !serial;
			btnBuyNow.Visible = !serial;
			btnActivate.Visible = serial;
			btnBack.Visible = serial;
			// Visible reads false for every child until the dialog itself is shown, so the
			// layout is told which buttons this state shows.
			LayOutButtons(serial ? eLicensingButtonLayout.OkOnRight : eLicensingButtonLayout.ThreeButtons,
				serial ? new Button[] { btnActivate, btnBack, btnQuit } : (canContinue ? new Button[] { btnQuit, btnBuyNow, btnEnterSerial, btnContinue } : new Button[] { btnQuit, btnBuyNow, btnEnterSerial }));
			AcceptButton = serial ? btnActivate : (canContinue ? btnContinue : null);
		}

		private string Blurb(bool xiValid)
		{
			if (!xiValid)
			{
				return StringCache.Instance[Tags.LICENSING_SPLASHBLURBEXPIRED];
			}
			int days = LicenseManager.Instance.TrialDaysLeft();
			string format = StringCache.Instance[days == 1 ? Tags.LICENSING_SPLASHBLURBVALIDDAY : Tags.LICENSING_SPLASHBLURBVALIDDAYS];
			return format.Contains("{0}") ? string.Format(format, days) : format + " (" + days + ")";
		}

		/// <summary>
		/// Places the visible buttons from the right along the bottom; OkOnRight keeps the
		/// accepting button rightmost.
		/// </summary>
		private void LayOutButtons(eLicensingButtonLayout xiLayout, Button[] xiShown)
		{
			Button[] order = xiLayout == eLicensingButtonLayout.OkOnRight
				? new Button[] { btnActivate, btnBack, btnQuit }
				: new Button[] { btnQuit, btnBuyNow, btnEnterSerial, btnContinue };
			int right = ClientSize.Width - 12;
			foreach (Button button in order)
			{
				if (Array.IndexOf(xiShown, button) >= 0)
				{
					button.Location = new Point(right - button.Width, ClientSize.Height - button.Height - 12);
					right -= button.Width + 6;
				}
			}
		}

		private string KeyText()
		{
			string[] parts = new string[KEY_PARTS];
			for (int i = 0; i < KEY_PARTS; i++)
			{
				parts[i] = txtKey[i].Text.Trim();
			}
			return string.Join("-", parts);
		}

		/// <summary>
		/// A whole key pasted into one box is spread over the boxes, five characters each.
		/// </summary>
		private void KeyPasteReceived(object sender, EventArgs e)
		{
			string text = Clipboard.GetText();
			int group = TalraBex.Constants.Settings.Licensing.LICENSEKEYGROUPLENGTH;
			for (int i = 0; i < KEY_PARTS; i++)
			{
				txtKey[i].Text = text.Length > i * group ? text.Substring(i * group, Math.Min(group, text.Length - i * group)) : "";
			}
		}

		/// <summary>
		/// The program holds no key check and its activation server refuses, so a key is never
		/// accepted: the user is told and stays on the key page.
		/// </summary>
		private void Activate(string xiKey)
		{
			MessageBox.Show(this, StringCache.Instance[Tags.LICENSINGDLG_SERIALVALIDATIONFAILEDMESSAGE],
				StringCache.Instance[Tags.LICENSINGDLG_SERIALVALIDATIONFAILEDTITLE], MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void BuyNow()
		{
			try
			{
				Process.Start(TalraBex.Constants.Settings.Licensing.BUY_NOW_URL);
			}
			catch (Exception)
			{
				MessageBox.Show(this, StringCache.Instance[Tags.MESSAGEBOX_BROWSER_NOT_FOUND_TEXT], StringCache.Instance[Tags.MESSAGEBOX_BROWSER_NOT_FOUND_TITLE]);
			}
		}
	}
}
