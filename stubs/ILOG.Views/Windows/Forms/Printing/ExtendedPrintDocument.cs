// Stand-in for ILOG's ExtendedPrintDocument (ILOG.Views.Windows.Forms.Printing), which the header,
// footer and page setup code and the Gantt print document use but the partial source does not hold.
// Written from its callers: a PrintDocument that keeps a file name, an author, a header, a footer,
// a page order and a page count; for each page it prints the header and footer (when
// AddHeadersAndFooters is set) and hands the area left between them (ClientPrintingArea) to
// OnPrintPageContent and the PrintPageContent event, until PageIndex reaches Pages.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace ILOG.Views.Windows.Forms.Printing
{
  public class ExtendedPrintDocument : PrintDocument
  {
    private string _file;
    private string _author;
    private Header _header;
    private Footer _footer;
    private bool _addHeadersAndFooters;
    private bool _isOverThenDownOrder;
    private int _pageIndex;
    private int _pages = 1;
    private DateTime _printingDate = DateTime.Now;
    private RectangleF _clientPrintingArea;
    private RectangleF _frameSize;

    /// <summary>Occurs when the content of a page is printed.</summary>
    public event PrintPageContentEventHandler PrintPageContent;

    /// <summary>The file name that FileNamePattern stands for.</summary>
    public string File
    {
      get { return _file; }
      set { _file = value; }
    }

    /// <summary>The author that AuthorPattern stands for.</summary>
    public string Author
    {
      get { return _author; }
      set { _author = value; }
    }

    public Header Header
    {
      get { return _header; }
      set { _header = value; }
    }

    public Footer Footer
    {
      get { return _footer; }
      set { _footer = value; }
    }

    /// <summary>Whether the header and footer are printed on each page.</summary>
    public bool AddHeadersAndFooters
    {
      get { return _addHeadersAndFooters; }
      set { _addHeadersAndFooters = value; }
    }

    private bool _mustPrintFrame;

    /// <summary>Whether a frame is drawn around the content of each page (FrameSize).</summary>
    public bool MustPrintFrame
    {
      get { return _mustPrintFrame; }
      set { _mustPrintFrame = value; }
    }

    /// <summary>Whether pages are printed across, then down.</summary>
    public bool IsOverThenDownOrder
    {
      get { return _isOverThenDownOrder; }
      set { _isOverThenDownOrder = value; }
    }

    /// <summary>The zero-based index of the page being printed.</summary>
    public int PageIndex
    {
      get { return _pageIndex; }
    }

    /// <summary>The number of pages of the document.</summary>
    public int Pages
    {
      get { return _pages; }
    }

    protected void SetPages(int pages)
    {
      _pages = Math.Max(1, pages);
    }

    /// <summary>When the printing began.</summary>
    public DateTime PrintingDate
    {
      get { return _printingDate; }
    }

    /// <summary>The area of the page left for the content, between the header and the footer.</summary>
    public RectangleF ClientPrintingArea
    {
      get { return _clientPrintingArea; }
    }

    /// <summary>The area that the content of the page is clipped to; ClientPrintingArea unless
    /// the content narrows it.</summary>
    public RectangleF FrameSize
    {
      get { return _frameSize; }
      set { _frameSize = value; }
    }

    protected override void OnBeginPrint(PrintEventArgs e)
    {
      _printingDate = DateTime.Now;
      _pageIndex = 0;
      base.OnBeginPrint(e);
    }

    protected override void OnPrintPage(PrintPageEventArgs e)
    {
      base.OnPrintPage(e);
      Graphics g = e.Graphics;
      RectangleF area = e.MarginBounds;
      if (_addHeadersAndFooters)
      {
        if (_header != null)
        {
          _header.Print(g, new RectangleF(area.X, area.Y, area.Width, _header.Height), this);
          area.Y += _header.Height;
          area.Height -= _header.Height;
        }
        if (_footer != null)
        {
          area.Height -= _footer.Height;
          _footer.Print(g, new RectangleF(area.X, area.Bottom, area.Width, _footer.Height), this);
        }
      }
      _clientPrintingArea = area;
      _frameSize = area;

      Region clip = g.Clip;
      try
      {
        g.IntersectClip(area);
        OnPrintPageContent(e);
      }
      finally
      {
        g.Clip = clip;
      }
      if (_mustPrintFrame)
        g.DrawRectangle(Pens.Black, _frameSize.X, _frameSize.Y, _frameSize.Width, _frameSize.Height);

      _pageIndex++;
      e.HasMorePages = !e.Cancel && _pageIndex < _pages;
    }

    /// <summary>Prints the content of the page; raises PrintPageContent.</summary>
    protected virtual void OnPrintPageContent(PrintPageEventArgs e)
    {
      if (PrintPageContent != null)
        PrintPageContent(this, e);
    }
  }
}
