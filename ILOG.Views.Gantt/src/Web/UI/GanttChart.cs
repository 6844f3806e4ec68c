namespace ILOG.Views.Gantt.Web.UI
{
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Drawing;
	using ILOG.Views.Internal;
	using ILOG.Views.Gantt.Data;
	using ILOG.Views.Gantt.Windows.Forms;

	/// <summary>Displays activities in a tabular format with a Gantt sheet in a separate part of the control.</summary>
	[ 
		LicenseProvider(typeof(ILOGWinFormsLicenseProvider)),
		ToolboxData("<{0}:GanttChart runat=server></{0}:GanttChart>")
	]
	public class GanttChart : HierarchyChart, IActivityRowController
	{
		/// <summary>Creates an empty activity chart control.</summary>
		public GanttChart()	
			: base(new ILOG.Views.Gantt.Windows.Forms.GanttChart(false))
		{}

		/// <summary>
		/// Every property, event and method of this web control forwards to one Windows Forms Gantt
		/// chart created in the constructor, so settings and state live on that inner control.
		/// </summary>
		internal ILOG.Views.Gantt.Windows.Forms.GanttChart InnerControl
		{
			get { return (ILOG.Views.Gantt.Windows.Forms.GanttChart) base.InnerControl; }
		}
    
		/// <summary>
		/// Indicates if the user will handle the painting of constraint links.
		/// </summary>
		[ 
        Category("Behavior"),
        DefaultValue(false),
        ViewStateProperty,
        Description("Indicates if the user will handle the painting of constraint links.")
      ]
		public bool ConstraintsOwnerDraw
		{
			get { return InnerControl.ConstraintsOwnerDraw; }
			set { InnerControl.ConstraintsOwnerDraw = value; }
		}
		
		/// <summary>
		/// Occurs when the activity sheet draws constraint links in owner draw mode.
		/// </summary>
	  	[
		 	Category("Behavior"),
	     	Description("Occurs when the activity sheet draws constraint links in owner draw mode.")
	   ]
		public event DrawConstraintLinkEventHandler DrawConstraintLink
		{
			// Handlers are attached to the inner control's event, so they run while the inner
			// chart paints the image. Removal needs an equal delegate to take effect.
			add   { InnerControl.DrawConstraintLink += value; }
			remove { InnerControl.DrawConstraintLink -= value; }
		}
		
		/// <summary>
		/// Occurs when the activity sheet does hit testing on constraint links in owner draw mode.
		/// </summary>
	  	[
		 	Category("Behavior"),
	     	Description("Occurs when the activity sheet does hit testing on constraint links in owner draw mode.")
	   ]
		public event HitTestConstraintLinkEventHandler HitTestConstraintLink
		{
			add   { InnerControl.HitTestConstraintLink += value; }
			remove { InnerControl.HitTestConstraintLink -= value; }
		}
		
		/// <summary>
		/// The style of constraint links.
		/// </summary>
		[
      Category("Appearance"),
      DefaultValue(ILOG.Views.Gantt.Windows.Forms.ConstraintLinkStyle.Direct),
      ViewStateProperty,
      Description("The style of constraint links between activities.")
      ]
		public ILOG.Views.Gantt.Windows.Forms.ConstraintLinkStyle ConstraintLinkStyle
		{
			get { return InnerControl.ConstraintLinkStyle; }
			set { InnerControl.ConstraintLinkStyle = value; }
		}

		///<summary>
		///Determines the color of constraint links.
		///</summary>
      [
		 	Category("Colors"),
	     	AmbientValue(typeof(Color), ""),
         ViewStateProperty,
         Description("The color of constraint links.")
      ]
		public Color ConstraintsColor
		{
			get { return InnerControl.ConstraintsColor; }
			set { InnerControl.ConstraintsColor = value; }
		}

		/// <summary>
		/// There is no DefaultValue attribute because the default comes from the inner control. The
		/// inner control's property descriptor decides whether the current color differs from it.
		/// </summary>
		private bool ShouldSerializeConstraintsColor()
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(InnerControl)["ConstraintsColor"];
			return pd.ShouldSerializeValue(InnerControl);
		}

		/// <summary>Returns the activity displayed at the specified row.</summary>
		/// <param name="rowIndex">Row index of activity to return.</param>
		/// <returns>Activity displayed at row <i>rowIndex</i>, or <TT>null</TT> if the specified row does not correspond to an activity or if <i>rowIndex</i> is invalid.</returns>
		public IActivity GetActivityAt(int rowIndex)
		{
			return InnerControl.GetActivityAt(rowIndex);
		}
																
		/// <summary>Returns an array of the selected activities.</summary>
		/// <returns>An array of the selected activities.</returns>
		public IActivity[] GetSelectedActivities()
		{
			return InnerControl.GetSelectedActivities();
		}

		/// <summary>Returns the current activity of the input focus.</summary>
		public IActivity GetCurrentActivity()
		{
			return InnerControl.GetCurrentActivity();
		}

		/// <summary>Returns the height of the specified activity.</summary>
		/// <param name="activity">Activity for which to get the row height.</param>
		/// <returns>Height in pixels of <i>activity</i>.</returns>
		public int GetRowHeight(IActivity activity)
		{
			return InnerControl.GetRowHeight(activity);
		}

		/// <summary>Sets the height of the specified activity.</summary>
		/// <param name="activity">Activity for which to set the row height.</param>
		/// <param name="height">Height in pixels of <i>activity</i>.</param>
		public void SetRowHeight(IActivity activity, int height)
		{
			InnerControl.SetRowHeight(activity, height);
		}

		/// <summary>Returns whether an activity is expanded .</summary>
		/// <param name="activity">Activity to test.</param>
		/// <returns><TT>true</TT> if <i>activity</i> is expanded, <TT>false</TT> otherwise.</returns>
		public bool IsExpanded(IActivity activity)
		{
			// Expansion state is held by the inner control's GanttTable, not by the sheet.
			return InnerControl.GanttTable.IsRowExpanded(activity);
		}

		/// <summary>Expands an activity.</summary>
		/// <param name="activity">Activity to expand.</param>
		public void Expand(IActivity activity)
		{
			InnerControl.GanttTable.ExpandRow(activity);
		}

		/// <summary>Collapses an activity.</summary>
		/// <param name="activity">Activity to collapse</param>
		public void Collapse(IActivity activity)
		{
			InnerControl.GanttTable.CollapseRow(activity);
		}
		
		/// <summary>Returns whether an activity is visible according to its expanded parents.</summary>
		/// <param name="activity">Activity to test.</param>
		/// <returns><TT>true</TT> if <i>activity</i> is visible, <TT>false</TT> otherwise.</returns>
		public bool IsRowVisible(IActivity activity)
		{
			return InnerControl.IsRowVisible(activity);
		}

		/// <summary>Expands an activity and all its descendants.</summary>
		/// <param name="activity">Activity to expand.</param>
		public void ExpandAll(IActivity activity)
		{
			InnerControl.ExpandAll(activity);
		}

		/// <summary>Collapses an activity and all its descendants.</summary>
		/// <param name="activity">Activity to collapse.</param>
		public void CollapseAll(IActivity activity)
		{
			InnerControl.CollapseAll(activity);
		}

		/// <summary>Creates an activity in the Gantt model, setting its ID, name and time interval at the same time.</summary>
		/// <param name="id">ID of the new activity.</param>
		/// <param name="name">Name of the new activity.</param>
		/// <param name="interval">Time interval of the new activity.</param>
		/// <returns>Row index of the new activity, or <TT>-1</TT> if an error occurred.</returns>
		/// <remarks>In owner draw mode, invoke this method to create an activity in the Gantt model instead
		/// of calling IGanttModel.NewActivity, since the latter does not resort and refresh the control display.</remarks>
		public int NewActivity(string id, string name, DateTimeInterval interval)
		{
			// A null name becomes an empty string, so the model never receives null as a name. The
			// ID and interval are passed unchanged.
			if (name == null) {
				name = String.Empty;
			}
			return InnerControl.NewActivity(id, name, interval);
		}

		/// <summary>Returns the ID of the specified object.</summary>
		/// <param name="o">An object displayed in the control.</param>
		/// <returns>The ID of <i>o</i>.</returns>
		/// <remarks><P>When <i>o</i> is an activity, the value of its ID property
		/// is returned; otherwise <TT>null</TT> is returned.</P></remarks>
		protected override string GetIDFromValue(object o)	
		{
			// Any value that is not an activity, including null, gets a null ID.
			IActivity activity = o as IActivity;
			if (activity == null) {
				return null;
			}
			return activity.ID;
		}

		/// <summary>Returns the object that has the specified ID.</summary>
		/// <param name="id">ID of the object to search.</param>
		/// <returns>The object that has the ID <i>id</i>.</returns>
		protected override object GetValueFromID(string id)
		{
			// Without a model there is nothing to search, so null is returned instead of failing.
			if (GanttModel==null) {
				return null;
			}
			return GanttModel.FindActivity(id);
		}

		/// <summary>Write the image map elements.</summary>
		/// <param name="writer">The HtmlTextWriter that should output the rendering.</param>
		/// <remarks>This method is overridden from the ImageMapChart class to 
		/// provide the behavior for constructing the image map for Gantt Charts.</remarks>
		protected override void RenderImageMapAreas(HtmlTextWriter writer)
		{
			// The base areas are written first and the Gantt bar areas are appended after them.
			base.RenderImageMapAreas(writer);

			int rowCount         = RowCount;
			Rectangle timeRect   = InnerControl.GanttSheet.TimeRectangle;
			// Rows scrolled above the first visible row are not in the image, so they get no
			// areas.
			for (int i = InnerControl.GanttSheet.FirstVisibleRow; i < rowCount; i++)   {
				Rectangle rowRect = InnerControl.GanttSheet.GetRowBounds(i);

				// Row bounds grow downward with the index. Once a row starts below the time area,
				// every later row is off the image too.
				if (rowRect.Y > timeRect.Bottom) {
					// There is no need to go any further.
					return;
				}

				IActivity act = InnerControl.GanttSheet.GetActivityAt(i);

				// Get tip text to show.
				if (EnableStyleToolTips) {
					// A Graphics object is needed to measure bar and symbol bounds. One is created
					// and disposed per row.
					using (Graphics gr = InnerControl.CreateGraphics()) {
						ActivityBarStyleCollection styles = InnerControl.GanttSheet.InternalGetActivityBarStyles(act);
						System.Collections.ArrayList sr = new System.Collections.ArrayList(styles);
    					// Styles are visited in reverse drawing order, so the bar painted on top
    					// is written first. Where image map areas overlap, the browser uses the
    					// first one that matches.
    					sr.Reverse();
						foreach (ActivityBarStyle style in sr) {
							if (style.ShowToolTip) {
								RectangleF barRect = style.GetBarAndSymbolBounds(gr, act, InnerControl.GanttSheet, rowRect.Y);
								Rectangle mapRect = Rectangle.Ceiling(barRect);
								// Clipping to the time area keeps hover areas off the table and
								// off scrolled-out time. For example, a bar from X = -40 to 60
								// with the time area starting at 0 becomes 0 to 60. A bar fully
								// outside the area leaves an empty rectangle.
								mapRect.Intersect(timeRect);
								// If the intersection is empty, do not add the rectangle.
								if (mapRect.Width == 0 || mapRect.Height == 0)
									continue;								
								string tipText = InnerControl.GanttSheet.GetStyleToolTip(act, style);
								if (tipText.Length != 0) {
									// Bar bounds are relative to the sheet, and the offsets
									// convert them to image coordinates. For example, a bar at X =
									// 10 in a sheet whose scroll area starts at 200 maps to X =
									// 210.
									mapRect.X += InnerControl.ScrollGanttSheet.Left;
									mapRect.Y += InnerControl.GanttSheet.Top;
									base.AddToolTipMapArea(writer, mapRect, tipText, null);
								}
							}
						}
					}
				} else {
					// Without style tooltips, each row gets one area covering its bar, showing the
					// activity tooltip.
					RectangleF actRect = InnerControl.GanttSheet.GetActivityBarBounds(act);
					// Make sure this thing is on the client area.
					Rectangle mapRect = Rectangle.Ceiling(actRect);
					mapRect.Intersect(timeRect);
					// If the intersection is empty, do not add the rectangle.
					if (mapRect.Width == 0 || mapRect.Height == 0) {
						continue;
					}
					string tipText = InnerControl.GanttSheet.GetActivityToolTip(act);
					// An empty tooltip produces no area, so hovering there shows nothing.
					if (tipText.Length != 0) {
						mapRect.X += InnerControl.ScrollGanttSheet.Left;
						mapRect.Y += InnerControl.GanttSheet.Top;
						base.AddToolTipMapArea(writer, mapRect, tipText, null);
					}
				}
			}
		}

		/// <summary>Indents the specified activity.</summary>
		/// <param name="activity">The activity to indent.</param>
		public void IndentActivity(IActivity activity)
		{
			InnerControl.IndentActivity(activity);
		}

		/// <summary>Outdents the specified activity.</summary>
		/// <param name="activity">The activity to outdent.</param>
		public void OutdentActivity(IActivity activity)
		{
			InnerControl.OutdentActivity(activity);
		}

		/// <summary>Moves the specified activity to the position of the row above.</summary>
		/// <param name="activity">The activity to move Up.</param>
		public void MoveActivityUp(IActivity activity)
		{
			InnerControl.MoveActivityUp(activity);
		}

		/// <summary>Moves the specified activity to the position of the row below.</summary>
		/// <param name="activity">The activity to move down.</param>
		public void MoveActivityDown(IActivity activity)
		{
			InnerControl.MoveActivityDown(activity);
		}
	}
}
