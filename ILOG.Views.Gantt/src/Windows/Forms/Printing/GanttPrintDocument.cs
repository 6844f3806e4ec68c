/*
 * Lays out and prints a HierarchyChart over a grid of pages: its table (row headers and leading
 * columns), its time scale and its Gantt sheet. On each page, OnPrintPageContent calls
 * InitializeAreas. That method recomputes the area rectangles that depend on the page, and on the
 * first page after OnBeginPrint it also computes each part's bounds in its own coordinates, the
 * vertical page split and the time context. The page count is PagesPerBand horizontal pages times
 * the vertical pages found by splitting the rows at the page height, and PageIndex maps to a
 * horizontal and vertical index according to IsOverThenDownOrder. Each part is drawn clipped to
 * its page area and translated so that the slice for the current page falls under that area.
 */
using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Collections;
using System.ComponentModel;
using ILOG.Views.Gantt;
using ILOG.Views.Windows.Forms.Printing;


namespace ILOG.Views.Gantt.Windows.Forms.Printing 
{
  /// <summary>
  /// A GanttPrintDocument. You use this class to print a HierarchyChart instance.
  /// </summary>
  [DesignTimeVisible(false), ToolboxItem(false)]
  public partial class GanttPrintDocument : ExtendedPrintDocument 
  {
    /// <summary>
    /// The associated HierarchyChart
    /// </summary>
    private HierarchyChart     _chart;              // Printed chart
    /// <summary>
    /// Read only when PrintAllTimeRange is false; otherwise the FirstDate and LastDate getters
    /// return the chart's time bounds.
    /// </summary>
    private DateTime           _firstDate;          // First date to print
    private DateTime           _lastDate;           // Last date to print
    /// <summary>
    /// Height of the rows that fit whole on the current vertical page, recomputed on every page by
    /// ComputeActualHeightClip and used to clip the grid and the sheet.
    /// </summary>
    private float              _actualClipHeight;
    /// <summary>
    /// Table width captured once per print job; ComputePageOffsetX needs it because later
    /// horizontal pages without a repeated table have a table area width of 0.
    /// </summary>
    private float              _ganttTableAreaWidth = 0;     
    // Area where the table  is printed, including the header
    private RectangleF         _ganttTableAreaBounds = RectangleF.Empty;
    // Area where the table grid  is printed
    private RectangleF         _ganttTableGridAreaBounds = RectangleF.Empty;
    // Area where the table header is printed
    private RectangleF         _ganttTableHeaderAreaBounds = RectangleF.Empty;
    // Area where the time scale is printed
    private RectangleF         _timeScaleAreaBounds = RectangleF.Empty;     
    // Area wher the sheet is printed
    private RectangleF         _ganttSheetAreaBounds = RectangleF.Empty;
    // The table grid bounds in  its own coordinate system               
    private RectangleF         _ganttTableGridBounds = RectangleF.Empty;    
    // The table header bounds in  its own coordinate system      
    private RectangleF         _ganttTableHeaderBounds = RectangleF.Empty;
    // The Time scale bounds in  its own coordinate system
    private RectangleF         _timeScaleBounds = RectangleF.Empty;          
    // The sheet bounds in  its own coordinate system
    private RectangleF         _ganttSheetBounds = RectangleF.Empty;
    /// <summary>
    /// Horizontal pages per band; the total page count is this value times _vPages.
    /// </summary>
    private int                _pagesPerBand = 2;
    private bool               _repeatTable = false;
    private bool               _printAllTimeRange = true;
    private int                _columnNumber = 2;    
    /// <summary>
    /// Number of vertical pages; it stays 1 when the grid area has no height.
    /// </summary>
    private int                _vPages = 1;
    private TimePrintContext   _timeContext = null;
    /// <summary>
    /// Index of the first row of each vertical page; consecutive equal entries mean one row taller
    /// than a page continues over several pages.
    /// </summary>
    private ArrayList          _firstRowsIndices = null;
    /// <summary>
    /// Cleared by OnBeginPrint so that the one-time layout in InitializeAreas runs again on the
    /// first page of each print job.
    /// </summary>
    private bool               _initialized;

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public GanttPrintDocument() 
    {
      _chart = null;
      // No chart is set here; Chart must be assigned before printing, because the layout code
      // reads it throughout.
      _firstDate = DateTime.Now;
      _lastDate = DateTime.Now;
      MustPrintFrame = true;
    }

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="chart">The associated HierarchyChart instance.</param>
    public GanttPrintDocument(HierarchyChart chart)
    {
      _chart = chart;
      // chart must not be null; the dates start as its visible range, which is used only once
      // PrintAllTimeRange is set to false.
      _firstDate = chart.FirstVisibleTime;
      _lastDate = chart.LastVisibleTime;
      MustPrintFrame = true;
    }
    
    /// <summary>
    /// Raises the BeginPrint event.
    /// </summary>
    /// <param name="ev">The corresponding PrintEventArgs instance.</param>
    protected override void OnBeginPrint(PrintEventArgs ev) 
    {
      base.OnBeginPrint(ev);
      _initialized = false;
    }

    /// <summary>
    /// Update the pages for the given chart. 
    /// This method allows you to set the correct horizontal bounds of the frame.
    /// </summary>
    public void ComputeNumberOfPages()
    {
      // Can be called before printing to learn the page count; the table area must be computed
      // first because the vertical split measures the grid area derived from it.
      ComputeTableAreaBounds();
      UpdatePages();
    }

    void InitializeAreas()
    {
      // These areas depend on PageIndex through MustPrintGanttTable, so they are recomputed on
      // every page: a page without the table gets a zero-width table area and a wider time scale
      // and sheet.
      ComputeTableAreaBounds();
      ComputeTimeScaleAreaBounds();
      ComputeGanttSheetAreaBounds();

      if(!_initialized)
      {
        _initialized = true;
        _ganttTableAreaWidth = _ganttTableAreaBounds.Width;
                  
        // Content bounds, the page split and the time context are computed once, from the areas of
        // the first page of the job.
        ComputeGanttTableHeaderBounds();
        ComputeGanttTableGridBounds();
        ComputeTimeScaleBounds();
        ComputeGanttSheetBounds();
                  
        UpdatePages();
        InitTimeContext();
      }
        
      // Update the height clip
      _actualClipHeight = ComputeActualHeightClip();
      // When the whole rows of this page end above the bottom of the sheet area, the frame is
      // resized by the difference so that it closes at the last whole row; the last vertical page
      // keeps its frame. Example: a sheet area 100 high with a clip of 80 gives a frame 20 units
      // shorter.
      if(_actualClipHeight != _ganttSheetAreaBounds.Height)
      {
        // Vertical page index: in over-then-down order with PagesPerBand 2, PageIndex 4 gives 4 /
        // 2 = 2; otherwise, with 3 vertical pages, it gives 4 % 3 = 1.
        int page = IsOverThenDownOrder? PageIndex / PagesPerBand : PageIndex % _vPages;
        if(page != _vPages - 1)
        {
          RectangleF fSize = new RectangleF(ClientPrintingArea.Location, ClientPrintingArea.Size);
          fSize.Height += (_actualClipHeight - _ganttSheetAreaBounds.Height);
          FrameSize = fSize;
        }
      }
    }

    /// <summary>
    /// Raises the PrintPageContent event.
    /// </summary>
    /// <param name="ppea">The corresponding PrintPageEventArgs instance.</param>
    /// <remarks>
    /// Please read the documentation of this method in your product guide.
    /// </remarks>
    protected override void OnPrintPageContent(PrintPageEventArgs ppea) 
    {
      base.OnPrintPageContent(ppea);
      InitializeAreas();
      
      Graphics g = ppea.Graphics;
      GraphicsState state = g.Save();

      // The grid is printed before the header because its clip starts at the top of the header
      // strip; the header drawn afterwards covers any grid content translated under it.
      if(MustPrintGanttTable())
      {
        PrintGanttGridTable(ppea);
        PrintGanttHeaderTable(ppea);
      }
      
      PrintTimeScale(ppea);
      PrintGanttSheet(ppea);
      g.Restore(state);
      // Drawn after the saved state is restored, so the line uses untranslated page coordinates.
      PrintSplitterLine(ppea);  
    }

    private void PrintSplitterLine(PrintPageEventArgs ppea)
    {
      if(MustPrintGanttTable())
      {
        Graphics g = ppea.Graphics; 
        // The line sits in the one-unit gap that ComputeTimeScaleAreaBounds leaves between table
        // and time scale: on the table's right edge, or just left of the table when the sheet is
        // right-to-left.
        float x = _chart.GanttSheet.IsRightToLeft() ? _ganttTableAreaBounds.X - 1: _ganttTableAreaBounds.Right;
        g.DrawLine(Pens.Black, x, _ganttTableAreaBounds.Top, x, FrameSize.Bottom);
      }
    }

    private void PrintGanttHeaderTable(PrintPageEventArgs ppea)
    {
      Graphics g = ppea.Graphics;
      GraphicsState state = g.Save();
      try 
      {
        g.IntersectClip(_ganttTableHeaderAreaBounds);
        // The header is translated only to the table area origin, with no row offset, so every
        // vertical page shows the same header.
        ApplyGanttTableHeaderTransformer(g);
        _chart.GanttTable.PrintColumnsHeaders(ppea, _ganttTableHeaderBounds);
      }
      finally 
      {
        g.Restore(state);
      }
    }

    private void PrintGanttGridTable(PrintPageEventArgs ppea)
    {
      Graphics g = ppea.Graphics;
      GraphicsState state = g.Save();
      try 
      {
        // The clip starts at the top of the header strip, and its height is the header height plus
        // the rows of this page (see ComputeGanttTableGridClipHeight).
        RectangleF ganttTableGridArea = new RectangleF(_ganttTableAreaBounds.X, 
          _ganttTableAreaBounds.Y, 
          _ganttTableAreaBounds.Width,
          ComputeGanttTableGridClipHeight());
        g.IntersectClip(ganttTableGridArea);
        ApplyGanttTableGridTransformer(g);
        _chart.GanttTable.PrintGrid(ppea, _ganttTableGridBounds);
      }
      finally 
      {
        g.Restore(state);
      }
    }

    private void PrintTimeScale(PrintPageEventArgs ppea)
    {
      Graphics g = ppea.Graphics;
      GraphicsState state = g.Save();
      try 
      {
        g.IntersectClip(_timeScaleAreaBounds);
        // The vertical translation is only the area top, so every vertical page repeats the time
        // scale slice of its horizontal page.
        ApplyTimeScaleTransformer(g);
        _chart.TimeScale.Print(ppea, TimePrintContext, _timeScaleBounds);
      }
      finally 
      {
        g.Restore(state);
      }
    }

    private void PrintGanttSheet(PrintPageEventArgs ppea)
    {
      Graphics g = ppea.Graphics;
      GraphicsState state = g.Save();
      try 
      {
        RectangleF ganttSheetArea = new RectangleF(_ganttSheetAreaBounds.X, 
          _ganttSheetAreaBounds.Y, 
          _ganttSheetAreaBounds.Width,
          ComputeGanttSheetClipHeight());
        g.IntersectClip(ganttSheetArea);
        ApplyGanttSheetTransformer(g);

        RectangleF bounds = _ganttSheetBounds;
        // On the last vertical page the sheet bounds take twice the clip height. For a 500-unit
        // area on the third of three vertical pages, the clip is 1500 and the bounds are 3000.
        int page = IsOverThenDownOrder? PageIndex / PagesPerBand : PageIndex % _vPages;
        if(page == _vPages -1)
        {
          bounds.Height =  ganttSheetArea.Height * 2;
        }

        _chart.GanttSheet.Print(ppea, TimePrintContext, bounds);
      }
      finally 
      {
        g.Restore(state);
      }
    }

    // ----------------------------------------------------------------------
    // Properties
    // ----------------------------------------------------------------------

    /// <summary>
    /// Gets or sets the number of pages.
    /// </summary>
    /// <remarks>
    /// For example, if you set this to 1, then TableColumnCount pages will be printed.
    /// If you set this to 2, then TableColumnCount * 2 pages will be printed.
    /// </remarks>    
    [Category("Appearance"),
    Browsable(true),
    Description("The number of horizontal pages for the sheet.")]    
    public int PagesPerBand 
    {
      get 
      {
        return _pagesPerBand;
      }
      set 
      {
        // Values of zero or less throw, so the divisions and remainders by PagesPerBand that map
        // PageIndex to pages never divide by zero.
        if (value > 0)
        {
          _pagesPerBand = value;
        }
        else
        {
          throw new ArgumentOutOfRangeException("PagesPerBand");
        }
      }
    }

    /// <summary>
    /// Indicates whether the table should be printed repeatedly on every page.
    /// </summary>
    [DefaultValue(false)]
    [Category("Appearance"),
    Description("Indicates whether the table should be printed repeatedly on every page."),
    Browsable(true)]    
    public bool RepeatTable 
    {
      get 
      {
        return _repeatTable;
      }
      set 
      {
        _repeatTable = value;
      }
    }

    
    /// <summary>
    /// Gets or sets the number of columns to be printed.
    /// </summary>     
    [Browsable(true),
    Description("The number of columns to be printed."),
    DefaultValue(2),
    Category("Appearance")]
    public int TableColumnCount 
    {
      get 
      {
        return _columnNumber;
      }
      set 
      {
        // 0 is accepted and turns the table off on every page through MustPrintGanttTable; a value
        // above the chart's column count prints all of its columns.
        if (value >= 0)
        {
          _columnNumber = value;
        }
        else
        { 
          throw new ArgumentOutOfRangeException("ColumnsNumber");
        }
      }
    }
    
    /// <summary>
    /// Gets or sets the first date to be printed.
    /// </summary>     
    /// <remarks>
    /// This property is not taken into account if PrintAllTimeRange is set to true.
    /// </remarks>
    [Browsable(false)]
    public DateTime FirstDate
    {
      get 
      { 
        // The start comes from the chart's TimeBounds, while LastDate reads the GanttSheet's
        // TimeBounds. The setters store a value even while PrintAllTimeRange is true, so that
        // value is returned once the flag is cleared.
        return _printAllTimeRange? _chart.TimeBounds.StartTime : _firstDate; 
      }
      set
      { 
        _firstDate = value;
      }
    }

    /// <summary>
    /// Gets or sets the last date to be printed.
    /// </summary>     
    /// <remarks>
    /// This property is not taken into account if PrintAllTimeRange is set to true.
    /// </remarks>
    [Browsable(false)]
    public DateTime LastDate
    {
      get 
      { 
        return _printAllTimeRange? _chart.GanttSheet.TimeBounds.EndTime : _lastDate; 
      }
      set
      { 
        _lastDate = value; 
      }
    }
    
    /// <summary>
    /// Indicates whether the whole range of dates must be printed.
    /// </summary>
    [Category("Appearance"),
     Browsable(true),
     DefaultValue(true),
     Description("Indicates whether the whole range of dates must be printed.")]
    public bool PrintAllTimeRange
    {
      get
      {
        return _printAllTimeRange;
      }
      set
      {
        _printAllTimeRange = value;
      }
    }

    [Browsable(false)]
    internal RectangleF GanttTableAreaBounds 
    {
      get 
      {
        return _ganttTableAreaBounds;
      }
    }
    
    [Browsable(false)]
    internal RectangleF TimeScaleAreaBounds 
    {
      get 
      {
        return _timeScaleAreaBounds;
      }
    }

    [Browsable(false)]
    internal RectangleF GanttSheetAreaBounds 
    {
      get 
      {
        return _ganttSheetAreaBounds;
      }
    }

    /// <summary>
    /// Gets or sets the associated HierarchyChart.
    /// </summary>     
    [Browsable(true),
     Description("The associated HierarchyChart."),
     Category("Data")]
    public HierarchyChart Chart 
    {
      get 
      {
        return _chart;
      }
      set 
      {
        // Assigning a chart resets both dates to its visible range, so FirstDate and LastDate must
        // be set after Chart; a null value throws.
        _chart = value;
        _firstDate = _chart.FirstVisibleTime;
        _lastDate = _chart.LastVisibleTime;
      }
    }

    // ----------------------------------------------------------------------
    // Protected members
    // ----------------------------------------------------------------------
    [Browsable(false)]
    private TimePrintContext TimePrintContext 
    {
      get 
      {
        return _timeContext;
      }
    }

    // ----------------------------------------------------------------------
    // Private members
    // ----------------------------------------------------------------------

    // Compute Tables area bounds
    private void ComputeTableAreaBounds()
    {
      RectangleF frame = ClientPrintingArea;
      _ganttTableAreaBounds.Width = ComputeGanttTableAreaWidth();
      _ganttTableAreaBounds.Height = ClientPrintingArea.Height;
      // Right-to-left places the table at the right edge of the client area; otherwise it sits at
      // the left edge.
      _ganttTableAreaBounds.X = _chart.GanttSheet.IsRightToLeft() ? frame.Right - _ganttTableAreaBounds.Width : frame.X;
      _ganttTableAreaBounds.Y = frame.Y;

      _ganttTableHeaderAreaBounds = _ganttTableAreaBounds;
      // The header strip is the top of the table area. The grid area fills the rest and is clamped
      // at 0 when the header is taller than the page.
      _ganttTableHeaderAreaBounds.Height = _chart.GanttTable.ColumnHeaderHeight ;
      
      _ganttTableGridAreaBounds.X = _ganttTableHeaderAreaBounds.X;
      _ganttTableGridAreaBounds.Y = _ganttTableHeaderAreaBounds.Bottom;
      _ganttTableGridAreaBounds.Width = _ganttTableHeaderAreaBounds.Width;
      _ganttTableGridAreaBounds.Height = Math.Max(0, _ganttTableAreaBounds.Height - _ganttTableHeaderAreaBounds.Height);
    }

    private void ComputeTimeScaleAreaBounds()
    {
      // Right-to-left starts the time scale at the client left. Otherwise it starts one unit right
      // of the table, leaving room for the splitter, unless this page has no table.
      _timeScaleAreaBounds.X = _chart.GanttSheet.IsRightToLeft() ? 
        ClientPrintingArea.X : 
        _ganttTableAreaBounds.X + (_ganttTableAreaBounds.Width == 0 ? 0 : _ganttTableAreaBounds.Width + 1);
      _timeScaleAreaBounds.Y = _ganttTableAreaBounds.Y;
      _timeScaleAreaBounds.Width = ComputeTimeScaleAreaWidth();
      // Same height as the table header strip, so the time scale and the column headers line up.
      _timeScaleAreaBounds.Height = _ganttTableHeaderAreaBounds.Height;
    }

    private void ComputeGanttSheetAreaBounds()
    {
      _ganttSheetAreaBounds.X = _timeScaleAreaBounds.X;
      _ganttSheetAreaBounds.Y = _timeScaleAreaBounds.Bottom;
      _ganttSheetAreaBounds.Width = _timeScaleAreaBounds.Width;
      // The sheet area has the grid area's height, so table rows and sheet rows share one vertical
      // page split.
      _ganttSheetAreaBounds.Height = _ganttTableGridAreaBounds.Height;
    }

    private void ComputeGanttTableHeaderBounds()
    {
      // Own-coordinate bounds all start at the origin; the Apply...Transformer methods move that
      // origin onto the page area, shifted by the page offsets.
      _ganttTableHeaderBounds.X = 0;
      _ganttTableHeaderBounds.Y = 0;
      _ganttTableHeaderBounds.Width = _ganttTableAreaBounds.Width;
      _ganttTableHeaderBounds.Height = _chart.GanttTable.ColumnHeaderHeight;
    }

    private void ComputeGanttTableGridBounds()
    {
      _ganttTableGridBounds.X = 0;
      _ganttTableGridBounds.Y = 0;
      _ganttTableGridBounds.Width = _ganttTableAreaBounds.Width;
      // Full height of all rows, spanning every vertical page.
      _ganttTableGridBounds.Height = _chart.GanttTable.GetRowHeightSum();
    }

    private void ComputeTimeScaleBounds()
    {
      _timeScaleBounds.X = 0;
      _timeScaleBounds.Y = 0;
      _timeScaleBounds.Width = ComputeTimeScaleWidth();
      _timeScaleBounds.Height = _timeScaleAreaBounds.Height;
    }

    private void ComputeGanttSheetBounds()
    {
      _ganttSheetBounds.X = 0;
      _ganttSheetBounds.Y = 0;
      _ganttSheetBounds.Width = _timeScaleBounds.Width;
      // Same height as the grid, so a table row and its bars get the same vertical offset.
      _ganttSheetBounds.Height = _ganttTableGridBounds.Height;
    }

    private void ApplyGanttTableGridTransformer(Graphics g)
    {
      // The vertical offset moves the first row of this vertical page to the top of the grid area.
      g.TranslateTransform(_ganttTableGridAreaBounds.X, ComputeGanttTableGridPageOffsetY());
    }

    private void ApplyGanttTableHeaderTransformer(Graphics g)
    {
      g.TranslateTransform(_ganttTableAreaBounds.X, _ganttTableAreaBounds.Y);
    }

    private void ApplyTimeScaleTransformer(Graphics g)
    {
      // Uses the same horizontal offset as the sheet, so dates on the time scale line up with the
      // bars below.
      g.TranslateTransform(ComputePageOffsetX(), _timeScaleAreaBounds.Y);
    }

    private void ApplyGanttSheetTransformer(Graphics g)
    {
      g.TranslateTransform(ComputePageOffsetX(), ComputeGanttSheetPageOffsetY());
    }

    private bool IsFirstColumn()
    {
      // Horizontal index: PageIndex % PagesPerBand in over-then-down order, otherwise PageIndex /
      // _vPages.
      int horizontalPage = IsOverThenDownOrder? PageIndex % PagesPerBand : PageIndex / _vPages;
      return horizontalPage == 0;
    }

    private bool MustPrintGanttTable()
    {
      // The table is printed only when columns are requested and the chart has some, and then
      // either on every page (RepeatTable) or on the first horizontal page of each band.
      return TableColumnCount != 0 && _chart.TableColumns.Count != 0 && (RepeatTable || IsFirstColumn()); 
    }

    private void ComputeVerticalPagesCount()
    {
      _firstRowsIndices = new ArrayList();
      _vPages = 1;
      GanttTable table = _chart.GanttTable;
      // Row 0 always starts the first vertical page.
      _firstRowsIndices.Add(0);
      int previousRowId = 0;
      
      float height = _ganttTableGridAreaBounds.Height;
      // With no grid height the rows are not split, and everything goes on one vertical page.
      if(height == 0)
        return;
      int i = 1;
      int n = table.RowCount;
      int delta, n2;
      while(i < n)
      {
        delta = table.GetRowPosition(i) - table.GetRowPosition(previousRowId);
        
        // Advances i until the span from the top of the page's first row to the top of row i
        // reaches the page height.
        while(delta < height && i < n)
        {
          ++i;
          delta = table.GetRowPosition(i) - table.GetRowPosition(previousRowId);
        }
        
        // Row i - 1 alone is taller than a page: the page's first row is recorded again for each
        // extra page it needs, and the page after it starts at row i.
        if(table.GetRowPosition(i) - table.GetRowPosition(i - 1) > height)
        {
          for(n2 = 1; delta > n2 * height; ++n2)
            _firstRowsIndices.Add(previousRowId);
          _vPages += n2;
          previousRowId = i;
          _firstRowsIndices.Add(previousRowId);
        }
        else if(delta >= height)
        {
          // Example: with page height 100 and rows 40 high at 0, 40, 80 and 120, the loop stops at
          // i = 3 with delta 120, so the next page starts at row 2, the row that did not fit. With
          // rows 50 high, delta reaches exactly 100 at i = 2, and row 2 starts the next page.
          previousRowId = delta == height ? i : i - 1;
          _firstRowsIndices.Add(previousRowId);
          _vPages++;
        }
      }
      // Height from row i to the end of all rows; when it exceeds a page, extra pages are added,
      // each recorded as starting at row i.
      delta = table.GetRowPosition(0) + table.GetRowHeightSum() - table.GetRowPosition(i);
      if(delta > height)
      {
        int n3 = 1;
        for(; delta > n3 * height; n3++)
          _firstRowsIndices.Add(i);
        _vPages += n3;
      }
    }

    /// <summary>
    /// Recomputes the vertical split, then gives the base document the total: for example, 2
    /// horizontal and 3 vertical pages make 6.
    /// </summary>
    private void UpdatePages()
    {
      // Compute the number of vertical pages
      ComputeVerticalPagesCount();

      // Set the number of pages
      SetPages(PagesPerBand * _vPages);
    }

    private float ComputeGanttTableAreaWidth()
    {
      if(MustPrintGanttTable())
      {
        // Row header width, if shown, plus the first TableColumnCount columns, capped at the
        // client width. Example: a header 40 wide and columns 100 and 120 with a count of 2 give
        // 260.
        float width = _chart.RowHeadersVisible ? _chart.RowHeaderWidth : 0;
        int n =Math.Min(_columnNumber, _chart.TableColumns.Count);
        for(int i = 0; i < n; ++i)
          width += _chart.TableColumns[i].Width;
        return Math.Min(width, ClientPrintingArea.Width);
      }
      return 0;
    }

    private float ComputeTimeScaleAreaWidth()
    {
      float timeScaleWidth = ClientPrintingArea.Width;
      if(MustPrintGanttTable())
        timeScaleWidth -= _ganttTableAreaBounds.Width + 1;
      return timeScaleWidth;
    }

    private float ComputeTimeScaleWidth()
    {
      // Full band width of the time line. Example: client width 1000, PagesPerBand 2 and table 300
      // give 2000 - 600 = 1400 with RepeatTable, or 1700 without it, since the table then takes
      // only the first page.
      float timeScaleWidth = ClientPrintingArea.Width * PagesPerBand;
      timeScaleWidth -= RepeatTable ? _ganttTableAreaBounds.Width * PagesPerBand : _ganttTableAreaBounds.Width;
      return timeScaleWidth;
    }

    private float ComputePageOffsetX()
    {
      float offset = _timeScaleAreaBounds.X;
      
      int horizontalPage = IsOverThenDownOrder? PageIndex % PagesPerBand : PageIndex / _vPages;

      // Right-to-left pages count from the right end of the band: the last horizontal page is not
      // shifted, and page 0 shows the slice farthest from the origin.
      if(_chart.GanttSheet.IsRightToLeft())
      {
        // Keep a free area of the width of the Gantt table for each band
        float scale = RepeatTable ? _timeScaleAreaBounds.Width : ClientPrintingArea.Width;
        offset -= (PagesPerBand - 1 - horizontalPage) * scale;
      }
      else
      {
        // Example with RepeatTable: an area at x 301 and 699 wide gives page 1 an offset of -398,
        // so content x 699 starts at the area's left edge. Without it, page 1 has no table and its
        // area starts at 0, giving 0 - 1000 + 300 = -700, so content from x 700 appears there.
        if(RepeatTable)
          offset -= horizontalPage * _timeScaleAreaBounds.Width;
        else
        {
          offset -= horizontalPage * ClientPrintingArea.Width;
          if(horizontalPage > 0)
            offset += _ganttTableAreaWidth;
        }
      }


      return offset;  
    }
    
    private float GetFirstRowOffset()
    {
      GanttTable table = _chart.GanttTable;
      // The grid's own coordinates keep room for the visible column header, so that height is
      // taken off the grid translation.
      return table.ColumnHeadersVisible ? table.ColumnHeaderHeight : 0;
    }
    
    private float ComputeDeltaPageOffsetY(int vIndex)
    {
      int intialRowId = (int)_firstRowsIndices[vIndex];
      // Distance from row 0 to the page's first row, plus one grid-area height for each earlier
      // page that starts with the same tall row. Example: indices [0, 3, 3, 3] at vIndex 3 give
      // position(3) - position(0) + 2 heights.
      float offset = _chart.GanttTable.GetRowPosition(intialRowId) - _chart.GanttTable.GetRowPosition(0);
      for(; vIndex > 0 && intialRowId == (int)_firstRowsIndices[vIndex - 1]; vIndex--)
        offset += _ganttTableGridAreaBounds.Height;
      return offset;
    }
    
    private float ComputeGanttSheetPageOffsetY()
    {
      float offset = _ganttSheetAreaBounds.Y;

      int vPageIndex = IsOverThenDownOrder? PageIndex / PagesPerBand : PageIndex % _vPages;

      offset -= ComputeDeltaPageOffsetY(vPageIndex);

      return offset;
    }

    private float ComputeGanttTableGridPageOffsetY()
    {
      int vPageIndex = IsOverThenDownOrder? PageIndex / PagesPerBand : PageIndex % _vPages;
      float offset = _ganttTableGridAreaBounds.Y;
      offset -= GetFirstRowOffset();
      offset -= ComputeDeltaPageOffsetY(vPageIndex);
      return offset;
    }
    
    private float ComputeActualHeightClip()
    {
      int vIndex = IsOverThenDownOrder? PageIndex / PagesPerBand : PageIndex % _vPages;  
      int rowIndex1 = (int)_firstRowsIndices[vIndex];
      int rowIndex2;
      float height;
      // The height runs to the next page's first row. If that is the same tall row, it is a full
      // grid-area height; on the last page it runs to the end of all rows.
      if(vIndex + 1 < _firstRowsIndices.Count)
      {
        rowIndex2 = (int)_firstRowsIndices[vIndex + 1];
        if(rowIndex2 == rowIndex1)
          height = _chart.GanttTable.GetRowPosition(rowIndex1) + _ganttTableGridAreaBounds.Height;
        else 
          height = _chart.GanttTable.GetRowPosition(rowIndex2);
      }
      else
      {
        height = _chart.GanttTable.GetRowHeightSum();
        height += _chart.GanttTable.GetRowPosition(0);
      }

      float offset = _chart.GanttTable.GetRowPosition(rowIndex1);
      float h = height - offset;
      // Example: a page starting at row 0 at position 0 whose next page starts at row 2 at 80
      // gives 80, leaving blank space rather than a cut row; the result is capped at the table
      // area height.
      return h <= _ganttTableAreaBounds.Height ? h : _ganttTableAreaBounds.Height;
    }
    
    private float ComputeGanttTableGridClipHeight()
    {
      // The grid clip starts at the header top, so the header height is added to the row clip.
      float h = _chart.GanttTable.ColumnHeaderHeight;
      h += _actualClipHeight;
      return h;
    }

    private float ComputeGanttSheetClipHeight()
    {
      int vIndex = IsOverThenDownOrder? PageIndex / PagesPerBand : PageIndex % _vPages;  
      // On the last vertical page the sheet clip becomes the area height times the number of
      // vertical pages; earlier pages clip to their whole rows.
      if(vIndex == _vPages -1)
        return _ganttSheetAreaBounds.Height * (vIndex + 1);
      return _actualClipHeight;
    }
  }
}
