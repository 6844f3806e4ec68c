/*
 * Holds the appearance, header, row-height and scrollbar logic of the table control. Most
 * appearance properties follow one pattern: the setter acts only when the value changes, repaints,
 * and raises a matching event whose handlers are stored in the inherited Events list and raised
 * through FireEvent. Negative values in _columnHeaderHeight and _preferredRowHeight mean
 * "automatic", so those sizes follow the header font and the measured font height. Font changes
 * flow through AdjustRowHeights and ScaleRowHeights, which rescale existing rows. Layout changes
 * end in UpdateScroll, which works out scrollbar visibility from the visibility flags, then sets
 * both scroll ranges and places the edit control.
 */
namespace ILOG.Views.Windows.Forms
{
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ILOG.Views.Internal.Drawing;

	/// <summary>
	/// Control to display and edit items in a tabular manner.
    /// </summary>
    public partial class TreeTable :
        Control,
        IRowController,
        ISupportInitialize
	{
		#region ListView properties

		[Category("Colors")]
        [DefaultValue(typeof(Color), "Highlight")]
        [Description("The background color of selected rows.")]
		[Localizable(true)]
		public Color SelectionBackColor
		{
			// The setter acts only when the color really changes, so assigning the current value
			// neither repaints nor raises SelectionBackColorChanged.
			get { return _selectionBackColor; }
			set
			{
				if (_selectionBackColor != value) {
					_selectionBackColor = value;
					InternalInvalidate();
					OnSelectionBackColorChanged(EventArgs.Empty);
				}
			}
		}

		[Description("Occurs when the SelectionBackColor property is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler SelectionBackColorChanged
		{
			// Handlers are stored in the Events list under a key, so the control needs no delegate
			// field for each event.
			add { Events.AddHandler(EventSelectionBackColorChanged, value); }
			remove { Events.RemoveHandler(EventSelectionBackColorChanged, value); }
		}

		/// <summary>
		/// Overrides must call the base method, or SelectionBackColorChanged subscribers will not
		/// be notified.
		/// </summary>
		protected virtual void OnSelectionBackColorChanged(EventArgs e)
		{
			FireEvent(EventSelectionBackColorChanged, e);
		}

        [DefaultValue(typeof(Color), "HighlightText")]
        [Category("Colors")]
        [Description("The foreground color of selected rows.")]
		[Localizable(true)]
		public Color SelectionForeColor
		{
			get { return _selectionForeColor; }
			set
			{
				if (_selectionForeColor != value) {
					_selectionForeColor = value;
					InternalInvalidate();
					OnSelectionForeColorChanged(EventArgs.Empty);
				}
			}
		}

		[Description("Occurs when the SelectionForeColor property is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler SelectionForeColorChanged
		{
			add { Events.AddHandler(EventSelectionForeColorChanged, value); }
			remove { Events.RemoveHandler(EventSelectionForeColorChanged, value); }
		}

		protected virtual void OnSelectionForeColorChanged(EventArgs e)
		{
			FireEvent(EventSelectionForeColorChanged, e);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user 
		/// should paint the table cells.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
        [Description("Indicates if the user will handle the painting of cells.")]
		[Localizable(true)]
		public bool OwnerDraw
		{
			// When true, cell painting is left to the user; any change forces a full repaint.
			get { return _ownerDraw; }

			set
			{
				if (_ownerDraw != value) {
					_ownerDraw = value;
					InternalInvalidate();
					OnOwnerDrawChanged(EventArgs.Empty);
				}
			}
		}

		[Category("Property Changed")]
        [Description("Occurs when the OwnerDraw property is changed on the control.")]
		public event EventHandler OwnerDrawChanged
		{
            add { Events.AddHandler(EventOwnerDrawChanged, value); }
			remove { Events.RemoveHandler(EventOwnerDrawChanged, value); }
		}

		protected virtual void OnOwnerDrawChanged(EventArgs e)
		{
			FireEvent(EventOwnerDrawChanged, e);
		}

        /// <summary>
        /// Text is only hidden from the property browser; reading and writing still go to the base
        /// control unchanged.
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set 
            {
                base.Text = value;
            }
        }


		#endregion

		#region Border

        [DefaultValue(BorderStyle.Fixed3D)]
        [Category("Appearance")]
        [Description("The border style of the control.")]
        [Localizable(true)]
		public BorderStyle BorderStyle
		{
			get { return _borderStyle; }

			set
			{
				if (_borderStyle != value) {
					_borderStyle = value;
					// UpdateStyles makes the window re-read CreateParams, which changes the
					// non-client border and so the client size. That is why scroll ranges and
					// scrollbar placement are recomputed right after it, before the repaint.
					UpdateStyles(); // will get WM_NCCALCSIZE
					UpdateScroll();
					LayoutScrollBars();
					InternalInvalidate();
					OnBorderStyleChanged(EventArgs.Empty);
				}
			}
		}

		[Category("Property Changed")]
        [Description("Occurs when the BorderStyle property is changed on the control.")]
		public event EventHandler BorderStyleChanged
		{
            add { Events.AddHandler(EventBorderStyleChanged, value); }
			remove { Events.RemoveHandler(EventBorderStyleChanged, value); }
		}

		protected virtual void OnBorderStyleChanged(EventArgs e)
		{
			FireEvent(EventBorderStyleChanged, e);
		}

		protected override CreateParams CreateParams
		{
			get {
				CreateParams p = base.CreateParams;
				// None matches neither case and adds no style, so the client area then fills the
				// whole window.
				switch (_borderStyle) {
					case BorderStyle.Fixed3D:
						p.ExStyle |= 0x200 /*WS_EX_CLIENTEDGE*/;
						break;
					case BorderStyle.FixedSingle:
						p.Style |= 0x800000; /* WS_BORDER */
						break;
				}
				return p;
			}
		}

		#endregion

		protected override void OnSystemColorsChanged (EventArgs e)
		{
			base.OnSystemColorsChanged (e);
			// This can run before CreateScrollBars, so it returns while either bar is missing. A
			// size of zero means that bar is hidden, and the stored size is then left as it is.
			if (_hScrollBar == null || _vScrollBar == null)
				return;
			if (HScrollBarHeight != 0)
				_hScrollBar.Height = HScrollBarHeight;
			if (VScrollBarWidth != 0)
				_vScrollBar.Width = VScrollBarWidth;
			UpdateScroll();
			LayoutScrollBars();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (Visible) {
				// Font measurement needs a Graphics from the control, so row heights are checked
				// again each time it is shown.
				AdjustRowHeights();
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// This relies on CreateScrollBars having already run. Bars are sized first so that
			// UpdateScroll and LayoutScrollBars work with the current system metrics.
			_vScrollBar.Width = VScrollBarWidth;
			_hScrollBar.Height = HScrollBarHeight;
			
			AdjustRowHeights();
			UpdateScroll();
		    LayoutScrollBars();
		}


		#region GridLines

		[DefaultValue(GridLineStyle.Solid)]
        [Category("Appearance")]
        [Description("The style of grid lines.")]
		[Localizable(true)]
		public GridLineStyle GridLineStyle
		{
			get { return _gridLineStyle; }
			set
			{
				if (_gridLineStyle != value) {
					_gridLineStyle = value;
					InternalInvalidate();
					OnGridLineStyleChanged(EventArgs.Empty);
				}
			}
		}

		[Category("Property Changed")]
        [Description("Occurs when the GridLineStyle property is changed on the control.")]
		public event EventHandler GridLineStyleChanged
		{
			add { Events.AddHandler(EventGridLineStyleChanged, value); }
			remove { Events.RemoveHandler(EventGridLineStyleChanged, value); }
		}

		protected virtual void OnGridLineStyleChanged(EventArgs e)
		{
			FireEvent(EventGridLineStyleChanged, e);
		}

		#endregion

		#region Font

		/// <summary>
		/// RefreshProperties.All makes the designer refresh every property, because HeaderFont and
		/// ColumnHeaderHeight can follow Font.
		/// </summary>
		[RefreshProperties (RefreshProperties.All)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

        [Category("Appearance")]
        [Description("The font used for column headers.")]
		[Localizable(true)]
        [AmbientValue(null)]
		public Font HeaderFont
		{
			get
			{
				// A null header font means "use Font". ShouldSerializeHeaderFont then stores
				// nothing, so the header keeps following later Font changes.
				if (_headerFont != null) {
					return _headerFont;
				}
				return Font;
			}
			set
			{
				if (_headerFont != value) {
					_headerFont = value;
					InternalInvalidate();
					OnHeaderFontChanged(EventArgs.Empty);
				}
			}
		}

		[Description("Occurs when the HeaderFont property is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler HeaderFontChanged
		{
			add { Events.AddHandler(EventHeaderFontChanged, value); }
			remove { Events.RemoveHandler(EventHeaderFontChanged, value); }
		}

		protected virtual void OnHeaderFontChanged(EventArgs e)
		{
			FireEvent(EventHeaderFontChanged, e);
			// A negative header height is derived from HeaderFont (see DefaultColumnHeaderHeight).
			// A new header font therefore changes the header height, so scrolling is recomputed
			// and the height event is raised too.
			if (_columnHeaderHeight < 0) {
				UpdateScroll();
				InternalInvalidate();
				OnColumnHeaderHeightChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeHeaderFont()
		{
			return _headerFont != null;
		}

		private int ComputePreferredFontHeight()
		{
			SizeF size;
			using (Graphics g = CreateGraphics()) {
				size = g.MeasureString("TEST", Font);		
			}
			// Rounds up, so a measured height of 13.2 becomes 14.
			Size intSize = Size.Ceiling(size);
			return intSize.Height;
		}

		private void AdjustRowHeights()
		{
			int fontHeight = ComputePreferredFontHeight();
			// _fontHeight is updated only after scaling. ScaleRowHeights reads PreferredRowHeight,
			// which in automatic mode is derived from the old _fontHeight. Rows are rescaled only
			// in automatic mode, and explicit preferred heights are left alone.
			if (_fontHeight != fontHeight) {
				int oldFontHeight = _fontHeight;
				if (_preferredRowHeight < 0) {
					float coef = (float)fontHeight / (float)oldFontHeight;
					ScaleRowHeights(coef);
				}
				_fontHeight = fontHeight;
				if (_preferredRowHeight < 0) {
					OnPreferredRowHeightChanged(EventArgs.Empty);
				}
			}
		}

		private void ScaleRowHeights(float coef)
		{
			int rowCount = RowCount;
			// With no rows or an unchanged ratio nothing is touched, so no events are raised.
			if (rowCount == 0 || coef == 1.0f) {
				return;
			}
			int prevPrefHeight = PreferredRowHeight;
			// The fixed 3 pixels (2 padding plus 1 grid line, see DefaultRowHeight) are taken off
			// before scaling and added back afterwards. Example: old font 13 and new font 16 give
			// a ratio of about 1.23 and prevPrefHeight 16; newPrefHeight is round(1.23 * 13) = 16,
			// so automatic rows become 19.
			int newPrefHeight = (int)Math.Round(coef * (PreferredRowHeight - 3));
			for (int i = 0; i < rowCount; i ++) {
				int h = GetRowHeight(i);
				// Any row whose height equals the old preferred height is treated as automatic,
				// even if that height was set explicitly.
				if (h == prevPrefHeight) {
					// Row with automatic-row-height.
					InternalSetRowHeight(i, newPrefHeight + 2 + 1);
				} else {
					// Other rows scale only their part above 3 pixels, truncated: a 30 pixel row
					// with ratio 16/13 becomes 3 + (int)(27 * 1.23) = 36. Max clamps results that
					// would go below zero when h is under 3.
					int newHeight = 3 + (int)((h - 3.0f) * coef);
					newHeight = Math.Max(0, newHeight);
					InternalSetRowHeight(i, newHeight);
				}
			}
			// Cached TableRow objects keep their own height, so they are scaled the same way to
			// stay consistent with the row heights.
			foreach (TableRow row in _tableRowsCache.Values) {
				int h = row.height;
				if (h == prevPrefHeight) {
					// Row with automatic-row-height.
                    row.height = newPrefHeight + 2 + 1;
				} else {
					int newHeight = 3 + (int)((h - 3.0f) * coef);
					newHeight = Math.Max(0, newHeight);
                    row.height = newHeight;
				}
			}
			// Every height may have changed, so positions are rebuilt from row 0 before listeners
			// and scrolling see them.
			RecomputeRowIndexesAndPositions(0);
			OnRowControllerChanged(new RowControllerChangeEventArgs());
			UpdateScroll();
			InternalInvalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// Row heights are adjusted first. Then, if no header font is set, the header follows
			// Font, so its change event fires and may in turn update an automatic header height.
			AdjustRowHeights();
			if (_headerFont == null) {
				InternalInvalidate();
				OnHeaderFontChanged(EventArgs.Empty);
			}
		}

		#endregion

		#region Flat design

		[Category("Appearance")]
        [Description("The drawing mode for headers.")]
		[Localizable(true)]
		[DefaultValue(FlatStyle.Standard)]
		public FlatStyle FlatStyle
		{
			get
			{
				return _flatStyle;
			}
			set
			{
				if (_flatStyle != value) {
					_flatStyle = value;
					InternalInvalidate();
					OnFlatStyleChanged(EventArgs.Empty);
				}
			}
		}

		private bool FlatMode
		{
			get {
				// Both Flat and Popup count as flat drawing; Standard and System do not.
				return _flatStyle == FlatStyle.Flat ||
					_flatStyle == FlatStyle.Popup;
			}
		}

		[Description("Occurs when the FlatStyle property is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler FlatStyleChanged
		{
			add { Events.AddHandler(EventFlatStyleChanged, value); }
			remove { Events.RemoveHandler(EventFlatStyleChanged, value); }
		}

		protected virtual void OnFlatStyleChanged(EventArgs e)
		{
			FireEvent(EventFlatStyleChanged, e);
		}

		#endregion

		#region Column headers

        [DefaultValue(true)]
        [Description("The visibility of column headers.")]
		[Localizable(true)]
		[Category("Layout")]
		public bool ColumnHeadersVisible
		{
			get
			{
				return _columnHeaderVisible;
			}
			set
			{
				// Hiding the headers only repaints here. VisibleColumnHeaderHeight then returns 0
				// and the cell area grows on the next layout.
				if (_columnHeaderVisible != value) {
					_columnHeaderVisible = value;
					InternalInvalidate();
					OnColumnHeadersVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[Description("Occurs when the ColumnHeadersVisible property is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler ColumnHeadersVisibleChanged
		{
			add { Events.AddHandler(EventColumnHeaderVisibleChanged, value); }
			remove {
				Events.RemoveHandler(EventColumnHeaderVisibleChanged, value);
			}
		}

		protected virtual void OnColumnHeadersVisibleChanged(EventArgs e)
		{
			FireEvent(EventColumnHeaderVisibleChanged, e);
		}
        
        [DefaultValue(true)]
        [Description("The visibility of row headers.")]
		[Localizable(true)]
		[Category("Layout")]
		public bool RowHeadersVisible
		{
			get
			{
				return _rowHeaderVisible;
			}
			set
			{
				if (_rowHeaderVisible != value) {
					_rowHeaderVisible = value;
					InternalInvalidate();
					OnRowHeadersVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[Description("Occurs when the RowHeadersVisible property is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler RowHeadersVisibleChanged
		{
			add { Events.AddHandler(EventRowHeadersVisibleChanged, value); }
			remove {
				Events.RemoveHandler(EventRowHeadersVisibleChanged, value);
			}
		}

		protected virtual void OnRowHeadersVisibleChanged(EventArgs e)
		{
			FireEvent(EventRowHeadersVisibleChanged, e);
		}

		[Obsolete("Please see ColumnHeaderHeight")]
		[Browsable(false)]
		[DesignerSerializationVisibility
			(DesignerSerializationVisibility.Hidden)]
		public bool AutoColumnHeaderSize
		{
			get
			{
				// Maps the obsolete flag onto the sign of _columnHeaderHeight.
				return _columnHeaderHeight < 0;
			}
			set
			{
				if (AutoColumnHeaderSize != value) {
					// Switching automatic off freezes the current computed height as an explicit
					// value; switching it on stores -1. This setter raises no event and does not
					// recompute scrolling.
					_columnHeaderHeight = value ? -1 : ColumnHeaderHeight;
				}
			}
		}

		private int DefaultColumnHeaderHeight
		{
			get
			{
				// Example: a header font 13 pixels high gives a 17 pixel header.
				return HeaderFont.Height + 4;
			}
		}

		[AmbientValue(-1)]
		[Category("Layout")]
        [Localizable(true)]
        [Description("The height of column header.")]
		public int ColumnHeaderHeight
		{
			get
			{
				// Zero and above is an explicit height. A negative value falls back to the
				// font-derived default, and AmbientValue(-1) lets the designer reset to it.
				if (_columnHeaderHeight >= 0) {
					return _columnHeaderHeight;
				}
				return DefaultColumnHeaderHeight;
			}
			set
			{
				// Any value is accepted, so assigning a negative number switches back to automatic
				// sizing.
				if (value != _columnHeaderHeight) {
					_columnHeaderHeight = value;
					UpdateScroll();
					InternalInvalidate();
					OnColumnHeaderHeightChanged(EventArgs.Empty);
				}
			}
		}

		internal bool ShouldSerializeColumnHeaderHeight()
		{
			return _columnHeaderHeight >= 0;
		}

		[Category("Property Changed")]
        [Description("Occurs when the ColumnHeaderHeight property is changed on the control.")]
		public event EventHandler ColumnHeaderHeightChanged
		{
            add { Events.AddHandler(EventColumnHeaderHeightChanged, value); }
			remove {
				Events.RemoveHandler(EventColumnHeaderHeightChanged, value);
			}
		}

		protected virtual void OnColumnHeaderHeightChanged (EventArgs e)
		{
			FireEvent(EventColumnHeaderHeightChanged, e);
		}

		private int VisibleColumnHeaderHeight
		{
			get
			{
				// Layout code uses this rather than ColumnHeaderHeight, so hidden headers take no
				// space.
				if (!ColumnHeadersVisible) {
					return 0;
				}
				return ColumnHeaderHeight;
			}
		}

        [Category("Layout")]
        [Description("The width of row headers.")]
		[DefaultValue(35)]
		[Localizable(true)]
		public int RowHeaderWidth
		{
			get
			{
				return _rowHeaderWidth;
			}
			set
			{
				// Zero is accepted and gives a row header with no width; only negative widths
				// throw.
				if (value < 0) {
					throw new ArgumentOutOfRangeException("value", "value must be positive");
				}
				if (_rowHeaderWidth != value) {
					_rowHeaderWidth = value;
					UpdateScroll();
					InternalInvalidate();
					OnRowHeaderWidthChanged(EventArgs.Empty);
				}
			}
		}

        [Category("Property Changed")]
        [Description("Occurs when the RowHeaderWidth property is changed on the control.")]
		public event EventHandler RowHeaderWidthChanged
		{
            add { Events.AddHandler(EventRowHeaderWidthChanged, value); }
			remove { Events.RemoveHandler(EventRowHeaderWidthChanged, value); }
		}

		protected virtual void OnRowHeaderWidthChanged(EventArgs e)
		{
			FireEvent(EventRowHeaderWidthChanged, e);
		}

		private int VisibleRowHeaderWidth
		{
			get
			{
				// Hidden row headers take no horizontal space in scroll and cell computations.
				if (!RowHeadersVisible) {
					return 0;
				}
				return RowHeaderWidth;
			}
		}

		#endregion

		#region Rows

		internal int DefaultRowHeight
		{
			get
			{
				// Example: a measured font height of 13 gives 16 pixel rows.
				return _fontHeight + 2 + 1; // 1 is the height of the grid
					                        // lines
			}
		}

        [AmbientValue(-1)]
		[Category("Layout")]
        [Description("The preferred height of rows.")]
		[Localizable(true)]
        [Browsable(true)]
		public int PreferredRowHeight
		{
			get
			{
				// A negative stored value means automatic: the height then follows the measured
				// font through DefaultRowHeight.
				if (_preferredRowHeight >= 0) {
					return _preferredRowHeight;
				}

				return DefaultRowHeight;
			}
			set
			{
				if (_preferredRowHeight != value) {
					_preferredRowHeight = value;
					// At run time, changing this leaves existing rows as they are and only raises
					// the event.
					if (InternalDesignMode || IsInitializing()) {
						// In case the user has set this property directly.
						SetRowHeights(PreferredRowHeight);
					}
					OnPreferredRowHeightChanged(EventArgs.Empty);
				}
			}
		}

		private bool ShouldSerializePreferredRowHeight()
		{
			return _preferredRowHeight >= 0;
		}

        [Category("Property Changed")]
        [Description("Occurs when the PreferredRowHeight property is changed on the control.")]
		public event EventHandler PreferredRowHeightChanged
		{
            add { Events.AddHandler(EventPreferredRowHeightChanged, value); }
			remove {
				Events.RemoveHandler(EventPreferredRowHeightChanged, value);
			}
		}

		protected virtual void OnPreferredRowHeightChanged(EventArgs e)
		{
			FireEvent(EventPreferredRowHeightChanged, e);
		}

		#endregion

		#region Columns

        [Localizable(true)]
        [Description("The preferred column width.")]
		[Category("Layout")]
		[DefaultValue(75)]
		public int PreferredColumnWidth
		{
			get
			{
				return _preferredColumnWidth;
			}
			set
			{
				// Zero is accepted. This setter only raises the event and neither repaints nor
				// recomputes scrolling.
				if (value < 0) {
					throw new ArgumentOutOfRangeException("value", "value must be a positive integer");
				}
				if (value != _preferredColumnWidth) {
					_preferredColumnWidth = value;
					OnPreferredColumnWidthChanged(EventArgs.Empty);
				}
			}
		}

		[Category("Property Changed")]
        [Description("Occurs when the PreferredColumnWidth property is changed on the control.")]
		public event EventHandler PreferredColumnWidthChanged
		{
            add { Events.AddHandler(EventPreferredColumnWidthChanged, value); }
			remove { Events.RemoveHandler(EventPreferredColumnWidthChanged, value); }
		}

		protected virtual void OnPreferredColumnWidthChanged(EventArgs e)
		{
			FireEvent(EventPreferredColumnWidthChanged, e);
		}
		#endregion

		#region Scrollbars

		private int VScrollBarWidth 
		{
			get 
			{ 
				// A hidden bar reports zero, so the same value both sizes the bar and is
				// subtracted from layout widths.
				if (!GetFlag(FlagVScrollBarVisible)) {
					return 0;
				}
				return SystemInformation.VerticalScrollBarWidth;
			}
		}

		private int HScrollBarHeight 
		{
			get 
			{
				if (!GetFlag(FlagHScrollBarVisible)) {
					return 0;
				}
				return SystemInformation.HorizontalScrollBarHeight;
			}
		}


		/// <summary>
		/// Both bars start hidden in AsNeeded mode and are added as child controls. Only the
		/// vertical bar also listens to Scroll as well as ValueChanged.
		/// </summary>
		private void CreateScrollBars()
		{
			// CREATE VSCROLLBAR
			SetFlag(FlagVScrollBarVisible, false);
			_vScrollBarVisibility = ScrollBarVisibility.AsNeeded;
            _vScrollBar = new InternalVScrollBar();
			_vScrollBar.Cursor = Cursors.Default;
			_vScrollBar.ValueChanged += new EventHandler(HandleVerticalScroll);
            _vScrollBar.Scroll += new ScrollEventHandler(HandleVerticalScrollBarScroll);

			//CREATE  HSCROLLBAR
			SetFlag(FlagHScrollBarVisible, false);
			_hScrollBarVisibility = ScrollBarVisibility.AsNeeded;
            _hScrollBar = new InternalHScrollBar();
			_hScrollBar.Cursor = Cursors.Default;
			_hScrollBar.ValueChanged += new EventHandler(HandleHorizontalScroll);

        
			Controls.AddRange(new Control[]{_vScrollBar, _hScrollBar});
		}
        
		[DefaultValue(ScrollBarVisibility.AsNeeded)]
		[Category("Layout")]
		[Localizable(true)]
        [Description("The visibility of the vertical scrollbar.")]
        [Browsable(true)]
        public ScrollBarVisibility VScrollBar
		{
			get
			{
				return _vScrollBarVisibility; 
			}
			set
			{
				// No equality check and no event: every assignment recomputes scrolling, which
				// does nothing until the handle exists.
				_vScrollBarVisibility = value;
				UpdateScroll();
			}
		}

		[Category("Layout")]
		[DefaultValue(ScrollBarVisibility.AsNeeded)]
		[Localizable(true)]
        [Description("The visibility of the horizontal scrollbar.")]
        [Browsable(true)]
		public ScrollBarVisibility HScrollBar
		{
			get 
			{ 
				return _hScrollBarVisibility; 
			}
			set
			{
				_hScrollBarVisibility = value;
				UpdateScroll();
			}
		}


		private bool IsHScrollBarVisible
		{
			get {
				return GetFlag(FlagHScrollBarVisible);
			}
		}

		private bool IsVScrollBarVisible
		{
			get {
				return GetFlag(FlagVScrollBarVisible);
			}
		}

		private void UpdateScrollBarForcedVisibility(ScrollBarVisibility visibility, ulong flag)
		{
			// AsNeeded leaves the flag unchanged, because the caller works that side out from
			// content size.
			switch (visibility) {
				case ScrollBarVisibility.Visible:
					SetFlag(flag, true);
					break;
				case ScrollBarVisibility.Hidden:
					SetFlag(flag, false);
					break;
			}
		}

		private int GetVisibleHeight()
		{
			// Clamped at zero so that a control smaller than its header gives no negative height.
			return Math.Max(0, ClientSize.Height - VisibleColumnHeaderHeight
							- HScrollBarHeight);
		}

		private bool IsVerticalScrollBarNeeded()
		{
			// With no rows, or no room at all for rows, the vertical bar is never needed.
			if (RowCount == 0) {
				return false;
			}
			int visibleHeight = GetVisibleHeight();
			if (visibleHeight <= 0) {
				return false;
			}
			return GetRowHeightSum() > visibleHeight;
		}

		private bool IsHorizontalScrollBarNeeded()
		{
			int columnsWidth = GetColumnsWidth();
			// A width exactly equal to the columns' total still counts as needing the bar.
			int visibleWidth = ClientSize.Width - VisibleRowHeaderWidth
                - VScrollBarWidth;
			return (visibleWidth <= columnsWidth);
		}

		private void UpdateScrollBarVisibility()
		{
			bool vVisible = GetFlag(FlagVScrollBarVisible);
			bool hVisible = GetFlag(FlagHScrollBarVisible);
			// Both flags are cleared first so that each need is measured without either bar taking
			// space.
			if (_hScrollBarVisibility == ScrollBarVisibility.AsNeeded &&
                _vScrollBarVisibility == ScrollBarVisibility.AsNeeded) {
				SetFlag(FlagVScrollBarVisible, false);
				SetFlag(FlagHScrollBarVisible, false);
				bool isHorizontalNeeded = IsHorizontalScrollBarNeeded();
				bool isVerticalNeeded = IsVerticalScrollBarNeeded();
				if (isHorizontalNeeded || isVerticalNeeded) {
					// One bar can create the need for the other. Example: client height 210,
					// header 20, rows totalling 185 fit (190 available). If the columns overflow
					// and a 17 pixel horizontal bar appears, only 173 remains, so the vertical
					// check is repeated.
					if (isHorizontalNeeded && isVerticalNeeded) {
						SetFlag(FlagVScrollBarVisible, true);
						SetFlag(FlagHScrollBarVisible, true);
					} else if (isHorizontalNeeded) {
						SetFlag(FlagHScrollBarVisible, true);
						SetFlag(FlagVScrollBarVisible,
								IsVerticalScrollBarNeeded());
					} else {  // vertical is true
						Debug.Assert(isVerticalNeeded == true);
						SetFlag(FlagVScrollBarVisible, true);
						SetFlag(FlagHScrollBarVisible,
								IsHorizontalScrollBarNeeded());
					}
				}
			} else if (_hScrollBarVisibility == ScrollBarVisibility.AsNeeded) {
				// The forced side is set first so that the automatic side's check subtracts the
				// right bar size.
				UpdateScrollBarForcedVisibility(_vScrollBarVisibility,
												FlagVScrollBarVisible);
				SetFlag(FlagHScrollBarVisible, IsHorizontalScrollBarNeeded());
			} else if (_vScrollBarVisibility == ScrollBarVisibility.AsNeeded) {
				UpdateScrollBarForcedVisibility(_hScrollBarVisibility,
												FlagHScrollBarVisible);
				SetFlag(FlagVScrollBarVisible, IsVerticalScrollBarNeeded());
	        } else {
				UpdateScrollBarForcedVisibility(_vScrollBarVisibility,
												FlagVScrollBarVisible);
				UpdateScrollBarForcedVisibility(_hScrollBarVisibility,
												FlagHScrollBarVisible);
			}
            // Sizes, layout and the event change only when a flag changed. A hidden bar gets a
            // size of zero here.
            if (vVisible != GetFlag(FlagVScrollBarVisible) ||
                hVisible != GetFlag(FlagHScrollBarVisible))
            {
                // Readjust visiblity and size of scrollbars.
                _vScrollBar.Width = VScrollBarWidth;
                _hScrollBar.Height = HScrollBarHeight;
                LayoutScrollBars();

                OnScrollBarVisibilityChanged();
            }
		}

		[Description("Occurs when the visibility of scrollbars " +
			"is changed" +
			" on the control.")]
        [Category("Property Changed")]
		public event EventHandler ScrollBarVisibilityChanged
		{
			add { Events.AddHandler(EventScrollbarVisibilityChanged, value); }
			remove {
				Events.RemoveHandler(EventScrollbarVisibilityChanged, value);
			}
		}

		protected virtual void OnScrollBarVisibilityChanged()
		{
            FireEvent(EventScrollbarVisibilityChanged, EventArgs.Empty);
		}


		// This is the big one, in which EVERYTHING gets calibrated
		internal void UpdateScroll()
		{
			if (_vScrollBar == null || _hScrollBar == null || !IsHandleCreated) {
				return;
			}
            
			if (GetFlag(4ul)) {
				return;
			}
            
		
			SetFlag(4ul, true);
            
		
			try {
                
				// The edited cell is brought into view first, so the ranges computed next include
				// the new offsets.
				if (IsEditing()) {
					EnsureVisible(EditingRow, EditingColumn);
				}
            
				// Visibility must come before the ranges, because both ranges subtract the bar
				// sizes that it decides.
				UpdateScrollBarVisibility();
            
				UpdateHorizontalScroll(); 
				UpdateVerticalScroll();
				PlaceEditControl();
            
			} finally {
				SetFlag(4ul, false);
			}
		}
        
		private void UpdateHorizontalScroll()
		{
			int columnsWidth = GetColumnsWidth();
			int logicScrollMin = 0;
			int logicScrollMax = columnsWidth;
			// The range runs from 0 to the columns' width and the page is the visible cell width,
			// capped at Maximum + 1.
			int logicScrollLargeChange = Math.Max(0,
                ClientSize.Width
				- VisibleRowHeaderWidth - VScrollBarWidth);
			if (logicScrollLargeChange > logicScrollMax + 1) {
				logicScrollLargeChange = logicScrollMax + 1;
			}
			if (HorizontalOffset < logicScrollMin) {
				_horizontalOffset = logicScrollMin;
			}
			// A scrollbar can reach at most Maximum - LargeChange + 1, so the offset is clamped to
			// it. Example: columns 500 pixels wide and 200 visible allow an offset of up to 301,
			// which lines the last column up with the right edge.
			if (HorizontalOffset
				> logicScrollMax - logicScrollLargeChange + 1) {
				_horizontalOffset = logicScrollMax - logicScrollLargeChange + 1;
			}
			// Limits are assigned before Value, and the clamping above keeps Value within Minimum
			// and Maximum.
			_hScrollBar.Minimum = logicScrollMin;
			_hScrollBar.Maximum = logicScrollMax;
			_hScrollBar.LargeChange = logicScrollLargeChange;
			_hScrollBar.Value = HorizontalOffset;
			_hScrollBar.SmallChange = 10;
			// When everything fits, LargeChange equals Maximum + 1 and the bar is disabled.
			// Example: 150 pixels of columns in 200 visible gives a page of 151 and an offset of
			// 0.
			_hScrollBar.Enabled = (logicScrollLargeChange != 
                logicScrollMax + 1);
            
			InternalInvalidate();
		}

		public int GetRowHeightSum()
		{
			int sum = 0;
			int rowCount = RowCount;
			if (rowCount != 0) {
				// The total is where the last row starts plus its height: a last row at 180 that
				// is 20 high gives 200. With no rows it is 0. This relies on row positions being
				// current.
				sum = PositionFromRowIndex(rowCount - 1)
					+ GetRowHeight(rowCount - 1);
			}
			return sum;
		}

        [Browsable(false)]
		public Rectangle CellsRectangle
		{
			get
			{
				// The header is taken off the top and the horizontal bar off the bottom. Example:
				// a 300x200 client with a 20 pixel header, 35 pixel row headers and 17 pixel bars
				// gives X 35, Y 20, width 248, height 163.
				Rectangle rect = ClientRectangle;
                
				int topHeight = VisibleColumnHeaderHeight;
                
				rect.Y += topHeight;
				rect.Height -= topHeight;
                
				rect.Height -= HScrollBarHeight;
                
				int rowHeaderWidth = VisibleRowHeaderWidth;
				int vScrollBarWidth = VScrollBarWidth;
                
				// In right-to-left layout the vertical bar sits on the left, so the cells start
				// after it rather than after the row headers.
				if (!IsRightToLeft())                
					rect.X += rowHeaderWidth;                
				else					
					rect.X += vScrollBarWidth;				
                
				rect.Width -= rowHeaderWidth;
				rect.Width -= vScrollBarWidth;
				
				return rect; 
			}
		}

		#endregion
	}
}
