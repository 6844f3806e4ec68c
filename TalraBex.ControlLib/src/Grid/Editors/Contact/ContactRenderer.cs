/*
 * Paints one contact into a rectangle by filling it with a background colour and then drawing the
 * contact's name over it. The constructor settles the colours once, using the grid defaults from
 * the custom settings for any colour passed as Color.Empty, so Render only reads stored values.
 */
using System.Drawing;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Grid.Editors.Contact
{
	/// <summary>
	/// Renders a contact - a utility class.
	/// </summary>
	public class ContactRenderer
	{
		#region Fields
		private TalraBex.DataModel.Objects.Contact mContact;
		private Font mFont;
		private Color mBackColour;
		private Color mForeColour;
		private bool mIsToolTip;
		#endregion

		#region Interface
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xiContact"></param>
		public ContactRenderer(TalraBex.DataModel.Objects.Contact xiContact,
			Font xiFont,
			Color xiBackColour,
			Color xiForeColour,
			bool xiIsToolTip)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: ContactRenderer");

			// A null contact leaves mContact null, which Render treats as nothing to draw.
			if (xiContact != null)
			{
				mContact = xiContact;
			}

			mFont = xiFont;
			mBackColour = xiBackColour;
			// Color.Empty stands for "no colour given" here, for both the back and fore colour.
			if (mBackColour == Color.Empty)
			{
				mBackColour = CustomSettings.Colours.GridBack;
			}

			mForeColour = xiForeColour;
			if (mForeColour == Color.Empty)
			{
				mForeColour = CustomSettings.Colours.GridTextColour;
			}
			mIsToolTip = xiIsToolTip;
			
			Trace.Write(eTraceLevel.STACK1, "Exit:  ContactRenderer");
		}

		public TalraBex.DataModel.Objects.Contact Contact
		{
			get
			{
				return mContact;
			}
		}
		#endregion

		#region Methods
		#region Render Methods
		public void Render(Graphics g, Rectangle rect)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: ContactRenderer.Render()");

			// Returns before any painting, so with no contact the rectangle is not even filled
			// with the background colour.
			if (Contact == null)
			{
				Trace.Write(eTraceLevel.STACK1, "Exit : ContactRenderer.Render()");
				return;
			}
			
			// Fill back colour
			g.FillRectangle(new SolidBrush(this.mBackColour), rect);

			// Calculate Loaction and Size of text
			string lString = mContact.Name;
			// Drawing into a rectangle rather than at a point makes GDI+ wrap the name within the
			// rectangle's bounds.
			g.DrawString(lString, mFont, new SolidBrush(mForeColour), rect);
			
			Trace.Write(eTraceLevel.STACK1, "Exit : ContactRenderer.Render()");
		}
		#endregion
		#endregion
		#endregion
	}
}
