/*
 * ActivityBarText holds a bar's label: an expression string parsed when assigned, text colors,
 * alignments and a format provider, where empty colors fall back to the owning ActivityBarStyle.
 * Instances are created only with an owning style, and every setter that changes a value calls
 * that style's OnStyleChanged. GetText evaluates the parsed expression against an activity or
 * reservation through a single evaluation context that the instance reuses. The object and
 * FormatInfo are bound to that context only for the duration of one evaluation. Clone gives the
 * copy its own parsed expression and context but keeps the same owning style.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Gantt.Data;


namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/*' />
    /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/constructor[@type="def"]/*' />
    public class ActivityBarText : ICloneable
    {
        #region Constructor

        /// <summary>
        /// The style must be non-null: setters and the color getters use it without a null check.
        /// </summary>
        internal ActivityBarText(ActivityBarStyle style)
        {
            _style = style;

            _value = null;
            _formatInfo = null;
        }
        #endregion // Constructor

        #region Internals

        internal ActivityBarStyle Style
        {
            set        
            {
                _style = value;
            }
        }
        #endregion 

        #region Public Properties


        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/property[@name="Value"]/*' />
        [DefaultValue(null),Browsable(true),Localizable(true)]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                if ( value != _value )
                {
                    // A null value is parsed as empty text while _value stays null, which GetText
                    // treats as no label. The fields are assigned only after Parse returns, so a
                    // parse exception leaves the previous text and expression in place.
                    Expression expr = new Expression((value != null)?value:"");
                    expr.Parse();
                    _value = value;
                    _expression = expr;
                    _style.OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/property[@name="TextColor"]/*' />
        [AmbientValue(typeof(Color),""),Localizable(true)]
        [Description("The color used to draw the text.")]
        public Color TextColor
        {
            get
            {
                // An empty color means inherit from the owning style, so changing the style's
                // color changes this text too; ShouldSerializeTextColor persists only explicit
                // values.
                if (_textColor.IsEmpty)
                {
                    return _style.TextColor;
                }
                return _textColor;
            }
            set
            {
                if ( value != _textColor )
                {
                    _textColor = value;
                    _style.OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeTextColor() {
            return (_textColor != Color.Empty);
        }


        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/property[@name="SelectedTextColor"]/*' />
        [AmbientValue(typeof(Color),""),Localizable(true)]
        [Description("The color used to draw the selected text.")]
        public Color SelectionTextColor
        {
            get
            {
                if (_selectedTextColor.IsEmpty)
                {
                    // Same inheritance rule as TextColor, using the style's selection color.
                    return _style.SelectionTextColor;
                }
                return _selectedTextColor;
            }
            set
            {
                if ( value != _selectedTextColor )
                {
                    _selectedTextColor = value;
                    _style.OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeSelectionTextColor() {
            return (_selectedTextColor != Color.Empty);
        }

        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/property[@name="TextAlign"]/*' />
        [DefaultValue(StringAlignment.Near), Localizable(true)]
        [Description("The horizontal alignment used to draw the text.")]
        public StringAlignment TextAlign
        {
            get
            {
                return _textAlignment;
            }
            set
            {
                if ( _textAlignment != value)
                {
                    _textAlignment = value;
                    _style.OnStyleChanged(EventArgs.Empty);
                }
            }
        }
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/property[@name="TextPosition"]/*' />
        [DefaultValue(StringAlignment.Near), Localizable(true)]
        [Description("The vertical alignment used to draw the text.")]
        public StringAlignment TextPosition
        {
            get
            {
                return _textPosition;
            }
            set
            {
                if ( _textPosition != value)
                {
                    _textPosition = value;
                    _style.OnStyleChanged(EventArgs.Empty);
                }
            }
        }

         /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/property[@name="FormatInfo"]/*' />
        [Browsable(false)]
        [DefaultValue(null)]
        public IFormatProvider FormatInfo 
        {
            get 
            {
                return _formatInfo;
            }
            set 
            {
                // While the current provider is null, every assignment notifies the style, even
                // assigning null again; otherwise Equals decides.
                if (_formatInfo == null || !_formatInfo.Equals(value))
                {
                    _formatInfo = value;
                    _style.OnStyleChanged(EventArgs.Empty);
                }
            }
        }
        #endregion Public Properties

        #region Public Methods


        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/method[@name="GetText"]/*' />
        public string GetText(Object obj)
        {
            // With no expression text there is nothing to evaluate, and no context is created.
            if (Value == null)
            {
                return null;
            }
            if (obj is IActivity)
            {
                IActivity activity = (IActivity) obj;
                // The context is reused when the object is the same kind as last time, and
                // replaced when calls alternate between activities and reservations.
                if (_context == null || !(_context is ActivityEvaluationContext))
                {
                    _context = new ActivityEvaluationContext(activity);
                }
                else 
                {
                    _context.Object = activity;
                }
            } 
            else if (obj is IReservation)
            {
                IReservation reservation = (IReservation) obj;
                if (_context == null || !(_context is ReservationEvaluationContext))
                {
                    _context = new ReservationEvaluationContext(reservation);
                }
                else 
                {
                    _context.Object = reservation;
                }
            }
            else
            {
                // Thrown before the try block, so an unsupported object is not turned into the Bad
                // Format text.
                throw new InvalidCastException("object is not an IActivity neither an IReservation reference");
            }
            ((DefaultEvaluationContext)_context).FormatInfo = FormatInfo;
            // The format provider is bound just before evaluation and unbound in finally.
            try 
            {
                return _expression.EvalString(_context);
            }
            catch (System.FormatException)
            {
                // Format, argument and cast errors raised while evaluating become the visible text
                // Bad Format; any other exception propagates.
                return "Bad Format";
            }
            catch (System.ArgumentException)
            {
                return "Bad Format";
            }
            catch (System.InvalidCastException)
            {
                return "Bad Format";
            }
            catch
            {
                throw;
            }
            finally
            {
                // The context keeps no reference to the last evaluated object or provider between
                // calls.
                _context.Object = null;
                ((DefaultEvaluationContext)_context).FormatInfo = null;
            }
        }

        #endregion // Public Methods


        #region Implementation of ICloneable
        
        /// <include file='ActivityBar.xdoc' path='xdoc/class[@name="ActivityBarText"]/method[@name="Clone"]/doc/*' />
        /// <returns>Return a copy of this object.</returns>
        public object Clone()
        {
            // The clone gets a fresh expression parsed from Value, so the two never share parse
            // state, and a null context that is built on first use. _style is still shared, so the
            // clone notifies the same style until it is reassigned.
            ActivityBarText result = (ActivityBarText)MemberwiseClone();
            result._context = null;
            result._expression = new Expression();
            if (result.Value != null)
            {
                result._expression.Value = result.Value;
            }
            result._expression.Parse();
            return result;
        }

        #endregion // Implementation of ICloneable

        #region Private Fields

        private ActivityBarStyle _style;
        private string _value;
        private Color _textColor = Color.Empty;
        private Color _selectedTextColor = Color.Empty;
        private StringAlignment _textAlignment = StringAlignment.Near;
        private StringAlignment _textPosition = StringAlignment.Near;
        private IFormatProvider _formatInfo;
        /// <summary>
        /// Starts as an empty parsed-free expression and is replaced whenever Value changes.
        /// </summary>
        private Expression _expression = new Expression();
        /// <summary>
        /// Cached activity or reservation context reused by GetText.
        /// </summary>
        private GanttEvaluationContext _context = null;
        #endregion // Private Fields
    }
}
