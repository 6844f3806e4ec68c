using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using TalraBex.Common.Email;

namespace TalraBex.ControlLib.Misc
{
    /// <summary>
    /// Label for use on Outlook Bar like component
    /// </summary>
    public class SidebarLabel : Label
    {
        /// <summary>
        /// Designer components
        /// </summary>
        private System.ComponentModel.Container components;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SidebarLabel()
        {
            // Required to initialize variables
            InitializeComponent();

            // Do all painting ourselves in WM_PAINT to reduce flickering on resize
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            //Make the font bold
            this.Font = new Font(this.Font.Name, this.Font.Size, this.Font.Style | FontStyle.Bold);
        }

        /// <summary>
        /// Keeps the font bold and the text left aligned when the font changes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            //Make the text bold (once: Mono raises FontChanged again for an equal font)
            if (!this.Font.Bold)
                this.Font = new Font(this.Font.Name, this.Font.Size, this.Font.Style | FontStyle.Bold);

            //Adjust alignment attributer
            this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            base.OnFontChanged(e);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Called when [system colors changed].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // Base handling runs first. OnPaintBackground sets ForeColor again from the Office
            // colour tables on every background paint, so this value lasts only until the next
            // paint.
            base.OnSystemColorsChanged(e);

            // Use the active caption text colour
            this.ForeColor = SystemColors.ActiveCaptionText;
        }
        #endregion

        #region NonPublic Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, never from the
            // finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Called in both paths so the base label always releases its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when [paint background].
        /// </summary>
        /// <param name="pevent">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            int lX = 0;
            int lY = 0;
            Rectangle lRect;


            // The brush spans the whole control rather than the clip area, so a partial repaint
            // gets the same shading at the same place as a full repaint.
            lRect = new Rectangle(lX, lY, Size.Width, Size.Height);

            //Check for Windows Style. User Personalisation settings  take precedence.
            System.Drawing.Drawing2D.LinearGradientBrush lLinearBrush;
           
            // Outlook 2000, 2002 and 2003 and NonOfficeXP use the 2003 palette. Every other value
            // uses the 2007 palette. ForeColor is reset here on each paint.
            switch (OutlookIntegrator.OutlookPresent)
            {
                case eOfficeVersion.Outlook2000:
                case eOfficeVersion.Outlook2002:
                case eOfficeVersion.Outlook2003:
                case eOfficeVersion.NonOfficeXP:
                    this.ForeColor = Office2003ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor;
                    // An angle of 90 degrees runs the gradient from the light colour at the top
                    // edge to the dark colour at the bottom.
                    lLinearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(lRect, 
                        Office2003ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientLight,
                        Office2003ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientDark, 90f, false);
                    break;
                default:
                    //Only support 2003 and 2007
                    this.ForeColor = Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor;
                    lLinearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(lRect, 
                        Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientLight,
                        Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientDark, 90f, false);
                    break;
            }
            

            //Define Color blending
            System.Drawing.Drawing2D.Blend blendMap = new System.Drawing.Drawing2D.Blend(3);

            // Specifies a factor for each position in the gradient
            float a1 = 0.0f;
            // Factor and position pairs of 0/0, 0.5/0.5 and 1/1 give an even blend. On the default
            // 24 pixel height, row 12 is midway between light and dark.
            float a2 = 0.5f;
            float a3 = 1.0f;
            blendMap.Factors = new float[] { a1, a2, a3 };

            // Specifies a relative location for each factor in a Blend object.
            float b1 = 0.0f;
            float b2 = 0.5f;
            float b3 = 1.0f;
            blendMap.Positions = new float[] { b1, b2, b3 };

            lLinearBrush.Blend = blendMap;
            // Only the invalidated area is filled, but the colours come from the full-control
            // brush geometry.
            pevent.Graphics.FillRectangle(lLinearBrush, pevent.ClipRectangle);
            lLinearBrush.Dispose();

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //Name
            this.Name = "SidebarLabel";

            //Size
            this.Size = new System.Drawing.Size(120, 24);

        }
        #endregion
    }					
}
