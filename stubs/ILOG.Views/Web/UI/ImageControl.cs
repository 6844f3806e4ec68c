// Stand-in for ILOG's ImageControl (ILOG.Views.Web.UI), the base of the Gantt library's web
// controls, which the partial source does not hold. Written from its callers: a web control that
// shows its content as an image (an <img> element pointing at ImageUrl) with an optional image map,
// turns a click on the image into a postback and OnClick with the clicked point, and lets
// subclasses take properties out of the view state.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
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

    /// <summary>The address of the image shown.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string ImageUrl
    {
      get { return _imageUrl; }
      set { _imageUrl = value ?? String.Empty; }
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
