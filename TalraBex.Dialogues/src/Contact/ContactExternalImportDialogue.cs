/*
 * Lets the user import contacts either from a chosen vCard file or from the mail client's address
 * book. The constructor picks the address book by default and switches to vCard when no mail
 * integration is present. When OK is clicked, btnOK_Click reads the chosen source and turns each
 * imported contact into a CreateCommand through CreateCommandFromContactImport, then runs it
 * through CommandManager. Address book contacts are grouped into one CommandGroup, so the whole
 * batch runs as a single command.
 */
using System;
using System.Windows.Forms;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Email;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Objects;
using TalraBex.Dialogues;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;

namespace TalraBex.Dialogues.Contact
{
   using Contact = TalraBex.DataModel.Objects.Contact;

	/// <summary>
	/// Summary description for ContactExternalImportDialogue.
	/// </summary>
	public class ContactExternalImportDialogue : DialogueBase
	{
	   #region Members
	   /// <summary>
	   /// The two radio buttons are the only source choice, and btnOK_Click acts on whichever one
	   /// is checked.
	   /// </summary>
	   private System.Windows.Forms.RadioButton radVCard;
	   private System.Windows.Forms.RadioButton radAddressBook;
	   private System.Windows.Forms.Label lblText;
	   private System.ComponentModel.Container components = null;
	   #endregion

      #region Construction and Destruction

      public ContactExternalImportDialogue() : base()
		{
         Trace.Write(eTraceLevel.ENTERLEAVE, "ContactExternalImportDialogue:Starting Constructor()");

			InitializeComponent();
         // The address book is the default source; the MailPresent check below overrides this when
         // no mail client is available.
         radAddressBook.Checked = true;

         this.Text = StringCache.Instance["DIALOGUE_EXTERNAL_IMPORT_TITLE"];
         lblText.Text = StringCache.Instance["DIALOGUE_EXTERNAL_IMPORT_TEXT"];
         radAddressBook.Text = StringCache.Instance["DIALOGUE_EXTERNAL_IMPORT_ADDRESSBOOK"];
         radVCard.Text = StringCache.Instance["DIALOGUE_EXTERNAL_IMPORT_VCARD"];

         // btnOK and btnCancel are inherited from DialogueBase, so the import handler is attached
         // here rather than in the designer code; Enter also triggers it.
         this.AcceptButton = btnOK;
         this.btnOK.Click += new EventHandler(btnOK_Click);

         // Without mail integration the address book option is unchecked and disabled and vCard is
         // forced, so the user cannot choose a source that cannot be read.
         if (!EmailIntegrationManager.MailPresent)
         {
            this.radAddressBook.Checked = false;
            this.radAddressBook.Enabled = false;
            this.radVCard.Checked = true;
         }

         Trace.Write(eTraceLevel.ENTERLEAVE, "ContactExternalImportDialogue:Completed Constructor()");
		}

      #endregion

      #region Event Handlers

      private void btnOK_Click(object sender, EventArgs e)
      {
         Trace.Write(eTraceLevel.ENTERLEAVE, "ContactExternalImportDialogue:btnOK_Click - begins");
         // If neither option is checked, nothing is imported and the handler just returns.
         if (this.radVCard.Checked)
         {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.AddExtension = true;
            fileDlg.CheckFileExists = true;
            fileDlg.CheckPathExists = true;
            fileDlg.Filter = StringCache.Instance["DIALOGUE_EXTERNAL_VCARD_FILTER"];

            // Cancelling the file picker imports nothing.
            if (fileDlg.ShowDialog(this) == DialogResult.OK)
            {
               VCardParser parser = new VCardParser(fileDlg.FileName);
               // Contact is read only after Parse has run; if it comes back null,
               // CreateCommandFromContactImport returns null and nothing is executed.
               parser.Parse();

               CreateCommand lCreate = this.CreateCommandFromContactImport(parser.Contact);
               if (lCreate != null)
               {
                  CommandManager.Instance.ExecuteCommand(lCreate);
               }
            }
         }
         else if (this.radAddressBook.Checked)
         {
            // MailPresent is checked again before any call into the email integration.
            if (EmailIntegrationManager.MailPresent)
            {
               // A null result imports nothing, and any list entry that is not a ContactImport is
               // silently skipped.
               System.Collections.ArrayList contacts = EmailIntegrationManager.Instance.ImportContactsFromAddressBook();
               if (contacts != null)
               {
                  // Despite its name, this list collects one CreateCommand per imported contact.
                  System.Collections.ArrayList companies = new System.Collections.ArrayList();
                  foreach (object obj in contacts)
                  {
                     if (obj is ContactImport)
                     {
                        CreateCommand lCreate = this.CreateCommandFromContactImport((ContactImport) obj);
                        if (lCreate != null)
                        {
                           companies.Add(lCreate);
                        }
                     }
                  }

                  // For example, three valid contacts give one CommandGroup holding three
                  // CreateCommands, executed in one call; an empty result executes nothing.
                  if (companies.Count > 0)
                  {
                     CommandGroup contactGroup = new CommandGroup(companies);
                     CommandManager.Instance.ExecuteCommand(contactGroup);
                  }
               }
            }
         }
         Trace.Write(eTraceLevel.ENTERLEAVE, "ContactExternalImportDialogue:btnOK_Click - completes");
      }

      public override string GetHelpString()
      {
         // Names the help page shown for this dialogue.
         return "DLG_Import_Contacts.htm";
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Builds, but does not execute, a command that creates a Contact. Each imported field is
      /// keyed by the PropertyInfo of the matching Contact property. Null input returns null, and
      /// callers skip null results.
      /// </summary>
      public CreateCommand CreateCommandFromContactImport(ContactImport xiContactImport)
      {
         Trace.Write(eTraceLevel.ENTERLEAVE, "ContactExternalImportDialogue:CreateCommandFromContactImport - starts");
         // Create a command to create the contact
         CreateCommand contactImportCmd = null;
         if (xiContactImport != null)
         {
            System.Collections.Specialized.ListDictionary contactProperties = new System.Collections.Specialized.ListDictionary();

            contactProperties.Add(typeof(Contact).GetProperty(Contact.NAME_PROPERTY), xiContactImport.Name);
		      contactProperties.Add(typeof(Contact).GetProperty(Contact.DEPARTMENT_PROPERTY), xiContactImport.Department);
            contactProperties.Add(typeof(Contact).GetProperty(Contact.OFFICE_PHONE_PROPERTY), xiContactImport.OfficePhone);
            contactProperties.Add(typeof(Contact).GetProperty(Contact.MOBILE_PHONE_PROPERTY), xiContactImport.MobilePhone);
            contactProperties.Add(typeof(Contact).GetProperty(Contact.EMAIL_ADDRESS_PROPERTY), xiContactImport.EmailAddress);
            // Business address wins. The home address is used only when the business one is null
            // or empty. If both are empty, no postal address entry is added at all.
            if (xiContactImport.BusinessAddress != null && xiContactImport.BusinessAddress.Length > 0)
            {
               contactProperties.Add(typeof(Contact).GetProperty(Contact.POSTAL_ADDRESS_PROPERTY), xiContactImport.BusinessAddress);
            }
            else if (xiContactImport.HomeAddress != null && xiContactImport.HomeAddress.Length > 0)
            {
               contactProperties.Add(typeof(Contact).GetProperty(Contact.POSTAL_ADDRESS_PROPERTY), xiContactImport.HomeAddress);
            }
            contactProperties.Add(typeof(Contact).GetProperty(Contact.HOME_PHONE_PROPERTY), xiContactImport.HomePhone);
            contactProperties.Add(typeof(Contact).GetProperty(Contact.BUSINESS_FAX_PROPERTY), xiContactImport.BusinessFax);
            // The project is not taken from the import: every new contact is attached to whichever
            // project is current when the command is built.
            contactProperties.Add(typeof(Contact).GetProperty(Contact.PROJECT_PROPERTY), Interface.Instance.CurrentProject);
            contactProperties.Add(typeof(Contact).GetProperty(Contact.COMPANY_NAME_PROPERTY), xiContactImport.Company);
            contactProperties.Add(typeof(Contact).GetProperty(Contact.JOB_TITLE_PROPERTY), xiContactImport.JobTitle);

            contactImportCmd = new CreateCommand(typeof(Contact), contactProperties);
         }

         Trace.Write(eTraceLevel.ENTERLEAVE, "ContactExternalImportDialogue:CreateCommandFromContactImport - completed");
         return contactImportCmd;
      }

      #endregion

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
      private void InitializeComponent()
      {
         this.lblText = new System.Windows.Forms.Label();
         this.radVCard = new System.Windows.Forms.RadioButton();
         this.radAddressBook = new System.Windows.Forms.RadioButton();
         this.SuspendLayout();
         // 
         // btnCancel
         // 
         this.btnCancel.Location = new System.Drawing.Point(192, 88);
         this.btnCancel.Name = "btnCancel";
         // 
         // btnOK
         // 
         this.btnOK.Location = new System.Drawing.Point(96, 88);
         this.btnOK.Name = "btnOK";
         this.btnOK.TabIndex = 0;
         // 
         // lblText
         // 
         this.lblText.Location = new System.Drawing.Point(8, 8);
         this.lblText.Name = "lblText";
         this.lblText.Size = new System.Drawing.Size(264, 23);
         this.lblText.TabIndex = 1;
         this.lblText.Text = "Prompt";
         // 
         // radVCard
         // 
         this.radVCard.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.radVCard.Location = new System.Drawing.Point(16, 32);
         this.radVCard.Name = "radVCard";
         this.radVCard.TabIndex = 4;
         this.radVCard.Text = "radVCard";
         // 
         // radAddressBook
         // 
         this.radAddressBook.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.radAddressBook.Location = new System.Drawing.Point(16, 56);
         this.radAddressBook.Name = "radAddressBook";
         this.radAddressBook.Size = new System.Drawing.Size(200, 24);
         this.radAddressBook.TabIndex = 5;
         this.radAddressBook.Text = "radAddressBook";
         // 
         // ContactExternalImportDialogue
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(290, 128);
         this.Controls.Add(this.radAddressBook);
         this.Controls.Add(this.radVCard);
         this.Controls.Add(this.lblText);
         this.Name = "ContactExternalImportDialogue";
         this.Text = "ContactExternalImportDialogue";
         this.Controls.SetChildIndex(this.lblText, 0);
         this.Controls.SetChildIndex(this.radVCard, 0);
         this.Controls.SetChildIndex(this.radAddressBook, 0);
         this.Controls.SetChildIndex(this.btnCancel, 0);
         this.Controls.SetChildIndex(this.btnOK, 0);
         this.ResumeLayout(false);

      }
		#endregion
	}
}
