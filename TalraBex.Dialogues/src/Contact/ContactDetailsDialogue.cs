/*
 * Shows one contact's details in text boxes, check boxes and a percentage spin box, and on OK
 * sends back only the fields the user changed. The constructor builds the controls, limits the
 * allocation to 0–100, replaces the designer captions with localised strings and hooks up the OK
 * button. Initialise must then be given the contact: it fills the controls and keeps the contact
 * in mContact, which the OK handler compares against. The handler collects each changed value in a
 * dictionary keyed by the reflected property and runs a single UpdateCommand through the command
 * manager. If Initialise never receives a non-null contact, OK sends nothing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Commands;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.Contact
{
    /// <summary>
    /// Dialog used for viewing and editing the details of a contact.
    /// </summary>
    public class ContactDetailsDialogue : DialogueBase
    {
        #region Preloaded Fields

        private IContainer components;
        private GroupBox grpDetails;
        private TextBox txtDepartment;
        private TextBox txtCompany;
        private Label lblJobTitle;
        private Label lblDepartment;
        private TextBox txtJobTitle;
        private Label lblCompany;
        private TextBox txtName;
        private Label lblName;
        private GroupBox grpPhoneNumbers;
        private Label lblBusinessPhone;
        private Label lblHomePhone;
        private Label lblFax;
        private Label lblMobilePhone;
        private TextBox txtBusinessPhone;
        private TextBox txtHomePhone;
        private TextBox txtFax;
        private TextBox txtMobile;
        private GroupBox grpAddresses;
        private Label lblEmail;
        private TextBox txtEmail;
        private TextBox txtPostalAddress;
        private GroupBox grpProjectDetails;
        private Label lblProjectRole;
        private Label lblNominalAllocation;
        private NumericUpDown nudAllocation;
        private TextBox txtComments;
        private CheckBox chkTeamLeader;
        private CheckBox chkTeamMember;
        private CheckBox chkSponsor;
        private CheckBox chkStakeholder;
        private CheckBox chkSteeringCommittee;
        private GroupBox grpComments;
        private Label lblPercentage;
        private TextBox txtRole;

        #endregion

        /// <summary>
        /// Read-only contact held between Initialise and btnOK_Click. It is the baseline each
        /// control is compared with and the object passed to UpdateCommand. It stays null until
        /// Initialise gets a contact.
        /// </summary>
        private IContactRO mContact;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ContactDetailsDialogue()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "ContactDetailsDialogue.ContactDetailsDialogue");

            InitializeComponent();

            // Set Min and Max values for nudAllocation
            nudAllocation.Maximum = 100;
            nudAllocation.Minimum = 0;

            // This runs after InitializeComponent because the controls only exist from that point.
            // It overwrites the designer's fixed captions with strings looked up by key in
            // StringCache.
            grpDetails.Text = StringCache.Instance["Card.Details"];
            lblName.Text = StringCache.Instance["Card.Name"];
            lblJobTitle.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.JobTitle"];
            lblCompany.Text = StringCache.Instance["Card.Company"];
            lblDepartment.Text = StringCache.Instance["Card.Department"];

            grpPhoneNumbers.Text = StringCache.Instance["Form.PhoneNumbers"];
            lblBusinessPhone.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.BusinessPhone"];
            lblHomePhone.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.HomePhone"];
            lblFax.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.Fax"];
            lblMobilePhone.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.MobilePhone"];

            lblEmail.Text = StringCache.Instance["Form.Email"];

            grpAddresses.Text = StringCache.Instance["Form.PostalAddress"];

            grpProjectDetails.Text = StringCache.Instance["ProjectDetails"];
            lblProjectRole.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.ProjectRole"];
            chkTeamLeader.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.TeamLeader"];
            chkTeamMember.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.TeamMember"];
            chkSponsor.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.Sponsor"];
            chkStakeholder.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.Stakeholder"];
            chkSteeringCommittee.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.SteeringCommittee"];
            lblNominalAllocation.Text = StringCache.Instance["ProjectPlanPropertyDisplayName.NominalAllocation"];

            grpComments.Text = StringCache.Instance["Form.Comments"];

            // btnOK is not declared in this class and comes from DialogueBase. Attaching the
            // handler here makes the comparison in btnOK_Click run whenever OK is clicked.
            btnOK.Click += new EventHandler(btnOK_Click);
            Trace.Write(eTraceLevel.METHOD_EXIT, "ContactDetailsDialogue.ContactDetailsDialogue");
        }

        /// <summary>
        /// Initialise the dialog box with the contact whose details are to be edited.
        /// </summary>
        /// <param name="xiContact">The ReadOnlyContact to be displayed in this dialog box so that the details can be edited.</param>
        public void Initialise(IContactRO xiContact)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "ContactDetailsDialogue.Initialise");

            if (xiContact != null)
            {
                // The localised format string receives the contact's name as its only argument, so
                // the title names the contact being edited.
                Text = String.Format(StringCache.Instance["Form.ContactDetails"], xiContact.Name);

                // Stored before the controls are filled. From here on, btnOK_Click measures every
                // edit against this object's current property values.
                mContact = xiContact;

                txtBusinessPhone.Text = xiContact.OfficePhone;
                txtCompany.Text = xiContact.Company;
                txtDepartment.Text = xiContact.Department;
                txtFax.Text = xiContact.OfficeFax;
                txtHomePhone.Text = xiContact.HomePhone;
                txtJobTitle.Text = xiContact.JobTitle;
                txtMobile.Text = xiContact.MobilePhone;
                txtName.Text = xiContact.Name;
                txtEmail.Text = xiContact.EmailAddress;
                txtPostalAddress.Text = xiContact.PostalAddress;
                txtComments.Text = xiContact.Comment;
                txtRole.Text = xiContact.Role;
                // The pairings are not one-to-one by name. chkTeamLeader shows ProjectManager and
                // chkTeamMember shows ProjectTeam, and btnOK_Click writes them back using the same
                // pairs.
                chkSponsor.Checked = xiContact.ProjectSponsor;
                chkStakeholder.Checked = xiContact.Stakeholder;
                chkSteeringCommittee.Checked = xiContact.SteeringCommittee;
                chkTeamLeader.Checked = xiContact.ProjectManager;
                chkTeamMember.Checked = xiContact.ProjectTeam;
                // The int allocation is widened to decimal for the spin box and must be within
                // 0..100, as set in the constructor.
                nudAllocation.Value = xiContact.NominalAllocation;
            }

            Trace.Write(eTraceLevel.METHOD_EXIT, "ContactDetailsDialogue.Initialise");
        }

        /// <summary>
        /// Selects the first item whose Value equals xiValue, and only when xiValue is a bool. Any
        /// other type leaves the selection unchanged. Every item is cast to ComboBoxItem, so a
        /// combo box holding other item types throws InvalidCastException. The break keeps a later
        /// equal item from replacing the first match.
        /// </summary>
        private void SetComboBoxSelection(ComboBox xiComboBox, object xiValue)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "ContactDetailsDialogue.SetComboBoxSelection");

            foreach (ComboBoxItem lCBI in xiComboBox.Items)
            {
                if (xiValue is bool)
                {
                    if ((bool)xiValue == (bool)lCBI.Value)
                    {
                        xiComboBox.SelectedItem = lCBI;
                        break; // crucial!
                    }
                }
            }

            Trace.Write(eTraceLevel.METHOD_EXIT, "ContactDetailsDialogue.SetComboBoxSelection");
        }

        /// <summary>
        /// Returns a unique string indentifying the specific help file topic that corresponds 
        /// to this dialog box.
        /// </summary>
        /// <returns>help string</returns>
        public override String GetHelpString()
        {
            // Returns a fixed help topic file name, the same for every contact.
            return "Adding_and_Editing_Contacts.htm";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "ContactDetailsDialogue.btnOK_Click");
			
            // Without a contact from Initialise there is no baseline, so the click does nothing
            // beyond tracing.
            if (mContact != null)
            {
                // Maps a PropertyInfo to the new value, holding only fields that differ from
                // mContact. ListDictionary.Add throws on a duplicate key, so each property must be
                // added at most once.
                ListDictionary lDictionary = new ListDictionary();

                // name
                if (txtName.Text != mContact.Name)
                {
                    // A changed name is dropped when it is empty or only whitespace, so the name
                    // cannot be cleared. The stored value is the untrimmed text: with a name of
                    // "Ann" and a box holding "Ann ", the test passes and "Ann " is sent. The
                    // other text fields accept empty text.
                    if (txtName.Text.Trim().Length > 0)
                    {
                        // GetType() returns the contact's runtime class, so the property is looked
                        // up on that concrete type rather than on IContactRO.
                        lDictionary.Add(mContact.GetType().GetProperty("Name"), txtName.Text);
                    }
                }

                // job title
                if (txtJobTitle.Text != mContact.JobTitle)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("JobTitle"), txtJobTitle.Text);
                }

                // company
                if (txtCompany.Text != mContact.Company)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("Company"), txtCompany.Text);
                }

                // department
                if (txtDepartment.Text != mContact.Department)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("Department"), txtDepartment.Text);
                }

                // officePhone
                if (txtBusinessPhone.Text != mContact.OfficePhone)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("OfficePhone"), txtBusinessPhone.Text);
                }

                // HomePhone
                if (txtHomePhone.Text != mContact.HomePhone)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("HomePhone"), txtHomePhone.Text);
                }

                // officeFax
                if (txtFax.Text != mContact.OfficeFax)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("OfficeFax"), txtFax.Text);
                }

                // MobilePhone
                if (txtMobile.Text != mContact.MobilePhone)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("MobilePhone"), txtMobile.Text);
                }

                // EmailAddress
                if (txtEmail.Text != mContact.EmailAddress)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("EmailAddress"), txtEmail.Text);
                }

                // PostalAddress
                if (txtPostalAddress.Text != mContact.PostalAddress)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("PostalAddress"), txtPostalAddress.Text);
                }

                // Role
                if (txtRole.Text != mContact.Role)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("Role"), txtRole.Text);
                }

                // isTeamMember
                if (chkTeamMember.Checked != mContact.ProjectTeam)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("ProjectTeam"), chkTeamMember.Checked);
                }

                // isTeamLeader
                if (chkTeamLeader.Checked != mContact.ProjectManager)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("ProjectManager"), chkTeamLeader.Checked);
                }

                // isSteeringCommittee
                if (chkSteeringCommittee.Checked != mContact.SteeringCommittee)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("SteeringCommittee"), chkSteeringCommittee.Checked);
                }

                // Stakeholder
                if (chkStakeholder.Checked != mContact.Stakeholder)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("Stakeholder"), chkStakeholder.Checked);
                }

                // isSponsor
                if (chkSponsor.Checked != mContact.ProjectSponsor)
                {
                    lDictionary.Add(mContact.GetType().GetProperty("ProjectSponsor"), chkSponsor.Checked);
                }

                // nominalAllocation
                if ((int)nudAllocation.Value != mContact.NominalAllocation)
                {
                    // Unlike the fields above, this key is looked up on the Contact class itself
                    // rather than on the contact's runtime type. The same applies to Comment
                    // below.
                    lDictionary.Add(typeof(TalraBex.DataModel.Objects.Contact).GetProperty("NominalAllocation"), (int)nudAllocation.Value);
                }

                // Comments
                if (txtComments.Text != mContact.Comment)
                {
                    lDictionary.Add(typeof(TalraBex.DataModel.Objects.Contact).GetProperty("Comment"), txtComments.Text);
                }

                // If nothing changed, no command is executed at all.
                if (lDictionary.Count > 0)
                {
                    // All changed fields travel together in one UpdateCommand, which receives the
                    // contact and the dictionary.
                    CommandManager.Instance.ExecuteCommand(new UpdateCommand(mContact, lDictionary));
                }
            }

            Trace.Write(eTraceLevel.METHOD_EXIT, "ContactDetailsDialogue.btnOK_Click");
        }

        /// <summary>
        /// Adds the selected item's property and value to xbUpdateProps, but only when
        /// xiCurrentValue is a bool that differs from the selected item's Value. Both a missing
        /// selection and a non-bool current value add nothing. Add throws ArgumentException if that
        /// property is already a key.
        /// </summary>
        private void PropertiesFromComboBox(ComboBox xiComboBox, object xiCurrentValue, ListDictionary xbUpdateProps)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "ContactDetailsDialogue.PropertiesFromComboBox");
			
            ComboBoxItem lSelected = (xiComboBox.SelectedItem as ComboBoxItem);

            // if changed add to dictionary
            if (lSelected != null)
            {
                if (xiCurrentValue is bool)
                {
                    if ((bool)xiCurrentValue != (bool)lSelected.Value)
                    {
                        xbUpdateProps.Add(lSelected.PropertyInfo, lSelected.Value);
                    }
                }
            }

            Trace.Write(eTraceLevel.METHOD_EXIT, "ContactDetailsDialogue.PropertiesFromComboBox");
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not during finalisation.
            // The base class disposes the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            grpDetails = new System.Windows.Forms.GroupBox();
            txtDepartment = new System.Windows.Forms.TextBox();
            txtCompany = new System.Windows.Forms.TextBox();
            lblJobTitle = new System.Windows.Forms.Label();
            lblDepartment = new System.Windows.Forms.Label();
            txtJobTitle = new System.Windows.Forms.TextBox();
            lblCompany = new System.Windows.Forms.Label();
            txtName = new System.Windows.Forms.TextBox();
            lblName = new System.Windows.Forms.Label();
            grpPhoneNumbers = new System.Windows.Forms.GroupBox();
            txtMobile = new System.Windows.Forms.TextBox();
            txtFax = new System.Windows.Forms.TextBox();
            txtHomePhone = new System.Windows.Forms.TextBox();
            txtBusinessPhone = new System.Windows.Forms.TextBox();
            lblMobilePhone = new System.Windows.Forms.Label();
            lblFax = new System.Windows.Forms.Label();
            lblHomePhone = new System.Windows.Forms.Label();
            lblBusinessPhone = new System.Windows.Forms.Label();
            lblEmail = new System.Windows.Forms.Label();
            txtEmail = new System.Windows.Forms.TextBox();
            grpAddresses = new System.Windows.Forms.GroupBox();
            txtPostalAddress = new System.Windows.Forms.TextBox();
            grpProjectDetails = new System.Windows.Forms.GroupBox();
            txtRole = new System.Windows.Forms.TextBox();
            lblPercentage = new System.Windows.Forms.Label();
            chkSteeringCommittee = new System.Windows.Forms.CheckBox();
            chkStakeholder = new System.Windows.Forms.CheckBox();
            chkSponsor = new System.Windows.Forms.CheckBox();
            chkTeamMember = new System.Windows.Forms.CheckBox();
            chkTeamLeader = new System.Windows.Forms.CheckBox();
            nudAllocation = new System.Windows.Forms.NumericUpDown();
            lblNominalAllocation = new System.Windows.Forms.Label();
            lblProjectRole = new System.Windows.Forms.Label();
            grpComments = new System.Windows.Forms.GroupBox();
            txtComments = new System.Windows.Forms.TextBox();
            grpDetails.SuspendLayout();
            grpPhoneNumbers.SuspendLayout();
            grpAddresses.SuspendLayout();
            grpProjectDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAllocation)).BeginInit();
            grpComments.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(552, 416);
            this.btnCancel.Name = "btnCancel";

            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(464, 416);
            this.btnOK.Name = "btnOK";

            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.txtDepartment);
            this.grpDetails.Controls.Add(this.txtCompany);
            this.grpDetails.Controls.Add(this.lblJobTitle);
            this.grpDetails.Controls.Add(this.lblDepartment);
            this.grpDetails.Controls.Add(this.txtJobTitle);
            this.grpDetails.Controls.Add(this.lblCompany);
            this.grpDetails.Controls.Add(this.txtName);
            this.grpDetails.Controls.Add(this.lblName);
            this.grpDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDetails.Location = new System.Drawing.Point(8, 8);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(312, 128);
            this.grpDetails.TabIndex = 2;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Details";
            // 
            // txtDepartment
            // 
            this.txtDepartment.Location = new System.Drawing.Point(112, 96);
            this.txtDepartment.Name = "txtDepartment";
            this.txtDepartment.Size = new System.Drawing.Size(184, 20);
            this.txtDepartment.TabIndex = 7;
            this.txtDepartment.Text = "";
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(112, 72);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(184, 20);
            this.txtCompany.TabIndex = 5;
            this.txtCompany.Text = "";
            // 
            // lblJobTitle
            // 
            this.lblJobTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblJobTitle.Location = new System.Drawing.Point(8, 48);
            this.lblJobTitle.Name = "lblJobTitle";
            this.lblJobTitle.Size = new System.Drawing.Size(100, 20);
            this.lblJobTitle.TabIndex = 2;
            this.lblJobTitle.Text = "Job Title";
            this.lblJobTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDepartment
            // 
            this.lblDepartment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDepartment.Location = new System.Drawing.Point(8, 96);
            this.lblDepartment.Name = "lblDepartment";
            this.lblDepartment.Size = new System.Drawing.Size(100, 20);
            this.lblDepartment.TabIndex = 6;
            this.lblDepartment.Text = "Department";
            this.lblDepartment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtJobTitle
            // 
            this.txtJobTitle.Location = new System.Drawing.Point(112, 48);
            this.txtJobTitle.Name = "txtJobTitle";
            this.txtJobTitle.Size = new System.Drawing.Size(184, 20);
            this.txtJobTitle.TabIndex = 3;
            this.txtJobTitle.Text = "";
            // 
            // lblCompany
            // 
            this.lblCompany.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCompany.Location = new System.Drawing.Point(8, 72);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(100, 20);
            this.lblCompany.TabIndex = 4;
            this.lblCompany.Text = "Company";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(112, 24);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(184, 20);
            this.txtName.TabIndex = 1;
            this.txtName.Text = "textBox1";
            // 
            // lblName
            // 
            this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblName.Location = new System.Drawing.Point(8, 24);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 20);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpPhoneNumbers
            // 
            this.grpPhoneNumbers.Controls.Add(this.txtMobile);
            this.grpPhoneNumbers.Controls.Add(this.txtFax);
            this.grpPhoneNumbers.Controls.Add(this.txtHomePhone);
            this.grpPhoneNumbers.Controls.Add(this.txtBusinessPhone);
            this.grpPhoneNumbers.Controls.Add(this.lblMobilePhone);
            this.grpPhoneNumbers.Controls.Add(this.lblFax);
            this.grpPhoneNumbers.Controls.Add(this.lblHomePhone);
            this.grpPhoneNumbers.Controls.Add(this.lblBusinessPhone);
            this.grpPhoneNumbers.Controls.Add(this.lblEmail);
            this.grpPhoneNumbers.Controls.Add(this.txtEmail);
            this.grpPhoneNumbers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpPhoneNumbers.Location = new System.Drawing.Point(8, 144);
            this.grpPhoneNumbers.Name = "grpPhoneNumbers";
            this.grpPhoneNumbers.Size = new System.Drawing.Size(312, 152);
            this.grpPhoneNumbers.TabIndex = 3;
            this.grpPhoneNumbers.TabStop = false;
            this.grpPhoneNumbers.Text = "Phone Numbers";
            // 
            // txtMobile
            // 
            this.txtMobile.Location = new System.Drawing.Point(112, 96);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(184, 20);
            this.txtMobile.TabIndex = 7;
            this.txtMobile.Text = "";
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(112, 72);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(184, 20);
            this.txtFax.TabIndex = 5;
            this.txtFax.Text = "";
            // 
            // txtHomePhone
            // 
            this.txtHomePhone.Location = new System.Drawing.Point(112, 48);
            this.txtHomePhone.Name = "txtHomePhone";
            this.txtHomePhone.Size = new System.Drawing.Size(184, 20);
            this.txtHomePhone.TabIndex = 3;
            this.txtHomePhone.Text = "";
            // 
            // txtBusinessPhone
            // 
            this.txtBusinessPhone.Location = new System.Drawing.Point(112, 24);
            this.txtBusinessPhone.Name = "txtBusinessPhone";
            this.txtBusinessPhone.Size = new System.Drawing.Size(184, 20);
            this.txtBusinessPhone.TabIndex = 1;
            this.txtBusinessPhone.Text = "txtBusinessPhone";
            // 
            // lblMobilePhone
            // 
            this.lblMobilePhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMobilePhone.Location = new System.Drawing.Point(8, 96);
            this.lblMobilePhone.Name = "lblMobilePhone";
            this.lblMobilePhone.Size = new System.Drawing.Size(100, 20);
            this.lblMobilePhone.TabIndex = 6;
            this.lblMobilePhone.Text = "Mobile Phone";
            this.lblMobilePhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFax
            // 
            this.lblFax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFax.Location = new System.Drawing.Point(8, 72);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(100, 20);
            this.lblFax.TabIndex = 4;
            this.lblFax.Text = "Fax";
            this.lblFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHomePhone
            // 
            this.lblHomePhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblHomePhone.Location = new System.Drawing.Point(8, 48);
            this.lblHomePhone.Name = "lblHomePhone";
            this.lblHomePhone.Size = new System.Drawing.Size(100, 20);
            this.lblHomePhone.TabIndex = 2;
            this.lblHomePhone.Text = "Home Phone";
            this.lblHomePhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBusinessPhone
            // 
            this.lblBusinessPhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblBusinessPhone.Location = new System.Drawing.Point(8, 24);
            this.lblBusinessPhone.Name = "lblBusinessPhone";
            this.lblBusinessPhone.Size = new System.Drawing.Size(100, 20);
            this.lblBusinessPhone.TabIndex = 0;
            this.lblBusinessPhone.Text = "Business Phone";
            this.lblBusinessPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEmail
            // 
            this.lblEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblEmail.Location = new System.Drawing.Point(8, 120);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(100, 20);
            this.lblEmail.TabIndex = 0;
            this.lblEmail.Text = "Email";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(112, 120);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(184, 20);
            this.txtEmail.TabIndex = 9;
            this.txtEmail.Text = "textBox1";
            // 
            // grpAddresses
            // 
            this.grpAddresses.Controls.Add(this.txtPostalAddress);
            this.grpAddresses.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpAddresses.Location = new System.Drawing.Point(8, 304);
            this.grpAddresses.Name = "grpAddresses";
            this.grpAddresses.Size = new System.Drawing.Size(312, 104);
            this.grpAddresses.TabIndex = 4;
            this.grpAddresses.TabStop = false;
            this.grpAddresses.Text = "Postal Address";
            // 
            // txtPostalAddress
            // 
            this.txtPostalAddress.AcceptsReturn = true;
            this.txtPostalAddress.Location = new System.Drawing.Point(16, 24);
            this.txtPostalAddress.Multiline = true;
            this.txtPostalAddress.Name = "txtPostalAddress";
            this.txtPostalAddress.Size = new System.Drawing.Size(280, 64);
            this.txtPostalAddress.TabIndex = 3;
            this.txtPostalAddress.Text = "";
            // 
            // grpProjectDetails
            // 
            this.grpProjectDetails.Controls.Add(this.txtRole);
            this.grpProjectDetails.Controls.Add(this.lblPercentage);
            this.grpProjectDetails.Controls.Add(this.chkSteeringCommittee);
            this.grpProjectDetails.Controls.Add(this.chkStakeholder);
            this.grpProjectDetails.Controls.Add(this.chkSponsor);
            this.grpProjectDetails.Controls.Add(this.chkTeamMember);
            this.grpProjectDetails.Controls.Add(this.chkTeamLeader);
            this.grpProjectDetails.Controls.Add(this.nudAllocation);
            this.grpProjectDetails.Controls.Add(this.lblNominalAllocation);
            this.grpProjectDetails.Controls.Add(this.lblProjectRole);
            this.grpProjectDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpProjectDetails.Location = new System.Drawing.Point(328, 8);
            this.grpProjectDetails.Name = "grpProjectDetails";
            this.grpProjectDetails.Size = new System.Drawing.Size(312, 202);
            this.grpProjectDetails.TabIndex = 5;
            this.grpProjectDetails.TabStop = false;
            this.grpProjectDetails.Text = "Project Details";
            // 
            // txtRole
            // 
            this.txtRole.Location = new System.Drawing.Point(132, 24);
            this.txtRole.Name = "txtRole";
            this.txtRole.Size = new System.Drawing.Size(170, 20);
            this.txtRole.TabIndex = 1;
            this.txtRole.Text = "txtRole";
            // 
            // lblPercentage
            // 
            this.lblPercentage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblPercentage.Location = new System.Drawing.Point(174, 172);
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Size = new System.Drawing.Size(16, 20);
            this.lblPercentage.TabIndex = 9;
            this.lblPercentage.Text = "%";
            this.lblPercentage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSteeringCommittee
            // 
            this.chkSteeringCommittee.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSteeringCommittee.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSteeringCommittee.Location = new System.Drawing.Point(16, 144);
            this.chkSteeringCommittee.Name = "chkSteeringCommittee";
            this.chkSteeringCommittee.Size = new System.Drawing.Size(130, 24);
            this.chkSteeringCommittee.TabIndex = 6;
            this.chkSteeringCommittee.Text = "SteeringCommittee";
            // 
            // chkStakeholder
            // 
            this.chkStakeholder.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkStakeholder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkStakeholder.Location = new System.Drawing.Point(16, 120);
            this.chkStakeholder.Name = "chkStakeholder";
            this.chkStakeholder.Size = new System.Drawing.Size(130, 24);
            this.chkStakeholder.TabIndex = 5;
            this.chkStakeholder.Text = "Stakeholder";
            // 
            // chkSponsor
            // 
            this.chkSponsor.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSponsor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSponsor.Location = new System.Drawing.Point(16, 96);
            this.chkSponsor.Name = "chkSponsor";
            this.chkSponsor.Size = new System.Drawing.Size(130, 24);
            this.chkSponsor.TabIndex = 4;
            this.chkSponsor.Text = "Sponsor";
            // 
            // chkTeamMember
            // 
            this.chkTeamMember.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTeamMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTeamMember.Location = new System.Drawing.Point(16, 72);
            this.chkTeamMember.Name = "chkTeamMember";
            this.chkTeamMember.Size = new System.Drawing.Size(130, 24);
            this.chkTeamMember.TabIndex = 3;
            this.chkTeamMember.Text = "Team Member";
            // 
            // chkTeamLeader
            // 
            this.chkTeamLeader.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTeamLeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTeamLeader.Location = new System.Drawing.Point(16, 46);
            this.chkTeamLeader.Name = "chkTeamLeader";
            this.chkTeamLeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTeamLeader.Size = new System.Drawing.Size(130, 26);
            this.chkTeamLeader.TabIndex = 2;
            this.chkTeamLeader.Text = "Team Leader";
            // 
            // nudAllocation
            // 
            this.nudAllocation.Location = new System.Drawing.Point(132, 172);
            this.nudAllocation.Name = "nudAllocation";
            this.nudAllocation.Size = new System.Drawing.Size(42, 20);
            this.nudAllocation.TabIndex = 8;
            this.nudAllocation.Value = new System.Decimal(new int[] {
                                                                        100,
                                                                        0,
                                                                        0,
                                                                        0});
            // 
            // lblNominalAllocation
            // 
            this.lblNominalAllocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblNominalAllocation.Location = new System.Drawing.Point(14, 172);
            this.lblNominalAllocation.Name = "lblNominalAllocation";
            this.lblNominalAllocation.Size = new System.Drawing.Size(116, 20);
            this.lblNominalAllocation.TabIndex = 7;
            this.lblNominalAllocation.Text = "Nominal Allocation:";
            this.lblNominalAllocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProjectRole
            // 
            this.lblProjectRole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblProjectRole.Location = new System.Drawing.Point(14, 24);
            this.lblProjectRole.Name = "lblProjectRole";
            this.lblProjectRole.Size = new System.Drawing.Size(116, 20);
            this.lblProjectRole.TabIndex = 0;
            this.lblProjectRole.Text = "Project Role";
            this.lblProjectRole.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpComments
            // 
            this.grpComments.Controls.Add(this.txtComments);
            this.grpComments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpComments.Location = new System.Drawing.Point(328, 218);
            this.grpComments.Name = "grpComments";
            this.grpComments.Size = new System.Drawing.Size(312, 190);
            this.grpComments.TabIndex = 6;
            this.grpComments.TabStop = false;
            this.grpComments.Text = "Comments";
            // 
            // txtComments
            // 
            this.txtComments.AcceptsReturn = true;
            this.txtComments.Location = new System.Drawing.Point(16, 24);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(286, 150);
            this.txtComments.TabIndex = 0;
            this.txtComments.Text = "textBox1";
            // 
            // ContactDetailsDialogue
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(650, 456);
            this.Controls.Add(this.grpComments);
            this.Controls.Add(this.grpProjectDetails);
            this.Controls.Add(this.grpAddresses);
            this.Controls.Add(this.grpPhoneNumbers);
            this.Controls.Add(this.grpDetails);
            this.Name = "ContactDetailsDialogue";
            this.Text = "ContactDetailsDialogue";
            this.Controls.SetChildIndex(this.grpDetails, 0);
            this.Controls.SetChildIndex(this.grpPhoneNumbers, 0);
            this.Controls.SetChildIndex(this.grpAddresses, 0);
            this.Controls.SetChildIndex(this.grpProjectDetails, 0);
            this.Controls.SetChildIndex(this.grpComments, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.grpDetails.ResumeLayout(false);
            this.grpPhoneNumbers.ResumeLayout(false);
            this.grpAddresses.ResumeLayout(false);
            this.grpProjectDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudAllocation)).EndInit();
            this.grpComments.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Entry for a combo box that pairs its display text with a value and the property that
        /// value belongs to. SetComboBoxSelection matches against Value, and PropertiesFromComboBox
        /// copies PropertyInfo and Value into the update dictionary.
        /// </summary>
        class ComboBoxItem
        {
            private System.Reflection.PropertyInfo mPropertyInfo;
            private string mText;
            private object mValue;

            public ComboBoxItem(string xiText, object xiValue, System.Reflection.PropertyInfo xiPropertyInfo)
            {
                mText = xiText;
                mValue = xiValue;
                mPropertyInfo = xiPropertyInfo;
            }

            public object Value
            {
                get { return mValue; }
            }

            public System.Reflection.PropertyInfo PropertyInfo
            {
                get { return mPropertyInfo; }
            }

            /// <summary>
            /// ComboBox shows each item by calling ToString, so this returns the display text
            /// instead of the type name.
            /// </summary>
            public override string ToString()
            {
                return mText;
            }
        }
    }
}
