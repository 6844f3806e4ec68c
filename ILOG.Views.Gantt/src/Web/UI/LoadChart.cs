namespace ILOG.Views.Gantt.Web.UI
{
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Windows.Forms.Design;
using ILOG.Views.Internal;

	/// <summary>
	/// Displays the load chart of a resource in a booked_cumulative scale.
	/// </summary>
	[
		LicenseProvider(typeof(ILOGWinFormsLicenseProvider)) ,
		ToolboxData("<{0}:LoadChart runat=server></{0}:LoadChart>") ,
		DefaultProperty("GanttModel"),
		Designer("ILOG.Views.Gantt.Web.UI.Design.LoadChartDesigner")
	]
	public class LoadChart : TimeControl 
	{
		/// <summary>
		/// Both flags default to true. They only decide, in FilterViewStateProperties, whether the
		/// two collections are saved across round-trips.
		/// </summary>
		bool _enableTimeGridViewState = true;
		bool _enableDateIndicatorViewState = true;

		/// <summary>
		/// Creates an empty load chart control.
		/// </summary>
		public LoadChart() : base(new ILOG.Views.Gantt.Windows.Forms.LoadChart(false))
		{
			// A new delegate is passed to the removal in Dispose. It still detaches this handler,
			// because delegates for the same instance and method compare equal.
			InnerControl.GridsChanged += new EventHandler(GridsHasChanged);
		}

		internal ILOG.Views.Gantt.Windows.Forms.LoadChart InnerControl 
		{
			get { return (ILOG.Views.Gantt.Windows.Forms.LoadChart) base.InnerControl; }
		}
		
		///<summary> 
		///Clean up any resources being used.
		///</summary>
		public override void Dispose()
		{
			InnerControl.GridsChanged -= new EventHandler(GridsHasChanged);
			base.Dispose();
		}
		
		void GridsHasChanged(object sender, EventArgs e)
		{
			// This runs only at design time. When the inner control reports changed grids, every
			// grid sited in the designer container is removed from that container.
			if (this.Site != null && this.Site.DesignMode) {
				foreach(TimeGrid grid in TimeGrids) {
					if (grid.Site != null) 
						grid.Site.Container.Remove(grid);
				}
			}
		}

		/// <summary>
		/// The style of horizontal grid lines between rows.
		/// </summary>
      [ 
         Category("Appearance"),
         DefaultValue(ILOG.Views.Windows.Forms.GridLineStyle.Solid),
         ViewStateProperty,
         Description("The style of horizontal grid lines.")
      ]
		public ILOG.Views.Windows.Forms.GridLineStyle GridLineStyle
      {
         get { return InnerControl.GridLineStyle; }
         set { InnerControl.GridLineStyle = value; }
      }

		/// <summary>Color of the scale labels.</summary>
		[
         Localizable(true),
			Category("Colors"),
         ViewStateProperty,
         DefaultValue(typeof(Color), "WindowText"),
         Description("The color of the scale labels.")
      ]
		public override Color ForeColor
		{
         // These overrides send colors to the inner chart, which paints the image, rather than to
         // the web control's own style.
         get { return InnerControl.ForeColor; }
         set { InnerControl.ForeColor = value; }
		}
	    
      /// <summary>Background color of the chart.</summary>
		[ 
			Category("Colors"),
         ViewStateProperty,
         DefaultValue(typeof(Color), "Window"),
         RefreshProperties(RefreshProperties.All),
         Description("The background color of the chart.")
      ]
		public override Color BackColor
      {
         get { return InnerControl.BackColor; }
         set { InnerControl.BackColor = value; }
      }

      /// <summary>Background color of the control outside the chart.</summary>
		[ 
			Category("Colors"),
         ViewStateProperty,
	     	AmbientValue(typeof(Color), ""),
         Description("The color of the nonchart area of the control.")
      ]
		public Color BackgroundColor
      {
         get { return InnerControl.BackgroundColor; }
         set { InnerControl.BackgroundColor = value; }
      }

		/// <summary>
		/// This defers to the inner TimeControl's own rule for when the color differs from its
		/// ambient default. The cast reaches the method declared on TimeControl.
		/// </summary>
		private bool ShouldSerializeBackgroundColor()
		{
			return ((ILOG.Views.Gantt.Windows.Forms.TimeControl) InnerControl).ShouldSerializeBackgroundColor();
		}

      /// <summary>Color of the chart bars.</summary>
		[
			Category("Colors"),
         ViewStateProperty,
         DefaultValue(typeof(Color), "ActiveCaption"),
         Description("The color of load chart bars.")
      ]
		public Color ChartColor
      {
         get { return InnerControl.ChartColor; }
         set { InnerControl.ChartColor = value; }
      }

      /// <summary>Color of the grid lines.</summary>
		[
			Category("Colors"),
         ViewStateProperty,
         DefaultValue(typeof(Color), "Control"),
         Description("The color of grid lines.")
      ]
		public Color GridLineColor
      {
         get { return InnerControl.GridLineColor; }
         set { InnerControl.GridLineColor = value; }
      }

		/// <summary>Color of the maximum line.</summary>
		[
			Category("Colors"),
         ViewStateProperty,
         DefaultValue(typeof(Color), "HotTrack"),
         Description("The color of the maximum line.")
      ]
      public Color MaxLineColor
      {
         get { return InnerControl.MaxLineColor; }
         set { InnerControl.MaxLineColor = value; }
      }


		/// <summary>
		/// Should the TimeGrids collection be serialized in LoadChart view state.
		/// </summary>
		[
			Category("Behavior"),
         DefaultValue(true),
         Description("Whether the control automatically saves its time grids for use in round-trips.")
		]
		public bool EnableTimeGridViewState
		{
			get { return _enableTimeGridViewState; }
			set { _enableTimeGridViewState = value; }
		}

		/// <summary>
		/// Should the DateIndicator collection be serialized in LoadChart view state.
		/// </summary>
		[
			Category("Behavior"),
         DefaultValue(true),
         Description("Whether the control automatically saves its date indicators for use in round-trips.")
		]
		public bool EnableDateIndicatorsViewState
		{
			get { return _enableDateIndicatorViewState; }
			set { _enableDateIndicatorViewState = value; }
		}

		/// <summary>
		/// Gets or sets the Gantt model to display.
		/// </summary>
		[
			Bindable(true), 
			Category("Data"), 
			AmbientValue((string)null),
	      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Description("The Gantt data model that contains the data to display in the chart.")
		]
		public IGanttModel GanttModel {
			// The model is not marked for view state. It is not restored across round-trips and
			// has to be assigned on each request.
			get { return InnerControl.GanttModel; }
			set { InnerControl.GanttModel = value; }
		}

		/// <summary>
		/// Gets or sets the resource to display in the chart, specifying its ID.
		/// </summary>
		[
			Category("Data"), 
			DefaultValue(""),
         ViewStateProperty,
			Description("The identifier of the resource to display in the control.")
		]
		public string ResourceID {
			// Only the resource ID is kept in view state. The Resource object property below is
			// not marked for it.
			get { return InnerControl.ResourceID; }
			set { InnerControl.ResourceID = value; }
		}

		/// <summary>
		/// Gets or sets the resource to display in the chart, by specifying the resource object.
		/// </summary>
		[
			Browsable(false),
	      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IResource Resource {
			get { return InnerControl.Resource; }
			set { InnerControl.Resource = value; }
		}
		
		/// <summary>Returns the bounding box of the scale in pixels.</summary>
		[
			Browsable(false)
		]
		public Rectangle ScaleBBox
		{
			get { return InnerControl.ScaleBBox; }
		}

		/// <summary>
		/// Gets or sets the horizontal position of the chart relative to the control's top-left corner.
		/// </summary>
		[
			Category("Layout"),
			RefreshProperties(RefreshProperties.All),
         ViewStateProperty,
			Description("The horizontal position of the chart.")
		]
		public int ChartPosition
		{
			get { return InnerControl.ChartPosition; }
			set { InnerControl.ChartPosition = value; }
		}
		
		/// <summary>Indicates whether the maximum value of the scale is calculated with the visible reservation.</summary>
      [
	      Category("Appearance"),
         DefaultValue(true),
         ViewStateProperty,
	      Description("Indicates whether the maximum value of the scale is calculated with the visible reservations.")
      ]
		public bool AutoScaleUpdate 
		{
			get { return InnerControl.AutoScaleUpdate; }
			set { InnerControl.AutoScaleUpdate = value; }
		}

		/// <summary>
		/// Indicates if the resource is a material.
		/// </summary>
		[
			Category("Appearance"),
			DefaultValue(false),
         ViewStateProperty,
			Description("Indicates if the resource is a material.")
      ]
		public bool IsMaterialResource {
			get { return InnerControl.IsMaterialResource; }
			set { InnerControl.IsMaterialResource = value; }
		}

		/// <summary>
		/// Maximum value of then scale.
		/// </summary>
		[
			Category("Appearance"),
			DefaultValue(1),
         ViewStateProperty,
			Description("The maximum value for the scale when AutoScaleUpdate is false.")
		]
		public int MaxScaleValue {
			// The description ties this maximum to AutoScaleUpdate being false.
			get { return InnerControl.MaxScaleValue; }
			set { InnerControl.MaxScaleValue = value; }
		}

		/// <summary>
		/// Gets a collection of vertical grids which can be used to visually
		/// separate blocks of hours, days, weeks, months, or years.
		/// </summary>
		[
			ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(string)),
			PersistenceMode(PersistenceMode.InnerProperty),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
			Category("Appearance"),
			Description("The collection of vertical grids."),
			Editor(typeof(TimeGridCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
			MergableProperty(false),
		]
		public TimeGridCollection TimeGrids {
			// The property has no setter. The collection belongs to the inner control and is
			// edited in place.
			get { return InnerControl.TimeGrids; }
		}

		/// <summary>
		/// The inner control's descriptor decides, so grids equal to the inner control's defaults
		/// are not written to markup.
		/// </summary>
		internal bool ShouldSerializeTimeGrids() {
			PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
			return pd.ShouldSerializeValue(InnerControl);
		}

		internal void ResetTimeGrids() {
			PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["TimeGrids"];
			pd.ResetValue(InnerControl);
		}

		/// <summary>Gets the collection of date indicators.</summary>
		[
	      Category("Appearance"),
			ViewStateProperty(typeof(HtmlTextCollectionConverter), typeof(string)),
			Description("The collection of date indicators."),
			MergableProperty(false),
	      Editor(typeof(DateIndicatorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			PersistenceMode(PersistenceMode.InnerProperty),
		]
		public DateIndicatorCollection DateIndicators {
			get { return InnerControl.DateIndicators; }
		}

		/// <summary>
		/// Date indicators have no default content. They are serialized whenever the list is
		/// non-empty, and a reset empties it.
		/// </summary>
		internal bool ShouldSerializeDateIndicators() {
			return DateIndicators.Count != 0;
		}

		internal void ResetDateIndicators() {
			DateIndicators.Clear();
		}

		/// <summary>
		/// Filter ViewState properties of the control.
		/// </summary>
		/// <remarks>Inheritors can override this method to strip ViewState 
		/// properties from the control.  This method is required to be overriden 
		/// for limiting ViewState variable property because the server control does 
		/// not support conditional assignment to properties in ViewState.</remarks>
		protected override void FilterViewStateProperties(System.Collections.IDictionary properties) 
		{
			// The base filter runs first, then the collections are removed by key. The keys must
			// match the property names exactly.
			base.FilterViewStateProperties(properties);
			if (!EnableDateIndicatorsViewState) {
				properties.Remove("DateIndicators");
			}
			if (!EnableTimeGridViewState) {
				properties.Remove("TimeGrids");
			}
		}

		/// <summary>Adds a TimeGrid or a Date Indicator in the respective collections of LoadChart.</summary>
		/// <param name="obj">TimeGrid or a Date Indicator.</param>
		protected override void AddParsedSubObject(Object obj) 
		{
			if(obj is TimeGrid) {
                // When the first parsed grid arrives, the collection still equals the inner
                // control's defaults, so it is cleared. Markup grids therefore replace the
                // defaults instead of being appended to them. After that the collection differs
                // from the default, and later grids are appended.
                if( !ShouldSerializeTimeGrids() )
					TimeGrids.Clear();


				TimeGrids.Add( obj as TimeGrid );
			}
			else if(obj is DateIndicator) {
				DateIndicators.Add( obj as DateIndicator );
			}
			else {
				// Child objects that are neither grids nor date indicators are left to the base
				// parser.
				base.AddParsedSubObject(obj);
			}
		}
	}

	internal class NamespaceDoc {}

}
