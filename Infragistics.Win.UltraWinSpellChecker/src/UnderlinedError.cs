using System;
using System.Drawing;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpellChecker
{
	#region UnderlinedError Class

	/// <summary>
	/// Represents an error that has undligned part of the text.
	/// </summary>
	public class UnderlinedError
	{
		private UltraSpellChecker spellChecker;
        private AsYouTypeManager owningManager;
		private Error		error;

		/// <summary>
		/// Initializes a new instance of <see cref="UnderlinedError"/>
		/// </summary>
		/// <param name="spellChecker">The <see cref="UltraSpellChecker"/> instance associared with the specified instance of this class.</param>
		/// <param name="error">The <see cref="Error"/> to underline.</param>
		public UnderlinedError(UltraSpellChecker spellChecker, Error error) : this(spellChecker, error, null)
		{
		}

        private UnderlineErrorsStyle	style = UnderlineErrorsStyle.Default;
        private Color color = Color.Empty;

        /// <summary>
		/// Initializes a new instance of <see cref="UnderlinedError"/>
		/// </summary>
		/// <param name="spellChecker">The <see cref="UltraSpellChecker"/> instance associared with the specified instance of this class.</param>
		/// <param name="error">The <see cref="Error"/> to underline.</param>
        /// <param name="owningManager">The <see cref="AsYouTypeManager"/> that owns the specified error.</param>
        public UnderlinedError(UltraSpellChecker spellChecker, Error error, AsYouTypeManager owningManager)
		{
			this.spellChecker	= spellChecker;
			this.error			= error;
            this.owningManager = owningManager;
        }

		/// <summary>
		/// Paints the zigzag line representing the spelling error.
		/// </summary>
		/// <param name="grfx">The <see cref="Graphics"/> object used to paint.</param>
		/// <param name="start">The start of underlined error.</param>
		/// <param name="end">The end of underlined error.</param>
		public virtual void Paint(Graphics grfx, Point start, Point end)
		{
			if(grfx == null)
				throw new ArgumentNullException("grfx");

			// The pen is created per call and disposed at the end of the using block, so each
			// paint reads the current resolved colour.
			using(Pen pen = new Pen(this.ColorResolved))
			{
				// Default never reaches this switch because StyleResolved falls back to Squiggle;
				// None draws nothing.
				switch(this.StyleResolved)
				{
					case UnderlineErrorsStyle.SingleLine:

						grfx.DrawLine(pen, start, end);

						break;

					case UnderlineErrorsStyle.DoubleLine:

						grfx.DrawLine(pen, start, end);
						// The second line is drawn 2 pixels below the first; start and end share
						// that Y so it stays horizontal.
						end.Y += 2;
						start.Y = end.Y;
						grfx.DrawLine(pen, start, end);

						break;


					case UnderlineErrorsStyle.Squiggle:

						// Down-strokes start every 4 pixels from start.X, each rising 2 across and
						// 2 down; e.g. from X=10 to 20 they begin at 10, 14 and 18.
						for (int i = start.X; i <= end.X - 2; i = i + 4)
						{
							grfx.DrawLine(pen, i, start.Y, i + 2, start.Y + 2);
						}
						// Up-strokes fill the gaps between down-strokes, starting 2 pixels later,
						// so together they form a zigzag 2 pixels tall.
						for (int i = start.X + 2; i <= end.X - 2; i = i + 4)
						{
							grfx.DrawLine(pen, i, start.Y + 2, i + 2,  start.Y);
						}

						break;

					case UnderlineErrorsStyle.Dotted:

						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						grfx.DrawLine(pen, start, end);

						break;

                    case UnderlineErrorsStyle.None:
						break;
				}
			}
		}

		/// <summary>
		/// Returns a string representation of this instance in the form: [CheckedWord] at StartIndex n.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
            return SR.GetString("UnderlinedErrorToStringLiteral", this.error.CheckedWord, this.error.StartIndex);
		}

        /// <summary>
		/// Returns or sets the color of the underlined text.
		/// </summary>
		public Color	Color
		{
			get
			{
				return this.color;
			}
			set
			{
				// Refresh runs only on a real change and only when an owning manager exists.
				if(this.color != value)
				{
					this.color = value;

					if(this.owningManager != null)
						this.owningManager.Refresh();
				}
			}
		}

		/// <summary>
		/// Returns the resolved color of the underlined text.
		/// </summary>
        public Color ColorResolved
        {
            get
            {
                // Order of precedence: theme value when the theme comes first, then this
                // instance's Color, then the checker's colour, then the theme when it comes last,
                // then the built-in default.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.spellChecker );
                Color styleResolvedVal = Color.Empty;
                if ( resOrder.UseStyleBefore || resOrder.UseStyleAfter )
                {
                    // The theme value is read once and reused by both the before and after checks
                    // below.
                    styleResolvedVal = (Color)StyleUtils.GetCachedPropertyVal( this.spellChecker, 
                        StyleUtils.CustomProperty.UnderlineSpellingErrorColor, Color.Empty, Color.Empty, Color.Empty );

                    if ( resOrder.UseStyleBefore && styleResolvedVal != Color.Empty )
                        return styleResolvedVal;
                }

                if ( resOrder.UseControlInfo )
                {
                    // Color.Empty means unset here, so an explicitly empty colour falls through to
                    // the next source.
                    if ( this.Color != Color.Empty )
                        return this.Color;

                    if ( this.spellChecker.UnderlineSpellingErrorColor != Color.Empty )
                        return this.spellChecker.UnderlineSpellingErrorColor;
                }

                if ( resOrder.UseStyleAfter && styleResolvedVal != Color.Empty )
                    return styleResolvedVal;

                return UltraSpellChecker.DEFAULT_UnderlineSpellingErrorColorResolved;
            }
        }


		/// <summary>
		/// Returns the error that was underlined.
		/// </summary>
		public Error	Error
		{
			get
			{
				return this.error;
			}
		}

		/// <summary>
		/// Returns or sets the style errors are underlined.
		/// </summary>
		public UnderlineErrorsStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				if(this.style != value)
				{
					this.style = value;

					if(this.owningManager != null)
						this.owningManager.Refresh();
				}
			}
		}

		/// <summary>
		/// Returns the resolved style errors are underlined.
		/// </summary>
        public UnderlineErrorsStyle StyleResolved
        {
            get
            {
                // Same precedence as ColorResolved, with Default meaning unset at every level.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.spellChecker );
                UnderlineErrorsStyle styleResolvedVal = UnderlineErrorsStyle.Default;
                if ( resOrder.UseStyleBefore || resOrder.UseStyleAfter )
                {
                    styleResolvedVal = (UnderlineErrorsStyle) StyleUtils.GetCachedPropertyVal( 
                        this.spellChecker, StyleUtils.CustomProperty.UnderlineSpellingErrorStyle, 
                        UnderlineErrorsStyle.Default, UnderlineErrorsStyle.Default, 
                        UnderlineErrorsStyle.Default );

                    if ( resOrder.UseStyleBefore && styleResolvedVal != UnderlineErrorsStyle.Default )
                        return styleResolvedVal;
                }

                if ( resOrder.UseControlInfo )
                {
                    if ( this.Style != UnderlineErrorsStyle.Default )
                        return this.Style;

                    if ( this.spellChecker.UnderlineSpellingErrorStyle != UnderlineErrorsStyle.Default )
                        return this.spellChecker.UnderlineSpellingErrorStyle;
                }

                if ( resOrder.UseStyleAfter && styleResolvedVal != UnderlineErrorsStyle.Default )
                    return styleResolvedVal;

                // Squiggle is the final fallback, so the resolved style is never Default.
                return UnderlineErrorsStyle.Squiggle;
            }
        }


        /// <summary>
        /// Orders by Error.StartIndex only; null sorts before any item, and two errors with the
        /// same start compare equal.
        /// </summary>
        internal class UnderlineComparer : IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				UnderlinedError begin	= (UnderlinedError)x;
				UnderlinedError end		= (UnderlinedError)y;

				if (begin == null)
				{
					return end == null ? 0 : -1;
				}
				else
				{
					return end == null ? 1 : begin.Error.StartIndex.CompareTo(end.Error.StartIndex);
				}
			}
		}
	}

	#endregion UnderlinedError Class
}
