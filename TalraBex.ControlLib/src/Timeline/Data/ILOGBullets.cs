/*
 * Adapts an activity group to the ILOG gantt model as a timeline activity that presents one kind
 * of that group's bullets. DataItem holds the group, and BulletType chooses which of its bullet
 * collections Bullets returns; Name and ToolTipText are then read from the group's title and that
 * collection. DataItem must be set before Name, Bullets or ToolTipText are read, since each reads
 * the group.
 */
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.Utils.Trace;
using ILOG.Views.Gantt.Data;

using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;

namespace TalraBex.ControlLib.Timeline.Data
{
	/// <summary>
	/// Timeline activity that shows a list of bullets of an activity group.
	/// </summary>
	public class ILOGBullets : SimpleActivity, ITimelineItem
	{
		#region Constructors

		/// <summary>
		/// Internal constructor for this class.
		/// </summary>
		/// <param name="model">The gantt model that owns this activity.</param>
		protected internal ILOGBullets(SimpleGanttModel model) : base(model)
		{
			this.AllowSummary = false;
		}

		#endregion

		#region Protected Member Variables

		protected IActivityGroupRO mActivityGroup;
		protected eBulletType mBulletType;

		#endregion

		#region Properties

		public TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO DataItem
		{
			get
			{
				return this.mActivityGroup;
			}
			set
			{
				this.mActivityGroup = value;
			}
		}

		/// <summary>
		/// Explicit interface member: callers going through ITimelineItem get the same group as the
		/// base read-only type and cannot replace it, while the public DataItem is typed and
		/// settable.
		/// </summary>
		IProjectDataObjectBaseRO ITimelineItem.DataItem
		{
			get
			{
				return this.mActivityGroup;
			}
		}

		public TalraBex.DataModel.Collections.ReadOnly.IBulletCollectionRO Bullets
		{
			get
			{
				switch (this.mBulletType)
				{
					case eBulletType.Deliverable :
						return this.mActivityGroup.DeliverableBullets;
					case eBulletType.KeyIssue :
						return this.mActivityGroup.KeyIssueBullets;
					case eBulletType.ProjectObjective :
						return this.mActivityGroup.ProjectObjectiveBullets;
					case eBulletType.SuccessMetric :
						return this.mActivityGroup.SuccessMetricBullets;
					case eBulletType.Budget :
						return this.mActivityGroup.BudgetBullets;
					// A bullet type with no case here yields null, and ToolTipText then shows the
					// title alone.
					default :
						return null;
				}
			}
		}

		public eBulletType BulletType
		{
			get
			{
				return this.mBulletType;
			}
			set
			{
				this.mBulletType = value;
			}
		}

		/// <summary>
		/// The getter returns the group's title, so a value given to the setter goes to the base
		/// and is not what this getter returns.
		/// </summary>
		public override string Name
		{
			get
			{
				return this.mActivityGroup.Title;
			}
			set
			{
				base.Name = value;
			}
		}

		public string ToolTipText
		{
			get 
			{
				Trace.Write(eTraceLevel.Debug, "Get the property ToolTipText");
				string tooltip = this.mActivityGroup.Title;
				if (this.Bullets != null)
				{
					string padding;
					foreach(IBulletRO item in this.Bullets)
					{
						padding = "- ";
						// Indents two spaces per indent level ahead of the dash; for example
						// IndentLevel 2 pads the two-character "- " to length 6, giving four
						// spaces and then "- ".
						padding = padding.PadLeft(padding.Length + (item.IndentLevel * 2), char.Parse(" "));
						tooltip += System.Environment.NewLine + padding + item.Text;
					}
				}
				return tooltip;
			}
		}

		#endregion

	}
}
