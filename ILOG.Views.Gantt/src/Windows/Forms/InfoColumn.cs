using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Internal.Collections;
using ILOG.Views.Windows.Forms;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// <para>
	/// A table column displaying status images for activities and resources.
	/// </para>
	/// </summary>
	public class InfoColumn : ImageTableColumn
	{
		/// <summary>
		/// Default images are loaded once from embedded resources and shared by all instances of
		/// this column.
		/// </summary>
		private static readonly Image DefaultColumnIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.info.gif");
		private static readonly Image DefaultInfoIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.note.gif");
		private static readonly Image DefaultViolatedConstraintIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.violated.gif");
		private static readonly Image DefaultNotAffectedIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.notaffected.gif");
		private static readonly Image DefaultConstraintIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.constraint.gif");
		private static readonly Image DefaultCompletedIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.completed.gif");
		private static readonly Image DefaultCalendarIcon = new Bitmap(
			typeof(InfoColumn), "Data.Images.calendar.gif");
		/// <summary>
		/// <para>
		/// Create a new info column.
		/// </para>
		/// </summary>
		public InfoColumn()
		{
			// The column width follows the header icon plus 8 pixels of padding, so a 16 pixel
			// icon gives 24.
			HeaderImage = DefaultColumnIcon;
			Width = DefaultColumnIcon.Width + 8;
			ShowToolTip = true;
		}

		

		#region properties

		/// <summary>
		/// <para>
		/// The image index of the image displayed to 
		/// indicate that an info has been set on an activity or resource.
		/// </para>
		/// </summary>
		[Description("The image displayed to indicate that an info has been set on an activity or resource.")]
		[Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[TypeConverter(typeof(ImageIndexConverter))]
		public int InfoIconIndex
		{
			get
			{
				// Without an image list the index is reported as -1, whatever was stored.
				if (ImageList == null)
				{
					return -1;
				}
				// A stored index past the end is reported as the last valid one: with 3 images and
				// index 5 the result is 2; with an empty list it is 0.
				if (_infoIconIndex >= ImageList.Images.Count)
				{
					return Math.Max(0, ImageList.Images.Count - 1);
				}
				return _infoIconIndex;
			}
			set
			{
				// All negative values collapse to -1, which means the Image property is used
				// instead of the image list.
				if (value < 0)
				{
					value = -1;
				}
				// Repainting happens only on an actual change and is skipped while the table is
				// initializing.
				if (_infoIconIndex != value)
				{
					_infoIconIndex = value;
					if (Table != null && !Table.IsInitializing())
					{
						Table.InvalidateColumn(this);
					}
				}
			}
		}

		/// <summary>
		/// Only a non-default index is written by the designer; -1 is the default.
		/// </summary>
		private bool ShouldSerializeInfoIconIndex()
		{
			return _infoIconIndex != -1;
		}

		private void ResetInfoIconIndex()
		{
            // Going through the property so the table is repainted when the index changes.
            InfoIconIndex = -1;
		}
		private int _infoIconIndex = -1;

		/// <summary>
		/// <para>
		/// The image displayed to indicate that an info 
		/// has been set on an activity or resource.
		/// </para>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Image InfoIcon
		{
			get
			{
				// The image list entry takes precedence over the assigned image only when an index
				// is set and the list is present.
				if (ImageList != null && _infoIconIndex != -1 && InfoIconIndex < ImageList.Images.Count)
				{
					return ImageList.Images[InfoIconIndex];
				}
				return _infoIcon;
			}
			set
			{
				// Assigning null restores the built-in default image, so this property never holds
				// null.
				_infoIcon = value ?? DefaultInfoIcon;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private Image _infoIcon = DefaultInfoIcon;

		/// <summary>
		/// <para>
		/// Indicates if an image showing that a resource or a reservation
		/// has information should be displayed.
		/// </para>
		/// </summary>
		[DefaultValue(true)]
		[Description("Indicates if an image showing that a resource or a reservation has information should be displayed.")]
		[Category("Appearance")]
		public bool ShowInfoIcon
		{
			get
			{
				return _showInfoIcon;
			}
			set
			{
				// Repaints on every assignment, even when the value is unchanged.
				_showInfoIcon = value;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private bool _showInfoIcon = true;

		/// <summary>
		/// <para>
		/// The image index of the image displayed to indicate that an activity is completed
		/// </para>
		/// </summary>
		[Category("Appearance")]
		[Description("The image displayed to indicate that an activity is completed")]
		[Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ImageIndexConverter))]
		public int CompletedIconIndex
		{
			get
			{
				if (ImageList == null)
				{
					return -1;
				}
				if (_completedIconIndex >= ImageList.Images.Count)
				{
					return Math.Max(0, ImageList.Images.Count - 1);
				}
				return _completedIconIndex;
			}
			set
			{
				if (value < 0)
				{
					value = -1;
				}
				if (_completedIconIndex != value)
				{
					_completedIconIndex = value;
					if (Table != null && !Table.IsInitializing())
					{
						Table.InvalidateColumn(this);
					}
				}
			}
		}

		private bool ShouldSerializeCompletedIconIndex()
		{
			return _completedIconIndex != -1;
		}

		private void ResetCompletedIconIndex()
		{
            CompletedIconIndex = -1;
		}
		private int _completedIconIndex = -1;

		/// <summary>
		/// <para>
		/// The image displayed to indicate that an activity
		/// has been completed
		/// </para>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Image CompletedIcon
		{
			get
			{
				if (ImageList != null && _completedIconIndex != -1 && CompletedIconIndex >= 0)
				{
					return ImageList.Images[_completedIconIndex];
				}
				return _completedIcon;
			}
			set
			{
				_completedIcon = value ?? DefaultCompletedIcon;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private Image _completedIcon = DefaultCompletedIcon;

		/// <summary>
		/// <para>
		/// Indicates if an image showing that an activity is completed should be displayed.
		/// </para>
		/// </summary>
		[DefaultValue(true)]
		[Description("Indicates if an image showing that an activity is completed should be displayed.")]
		[Category("Appearance")]
		public bool ShowCompletedIcon
		{
			get
			{
				return _showCompletedIcon;
			}
			set
			{
				_showCompletedIcon = value;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private bool _showCompletedIcon = true;

		/// <summary>
		/// <para>
		/// The image index of the image displayed to 
		/// indicate that an activity has a calendar
		/// </para>
		/// </summary>
		[Description("The image displayed to indicate that an activity has a calendar")]
		[Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[TypeConverter(typeof(ImageIndexConverter))]
		public int ActivityCalendarIconIndex
		{
			get
			{
				if (ImageList == null)
				{
					return -1;
				}
				if (_calendarIconIndex >= ImageList.Images.Count)
				{
					return Math.Max(0, ImageList.Images.Count - 1);
				}
				return _calendarIconIndex;
			}
			set
			{
				if (value < 0)
				{
					value = -1;
				}
				if (_calendarIconIndex != value)
				{
					_calendarIconIndex = value;
					if (Table != null && !Table.IsInitializing())
					{
						Table.InvalidateColumn(this);
					}
				}
			}
		}

		private bool ShouldSerializeActivityCalendarIconIndex()
		{
			return _calendarIconIndex != -1;
		}

		private void ResetActivityCalendarIconIndex()
		{
            ActivityCalendarIconIndex = -1;
		}
		private int _calendarIconIndex = -1;

		/// <summary>
		/// <para>
		/// The image displayed to indicate that an activity
		/// has a calendar
		/// </para>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Image ActivityCalendarIcon
		{
			get
			{
				if (ImageList != null && _calendarIconIndex != -1 && ActivityCalendarIconIndex >= 0)
				{
					return ImageList.Images[_calendarIconIndex];
				}
				return _calendarIcon;
			}
			set
			{
				_calendarIcon = value ?? DefaultCalendarIcon;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private Image _calendarIcon = DefaultCalendarIcon;

		/// <summary>
		/// <para>
		/// Indicates if an image showing that an activity has a calendar 
		/// should be displayed.
		/// </para>
		/// </summary>
		[Description("Indicates if an image showing that an activity has a calendar should be displayed.")]
		[DefaultValue(true)]
		[Category("Appearance")]
		public bool ShowActivityCalendarIcon
		{
			get
			{
				return _showCalendarIcon;
			}
			set
			{
				_showCalendarIcon = value;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private bool _showCalendarIcon = true;
		

		/// <summary>
		/// <para>
		/// The index of the image shown to indicate that an activity has a constraint
		/// </para>
		/// </summary>
		[Description("The image displayed to indicate that an activity has a constraint")]
		[Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Appearance")]
		[TypeConverter(typeof(ImageIndexConverter))]
		public int ActivityConstraintIconIndex
		{
			get
			{
				if (ImageList == null)
				{
					return -1;
				}
				if (_constraintIconIndex >= ImageList.Images.Count)
				{
					return Math.Max(0, ImageList.Images.Count - 1);
				}
				return _constraintIconIndex;
			}
			set
			{
				if (value < 0)
				{
					value = -1;
				}
				if (_constraintIconIndex != value)
				{
					_constraintIconIndex = value;
					if (Table != null && !Table.IsInitializing())
					{
						Table.InvalidateColumn(this);
					}
				}
			}
		}

		private bool ShouldSerializeActivityConstraintIconIndex()
		{
			return _constraintIconIndex != -1;
		}

		private void ResetActivityConstraintIconIndex()
		{
            ActivityConstraintIconIndex = -1;
		}
		private int _constraintIconIndex = -1;

		/// <summary>
		/// <para>
		/// The image displayed to indicate that an
		/// activity has a constraint.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image ActivityConstraintIcon
		{
			get
			{
				if (ImageList != null && _constraintIconIndex != -1 && ActivityConstraintIconIndex >= 0)
				{
					return ImageList.Images[_constraintIconIndex];
				}
				return _constraintIcon;
			}
			set
			{
				_constraintIcon = value ?? DefaultConstraintIcon;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private Image _constraintIcon = DefaultConstraintIcon;

		/// <summary>
		/// <para>
		/// Indicates if an image showing that an activity has a constraint
		/// should be displayed.
		/// </para>
		/// </summary>
		[Category("Appearance")]
		[Description("Indicates if an image showing that an activity has a constraint should be displayed.")]
		[DefaultValue(true)]
		public bool ShowActivityConstraintIcon
		{
			get
			{
				return _showConstraintIcon;
			}
			set
			{
				_showConstraintIcon = value;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private bool _showConstraintIcon = true;
		/// <summary>
		/// <para>
		/// The image index of the image displayed to 
		/// indicate that a constraint is being violated on an activity.
		/// </para>
		/// </summary>
		[Category("Appearance")]
		[Description("The image displayed to indicate that a constraint is being violated on an activity.")]
		[Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ImageIndexConverter))]
		public int ViolatedConstraintIconIndex
		{
			get
			{
				if (ImageList == null)
				{
					return -1;
				}
				if (_violatedConstraintIconIndex >= ImageList.Images.Count)
				{
					return Math.Max(0, ImageList.Images.Count - 1);
				}
				return _violatedConstraintIconIndex;
			}
			set
			{
				if (value < 0)
				{
					value = -1;
				}
				if (_violatedConstraintIconIndex != value)
				{
					_violatedConstraintIconIndex = value;
					if (Table != null && !Table.IsInitializing())
					{
						Table.InvalidateColumn(this);
					}
				}
			}
		}

		private bool ShouldSerializeViolatedConstraintIconIndex()
		{
			return _violatedConstraintIconIndex != -1;
		}

		private void ResetViolatedConstraintIconIndex()
		{
            ViolatedConstraintIconIndex = -1;
		}
		private int _violatedConstraintIconIndex = -1;

		/// <summary>
		/// <para>
		/// The image displayed to indicate that a constraint
		/// is being violated on an activity.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image ViolatedConstraintIcon
		{
			get
			{
				if (ImageList != null && _violatedConstraintIconIndex != -1 && ViolatedConstraintIconIndex >= 0)
				{
					return ImageList.Images[_violatedConstraintIconIndex];
				}
				return _violatedConstraintIcon;
			}
			set
			{
				_violatedConstraintIcon = value ?? DefaultViolatedConstraintIcon;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private Image _violatedConstraintIcon = DefaultViolatedConstraintIcon;

		/// <summary>
		/// <para>
		/// Indicates if an image showing violated constraints
		/// should be displayed.
		/// </para>
		/// </summary>
		[DefaultValue(true)]
		[Description("Indicates if an image showing violated constraints should be displayed.")]
		[Category("Appearance")]
		public bool ShowViolatedConstraintIcon
		{
			get
			{
				return _showViolatedConstraintIcon;
			}
			set
			{
				_showViolatedConstraintIcon = value;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private bool _showViolatedConstraintIcon = true;
		/// <summary>
		/// <para>
		/// The image index of the image displayed to 
		/// indicate that an resource has no reservation.
		/// </para>
		/// </summary>
		[Description("The image displayed to indicate that a resource has no reservation.")]
		[Editor("ILOG.Views.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ImageIndexConverter))]
		[Category("Appearance")]
		public int NotAffectedIconIndex
		{
			get
			{
				if (ImageList == null)
				{
					return -1;
				}
				if (_notAffectedIconIndex >= ImageList.Images.Count)
				{
					return Math.Max(0, ImageList.Images.Count - 1);
				}
				return _notAffectedIconIndex;
			}
			set
			{
				if (value < 0)
				{
					value = -1;
				}
				if (_notAffectedIconIndex != value)
				{
					_notAffectedIconIndex = value;
					if (Table != null && !Table.IsInitializing())
					{
						Table.InvalidateColumn(this);
					}
				}
			}
		}

		private bool ShouldSerializeNotAffectedIconIndex()
		{
			return _notAffectedIconIndex != -1;
		}

		private void ResetNotAffectedIconIndex()
		{
            NotAffectedIconIndex = -1;
		}
		private int _notAffectedIconIndex = -1;

		/// <summary>
		/// <para>
		/// The image displayed to indicate that an resource
		/// has no reservation.
		/// </para>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image NotAffectedIcon
		{
			get
			{
				if (ImageList != null && _notAffectedIconIndex != -1 && NotAffectedIconIndex >= 0)
				{
					return ImageList.Images[_notAffectedIconIndex];
				}
                return _notAffectedIcon;
			}
			set
			{
				_notAffectedIcon = value ?? DefaultNotAffectedIcon;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private Image _notAffectedIcon = DefaultNotAffectedIcon;

		/// <summary>
		/// <para>
		/// Indicates if an image showing that a resource is not
		/// affected to any task should be displayed.
		/// </para>
		/// </summary>
		[Description("Indicates if an image showing that a resource is not affected to any task should be displayed.")]
		[DefaultValue(true)]
		[Category("Appearance")]
		public bool ShowNotAffectedIcon
		{
			get
			{
				return _showNotAffectedIcon;
			}
			set
			{
				_showNotAffectedIcon = value;
				if (Table != null && !Table.IsInitializing())
				{
					Table.InvalidateColumn(this);
				}
			}
		}
		private bool _showNotAffectedIcon = true;

		#endregion

		/// <summary>
		/// <para>
		/// Computes the images of all activity node using the current states.
		/// </para>
		/// </summary>
		/// <param name="activity">The activity node</param>
		/// <returns>
		/// an array of Image containing all images to be drawn.
		/// </returns>
        protected virtual Image[] GetActivityImages(IActivity activity)
		{
			// Images are returned in the order they are added here.
			ArrayList images = new ArrayList(); 
			if (activity is SchedulingActivity)
			{
				SchedulingActivity schedulingActivity = (activity as SchedulingActivity);
				// Every constraint type except AsLateAsPossible and Free shows the constraint
				// icon.
				if (ShowActivityConstraintIcon && schedulingActivity.Constraint != ActivityConstraintType.AsLateAsPossible && schedulingActivity.Constraint !=ActivityConstraintType.Free)
				{
					images.Add(ActivityConstraintIcon);
				}
				if (ShowActivityCalendarIcon && schedulingActivity.Calendar != null)
				{
					images.Add(ActivityCalendarIcon);
				}
			}
			// Completion is 1.0 or more in WorkComplete; 0.99 shows no icon.
			if (ShowCompletedIcon && activity.WorkComplete >= 1.0)
			{
				images.Add(CompletedIcon);
			}
			if (ShowViolatedConstraintIcon)
			{
				if (GanttModelUtil.GetViolatedConstraints(activity).Length > 0)
				{
					images.Add(ViolatedConstraintIcon);
				}
			}
			// Only leaf activities with a nonzero duration and no reservations count as
			// unassigned, so milestones and summary activities never get this icon.
			if (ShowNotAffectedIcon && activity.Duration!= TimeSpan.Zero &&  activity.ChildActivities.Count == 0 && activity.Reservations.Count == 0) 
			{
				images.Add(NotAffectedIcon);
			}
            if (ShowInfoIcon)
            {
                string info = activity.Info;
                // A null or empty note shows no icon.
                if (info != null && info.Length != 0)
                {
                    images.Add(InfoIcon);
                }
            }
			return (Image[])images.ToArray(typeof(Image));
		}


        /// <summary>
        /// <para>
        /// Computes the images of all resource node using the current states.
        /// </para>
        /// </summary>
        /// <param name="resource">The resource node</param>
        /// <returns>
        /// an array of Image containing all images to be drawn.
        /// </returns>
        protected virtual Image[] GetResourceImages(IResource resource)
        {
            ArrayList images = new ArrayList();
			// A resource with no reservations gets the unassigned icon.
			if (ShowNotAffectedIcon && resource.Reservations.Count == 0)
			{
			    images.Add(NotAffectedIcon);
			}
            if (ShowInfoIcon)
            {
                string info = resource.Info;
                if (info != null && info.Length != 0)
                {
                    images.Add(InfoIcon);
                }
            }
            return (Image[])images.ToArray(typeof(Image));
        }

		/// <summary>
		/// <para>
		/// Computes the images of node and the current states.
		/// </para>
		/// </summary>
		/// <param name="rowIndex">The index of the node in rows</param>
		/// <returns>an array of the images to be drawn, or null</returns>
		/// <seealso cref="GetActivityImages(IActivity)"/>
        /// <seealso cref="GetResourceImages(IResource)"/>
		protected override Image[] GetImages(int rowIndex)
		{
			object value = Table.GetValueAt(rowIndex);
			if (value is IActivity)
			{
				return GetActivityImages(value as IActivity);
			}
			if (value is IResource)
			{
				return GetResourceImages(value as IResource);
			}
			// Rows holding neither an activity nor a resource draw no images.
			return null;
		}

		/// <summary>
		/// <para>
		/// Processes the specific invalidation of the nodes whose image
		/// should be invalidated.
		/// </para>
		/// </summary>
		/// <param name="nodes">
		/// the nodes changed
		/// </param>
		/// <param name="indexes">
		/// the indices within the nodes of the changes</param>
		/// <param name="property">
		/// name of the changed property</param>
		/// <seealso cref="TableColumn.Invalidate(String)"/>
		protected internal override void RowsChanged(object[] nodes, int[] indexes, string property)
		{
			// Null or more than 10 changed nodes repaints the whole column instead of going cell
			// by cell.
			if (nodes == null || nodes.Length > 10)
			{
				Table.InvalidateColumn(this);
			}
			else
			{
				// A change on one activity can alter the violated-constraint icon of the
				// activities linked to it by constraints, so the cells of both ends are repainted.
				foreach(object node in nodes)
				{
					if (node is IActivity)
					{
						IActivity activity = (IActivity)node;
						// The set keeps each linked activity once when it appears in both
						// constraint lists.
						HashSet activities = new HashSet();
						foreach(IConstraint constraint in activity.FromConstraints)
						{
							activities.Add(constraint.ToActivity);
						}
						foreach(IConstraint constraint in activity.ToConstraints)
						{
							activities.Add(constraint.FromActivity);
						}
						if (activities.Count > 0)
						{
							int columnIndex = Table.Columns.IndexOf(this);
							foreach(IActivity a in activities)
							{
								// Linked activities that are not shown as rows return -1 and are
								// skipped.
								int rowIndex = Table.IndexOfRow(a);
								if (rowIndex != -1)
								{
									Table.InvalidateCell(rowIndex, columnIndex);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// <para>
		/// Checks if the column should be invalidated when a model is changed.
		/// </para>
		/// </summary>
		/// <param name="property">the name of the property</param>
		/// <returns>true</returns>
		/// <seealso cref="TableColumn.Invalidate(String)"/>
		protected internal override bool ShouldInvalidateColumn(string property)
		{
			// Every model property change invalidates this column, since any of them can change
			// which icons apply.
			return true;
		}

		/// <summary>
		/// <para>
		/// Indicates if a tooltip is available.
		/// </para>
		/// </summary>
		/// <param name="rowIndex">the index in the table's rows</param>
		/// <param name="p">the location where the tooltip should be displayed</param>
		/// <returns>always true</returns>
		public override bool ShouldShowToolTip(int rowIndex, Point p)
		{
			// Always true; rows or points without an icon get an empty string from
			// GetToolTipValue.
			return true;
		}

        /// <summary>
        /// <para>
        /// Computes the tooltip of activity or resource node and the current states.
        /// </para>
        /// </summary>
        /// <param name="value">The activity or resource node</param>
		/// <param name="image">The displayed image</param>
        /// <returns>
        /// The tooltip to be displayed
        /// </returns>
		protected virtual string GetToolTipValue(object value, Image image)
		{
			if (value is IActivity)
			{
				return GetActivityToolTip(value as IActivity, image);
			}
			if (value is IResource)
			{
				return GetResourceToolTip(value as IResource, image);
			}
			// Values that are neither activities nor resources have no tooltip.
			return string.Empty;
		}

		/// <summary>
		/// Icons are matched by reference in this order, so if two icon properties return the same
		/// Image (for example the same image list index), the first matching branch supplies the
		/// tooltip.
		/// </summary>
		private string GetActivityToolTip(IActivity activity, Image image)
		{
			if (image == InfoIcon)
			{
				string info = activity.Info;
				// Notes longer than 70 characters are cut to 70 and suffixed, so a 100-character
				// note shows as 73 characters after the prefix.
				if (info.Length > 70)
				{
					info = info.Substring(0, 70);
					info += "...";
				}
				// The note text is appended directly to NoteToolTip, so any separator must be part
				// of that prefix.
				return NoteToolTip + info ;
			}
			else if (image == ViolatedConstraintIcon)
			{
				return ConstraintViolatedToolTip;
			}
			else if (image == NotAffectedIcon)
			{
				return ActivityNotAffectedToolTip;
			}
			else if (image == ActivityConstraintIcon)
			{
				// ActivityConstraintToolTip is a format string: {0} receives the constraint
				// display name and {1} the constraint date as a short date.
				return string.Format(ActivityConstraintToolTip,
					SchedulingActivity.GetActivityConstraintTypeDisplayName(
						((SchedulingActivity)activity).Constraint), 
					((SchedulingActivity)activity).ConstraintDate.ToShortDateString());
			}
			else if (image == ActivityCalendarIcon)
			{
				return string.Format(ActivityCalendarToolTip,
					((SchedulingActivity)activity).Calendar.CalendarName);
			}
			else if (image == CompletedIcon)
			{
				return string.Format(CompletedToolTip,
					activity.EndTime.ToShortDateString());
			}
			return string.Empty;
		}

		/// <summary>
		/// <para>
		/// The tooltip used when a resource is not affected to any activity.
		/// </para>
		/// </summary>
		[Description("The tooltip used when a resource is not affected to any activity.")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string ResourceNotAffectedToolTip
		{
			get
			{
				// A null field means the localized resource string is used; an empty string set
				// explicitly is kept as is.
				if (_resourceNotAffectedTooltip == null)
				{
					return GanttResourceManager.GetString(GanttResourceManager.ResourceNotAffectedIconToolTip);
				}
				return _resourceNotAffectedTooltip;
			}
			set
			{
				_resourceNotAffectedTooltip = value;
			}
		}

		/// <summary>
		/// Restores the localized default by clearing the override.
		/// </summary>
		private void ResetResourceNotAffectedToolTip()
		{
			_resourceNotAffectedTooltip = null;
		}

		/// <summary>
		/// Only an explicitly set tooltip is serialized.
		/// </summary>
		private bool ShouldSerializeResourceNotAffectedToolTip()
		{
			return _resourceNotAffectedTooltip != null;
		}

		private string _resourceNotAffectedTooltip;

		/// <summary>
		/// <para>
		/// The tooltip used to display a note on activity or resource
		/// </para>
		/// </summary>
		[Description("The tooltip used to display a note on activity or resource")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string NoteToolTip
		{
			get
			{
				// A null field falls back to the localized note prefix.
				if (_infoTooltip == null)
				{
                    return GanttResourceManager.GetString(GanttResourceManager.ResourceInfoIconToolTip);
				}
				return _infoTooltip;
			}
			set
			{
                _infoTooltip = value;
			}
		}

		private void ResetNoteToolTip()
		{
			_infoTooltip = null;
		}

		private bool ShouldSerializeNoteToolTip()
		{
			return _infoTooltip != null;
		}

		private string _infoTooltip;
		
		/// <summary>
		/// <para>
		/// The tooltip used when a constraint is violated on an activity
		/// </para>
		/// </summary>
		[Description("The tooltip used when a constraint is violated on an activity")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string ConstraintViolatedToolTip
		{
			get
			{
				// A null field falls back to the localized violated-constraint text.
				if (_constraintViolatedTooltip == null)
				{
					return GanttResourceManager.GetString(GanttResourceManager.ActivityViolatedConstraintIconToolTip);
				}
				return _constraintViolatedTooltip;
			}
			set
			{
				_constraintViolatedTooltip = value;
			}
		}

		private void ResetConstraintViolatedToolTip()
		{
			_constraintViolatedTooltip = null;
		}

		private bool ShouldSerializeConstraintViolatedToolTip()
		{
			return _constraintViolatedTooltip != null;
		}

		private string _constraintViolatedTooltip;
		
		/// <summary>
		/// <para>
		/// The tooltip used when no resource is affected to an activity
		/// </para>
		/// </summary>
		[Description("The tooltip used when no resource is affected to an activity")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string ActivityNotAffectedToolTip
		{
			get
			{
				// A null field falls back to the localized unassigned-activity text.
				if (_activityNotAffectedTooltip == null)
				{
					return GanttResourceManager.GetString(GanttResourceManager.ActivityNotAffectedIconToolTip);
				}
				return _activityNotAffectedTooltip;
			}
			set
			{
				_activityNotAffectedTooltip = value;
			}
		}

		private void ResetActivityNotAffectedToolTip()
		{
			_activityNotAffectedTooltip = null;
		}

		private bool ShouldSerializeActivityNotAffectedToolTip()
		{
			return _activityNotAffectedTooltip != null;
		}

		private string _activityNotAffectedTooltip;
		
		/// <summary>
		/// <para>
		/// The tooltip used when an activity is completed
		/// </para>
		/// </summary>
		[Description("The tooltip used when an activity is completed")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string CompletedToolTip
		{
			get
			{
				// A null field falls back to the localized text; it is used as a format string
				// with {0} the end date.
				if (_activityCompletedTooltip == null)
				{
					return GanttResourceManager.GetString(GanttResourceManager.ActivityCompletedToolTip);
				}
				return _activityCompletedTooltip;
			}
			set
			{
				_activityCompletedTooltip = value;
			}
		}

		private void ResetCompletedToolTip()
		{
			_activityCompletedTooltip = null;
		}

		private bool ShouldSerializeCompletedToolTip()
		{
			return _activityCompletedTooltip != null;
		}

		private string _activityCompletedTooltip;
		
		/// <summary>
		/// <para>
		/// The tooltip used when an activity has a calendar
		/// </para>
		/// </summary>
		[Description("The tooltip used when an activity has a calendar")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string ActivityCalendarToolTip
		{
			get
			{
				// A null field falls back to the localized text; it is used as a format string
				// with {0} the calendar name.
				if (_activityCalendarTooltip == null)
				{
					return GanttResourceManager.GetString(GanttResourceManager.ActivityCalendarToolTip);
				}
				return _activityCalendarTooltip;
			}
			set
			{
				_activityCalendarTooltip = value;
			}
		}

		private void ResetActivityCalendarToolTip()
		{
			_activityCalendarTooltip = null;
		}

		private bool ShouldSerializeActivityCalendarToolTip()
		{
			return _activityCalendarTooltip != null;
		}

		private string _activityCalendarTooltip;
		
		/// <summary>
		/// <para>
		/// The tooltip used when an activity has a constraint
		/// </para>
		/// </summary>
		[Description("The tooltip used when an activity has a constraint")]
		[Category("Behavior")]
		[Browsable(true)]
		[Localizable(true)]
		public string ActivityConstraintToolTip
		{
			get
			{
				// A null field falls back to the localized format string for the constraint type
				// and date.
				if (_activityConstraintTooltip == null)
				{
					return GanttResourceManager.GetString(GanttResourceManager.ActivityConstraintToolTip);
				}
				return _activityConstraintTooltip;
			}
			set
			{
				_activityConstraintTooltip = value;
			}
		}

		private void ResetActivityConstraintToolTip()
		{
			_activityConstraintTooltip = null;
		}

		private bool ShouldSerializeActivityConstraintToolTip()
		{
			return _activityConstraintTooltip != null;
		}

		private string _activityConstraintTooltip;

		private string GetResourceToolTip(IResource resource, Image image)
		{
			// Same 70-character truncation and prefix as for activity notes.
			if (image == InfoIcon)
			{
				string info = resource.Info;
				if (info.Length > 70)
				{
					info = info.Substring(0, 70);
					info += "...";
				}
				return NoteToolTip + info;
			}
			else if (image == NotAffectedIcon)
			{
				// Resources have their own unassigned tooltip, separate from the activity one.
				return ResourceNotAffectedToolTip;
			}
			return string.Empty;
		}

		/// <summary>
		/// <para>
		/// Computes the tooltip of activity or resource node at the given point.
		/// </para>
		/// </summary>
		/// <param name="rowIndex">The index of the node in rows</param>
		/// <param name="p">the current location</param>
		/// <returns>
		/// The tooltip to be displayed
		/// </returns>
		public override string GetToolTipValue(int rowIndex, Point p)
		{
			// No image under the point gives an empty tooltip.
			Image image = PointToImage(rowIndex, p);
			if (image != null)
			{
				object value = Table.GetValueAt(rowIndex);
				return GetToolTipValue(value, image);
			}
			return string.Empty;
		}
	}
}
