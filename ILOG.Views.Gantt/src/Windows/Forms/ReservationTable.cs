/*
 * Shows a Gantt model's reservations as a flat list of table rows, one per reservation, with
 * Activity, Resource and Units columns. A nested tree model caches the model's reservations in a
 * list that is built on first use. It keeps that list in step with reservation add and delete
 * events and turns activity and resource events into row-refresh notices. Before the Gantt model
 * is replaced, the old tree model is unhooked from the old model's events. Row indexes map back to
 * reservations for selection and removal, and clipboard operations throw.
 */
using ILOG.Views;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Windows.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
namespace ILOG.Views.Gantt.Windows.Forms {
	[LicenseProvider(typeof(ILOGWinFormsLicenseProvider))]
	public class ReservationTable : GanttTable, IReservationRowController {
		public ReservationTable() :
			this((IGanttModel) null) {
		}
		public ReservationTable(IGanttModel model) :
			this(model, true) {
		}
		internal ReservationTable(IGanttModel model, bool checkLicense) :
			base(model, checkLicense) {
		}
		/// <summary>
		/// Unhooks the current tree model from the old Gantt model before the base class handles
		/// the change; otherwise the old model would keep the tree model subscribed and raising
		/// events.
		/// </summary>
		protected override void OnGanttModelChanging(EventArgs e) {
			ReservationTreeModel rtm = TreeModel as ReservationTreeModel;
			if (rtm != null)
				rtm.Disconnect();
			base.OnGanttModelChanging(e);
		}
		protected override ITreeModel CreateTreeModel(IGanttModel ganttModel) {
			return new ReservationTreeModel(ganttModel);
		}
		/// <summary>
		/// The Activity column is the tree column, so expansion glyphs, if any, sit beside the
		/// activity name; each width comes from resource settings.
		/// </summary>
		protected override TableColumn[] CreateDefaultColumns() {
			TableColumn tc1 = new TreeColumn(
				GanttResourceManager.GetString(GanttResourceManager.ActivityColumnHeader),
				"Activity");
			TableColumn tc2 = new TableColumn(
				GanttResourceManager.GetString(GanttResourceManager.ResourceColumnHeader),
				"Resource");
			TableColumn tc3 = new TableColumn(
				GanttResourceManager.GetString(GanttResourceManager.UnitsColumnHeader),
				"Units");
			tc2.Width = GanttResourceManager.GetInt(GanttResourceManager.ResourceNameColumnSize);
			tc2.WordWrapping = true;
			tc2.ShowToolTip = true;
			tc1.Width = GanttResourceManager.GetInt(GanttResourceManager.ActivityNameColumnSize);
			tc1.WordWrapping = true;
			tc1.ShowToolTip = true;
			tc3.Width = GanttResourceManager.GetInt(GanttResourceManager.UnitsColumnSize);
			tc3.TextAlign = StringAlignment.Far;
			return new TableColumn[] {
				tc1,
				tc2,
				tc3};
		}
		/// <summary>
		/// A one-level tree: the null node is the only parent, and every reservation is a leaf
		/// child of it, so row order is the order of InnerList.
		/// </summary>
		internal class ReservationTreeModel : ITreeModel {
			private IGanttModel _ganttModel;
			/// <summary>
			/// Cached copy of the model's Reservations in model order; null means it is rebuilt on
			/// the next InnerList access.
			/// </summary>
			private ArrayList _list;
			public event TreeModelChangeEventHandler TreeModelChanged;
			internal ReservationTreeModel(IGanttModel ganttModel) {
				_ganttModel = ganttModel;
				_ganttModel.ActivitiesChanged += new ActivitiesChangeEventHandler(ActivitiesChanged);
				_ganttModel.ReservationsChanged += new ReservationsChangeEventHandler(ReservationsChanged);
				_ganttModel.ResourcesChanged += new ResourcesChangeEventHandler(ResourcesChanged);
			}
			/// <summary>
			/// After this call _ganttModel is null, so this instance must not be used to read rows
			/// again.
			/// </summary>
			internal void Disconnect() {
				_ganttModel.ActivitiesChanged -= new ActivitiesChangeEventHandler(ActivitiesChanged);
				_ganttModel.ReservationsChanged -= new ReservationsChangeEventHandler(ReservationsChanged);
				_ganttModel.ResourcesChanged -= new ResourcesChangeEventHandler(ResourcesChanged);
				_ganttModel = null;
				_list = null;
			}
			void InvalidateInnerList() {
				_list = null;
			}
			ArrayList InnerList {
				get {
					if (_list == null) {
						_list = new ArrayList();
						foreach (IReservation res in _ganttModel.Reservations) {
							_list.Add(res);
						}
					}
					return _list;
				}
			}
			/// <summary>
			/// Only the root (null) has children; index is a row position, and an out-of-range
			/// index makes the ArrayList indexer throw.
			/// </summary>
			public object GetChild(object node, int index) {
				if (node != null) {
					return null;
				}
				return InnerList[index];
			}
			public int GetChildCount(object node) {
				if (node != null) {
					return 0;
				}
				return InnerList.Count;
			}
			public bool IsLeaf(object node) {
				if (node != null) {
					return true;
				}
				return false;
			}
			public int GetIndexOfChild(object node, object child) {
				if (node != null) {
					return -1;
				}
				return InnerList.IndexOf(child);
			}
			public object GetParent(object node) {
				return null;
			}
			/// <summary>
			/// Membership comes from the reservation's own IsInModel flag, not from the cached
			/// list, so it is answered correctly even while _list is null.
			/// </summary>
			public bool Contains(object node) {
				IReservation res = node as IReservation;
				if (res == null) {
					return false;
				}
				return res.IsInModel;
			}
			private void ReservationsChanged(object sender, ReservationsChangeEventArgs e) {
				TreeModelChangeEventArgs te = null;
				switch (e.Action) {
					case ReservationsAction.Reset:
						InvalidateInnerList();
						te = new TreeModelChangeEventArgs();
						break;
					case ReservationsAction.PropertyChange:
						te = new TreeModelChangeEventArgs(e.Reservation, e.Property, e.Value);
						break;
					case ReservationsAction.Add:
						// When the cache is not built, nothing is appended because the next access
						// rebuilds it from the model, which already holds the new reservations.
						if (_list != null) {
							_list.AddRange(e.Reservations);
						}
						// The insert index is the row where the new bookings start: the model's
						// count after the add, less the number added; with 5 bookings plus 2 added
						// it reports 5.
						te = new TreeModelChangeEventArgs(
							TreeModelAction.NodesAdded,
							null,
							_ganttModel.Reservations.Count - e.Reservations.Length,
							e.Reservations);

						break;
					case ReservationsAction.Delete:
						// A single deletion removes just its row and reports that index; if the
						// reservation is not in the list, no event is raised. Several deletions
						// rebuild the cache and send a full reset.
						if (e.Reservations.Length == 1) {
							int index = InnerList.IndexOf(e.Reservations[0]);
							if (index != -1) {
								InnerList.RemoveAt(index);
								te = new TreeModelChangeEventArgs(
									TreeModelAction.NodesRemoved,
									null,
									index,
									new object[] { e.Reservations[0] });
							}
						} else {
							InvalidateInnerList();
							te = new TreeModelChangeEventArgs();
						}
						break;
				}
				if (te != null) {
					OnTreeModelChanged(te);
				}
			}
			private void ResourcesChanged(object sender, ResourcesChangeEventArgs e) {
				if (e.Action == ResourcesAction.Reset) {
					InvalidateInnerList();
					OnTreeModelChanged(new TreeModelChangeEventArgs());
				} else if (e.Resource != null) {
					// Every reservation of the changed resource is reported as changed with no
					// property name, so those rows can repaint; the list itself is left as it is.
					object[] nodes = new object[e.Resource.Reservations.Count];
					e.Resource.Reservations.CopyTo(nodes, 0);
					OnTreeModelChanged(new TreeModelChangeEventArgs(nodes, (string)null));
				}
			}
			private void ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
				if (e.Action == ActivitiesAction.Reset) {
					InvalidateInnerList();
					OnTreeModelChanged(new TreeModelChangeEventArgs());
				} else if (e.Activity != null) {
					// Same as for resources: the rows of the changed activity's reservations are
					// reported as changed, without rebuilding the list.
					object[] nodes = new object[e.Activity.Reservations.Count];
					e.Activity.Reservations.CopyTo(nodes, 0);
					OnTreeModelChanged(new TreeModelChangeEventArgs(nodes, (string)null));
				}
			}
			protected void OnTreeModelChanged(TreeModelChangeEventArgs e) {
				if (TreeModelChanged != null) {
					TreeModelChanged(this, e);
				}
			}
		}
		protected override void MoveNode(Object node, Object newParent, int index) {
			// Reservations have no hierarchy, so any move under a non-null parent is rejected.
			if (newParent != null) {
				throw new System.NotSupportedException("Cannot change hierarchy of reservations nodes !");
			}
		}
		public IReservation GetReservationAt(int rowIndex) {
			return GetValueAt(rowIndex) as IReservation;
		}
		public IReservation[] GetSelectedReservations() {
			// Rows that do not map to a reservation are skipped, so the result can be shorter than
			// the selection.
			int[] selectedRows = GetSelection();
			ArrayList result = new ArrayList(selectedRows.Length);
			for (int i = 0; i < selectedRows.Length; i++) {
				IReservation res = GetReservationAt(selectedRows[i]);
				if (res != null) {
					result.Add(res);
				}
			}
			return (IReservation[])result.ToArray(typeof(IReservation));
		}
		public IReservation GetCurrentReservation() {
			// An empty table returns null instead of reading CurrentRow.
			if (RowCount == 0) {
				return null;
			} else {
				return GetReservationAt(CurrentRow);
			}
		}
		public override void RemoveSelectedRows() {
			IReservation[] resList = GetSelectedReservations();
			if (resList.Length != 0) {
				// Removes the reservations from the model, not the table; the rows then go through
				// the tree model's Delete handling.
				GanttModel.Reservations.RemoveRange(resList);
			}
		}
		/// <summary>
		/// Clipboard cut, copy and paste are not offered for reservation rows.
		/// </summary>
		public override void CutToClipboard() {
			throw new NotSupportedException();
		}
		public override void CopyToClipboard() {
			throw new NotSupportedException();
		}
		public override void PasteFromClipboard() {
			throw new NotSupportedException();
		}
	}
}
