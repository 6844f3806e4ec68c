using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Label that always draws its text on one line, vertically centred, and cuts text that does not
/// fit with an ellipsis instead of wrapping it.
/// </summary>
public class SingleLineLabel : System.Windows.Forms.Label
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	#region Instantiation
	/// <summary>
	/// Constructor
	/// </summary>
	public SingleLineLabel()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();
	}
	#endregion

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint (e);

		// The whole client area is filled with BackColor before the text is drawn, so nothing the
		// base label painted shows through.
		using (Brush backBrush = new SolidBrush(this.BackColor))
		{
			e.Graphics.FillRectangle(backBrush, new RectangleF(0, 0, this.Width, this.Height));
		}

		using (Brush foreBrush = new SolidBrush(this.ForeColor))
		{
			using (StringFormat format = new StringFormat())
			{
				format.Trimming = StringTrimming.EllipsisCharacter;
				
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				
				// NoWrap with EllipsisCharacter keeps long text on a single line and ends it with
				// "..." after the last character that fits.
				format.FormatFlags = StringFormatFlags.NoWrap;

				e.Graphics.DrawString (this.Text, this.Font, foreBrush, new RectangleF(0, 0, this.Width, this.Height), format);
			}
		}
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
        if (disposing && components != null)
        {
            components.Dispose();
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
		this.components = new System.ComponentModel.Container();
	}
	#endregion
}
