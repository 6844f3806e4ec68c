/*
 * Lets the user choose, preview and clear a replacement logo image for the current project,
 * holding it as an uncommitted byte array. Initialise copies the project's ReplacementLogoBytes
 * into mLogoBytes and draws the preview. The browse handler loads a new file into mLogoBytes, and
 * the clear handler sets it to null; both then redraw the preview and call OnChanged. SaveChanges
 * compares mLogoBytes with the project's live bytes and returns an UpdateCommand only when they
 * differ.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel;

using TalraBex.Commands;
using TalraBex.Language;
using TalraBex.Controller;
using TalraBex.Common;

namespace TalraBex.Dialogues.Options
{
    /// <summary>
    /// Summary description for OptionsLogoPage.
    /// </summary>
    public class OptionsLogoPage : DialoguePageBase
    {
        /// <summary>
        /// Upper file size limit. The browse check uses strict less-than, so a file of exactly
        /// 102400 bytes (100 KiB) is rejected.
        /// </summary>
        private const int mMaxFileSizeBytes = 102400;

        /// <summary>
        /// Designer component container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Button btnClearReplacementLogo;
        private Label lblChooseImage;
        private Label lblClearImage;
        private PictureBox pcbLogoPreview;
        private Label lblInstructionsBody;
        private Label lblInstructionsCaption;
        private Label lblLogoUploadCaption;
        private Label lblFootnote;
        private Button btnBrowseFile;
        
        // Store the logo as bytes - we only edit a copy until the changes are saved
        private byte[] mLogoBytes;

        #region Constructor
        /// <summary>
        /// The default OptionsLogoPage constructor.
        /// The constructor calls the designer code and 
        /// then set text properties on the controls.
        /// </summary>
        public OptionsLogoPage()
        {
            // This must run first, because it creates the controls whose Text is assigned below;
            // any earlier assignment would hit a null field.
            InitializeComponent();
            //
            lblLogoUploadCaption.Text =
                TalraBex.Language.StringCache.Instance.GetString("00270");
            btnBrowseFile.Text =
                TalraBex.Language.StringCache.Instance.GetString("00194");
            btnClearReplacementLogo.Text =
                TalraBex.Language.StringCache.Instance.GetString("00195");
            lblChooseImage.Text =
                TalraBex.Language.StringCache.Instance.GetString("00272");
            lblClearImage.Text =
                TalraBex.Language.StringCache.Instance.GetString("00273");
            lblInstructionsCaption.Text =
                TalraBex.Language.StringCache.Instance.GetString("00274");
            lblInstructionsBody.Text =
                TalraBex.Language.StringCache.Instance.GetString("00275");
            lblFootnote.Text =
                TalraBex.Language.StringCache.Instance.GetString("1174");

            FormatSubsectionLabel(lblLogoUploadCaption);
            FormatSubsectionLabel(lblInstructionsCaption);
        }
        #endregion
        #region Options and UI handling
        /// <summary>
        /// Initialise the controls on the control using the default configuration topic
        /// </summary>
        public override void Initialise()
        {
            base.Initialise();
            //Grab the current replacement logo
            mLogoBytes = Interface.Instance.CurrentProject.ReplacementLogoBytes;

            // A null copy leaves the preview blank and disables the clear button; otherwise the
            // bytes are decoded and drawn.
            RefreshLogoPreview();
        }

        private void btnBrowseFile_Click(object sender, System.EventArgs e)
        {
            GenericPrompt.ePromptReason PromptReason;
            System.IO.Stream st;

            string status = StringCache.Instance.GetString("00193") 
                + "(|";

            // The dialog is shown again until a file opens and passes the size check, which breaks
            // out with st still open. Cancelling either the file dialog or the error prompt
            // returns with mLogoBytes unchanged.
            while(true)
            {
                OpenFileDialog l_opfd = new OpenFileDialog();
                l_opfd.Filter = status;
                if (l_opfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        st = l_opfd.OpenFile();
                        // A stream length of 102399 passes and 102400 fails.
                        if (st.Length < mMaxFileSizeBytes)
                        {
                            break;
                        }
                        else
                        {
                            PromptReason = GenericPrompt.ePromptReason.FileTooLarge;
                        }
                    }
                    catch
                    {
                        // Any exception while opening the chosen file lands here and is reported
                        // as an inaccessible file.
                        PromptReason = GenericPrompt.ePromptReason.FileInaccessible;
                    }
                    GenericPrompt badFilePrompt = new GenericPrompt(PromptReason);
                    // Choosing OK on the prompt loops back to a fresh file dialog; Cancel abandons
                    // the browse.
                    if (badFilePrompt.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // retrieve the raw bytes from the stream and write them into mLogoBytes
            byte[] l_previousBytes = mLogoBytes;
            // The array is sized from the stream length, which the loop has already kept below the
            // limit, so the int cast on the next line stays in range.
            mLogoBytes = new byte[st.Length];
            st.Read(mLogoBytes, 0, (int)st.Length);
            st.Close();
            
            // Image.FromStream inside RefreshLogoPreview throws ArgumentException when the bytes
            // are not a valid image. In that case the previous bytes are restored and redrawn so
            // the preview matches the kept value, and OnChanged is not raised.
            try
            {
                RefreshLogoPreview();
            }
            catch (ArgumentException)
            {
                mLogoBytes = l_previousBytes;
                RefreshLogoPreview();
                GenericPrompt invalidImagePrompt = new GenericPrompt(GenericPrompt.ePromptReason.FileInaccessible);
                invalidImagePrompt.ShowDialog();
                return;
            }
            // Reached only after the new bytes decoded and drew successfully.
            OnChanged();
        }

        private void btnClearReplacementLogo_Click(object sender, System.EventArgs e)
        {
            GenericPrompt ClearChanges = new GenericPrompt(
                GenericPrompt.ePromptReason.ConfirmDelete);
            // Only OK clears the logo; any other result leaves the page untouched.
            if (ClearChanges.ShowDialog() == DialogResult.OK)
            {
                // null mLogoBytes to indicate the user has dropped their changes
                mLogoBytes = null;
                
                RefreshLogoPreview();
                OnChanged();
            }
        }

        /// <summary>
        /// Build a command that applies any change of the replacement logo to the current project.
        /// </summary>
        /// <returns>An UpdateCommand containing details of changes made, or null if no changes were necessary.</returns>
        public override CommandBase SaveChanges()
        {
            // comm stays null when the bytes match, so callers receive null for "no change".
            CommandBase comm = null;
            System.Collections.Specialized.ListDictionary changedProperties
                = new System.Collections.Specialized.ListDictionary();
            
            //As a byte[] and array comparison isn't simple, we only check the current live bytes
            //against the uncommitted bytes stored on this dialogue.

            if (!StaticHelpers.ArrayEqualsApprox(Interface.Instance.CurrentProject.ReplacementLogoBytes, mLogoBytes))
            {
                // Maps the Project.ReplacementLogoBytes property to the page's bytes, which are
                // null when the logo was cleared.
                changedProperties.Add(typeof(Project).GetProperty("ReplacementLogoBytes"), mLogoBytes);
                if (comm == null)
                {
                    comm = new UpdateCommand(Interface.Instance.CurrentProject, changedProperties);
                }
            }

            return comm;
        }

        /// <summary>
        /// Redraws pcbLogoPreview from mLogoBytes and enables the clear button only when there are
        /// bytes to clear.
        /// </summary>
        private void RefreshLogoPreview()
        {
            // Note - because of PictureBoxSizeMode.CenterImage, we pre-create the Bitmap to the correct size and
            // draw the scaled logo into it.
            if (mLogoBytes != null)
            {                
                // The bitmap matches the control's full size, so CenterImage has nothing to
                // offset, and the drawing rectangle alone decides where the logo sits.
                Image DestBitmap = new Bitmap(pcbLogoPreview.Width, pcbLogoPreview.Height);
                using (Image OriginalData = Image.FromStream(new System.IO.MemoryStream(mLogoBytes)))
                {
                    // Scale it to fit
                    float l_xScale = (float)pcbLogoPreview.Height / (float)OriginalData.Height;
                    float l_yScale = (float)pcbLogoPreview.Width / (float)OriginalData.Width;
                    // The smaller ratio keeps the whole image inside the box. For example, a
                    // 484x146 image in the 242x146 box gives ratios of 1 and 0.5, so the scale is
                    // 0.5 and the image is drawn at 242x73.
                    float l_Scale = Math.Min(l_xScale, l_yScale);

                    int l_ScaledWidth = (int)(OriginalData.Width * l_Scale);
                    int l_ScaledHeight = (int)(OriginalData.Height * l_Scale);

                    // The image starts at the left edge and is centred vertically. Continuing the
                    // example, (146 - 73) / 2 is 36 by integer division.
                    Rectangle r = new Rectangle(0, (pcbLogoPreview.Height - l_ScaledHeight) / 2, 
                        l_ScaledWidth, l_ScaledHeight);

                    using (Graphics g = Graphics.FromImage(DestBitmap))
                    {
                        g.DrawImage(OriginalData, r);
                    }
                }
                // The source image has already been disposed by the using block; DestBitmap holds
                // the drawn copy.
                pcbLogoPreview.Image = DestBitmap;
                btnClearReplacementLogo.Enabled = true;
            }
            else // default to blank white
            {
                pcbLogoPreview.Image = null;
                btnClearReplacementLogo.Enabled = false;
            }
            // Forces a repaint so the new image, or the blank white background, shows at once.
            pcbLogoPreview.Invalidate();
        }
      
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing is true, the call comes from Dispose() and managed components are
            // released; otherwise only the base cleanup runs.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates and places the controls and hooks both button Click handlers; the constructor
        /// then overwrites every label and button Text with strings from StringCache.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLogoUploadCaption = new System.Windows.Forms.Label();
            this.btnBrowseFile = new System.Windows.Forms.Button();
            this.btnClearReplacementLogo = new System.Windows.Forms.Button();
            this.lblChooseImage = new System.Windows.Forms.Label();
            this.lblClearImage = new System.Windows.Forms.Label();
            this.pcbLogoPreview = new System.Windows.Forms.PictureBox();
            this.lblInstructionsCaption = new System.Windows.Forms.Label();
            this.lblInstructionsBody = new System.Windows.Forms.Label();
            this.lblFootnote = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblLogoUploadCaption
            // 
            this.lblLogoUploadCaption.Location = new System.Drawing.Point(2, 2);
            this.lblLogoUploadCaption.Name = "lblLogoUploadCaption";
            this.lblLogoUploadCaption.Size = new System.Drawing.Size(532, 20);
            this.lblLogoUploadCaption.TabIndex = 0;
            this.lblLogoUploadCaption.Text = "lblLogoUploadCaption";
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBrowseFile.Location = new System.Drawing.Point(208, 46);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.TabIndex = 2;
            this.btnBrowseFile.Text = "Browse button";
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // btnClearReplacementLogo
            // 
            this.btnClearReplacementLogo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearReplacementLogo.Location = new System.Drawing.Point(208, 136);
            this.btnClearReplacementLogo.Name = "btnClearReplacementLogo";
            this.btnClearReplacementLogo.TabIndex = 3;
            this.btnClearReplacementLogo.Text = "Clear button";
            this.btnClearReplacementLogo.Click += new System.EventHandler(this.btnClearReplacementLogo_Click);
            // 
            // lblChooseImage
            // 
            this.lblChooseImage.Location = new System.Drawing.Point(8, 32);
            this.lblChooseImage.Name = "lblChooseImage";
            this.lblChooseImage.Size = new System.Drawing.Size(190, 92);
            this.lblChooseImage.TabIndex = 4;
            this.lblChooseImage.Text = "lblChooseImage";
            // 
            // lblClearImage
            // 
            this.lblClearImage.Location = new System.Drawing.Point(8, 140);
            this.lblClearImage.Name = "lblClearImage";
            this.lblClearImage.Size = new System.Drawing.Size(178, 42);
            this.lblClearImage.TabIndex = 5;
            this.lblClearImage.Text = "lblClearImage";
            // 
            // pcbLogoPreview
            // 
            this.pcbLogoPreview.BackColor = System.Drawing.Color.White;
            this.pcbLogoPreview.Location = new System.Drawing.Point(296, 34);
            this.pcbLogoPreview.Name = "pcbLogoPreview";
            this.pcbLogoPreview.Size = new System.Drawing.Size(242, 146);
            this.pcbLogoPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pcbLogoPreview.TabIndex = 6;
            this.pcbLogoPreview.TabStop = false;
            // 
            // lblInstructionsCaption
            // 
            this.lblInstructionsCaption.Location = new System.Drawing.Point(2, 202);
            this.lblInstructionsCaption.Name = "lblInstructionsCaption";
            this.lblInstructionsCaption.Size = new System.Drawing.Size(532, 23);
            this.lblInstructionsCaption.TabIndex = 7;
            this.lblInstructionsCaption.Text = "lblInstructionsCaption";
            // 
            // lblInstructionsBody
            // 
            this.lblInstructionsBody.Location = new System.Drawing.Point(6, 236);
            this.lblInstructionsBody.Name = "lblInstructionsBody";
            this.lblInstructionsBody.Size = new System.Drawing.Size(522, 117);
            this.lblInstructionsBody.TabIndex = 8;
            this.lblInstructionsBody.Text = "lblInstructionsBody";
            // 
            // lblFootnote
            // 
            this.lblFootnote.Location = new System.Drawing.Point(8, 404);
            this.lblFootnote.Name = "lblFootnote";
            this.lblFootnote.Size = new System.Drawing.Size(564, 60);
            this.lblFootnote.TabIndex = 19;
            this.lblFootnote.Text = "lblFootnote";
            // 
            // OptionsLogoPage
            // 
            this.Controls.Add(this.lblFootnote);
            this.Controls.Add(this.lblInstructionsBody);
            this.Controls.Add(this.lblInstructionsCaption);
            this.Controls.Add(this.pcbLogoPreview);
            this.Controls.Add(this.lblClearImage);
            this.Controls.Add(this.lblChooseImage);
            this.Controls.Add(this.btnClearReplacementLogo);
            this.Controls.Add(this.btnBrowseFile);
            this.Controls.Add(this.lblLogoUploadCaption);
            this.Name = "OptionsLogoPage";
            this.Size = new System.Drawing.Size(578, 470);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
