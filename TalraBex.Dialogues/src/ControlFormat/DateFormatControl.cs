/*
 * A WinForms user control that lets the user choose a date format, an optional date prefix and a
 * culture, and shows a sample date and a caption for them. Setting Consumer to anything but None
 * runs UpdateControls, which fills the prefix combo and the format list from DateFormat for the
 * current project's DateLocale and moves the rows depending on whether any prefixes exist.
 * Changing a selection refreshes the example text and raises FormatChanged, except while
 * mSettingValues is true, which SetValues and the culture binding set to mute it. Picking a
 * culture writes the locale into the current project, rebuilds both lists and reselects the
 * earlier prefix and format.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Language;


namespace TalraBex.Dialogues.ControlFormat
{
	public class DateFormatControl : UserControl
    {
        private Label lblFormatCaption;
		private Label lblPrefix;
		private ComboBox cmbPrefix;
		private Label lblCaption;
        private Label lblExample;
        private ListBox lbFormats;
        private ComboBox cmbCulture;
        private Label lblCulture;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Handlers are attached after InitializeComponent, so the designer's own setup never runs
        /// them; DropDownList stops the user typing free text into either combo.
        /// </summary>
        public DateFormatControl()
        {
            InitializeComponent();

            lbFormats.SelectionMode = SelectionMode.One;
            lbFormats.SelectedIndexChanged += new EventHandler(lbFormats_SelectedIndexChanged);

            cmbPrefix.SelectedIndexChanged += new EventHandler(cmbPrefix_SelectedIndexChanged);
            cmbPrefix.DropDownStyle = ComboBoxStyle.DropDownList;

            cmbCulture.SelectedIndexChanged += new EventHandler(cmbCulture_SelectedIndexChanged);
            cmbCulture.DropDownStyle = ComboBoxStyle.DropDownList;

            lblCaption.Text = "";
            lblPrefix.Text = StringCache.Instance["InsertDateFormat_PrefixLabel"];
            lblFormatCaption.Text = StringCache.Instance["InsertDateFormat_FormatLabel"];
            lblCulture.Text = StringCache.Instance["InsertDateFormat_CultureLabel"];

            lblExample.Text = "";
        }

        /// <summary>
        /// Backing delegate for FormatChanged, invoked only through OnFormatChanged.
        /// </summary>
        EventHandler f;
        public event EventHandler FormatChanged
        {
            add
            {
                f += value;
            }
            remove
            {
                f -= value;
            }
        }

        protected void UpdateControls()
        { 
            SuspendLayout();

            cmbPrefix.DataSource = null; // prevent Unavailable error
            cmbPrefix.Items.Clear();

            // Both lists depend on the project locale and on mConsumer, so Consumer must be set
            // before they mean anything.
            ArrayList prefixes = DateFormat.GetDatePrefixes(Interface.Instance.CurrentProject.DateLocale, mConsumer);
            ArrayList formats = DateFormat.GetDateFormats(Interface.Instance.CurrentProject.DateLocale, mConsumer);

            // Cultures are bound only once; the flag keeps the binding's own selection change from
            // writing a locale back to the project. ValueMember "First" supplies the int that the
            // culture handler casts.
            if ( cmbCulture.DataSource == null )
            {
                ArrayList cultures = TalraBex.Common.DateFormat.GetCultures();
                mSettingValues = true;
                cmbCulture.ValueMember = "First";
                cmbCulture.DisplayMember = "Second";
                cmbCulture.DataSource = cultures;
                mSettingValues = false;
            }

            if (prefixes != null && prefixes.Count > 0)
            {
                cmbPrefix.DisplayMember = "DisplayText";
                cmbPrefix.Items.AddRange(prefixes.ToArray());

                // With the designer sizes, lblPrefix.Top 40 minus lblCaption.Bottom 32 gives a gap
                // of 8, so the format row starts 8 pixels below the prefix row and the culture row
                // 8 pixels below the list box.
                int verticalSpace = lblPrefix.Top - lblCaption.Bottom;

                lblFormatCaption.Top = lblPrefix.Bottom + verticalSpace;
                lbFormats.Top = lblPrefix.Bottom + verticalSpace;
                lblCulture.Top = lbFormats.Bottom + verticalSpace;
                cmbCulture.Top = lbFormats.Bottom + verticalSpace;

                lblExample.Top = lbFormats.Top;
                lblPrefix.Visible = true;
                cmbPrefix.Visible = true;
            }
            else
            {
                // With no prefixes, the format row moves up into the prefix row's place and the
                // culture row follows it at the same gap.
                lblPrefix.Visible = false;
                cmbPrefix.Visible = false;

                int verticalSpace = lblPrefix.Top - lblCaption.Bottom;

                lblFormatCaption.Top = lblPrefix.Top;
                lbFormats.Top = lblPrefix.Top;
                lblCulture.Top = lbFormats.Bottom + verticalSpace;
                cmbCulture.Top = lbFormats.Bottom + verticalSpace;
                lblExample.Top = lbFormats.Top;
            }

            lbFormats.DataSource = null; // prevent Unavailable error
            lbFormats.Items.Clear();

            // A null list leaves the list box empty but visible, because the visibility test below
            // also needs a non-null list.
            if (formats != null && formats.Count > 0)
            {
                lbFormats.DisplayMember = "DisplayText";
                lbFormats.Items.AddRange(formats.ToArray());
            }

            // don't display this control if there's only one allowable format
            if (formats != null && formats.Count <= 1)
            {
                lbFormats.Visible = false;
            }
            else
            {
                lbFormats.Visible = true;
            }

            // Selects the culture whose "First" value equals the project's locale.
            cmbCulture.SelectedValue = Interface.Instance.CurrentProject.DateLocale;

            ResumeLayout();
        }

        protected virtual void OnFormatChanged()
        {
            // Nothing is raised with no subscribers or while values are being set in code.
            if (f != null && !mSettingValues)
            {
                f(this, new EventArgs());
            }
		}

		/// <summary>
		/// The sample is January 20 of the current year, formatted with the selected prefix and
		/// format; the caption shows the consumer description in lower case and the first format
		/// recorded in mOriginalDateFormat.
		/// </summary>
		protected internal void UpdateExampleText()
		{
			// just use Jan 20.
			DateTime time = new DateTime(DateTime.Now.Year, 1, 20);
            lblExample.Text = string.Format(StringCache.Instance["InsertDateFormat_ExampleText"],
                DateFormat.GetFormattedDate(time, SelectedPrefix, SelectedFormat));

            string consumer = DateFormat.GetConsumerDescription(mConsumer).ToLower();
            lblCaption.Text = string.Format(StringCache.Instance["InsertDateFormat_DescriptionText"],
                consumer, mOriginalDateFormat);
        }

        /// <summary>
        /// Holds the display text of the first format assigned through SelectedFormat until
        /// ResetOriginalFormat copies the current selection.
        /// </summary>
        string mOriginalDateFormat = "";
        internal void ResetOriginalFormat()
        {
            mOriginalDateFormat = SelectedFormat.DisplayText;
        }

		#region Properties
        eDateFormatConsumer mConsumer;
        public eDateFormatConsumer Consumer 
        {
            get { return mConsumer; }
            set 
            {
                mConsumer = value;
                // Setting None skips the rebuild, so the lists keep whatever they held before.
                if ( mConsumer != eDateFormatConsumer.None ) {
                    UpdateControls();
                }
            }
        }

        [DefaultValue(null)]
        public TalraBexDateFormat SelectedFormat
        {
            get
            {
                return lbFormats.SelectedItem as TalraBexDateFormat;
            }
            set
            {
                // Null is ignored; a format not already listed is inserted at the top so it can be
                // selected, and only the first assignment records the original format and
                // refreshes the caption.
                if (value != null)
                {
                    if (!lbFormats.Items.Contains(value))
                    {
                        lbFormats.Items.Insert(0, value);
                    }
                    lbFormats.SelectedItem = value;
                    if (mOriginalDateFormat == "")
                    {
                        mOriginalDateFormat = value.DisplayText;
                        UpdateExampleText();
                    }
                }
            }
        }

        [DefaultValue(null)]
		public DatePrefix SelectedPrefix
		{
			get
			{
				// With nothing selected, callers get a new prefix with empty text and type None
				// rather than null.
				if (cmbPrefix.SelectedItem != null)
				{
					return (DatePrefix)cmbPrefix.SelectedItem;
				}
				return new DatePrefix("", eDatePrefixType.None);
			}
			set
			{
				if (value != null)
				{
					cmbPrefix.SelectedItem = value;
				}
			}
		}

        public void SetValues(TalraBexDateFormat xiFormat, DatePrefix xiPrefix)
        {
            // Both setters fire selection events; the flag lets those refresh the example but
            // keeps FormatChanged from being raised, and the final UpdateExampleText runs with
            // both values in place.
            mSettingValues = true;

            SelectedFormat = xiFormat;
            SelectedPrefix = xiPrefix;
            UpdateExampleText();

            mSettingValues = false;
        }
        #endregion

        #region Dispose code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblExample = new System.Windows.Forms.Label();
            this.lblFormatCaption = new System.Windows.Forms.Label();
			this.lblPrefix = new System.Windows.Forms.Label();
			this.cmbPrefix = new System.Windows.Forms.ComboBox();
			this.lblCaption = new System.Windows.Forms.Label();
			this.lbFormats = new System.Windows.Forms.ListBox();
			this.cmbCulture = new System.Windows.Forms.ComboBox();
			this.lblCulture = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblExample
			// 
			this.lblExample.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblExample.Location = new System.Drawing.Point(200, 70);
			this.lblExample.Name = "lblExample";
			this.lblExample.Size = new System.Drawing.Size(138, 54);
			this.lblExample.TabIndex = 5;
			this.lblExample.Text = "";
			// 
			// lblFormatCaption
			// 
			this.lblFormatCaption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblFormatCaption.Location = new System.Drawing.Point(10, 68);
			this.lblFormatCaption.Name = "lblFormatCaption";
			this.lblFormatCaption.Size = new System.Drawing.Size(46, 20);
			this.lblFormatCaption.TabIndex = 4;
			this.lblFormatCaption.Text = "F&ormat:";
			this.lblPrefix.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblPrefix.Location = new System.Drawing.Point(10, 40);
			this.lblPrefix.Name = "lblPrefix";
			this.lblPrefix.Size = new System.Drawing.Size(136, 21);
			this.lblPrefix.TabIndex = 3;
			this.lblPrefix.Tag = "";
			this.lblPrefix.Text = "Add Prefix";
			this.lblPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbPrefix
			// 
			this.cmbPrefix.ItemHeight = 13;
			this.cmbPrefix.Location = new System.Drawing.Point(60, 40);
			this.cmbPrefix.Name = "cmbPrefix";
			this.cmbPrefix.Size = new System.Drawing.Size(136, 21);
			this.cmbPrefix.TabIndex = 6;
			// 
			// lblCaption
			// 
			this.lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCaption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCaption.Location = new System.Drawing.Point(10, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(538, 32);
			this.lblCaption.TabIndex = 1;
			this.lblCaption.Tag = "";
			this.lblCaption.Text = "Please select a date format";
			// 
			// lbFormats
			// 
			this.lbFormats.Items.AddRange(new object[] {
															"Jan 30",
															"Jan 30, 2001",
															"Jan 30, 01",
															"30 Jan 2001",
															"30 Jan 01",
															"1/30/2001",
															"2001.1.30",
															"2001-1-30",
															"2001/1/30",
															"01.1.30",
															""});
			this.lbFormats.Location = new System.Drawing.Point(60, 68);
			this.lbFormats.Name = "lbFormats";
			this.lbFormats.Size = new System.Drawing.Size(136, 56);
			this.lbFormats.TabIndex = 0;
			this.cmbCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCulture.Location = new System.Drawing.Point(60, 130);
			this.cmbCulture.Name = "cmbCulture";
			this.cmbCulture.Size = new System.Drawing.Size(190, 21);
			this.cmbCulture.TabIndex = 7;
			this.lblCulture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblCulture.Location = new System.Drawing.Point(10, 132);
			this.lblCulture.Name = "lblCulture";
			this.lblCulture.Size = new System.Drawing.Size(46, 20);
			this.lblCulture.TabIndex = 8;
			// 
			// DataFormatControl
			// 
			this.Controls.Add(this.lblCulture);
			this.Controls.Add(this.cmbCulture);
			this.Controls.Add(this.lblExample);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.cmbPrefix);
			this.Controls.Add(this.lbFormats);
			this.Controls.Add(this.lblPrefix);
			this.Controls.Add(this.lblFormatCaption);
			this.Name = "DataFormatControl";
			this.Size = new System.Drawing.Size(560, 310);
			this.ResumeLayout(false);
		}
        #endregion

        /// <summary>
        /// True while code, not the user, sets values; it blocks FormatChanged and the culture
        /// handler.
        /// </summary>
        private bool mSettingValues = false;
        #region event handlers
		private void lbFormats_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateExampleText();
			OnFormatChanged();
		}

		/// <summary>
		/// The example is refreshed first; a Long or Short prefix disables the format list, and any
		/// other prefix type enables it.
		/// </summary>
		private void cmbPrefix_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateExampleText();
			DatePrefix selectedPrefix = cmbPrefix.SelectedItem as DatePrefix;
			if ( selectedPrefix != null )
			{
				if ( selectedPrefix.Type == eDatePrefixType.Long || selectedPrefix.Type == eDatePrefixType.Short )
				{
					lbFormats.Enabled = false;
				}
				else
				{
					lbFormats.Enabled = true;
				}
			}
			OnFormatChanged();
		}

        private void cmbCulture_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null until the culture list has been bound.
            if (!mSettingValues && cmbCulture.SelectedValue != null)
            {
                int locale = (int)cmbCulture.SelectedValue;
                ((Project)Interface.Instance.CurrentProject).DateLocale = locale;

                // The current selections are saved before UpdateControls clears both lists, then
                // restored; a format missing from the rebuilt list is inserted at its top by the
                // setter, and restoring it raises FormatChanged because the flag is false here.
                DatePrefix currentPrefix = cmbPrefix.SelectedItem as DatePrefix;
                TalraBexDateFormat currentFormat = lbFormats.SelectedItem as TalraBexDateFormat;

                UpdateControls();
                SelectedFormat = currentFormat;
                SelectedPrefix = currentPrefix;
            }
        }
        #endregion
    }

}
