// Stand-in for ILOG's ImageControl (ILOG.Views.Web.UI), the base of the Gantt library's web
// controls, which the partial source does not hold. Written from its callers: a web control that
// shows its content as an image (Image, which subclasses set in GenerateImageURL, written into the
// page as a PNG) with an optional image map of tooltip areas, turns a click on the image into a
// postback and OnClick with the clicked point, and lets subclasses take properties out of the
// view state.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ILOG.Views.Web.UI
{
  public abstract class ImageControl : WebControl, IPostBackEventHandler
  {
    private static readonly object EventClick = new object();
    private string _imageUrl = String.Empty;

    protected ImageControl() : base(HtmlTextWriterTag.Img)
    {
    }

    /// <summary>Occurs when the image is clicked.</summary>
    [Category("Action"), Description("Occurs when the image is clicked.")]
    public event ImageClickEventHandler Click
    {
      add { Events.AddHandler(EventClick, value); }
      remove { Events.RemoveHandler(EventClick, value); }
    }

    private System.Drawing.Image _image;

    /// <summary>The image shown; when set, the page carries it as a PNG.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public System.Drawing.Image Image
    {
      get { return _image; }
      set
      {
        _image = value;
        if (_image != null)
          using (MemoryStream stream = new MemoryStream())
          {
            _image.Save(stream, ImageFormat.Png);
            _imageUrl = "data:image/png;base64," + Convert.ToBase64String(stream.ToArray());
          }
      }
    }

    /// <summary>The address of the image shown.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ImageUrl
    {
      get { return _imageUrl; }
      set { _imageUrl = value ?? String.Empty; }
    }

    /// <summary>Writes an area of the image map with a tooltip and, when href is given, a link.</summary>
    protected void AddToolTipMapArea(HtmlTextWriter writer, Rectangle area, string toolTip, string href)
    {
      writer.AddAttribute("shape", "rect");
      writer.AddAttribute("coords", String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}",
        area.Left, area.Top, area.Right, area.Bottom));
      if (toolTip != null)
      {
        writer.AddAttribute(HtmlTextWriterAttribute.Title, toolTip);
        writer.AddAttribute(HtmlTextWriterAttribute.Alt, toolTip);
      }
      if (href != null)
        writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
      else
        writer.AddAttribute("nohref", "nohref");
      writer.RenderBeginTag(HtmlTextWriterTag.Area);
      writer.RenderEndTag();
    }

    /// <summary>Whether a click on the image posts back.</summary>
    protected virtual bool IsInteractive
    {
      get { return Events[EventClick] != null; }
    }

    protected virtual void OnClick(ImageClickEventArgs e)
    {
      ImageClickEventHandler handler = Events[EventClick] as ImageClickEventHandler;
      if (handler != null)
        handler(this, e);
    }

    /// <summary>Sets ImageUrl to the image of the control's current content.</summary>
    protected virtual void GenerateImageURL()
    {
    }

    /// <summary>Writes the image map of the control and returns its name; null when there is none.</summary>
    protected virtual string RenderImageMap(HtmlTextWriter writer)
    {
      string name = ClientID + "_map";
      writer.AddAttribute(HtmlTextWriterAttribute.Name, name);
      writer.RenderBeginTag(HtmlTextWriterTag.Map);
      RenderImageMapAreas(writer);
      writer.RenderEndTag();
      return name;
    }

    /// <summary>Writes the areas of the image map.</summary>
    protected virtual void RenderImageMapAreas(HtmlTextWriter writer)
    {
    }

    /// <summary>Takes out of the dictionary the properties not to keep in the view state.</summary>
    protected virtual void FilterViewStateProperties(IDictionary properties)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      GenerateImageURL();
    }

    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      base.AddAttributesToRender(writer);
      writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(_imageUrl));
      writer.AddAttribute(HtmlTextWriterAttribute.Alt, String.Empty);
      if (IsInteractive && Page != null)
        writer.AddAttribute(HtmlTextWriterAttribute.Onclick,
          "var r=this.getBoundingClientRect();" +
          Page.ClientScript.GetPostBackEventReference(this, "XY") .Replace("'XY'",
            "Math.round(event.clientX-r.left)+','+Math.round(event.clientY-r.top)"));
    }

    protected override void Render(HtmlTextWriter writer)
    {
      string map = RenderImageMap(writer);
      if (map != null)
        writer.AddAttribute("usemap", "#" + map);
      base.Render(writer);
    }

    /// <summary>A postback of a click carries "x,y", the point of the image clicked.</summary>
    void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
    {
      string[] xy = (eventArgument ?? String.Empty).Split(',');
      int x, y;
      if (xy.Length == 2 && int.TryParse(xy[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x)
          && int.TryParse(xy[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out y))
        OnClick(new ImageClickEventArgs(x, y));
    }
  }
}
