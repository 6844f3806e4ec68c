using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Text;
using System.Resources;
using System.Windows.Forms;

using ILOG.Views.Internal;

namespace ILOG.Views.Windows.Forms.Printing
{
    /// <summary>
    /// <para>
    /// The <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter"/> class contains the
    /// definition of the text fields that can be used in a
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Header"/> or a
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Footer"/> instance.
    /// </para>
    /// <para>
    /// There are three fields,
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.LeftText"/>,
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.CenterText"/>
    /// and <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.RightText"/>,
    /// which contain the text strings to print in the left, center, and right areas within the
    /// header or footer.
    /// These three fields are left and right aligned and centered, correspondingly, within the
    /// designated area.
    /// </para>
    /// <para>
    /// Three properties determine the fonts that are to be used when printing the header and footer:
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.LeftFont"/>,
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.CenterFont"/> and
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.RightFont"/>.
    /// </para>
    /// <para>
    /// The <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter"/> instance can contain
    /// various placeholders (pattern strings) in any of its fields that specify how to substitute
    /// printer-specific information.
    /// For example, you might want to include the number of pages in your footer message so that
    /// the user will know if the printer has printed all pages of the document.
    /// To do this, you  include a line of text in the footer field, with the number-of-pages pattern
    /// where you want it, for example "Page p. of pp.".
    /// The next time you print, the documented recomputes the text strings and replaces several
    /// placeholders with the values specific to your system at the time of printing.
    /// Also, you can include placeholders for the current date and time, the document name, and a
    /// file name.
    /// In addition, you can include the name of the author.
    /// </para>
    /// <para>
    /// To include a page number in your header or footer, add the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.PagePattern"/> character string
    /// to your header or footer, for example, "... p. &amp;p ...".
    /// </para>
    /// <para>
    /// When printed, the page number of the page currently being printed replaces the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.PagePattern"/> in the header or
    /// footer string.
    /// </para>
    /// <para>
    /// To include the total page count in your header or footer, use the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.PagesPattern"/> as a placeholder.
    /// At print time, the <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.PagesPattern"/>
    /// is filled in with the total page count (that is, the number of pages in the document).
    /// </para>
    /// <para>
    /// To include the current date in your header or footer, use the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.DatePattern"/> as a placeholder.
    /// </para>
    /// <para>
    /// To include the current time in your header or footer, use the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.TimePattern"/> as a placeholder.
    /// </para>
    /// <para>
    /// To include the file name in your header or footer, use the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.FileNamePattern"/> as a
    /// placeholder.
    /// At print time, the <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.FileNamePattern"/>
    /// is replaced with the file name present in the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument.File"/>
    /// property of the corresponding
    /// <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument"/> class.
    /// </para>
    /// <para>
    /// To include the document name in your header or footer, use the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.DocumentPattern"/> as a
    /// placeholder.
    /// At print time, the <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.DocumentPattern"/>
    /// is replaced with the document name present in the <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument.DocumentName"/> property of
    /// the corresponding <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument"/>
    /// class.
    /// </para>
    /// <para>
    /// To include the author of the document in your header or footer, use the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.AuthorPattern"/> as a
    /// placeholder.
    /// At print time, it is replaced with the author provided by the
    /// <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument.Author"/>
    /// of the corresponding <see cref="ILOG.Views.Windows.Forms.Printing.ExtendedPrintDocument"/>
    /// class.
    /// </para>
    /// <para>
    /// Note that printer properties from version 3.0 has been removed in version 4.0 and above because
    /// they are inherited from Framework. To use Printer information, you must see the documentation of
    /// <see cref="System.Drawing.Printing.PrintDocument"/>.
    /// </para>
    /// </summary>
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Header"/>
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Footer"/>
    public abstract class HeaderFooter : System.ICloneable
    {
        /// <summary>
        /// Pattern to use in header or footer for display the page number of the page currently
        /// being printed.
        /// </summary>
        ///
        public static readonly string PagePattern = ViewsResourceManager.GetString("Printing.pagePattern");

        /// <summary>
        /// Pattern to use in header or footer for display the total page count.
        /// </summary>
        ///
        public static readonly string PagesPattern = ViewsResourceManager.GetString("Printing.pagesPattern");

        /// <summary>
        /// Pattern to use in header or footer for display the current date(long pattern).
        /// </summary>
        ///
        public static readonly string DatePattern = ViewsResourceManager.GetString("Printing.datePattern");

        /// <summary>
        /// Pattern to use in header or footer for display the current time(long pattern).
        /// </summary>
        ///
        public static readonly string TimePattern = ViewsResourceManager.GetString("Printing.timePattern");

        /// <summary>
        /// Pattern to use in header or footer for display the filename of the current document.
        /// </summary>
        ///
        public static readonly string FileNamePattern = ViewsResourceManager.GetString("Printing.fileNamePattern");

        /// <summary>
        /// Pattern to use in header or footer for display the document name.
        /// </summary>
        ///
        public static readonly string DocumentPattern = ViewsResourceManager.GetString("Printing.documentPattern");

        /// <summary>
        /// Pattern to use in header or footer for display the author's name.
        /// </summary>
        ///
        public static readonly string AuthorPattern = ViewsResourceManager.GetString("Printing.authorPattern");

        /// <summary>
        /// Each font starts as Control.DefaultFont, so ComputeHeight can read Height on all three
        /// fonts without a null check as long as no setter is given null.
        /// </summary>
        private Font _leftFont = Control.DefaultFont;
        private string _leftText = null;
        private Font _centerFont = Control.DefaultFont;
        private string _centerText = null;
        private Font _rightFont = Control.DefaultFont;
        private string _rightText = null;

        /// <summary>
        /// Cached maximum of the three blocks' heights. It is kept current only by the constructor
        /// that takes texts and by the text and font setters. The parameterless constructor leaves
        /// it at 0, which is correct because all three texts start empty.
        /// </summary>
        private int _height;
        private Color _color = Color.Black;
        private StringAlignment _alignment = StringAlignment.Near;

        /// <summary>
        /// Computes the text that replaces one placeholder for the document being printed. It is
        /// called once per pattern on every substitution, so a value such as the page index is read
        /// fresh for each page.
        /// </summary>
        private delegate string GetReplacingValue(ExtendedPrintDocument document);

        // <summary>
        // Replacement table to computed values for each pattern.
        // </summary>
        //
        private static ListDictionary _Substitutions = new ListDictionary();

        /// <summary>
        /// Create a <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter"/> instance.
        /// </summary>
        ///
        protected HeaderFooter() {
            // These start empty rather than null so that ToString and Print see "no text" without
            // relying on their null checks.
            _leftText = "";
            _centerText = "";
            _rightText = "";
        }

        /// <summary>
        /// Create a <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter"/> instance.
        /// </summary>
        ///
        /// <param name="left">String to appear in left-aligned position in header or footer.</param>
        /// <param name="center">
        /// String to appear in centered position in header or footer.
        /// </param>
        /// <param name="right">String to appear in right-aligned position in header ofr footer.</param>
        ///
        protected HeaderFooter(string left, string center, string right) {
            _leftText = left;
            _centerText = center;
            _rightText = right;
            // Unlike the parameterless constructor, this one can receive non-empty text, so the
            // height must be computed now. Otherwise Height stays 0 until a setter runs.
            ComputeHeight();
        }

        /// <summary>
        /// Get/Set Font to use on the text in left position.
        /// </summary>
        /// <remarks>Default is Control.DefaultFont.</remarks>
        ///
        public Font LeftFont {
            get {return _leftFont;}
            set {
                _leftFont = value;
                // Height depends on the font as well as the text, so every font change recomputes
                // it. The same applies to each font and text setter below.
                ComputeHeight();
            }
        }

        /// <summary>
        /// Get/Set Font to use on the text in center position.
        /// </summary>
        /// <remarks>Default is Control.DefaultFont.</remarks>
        ///
        public Font CenterFont {
            get {return _centerFont;}
            set {
                _centerFont = value;
                ComputeHeight();
            }
        }

        /// <summary>
        /// Get/Set Font to use on the text in right position.
        /// </summary>
        /// <remarks>Default is Control.DefaultFont.</remarks>
        ///
        public Font RightFont {
            get {return _rightFont;}
            set {
                _rightFont = value;
                ComputeHeight();
            }
        }

        /// <summary>
        /// Get/Set Left-aligned text to appear in.
        /// </summary>
        /// <remarks>Default is empty String""</remarks>
        ///
        public string LeftText {
            get {return _leftText;}
            set {
                _leftText = value;
                ComputeHeight();
            }
        }

        /// <summary>
        /// Get/Set Centered text to appear in.
        /// </summary>
        /// <remarks>Default is empty String""</remarks>
        ///
        public string CenterText {
            get {return _centerText;}
            set {
                _centerText = value;
                ComputeHeight();
            }
        }

        /// <summary>
        /// Get/Set Right-aligned text to appear in.
        /// </summary>
        /// <remarks>Default is empty String""</remarks>
        ///
        public string RightText {
            get {return _rightText;}
            set {
                _rightText = value;
                ComputeHeight();
            }
        }

        /// <summary>
        /// Get height of the <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter"/>, pixel
        /// unit.
        /// </summary>
        ///
        public int Height {
            get {return _height;}
        }

        /// <summary>
        /// Get/Set the color of brush to draw the text.
        /// </summary>
        /// <remarks>Default is Color.Black</remarks>
        ///
        public Color Color {
            get {return _color;}
            set {_color = value;}
        }

        /// <summary>
        /// Get/Set the Alignment of the text.
        /// </summary>
        /// <remarks>Default is StringAlignment.Near</remarks>
        ///
        public StringAlignment LineAlignment {
            get {return _alignment;}
            set {_alignment = value;}
        }

        /// <summary>
        /// Print <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.LeftText"/>, Center text
        /// and Right text contained in this HeaderFooter following its context (doc and page
        /// number) and print information.
        /// </summary>
        ///
        /// <param name="g">Device where printing.</param>
        /// <param name="bounds">Area of header or footer in device unit.</param>
        /// <param name="doc">
        /// Context of the print operation containing useful information
        /// (file name, author name, display page number, etc...).
        /// </param>
        ///
        public void Print(Graphics g, RectangleF bounds, ExtendedPrintDocument doc) {
            // The caller's clip is saved so it can be restored in the finally block. This limits
            // drawing to bounds and leaves the caller's clip unchanged even if DrawString throws.
            Region saveClip = g.Clip;
            g.IntersectClip(bounds);
            Brush brush = new SolidBrush(Color);
            StringFormat format = new StringFormat();
            // Text that is wider or taller than bounds ends with an ellipsis instead of spilling
            // into the page body. The clip only cuts pixels.
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.LineAlignment = LineAlignment;
            // All three strings are drawn into the same full rectangle and only the horizontal
            // alignment changes. Long left and right texts can therefore overlap each other or the
            // centre text.
            RectangleF rectangle = bounds;
            try {
                // Left
                if ((_leftText != null) && (_leftText.Length > 0)) {
                    // format is shared by all three draws, so Alignment must be set before each
                    // one. Only LineAlignment is set once, from the LineAlignment property.
                    format.Alignment = StringAlignment.Near;
                    string left = Substitute(_leftText, doc);
                    g.DrawString(left, _leftFont, brush, rectangle, format);
                }
                // Center
                if ((_centerText != null) && (_centerText.Length > 0)) {
                    format.Alignment = StringAlignment.Center;
                    string center = Substitute(_centerText, doc);
                    g.DrawString(center, _centerFont, brush, rectangle, format);
                }
                // Right
                if ((_rightText != null) && (_rightText.Length > 0)) {
                    format.Alignment = StringAlignment.Far;
                    string right = Substitute(_rightText, doc);
                    g.DrawString(right, _rightFont, brush, rectangle, format);
                }
            } finally {
                format.Dispose();
                brush.Dispose();
                g.Clip = saveClip;
            }
        }

        // <summary>
        // Helper function. Add an entry to the table of substitutions.
        // </summary>
        //
        private static void AddPattern(string pattern,
                                       GetReplacingValue func) {
            // ListDictionary.Add throws ArgumentException on a duplicate key. If two pattern
            // resources held the same string, the static constructor would fail and the type could
            // not be used.
            _Substitutions.Add(pattern, func);
        }

        // <summary>
        // Calculate the maximum height. After setting the LeftText, CenterText and RightText, it is
        // recalculated. Height also depends on Font so it is recalucated after setting the Font
        // </summary>
        //
        private void ComputeHeight() {
            // Empty or null blocks add nothing to the height. If all three are empty, Height is 0.
            _height = 0;
            if ((_leftText != null) && (_leftText.Length > 0)) {
                // Example: a font Height of 13 and the text "a\nb\nc" (3 lines) give 39.
                _height = _leftFont.Height * GetNumberOfLines(_leftText);
            }
            if ((_centerText != null) && (_centerText.Length > 0)) {
                _height = Math.Max(_height,
                            _centerFont.Height * GetNumberOfLines(_centerText));
            }
            if ((_rightText != null) && (_rightText.Length > 0)) {
                _height = Math.Max(_height,
                            _rightFont.Height * GetNumberOfLines(_rightText));
            }
        }

        // <summary>
        // Helper function. Return the number of lines.
        // </summary>
        //
        private int GetNumberOfLines(string s) {
            // Counts '\n' separators and adds one. "abc" gives 1, "a\nb" gives 2, and a trailing
            // newline in "a\n" also gives 2. A lone '\r' is not counted.
            int count = 0;
            for (int index = 0, next = 0;
                 index < s.Length && (next = s.IndexOf('\n', index)) != -1;
                 index = next + 1) {
                count++;
            }
            return count + 1;
        }

        // <summary>
        // Helper function. Perfom substitution of original text by the current values stored in the
        // list of substitution. The list is build during the initialization of the static class.
        // </summary>
        //
        private string Substitute(string original, ExtendedPrintDocument doc) {
            string ret = original;
            // Each pattern is replaced in the key order of the ListDictionary, applied to the
            // result of the previous replacements. If one pattern string contains another, the
            // shorter one can consume part of the longer one, depending on that order. Text
            // inserted by an earlier replacement, such as an author name, is also searched for
            // later patterns.
            foreach (string key in _Substitutions.Keys) {
                GetReplacingValue replace = (GetReplacingValue) _Substitutions[key];
                // Every replacer is called even when its pattern does not appear in the text, so
                // each one must tolerate the document as given.
                string value = replace(doc);
                ret = ret.Replace(key, value);
            }
            return ret;
        }

        // <summary>
        // Helper function. Return the page index.
        // </summary>
        //
        private static string GetPageIndex(ExtendedPrintDocument doc) {
            // PageIndex is zero-based, while the printed number is one-based. Index 0 prints "1".
            return (doc.PageIndex + 1).ToString();
        }

        // <summary>
        // Helper function. Return the number of page.
        // </summary>
        //
        private static string GetPages(ExtendedPrintDocument doc) {
            return doc.Pages.ToString();
        }

        // <summary>
        // Helper function. Return the current date.
        // </summary>
        //
        private static string GetDate(ExtendedPrintDocument doc) {
            // "D" is the culture's long date pattern and "T" is the long time pattern below, both
            // taken from the current culture at print time.
            return doc.PrintingDate.ToString("D", CultureInfo.CurrentCulture);
        }

        // <summary>
        // Helper function. Return the current time.
        // </summary>
        //
        private static string GetTime(ExtendedPrintDocument doc) {
            return doc.PrintingDate.ToString("T", CultureInfo.CurrentCulture);
        }

        // <summary>
        // Helper function. Return the current file.
        // </summary>
        //
        private static string GetFile(ExtendedPrintDocument doc) {
            // Null is mapped to "" because a null replacement would not match an empty
            // placeholder. It also keeps every substitution a string. GetAuthor and GetDocument
            // below do the same.
            if (doc.File != null) {
                return doc.File;
            } else {
                return "";
            }
        }

        // <summary>
        // Helper function. Return the author's name.
        // </summary>
        //
        private static string GetAuthor(ExtendedPrintDocument doc) {
            if (doc.Author != null) {
                return doc.Author;
            } else {
                return "";
            }
        }

        // <summary>
        // Helper function. Return the document name.
        // </summary>
        //
        private static string GetDocument(ExtendedPrintDocument doc) {
            if (doc.DocumentName != null) {
                return doc.DocumentName;
            } else {
                return "";
            }
        }

        // <summary>
        // Static constructor.
        // </summary>
        //
        static HeaderFooter() {
            // This fills up the substitutions list with the corresponding replacing "codes"
            AddPattern(PagePattern, new GetReplacingValue(GetPageIndex));
            AddPattern(PagesPattern, new GetReplacingValue(GetPages));
            AddPattern(DatePattern, new GetReplacingValue(GetDate));
            AddPattern(TimePattern, new GetReplacingValue(GetTime));
            AddPattern(FileNamePattern, new GetReplacingValue(GetFile));
            AddPattern(DocumentPattern, new GetReplacingValue(GetDocument));
            AddPattern(AuthorPattern, new GetReplacingValue(GetAuthor));
        }

        /// <summary>
        /// Perform a shallow copy of the instance.
        /// </summary>
        ///
        public object Clone() {return MemberwiseClone();}

        /// <summary>
        /// Create a tring representation of <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.LeftText"/>,
        /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.CenterText"/> and
        /// <see cref="ILOG.Views.Windows.Forms.Printing.HeaderFooter.RightText"/>.
        /// </summary>
        ///
        public override string ToString() {
            // A null block appears as an empty field, so the result always has exactly two ';'
            // separators, for example "a;;c".
            return
                (_leftText == null ? "" : _leftText) + ";" +
                (_centerText == null ? "" : _centerText) + ";" +
                (_rightText == null ? "" : _rightText);
        }

        // <summary>
        // The method provides a user-friendly string passed to the user interface dialog box
        // beside the preview and print command.
        // Returns a short text representation of this HeaderFooter.
        // </summary>
        //
        internal string ToString(ExtendedPrintDocument document) {
            if (((LeftText == null) || (LeftText.Length == 0)) &&
                ((RightText == null) || (RightText.Length == 0)) &&
                ((CenterText == null) || (CenterText.Length == 0))) {
                return ViewsResourceManager.GetString("Printing.none");
            }

            StringBuilder buf = new StringBuilder();
            bool append = false;
            if ((LeftText != null) && (LeftText.Length != 0)) {
                // No page is being printed at this point, so the page count is shown as "?" and
                // the page number as "1". They are replaced before Substitute runs so that it does
                // not read the document's page values. PagesPattern is replaced first in case it
                // contains PagePattern.
                string txt = LeftText.Replace(PagesPattern, "?").Replace(PagePattern, "1");
                buf.Append(Substitute(txt, document));
                append = true;
            }
            if ((CenterText != null) && (CenterText.Length != 0)) {
                if (append) {
                    buf.Append(" , ");
                }
                string txt = CenterText.Replace(PagesPattern, "?").Replace(PagePattern, "1");
                buf.Append(Substitute(txt, document));
                append = true;
            }
            if ((RightText != null) && (RightText.Length != 0)) {
                if (append) {
                    buf.Append(" , ");
                }
                string txt = RightText.Replace(PagesPattern, "?").Replace(PagePattern, "1");
                buf.Append(Substitute(txt, document));
            }
            return buf.ToString();
        }
    }

    /// <summary>
    /// A <see cref="ILOG.Views.Windows.Forms.Printing.Header"/> parameterizes a header printed when
    /// using the .NET printing framework.
    /// It contains <see cref="ILOG.Views.Windows.Forms.Printing.Header.LeftText"/>,
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Header.CenterText"/> and
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Header.RightText"/>.
    /// </summary>
    ///
    public class Header : HeaderFooter
    {
        /// <summary>
        /// Create an empty <see cref="ILOG.Views.Windows.Forms.Printing.Header"/>.
        /// </summary>
        ///
        public Header() : base() {}

        /// <summary>
        /// Create an <see cref="ILOG.Views.Windows.Forms.Printing.Header"/>.
        /// </summary>
        ///
        /// <param name="left">String to appear left-aligned.</param>
        /// <param name="center">String to appear in centered position.</param>
        /// <param name="right">String to appear in right-aligned position.</param>
        ///
        public Header(string left, string center, string right)
            : base(left, center, right) {}
    }

    /// <summary>
    /// A <see cref="ILOG.Views.Windows.Forms.Printing.Footer"/> parameterizes a footer printed when
    /// using the .NET printing framework.
    /// It contains <see cref="ILOG.Views.Windows.Forms.Printing.Footer.LeftText"/>,
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Footer.CenterText"/> and
    /// <see cref="ILOG.Views.Windows.Forms.Printing.Footer.RightText"/>.
    /// </summary>
    ///
    public class Footer : HeaderFooter
    {
        /// <summary>
        /// Create an empty Footer.
        /// </summary>
        ///
        public Footer() : base() {
            // A footer hugs the bottom of its area, while a header keeps the default Near and sits
            // at the top.
            LineAlignment = StringAlignment.Far;
        }

        /// <summary>
        /// Create an <see cref="ILOG.Views.Windows.Forms.Printing.Footer"/>.
        /// </summary>
        ///
        /// <param name="left">String to appear in left-aligned position.</param>
        /// <param name="center">String to appear in centered position.</param>
        /// <param name="right">String to appear in right-aligned position.</param>
        ///
        public Footer(string left, string center, string right)
            : base(left, center, right) {
            LineAlignment = StringAlignment.Far;
        }
    }
}
