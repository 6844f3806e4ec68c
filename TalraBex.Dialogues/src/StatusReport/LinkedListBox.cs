using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.Pagination;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Commands;

namespace TalraBex.Dialogues.StatusReport 
{
	/// <summary>
	/// A control that manages two linked list boxes, with each providing a detailed view onto
	/// its corresponding list.
	/// </summary>
	public class LinkedListBox : UserControl
	{
		// We need to sort our lists!
		private class LinkedListBoxSortComparer : IComparer
		{
			// Constructor For Class...
			public LinkedListBoxSortComparer()
			{
			}

			/// <summary>
			/// Items whose type is not one of the four below, or whose date is DateTime.MinValue,
			/// compare equal to everything, so their sorted position is not fixed by date.
			/// </summary>
			public int Compare( object x, object y ) 
			{
				DateTime xValue = DateTime.MinValue;
				DateTime yValue = DateTime.MinValue;

				if ( x is Event )
				{
					xValue = ( ( IEventRO ) x ).DueDate;
				}
				else if ( x is ReportMilestone )
				{
					xValue = ( ( IReportMilestoneRO ) x ).DueDate;
				}
				else if ( x is ActivityGroup )
				{
					xValue = ( ( IActivityGroupRO ) x ).StartDate;
				}
				else if ( x is ReportActivityGroup )
				{
					xValue = ( ( IReportActivityGroupRO ) x ).StartDate;
				}

				if ( y is Event )
				{
					yValue = ( ( IEventRO ) y ).DueDate;
				}
				else if ( y is ReportMilestone )
				{
					yValue = ( ( IReportMilestoneRO ) y ).DueDate;
				}
				else if ( y is ActivityGroup )
				{
					yValue = ( ( IActivityGroupRO ) y ).StartDate;
				}
				else if ( y is ReportActivityGroup )
				{
					yValue = ( ( IReportActivityGroupRO ) y ).StartDate;
				}

				// Equality here also makes AddItem put an undated item at the front of the
				// excluded list, since the first comparison already gives 0.
				if ( xValue == DateTime.MinValue || yValue == DateTime.MinValue )
				{
					return 0;
				}
				
				return xValue.CompareTo( yValue );
			}
		}

		private System.Windows.Forms.GroupBox grpExcluded;
		private System.Windows.Forms.ListBox listExcluded;
		private System.Windows.Forms.GroupBox grpIncluded;
		private System.Windows.Forms.ListBox listIncluded;
		private System.Windows.Forms.Button btnInclude;
		private System.Windows.Forms.Button btnExclude;
		private System.Windows.Forms.Button btnMoveDown;
		private System.Windows.Forms.Button btnMoveUp;

		public delegate void ItemMovedHandler( object sender, ItemMovedEventArgs e );
		private event ItemMovedHandler mItemMoved;

		public event ItemMovedHandler ItemMoved
		{
			// Handlers are added and removed under a lock on this control.
			add{lock(this) mItemMoved+=value;}
			remove{lock(this) mItemMoved-=value;}
		}

		// Detailed view controls, if any
		private System.Windows.Forms.Control mLeftDetailControl;
		private System.Windows.Forms.Control mRightDetailControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		ArrayList mOriginallySelectedItems;
		
		// Change bit necessary so that contents change doesn't propagate selection
		// changed events to the detail view controls, stopping them recording
		// deselection of items they own during the actual switch
		bool mChangingListContents;

		/// <summary>
		/// Are we dirty?
		/// </summary>
		private bool mDirty;

		public LinkedListBox()
		{
			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::LinkedListBox()" );
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set up events!
			this.Resize += new EventHandler( LinkedListBox_Resize );
			btnMoveDown.Paint += new PaintEventHandler( btnMoveDown_Paint );
			btnMoveUp.Paint += new PaintEventHandler( btnMoveUp_Paint );
			btnExclude.Click += new EventHandler( btnExclude_Click );
			btnInclude.Click += new EventHandler( btnInclude_Click );
			listExcluded.Sorted = false;
			listIncluded.Sorted = false;
			btnMoveDown.Click += new EventHandler( btnMoveDown_Click );
			btnMoveUp.Click += new EventHandler( btnMoveUp_Click );

			listIncluded.SelectionMode = SelectionMode.MultiExtended;
			listExcluded.SelectionMode = SelectionMode.MultiExtended;
			listIncluded.DoubleClick += new System.EventHandler(listIncluded_DoubleClick);
			listExcluded.DoubleClick += new System.EventHandler(listExcluded_DoubleClick);

			// Set up the selected item changed hookups...!
			listExcluded.SelectedIndexChanged += new System.EventHandler( listExcluded_SelectedIndexChanged );
			listIncluded.SelectedIndexChanged += new System.EventHandler( listIncluded_SelectedIndexChanged );

			grpExcluded.Text = StringCache.Instance[ "LinkedListBox.grpExcluded.Text" ];
			grpIncluded.Text = StringCache.Instance[ "LinkedListBox.grpIncluded.Text" ];

			mOriginallySelectedItems = new ArrayList();

			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::LinkedListBox() - finished" );
		}

		/// <summary>
		/// Add an item to this dialogue; it takes into account whether it's to be added to include or
		/// exclude and also where it goes in the list.
		/// </summary>
		public void AddItem( IProjectDataObjectBaseRO xiItem, bool xiAddToIncluded )
		{
			LinkedListBoxSortComparer comparer = new LinkedListBoxSortComparer();
			mChangingListContents = true;
			int i = 0;

			if ( xiAddToIncluded )
			{
				// The Contains checks keep each item in a list at most once.
				if ( !listIncluded.Items.Contains( xiItem ) )
				{
					// Included items are always appended rather than sorted, so the user's manual
					// ordering stays intact.
					listIncluded.Items.Add( xiItem );
				}
			}
			else
			{
				if ( !listExcluded.Items.Contains( xiItem ) )
				{
					// Insert the item in the excluded list before the first item with the same or a later due date / start date
					foreach ( IProjectDataObjectBaseRO obj in listExcluded.Items )
					{
						// The item goes in before the first entry with the same or a later date.
						// For example, with dates 1, 5 and 9 and a new date of 6, it is inserted
						// at index 2.
						if ( comparer.Compare( xiItem, obj ) <= 0 )
						{
							listExcluded.Items.Insert( i, xiItem );
							// The flag has to be cleared before this early return, or later
							// selection changes would keep clearing the detail view.
							mChangingListContents = false;
							return;
						}
						++i;
					}
					listExcluded.Items.Add( xiItem );
				}
			}

			mChangingListContents = false;
		}

		public void RemoveItem( IProjectDataObjectBaseRO xiItem, bool xiRemoveFromIncluded )
		{
			mChangingListContents = true;

			if ( xiRemoveFromIncluded )
				listIncluded.Items.Remove( xiItem );
			else
				listExcluded.Items.Remove( xiItem );

			mChangingListContents = false;
		}

		/// <summary>
		/// Initialise the list data with info passed in.
		/// </summary>
		public void Initialise( IProjectDataObjectBaseRO[] xiDeselectedItems, IProjectDataObjectBaseRO[] xiSelectedItems )
		{
			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::Initialise()" );

			listExcluded.Items.Clear();
			listIncluded.Items.Clear();

			mOriginallySelectedItems.Clear();

			// The arrays are copied before sorting, so the caller's arrays keep their order.
			ArrayList exc = new ArrayList( xiDeselectedItems );
			ArrayList inc = new ArrayList( xiSelectedItems );

			LinkedListBoxSortComparer comparer = new LinkedListBoxSortComparer();

			// Sort the items from the report dates!
			exc.Sort( comparer );
			inc.Sort( comparer );

			listExcluded.Items.AddRange( exc.ToArray() );
			listIncluded.Items.AddRange( inc.ToArray() );
			// The original selection is kept in the caller's order, not the sorted order.
			mOriginallySelectedItems.AddRange( xiSelectedItems );
			// A fresh load counts as unchanged until the user moves or reorders something.
			mDirty = false;

			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::Initialise() - finished" );
		}

		/// <summary>
		/// Retrieve the contents of the included list.
		/// </summary>
		public ArrayList GetSelectedItems()
		{
			// We need to compile a list of the items in the included list
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox.GetSelectedItems()");
			// The result is a new list in display order, so callers may change it without
			// affecting the list box.
			ArrayList list = new ArrayList();
			
			foreach (IProjectDataObjectBaseRO dataItem in listIncluded.Items)
			{
				list.Add( dataItem );
			}
			
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox.GetSelectedItems() - finished");
			return list;
		}

		/// <summary>
		/// Retrieve what the items in the included list originally were.
		/// </summary>
		public ArrayList GetInitialSelection()
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox.GetSelectedItems()");
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox.GetSelectedItems() - finished");
			// This returns the live field, not a copy. A later Initialise clears and refills the
			// same instance.
			return mOriginallySelectedItems;
		}

		#region Event handlers
		private void LinkedListBox_Resize(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::LinkedListBox_Resize() event handler");
			// Lists
			if (mLeftDetailControl != null)
			{
				// The list leaves room for the detail control plus a 5 pixel gap. The detail
				// control is then placed 2 pixels below the list.
				this.listExcluded.Height = (this.Height - (mLeftDetailControl.Height + 5)) - listExcluded.Top;
			}
			if (mRightDetailControl != null)
			{
				this.listIncluded.Height = (this.Height - (mRightDetailControl.Height + 5)) - listIncluded.Top;
			}

			// Group boxes
			grpIncluded.Height = Height;
			grpExcluded.Height = Height;

			// Buttons
			int halfWay = listIncluded.Height / 2;
			btnMoveDown.Top = halfWay + btnMoveDown.Height / 2 + listIncluded.Top;
			// The up button sits one and a half button heights above the list's midpoint and the
			// down button half a height below it, which leaves one button height between them. For
			// example, with a list height of 173, a top of 16 and 24 pixel buttons, up is at 66
			// and down is at 114.
			btnMoveUp.Top = halfWay - 3 * btnMoveUp.Height / 2 + listIncluded.Top;
			btnInclude.Top = btnMoveUp.Top;
			btnExclude.Top = btnMoveDown.Top;

			// Now the lists horizontally
			int halfWay2 = ( Width - ( btnInclude.Width + 16  ) - ( btnMoveDown.Width + 8  ) ) / 2;
			int incWidth = halfWay2 + btnMoveDown.Width + 8;
			int incLeft = halfWay2 + btnInclude.Width + 16;
			grpExcluded.Width = halfWay2;
			grpIncluded.Left = incLeft;
			grpIncluded.Width = incWidth;
			btnInclude.Left = halfWay2 + 8;
			btnExclude.Left = halfWay2 + 8;

			if (mLeftDetailControl != null)
			{
				mLeftDetailControl.Left = listExcluded.Left;
				mLeftDetailControl.Width = listExcluded.Width;
				mLeftDetailControl.Top = listExcluded.Bottom + 2;
			}
			if (mRightDetailControl != null)
			{
				mRightDetailControl.Left = listIncluded.Left;
				mRightDetailControl.Width = listIncluded.Width;
				mRightDetailControl.Top = listIncluded.Bottom + 2;
			}
			
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::LinkedListBox_Resize() event handler - finished");
		}

		private void btnMoveDown_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// Set up the colour and brush
			SolidBrush brush = new SolidBrush(Color.Black);

			// Define the points for our filled poly
			Point[] pnts = new Point[3];
			// The triangle fills the middle third of the painted area and points downward.
			pnts[0] = new Point(e.ClipRectangle.Width / 3,     e.ClipRectangle.Height / 3);
			pnts[1] = new Point(2 * e.ClipRectangle.Width / 3, e.ClipRectangle.Height / 3);
			pnts[2] = new Point(e.ClipRectangle.Width / 2,     2 * e.ClipRectangle.Height / 3);

			g.FillPolygon(brush, pnts);
		}

		private void btnMoveUp_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// Set up the colour and brush
			SolidBrush brush = new SolidBrush(Color.Black);

			// Define the points for our filled poly
			Point[] pnts = new Point[3];
			// This triangle is the mirror image of the one above and points upward.
			pnts[0] = new Point(e.ClipRectangle.Width / 3, 2 * e.ClipRectangle.Height / 3);
			pnts[1] = new Point(2 * e.ClipRectangle.Width / 3, 2 * e.ClipRectangle.Height / 3);
			pnts[2] = new Point(e.ClipRectangle.Width / 2, e.ClipRectangle.Height / 3);

			g.FillPolygon(brush, pnts);
		}

		/// <summary>
		/// Move items from included to excluded lists.
		/// </summary>
		private void btnExclude_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnExclude_Click() event handler");
			
			mChangingListContents = true;

			// The selection is copied first because removing items changes SelectedItems while it
			// is being enumerated.
			ArrayList copy = new ArrayList();
			bool asked = false;

			foreach ( IProjectDataObjectBaseRO obj in listIncluded.SelectedItems )
			{
				copy.Add( obj );
				// Report-specific milestones and activity groups need confirmation. One answer
				// covers the whole batch.
				if ( obj is IReportMilestoneRO || obj is IReportActivityGroupRO )
					asked = true;

			}

			bool proceed = true;
			if ( asked && 
			MessageBox.Show( this, 
				StringCache.Instance[ "linkedListBoxExclude" ], 
				StringCache.Instance[ "linkedListBoxRestoreTitle" ], 
				MessageBoxButtons.YesNo )
			== DialogResult.No )
			{
				proceed = false;
			}

			if ( proceed )
			{
				foreach ( IProjectDataObjectBaseRO obj in copy )
				{
					RemoveItem( obj, true);
					AddItem( obj, false );
				}
				// The event gets every moved item. false means the items went to the excluded
				// list.
				if (mItemMoved != null) mItemMoved(this, new ItemMovedEventArgs((IProjectDataObjectBaseRO[])copy.ToArray(typeof(IProjectDataObjectBaseRO)), false));

				mDirty = true;
			}

			mChangingListContents = false;
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnExclude_Click() event handler - finished");
		}

		/// <summary>
		/// Add items into the inclusions group.
		/// </summary>
		private void btnInclude_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnInclude_Click() event handler");			

			mChangingListContents = true;

			// We cannot remove items from the excluded list whilst iterating through the include list - we end up with an error.
			ArrayList copy = new ArrayList();
			foreach (IProjectDataObjectBaseRO obj in listExcluded.SelectedItems)
			{
				copy.Add( obj );
			}

			foreach ( IProjectDataObjectBaseRO obj in copy )
			{
				RemoveItem( obj, false);
				AddItem( obj, true);
			}

			// true means the items went to the included list. Including needs no confirmation.
			if (mItemMoved != null) mItemMoved(this, new ItemMovedEventArgs((IProjectDataObjectBaseRO[])copy.ToArray(typeof(IProjectDataObjectBaseRO)), true));

			mDirty = true;
			mChangingListContents = false;
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnInclude_Click() event handler - finished");
		}

		/// <summary>
		/// User double-clicked this list box, so we can assume they want to exclude the
		/// item if it's a group and we want to invoke this code for such.
		/// </summary>
		private void listIncluded_DoubleClick(object sender, System.EventArgs e)
		{
			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::listIncluded_DoubleClick() event handler" );
			IProjectDataObjectBaseRO obj = listIncluded.SelectedItem as IProjectDataObjectBaseRO;
			if ( obj != null )
			{
				mChangingListContents = true;
				// Only report-specific items ask before exclusion. Other items move straight away.
				if ( obj is IReportActivityGroupRO || obj is IReportMilestoneRO )
				{
					if ( MessageBox.Show( this,
						StringCache.Instance[ "linkedListBoxExclude" ], 
						StringCache.Instance[ "linkedListBoxRestoreTitle" ], 
						MessageBoxButtons.YesNo )
					== DialogResult.Yes )
					{
						RemoveItem( obj, true);
						AddItem( obj, false );
						if (mItemMoved != null) mItemMoved(this, new ItemMovedEventArgs(new IProjectDataObjectBaseRO[]{obj}, false));

						mDirty = true;
					}
				}
				else
				{
					RemoveItem( obj, true);
					AddItem( obj, false );
					if (mItemMoved != null) mItemMoved(this, new ItemMovedEventArgs(new IProjectDataObjectBaseRO[]{obj}, false));

					mDirty = true;
				}
				mChangingListContents = false;
			}

			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::listIncluded_DoubleClick() event handler - finished" );
		}

		/// <summary>
		/// User double-clicked this list box, so we can assume they want to include the
		/// item and we want to invoke the code for such.
		/// </summary>
		private void listExcluded_DoubleClick(object sender, System.EventArgs e)
		{
			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::listExcluded_DoubleClick() event handler" );
			IProjectDataObjectBaseRO obj = listExcluded.SelectedItem as IProjectDataObjectBaseRO;
			if ( obj != null )
			{
				mChangingListContents = true;
				RemoveItem( obj, false);
				AddItem( obj, true );
				if (mItemMoved != null) mItemMoved(this, new ItemMovedEventArgs(new IProjectDataObjectBaseRO[]{obj}, true));

				mDirty = true;
				mChangingListContents = false;
			}

			Trace.Write( eTraceLevel.INFORMATION, "LinkedListBox::listExcluded_DoubleClick() event handler - finished" );
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnMoveDown_Click() event handler");

			// The last item cannot move down, so the scan stops one short of the end.
			for (int i = 0; i < (listIncluded.Items.Count - 1); i++)
			{
				if (listIncluded.GetSelected(i))
				{
					// Item 'i' is selected!
					int following = int.MinValue;
					for (int j = i+1; j < listIncluded.Items.Count; j++)
					{
						if (listIncluded.GetSelected(j) == false)
						{
							// 'j'th Item is the next unselected item after item 'i'
							following = j;
							break;
						}
					}

					// Do we need to do anything?
					if (following > 0)
					{
						// Ok, drum roll...
						object itemMoved = listIncluded.Items[following];
						// The first unselected item below a selected block is moved above the
						// block, so the block shifts down by one. For example, if items 1 and 2
						// are selected, item 3 is reinserted at index 1 and the block becomes
						// items 2 and 3.
						listIncluded.Items.RemoveAt(following);
						listIncluded.Items.Insert(i, itemMoved);

						// jump on to next bloc of selected items...
						i = following;
					}
					mDirty = true;
				}
			}
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnMoveDown_Click() event handler - finished");
		}

		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnMoveUp_Click() event handler");

			// Starting at 1 means a selected block at the top of the list cannot move up.
			for (int i = 1; i < listIncluded.Items.Count; i++)
			{
				if (listIncluded.GetSelected(i) && !listIncluded.GetSelected(i - 1))
				{
					// Item 'i' is selected!
					int following = int.MinValue;
					for (int j = i + 1; j < listIncluded.Items.Count; j++)
					{
						if (listIncluded.GetSelected(j) == false)
						{
							// 'j'th Item is the next unselected item after item 'i'
							following = j;
							break;
						}
					}

					// Do we need to do anything?
					if (following < 0)
					{
						following = listIncluded.Items.Count;
					}
					
					if (following >= 0)
					{
						// Ok, drum roll...
						object itemMoved = listIncluded.Items[i-1];
						// The item above the block is moved to just after it, so the block shifts
						// up by one. For example, if items 2 and 3 are selected (following is 4),
						// item 1 is removed and reinserted at index 3, and the block becomes items
						// 1 and 2.
						listIncluded.Items.RemoveAt(i - 1);
						listIncluded.Items.Insert(following - 1, itemMoved);

						// jump on to next bloc of selected items...
						i = following;
					}
				}
				mDirty = true; 
			}
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::btnMoveUp_Click() event handler - finished");
		}


		private void listExcluded_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::listExcluded_SelectedIndexChanged() event handler");
			if (mLeftDetailControl is IListDetailControl)
			{
				// During programmatic changes the detail view is cleared rather than updated.
				// Otherwise it would record the deselection of items that are only being switched
				// between lists.
				if (mChangingListContents == false)
				{
					// Do the work!
					IProjectDataObjectBaseRO dataItem = null;
					// Only the first selected item is shown in detail. null is passed when nothing
					// is selected.
					for (int i = 0; i < this.listExcluded.Items.Count; i++)
					{
						if (listExcluded.GetSelected(i))
						{
							dataItem = listExcluded.Items[i] as IProjectDataObjectBaseRO;
							break;
						}
					}

					((IListDetailControl)mLeftDetailControl).DataItemChanged(dataItem);
				}
				else
				{
					// Clear the detail window
					((IListDetailControl)mLeftDetailControl).DataItemChanged(null);
				}
			}
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::listExcluded_SelectedIndexChanged() event handler - finished");
		}

		private void listIncluded_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::listExcluded_SelectedIndexChanged() event handler");
			if (mRightDetailControl is IListDetailControl)
			{
				if (mChangingListContents == false)
				{
					// Do the work!
					IProjectDataObjectBaseRO dataItem = null;
					for (int i = 0; i < this.listIncluded.Items.Count; i++)
					{
						if (listIncluded.GetSelected(i))
						{
							dataItem = listIncluded.Items[i] as IProjectDataObjectBaseRO;
							break;
						}
					}

					((IListDetailControl)mRightDetailControl).DataItemChanged(dataItem);
				}
				else
				{
					// Clear the detail window
					((IListDetailControl)mRightDetailControl).DataItemChanged(null);
				}
			}
			Trace.Write(eTraceLevel.INFORMATION, "LinkedListBox::listExcluded_SelectedIndexChanged() event handler");
		}
		#endregion

		/// <summary>
		/// Assign control for left detailed view, if any
		/// </summary>
		public System.Windows.Forms.Control LeftDetailControl
		{
			set
			{
				if (value != mLeftDetailControl)
				{
					if (mLeftDetailControl != null)
					{
						// Check focus
						if (mLeftDetailControl.ContainsFocus == true)
						{
							this.Focus();
						}

						// Remove the control from our view
						this.grpExcluded.Controls.Remove(mLeftDetailControl);
					}
					this.grpExcluded.Controls.Add(value);
					mLeftDetailControl = value;
					// A resize is forced so the new detail control is positioned and the list is
					// shortened to make room for it.
					this.OnResize(new EventArgs());
				}
			}
		}
		
		/// <summary>
		/// Assign control for right detailed view, if any
		/// </summary>
		public System.Windows.Forms.Control RightDetailControl
		{
			set
			{
				if (value != mRightDetailControl)
				{
					if (mRightDetailControl != null)
					{
						// Check focus
						if (mRightDetailControl.ContainsFocus == true)
						{
							// Focus is moved to this control for the same reason as for the left
							// detail control.
							this.Focus();
						}

						// Remove the control from our view
						this.grpIncluded.Controls.Remove(mRightDetailControl);
					}
					this.grpIncluded.Controls.Add(value);
					mRightDetailControl = value;
					this.OnResize(new EventArgs());
				}
			}
		}

		public bool Dirty
		{
			get { return mDirty; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpExcluded = new System.Windows.Forms.GroupBox();
			this.listExcluded = new System.Windows.Forms.ListBox();
			this.grpIncluded = new System.Windows.Forms.GroupBox();
			this.listIncluded = new System.Windows.Forms.ListBox();
			this.btnMoveDown = new System.Windows.Forms.Button();
			this.btnMoveUp = new System.Windows.Forms.Button();
			this.btnInclude = new System.Windows.Forms.Button();
			this.btnExclude = new System.Windows.Forms.Button();
			this.grpExcluded.SuspendLayout();
			this.grpIncluded.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpExcluded
			// 
			this.grpExcluded.Controls.Add(this.listExcluded);
			this.grpExcluded.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpExcluded.Location = new System.Drawing.Point(0, 0);
			this.grpExcluded.Name = "grpExcluded";
			this.grpExcluded.Size = new System.Drawing.Size(160, 304);
			this.grpExcluded.TabIndex = 24;
			this.grpExcluded.TabStop = false;
			this.grpExcluded.Text = "Excluded List";
			// 
			// listExcluded
			// 
			this.listExcluded.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listExcluded.Location = new System.Drawing.Point(8, 16);
			this.listExcluded.Name = "listExcluded";
			this.listExcluded.Size = new System.Drawing.Size(144, 173);
			this.listExcluded.TabIndex = 12;
			// 
			// grpIncluded
			// 
			this.grpIncluded.Controls.Add(this.listIncluded);
			this.grpIncluded.Controls.Add(this.btnMoveDown);
			this.grpIncluded.Controls.Add(this.btnMoveUp);
			this.grpIncluded.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpIncluded.Location = new System.Drawing.Point(200, 0);
			this.grpIncluded.Name = "grpIncluded";
			this.grpIncluded.Size = new System.Drawing.Size(192, 304);
			this.grpIncluded.TabIndex = 23;
			this.grpIncluded.TabStop = false;
			this.grpIncluded.Text = "Included List";
			// 
			// listIncluded
			// 
			this.listIncluded.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listIncluded.Location = new System.Drawing.Point(8, 16);
			this.listIncluded.Name = "listIncluded";
			this.listIncluded.Size = new System.Drawing.Size(144, 173);
			this.listIncluded.TabIndex = 13;
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMoveDown.Location = new System.Drawing.Point(160, 104);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new System.Drawing.Size(24, 24);
			this.btnMoveDown.TabIndex = 18;
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMoveUp.Location = new System.Drawing.Point(160, 64);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new System.Drawing.Size(24, 24);
			this.btnMoveUp.TabIndex = 19;
			// 
			// btnInclude
			// 
			this.btnInclude.Location = new System.Drawing.Point(168, 104);
			this.btnInclude.Name = "btnInclude";
			this.btnInclude.Size = new System.Drawing.Size(24, 23);
			this.btnInclude.TabIndex = 26;
			this.btnInclude.Text = "<";
			// 
			// btnExclude
			// 
			this.btnExclude.Location = new System.Drawing.Point(168, 64);
			this.btnExclude.Name = "btnExclude";
			this.btnExclude.Size = new System.Drawing.Size(24, 23);
			this.btnExclude.TabIndex = 25;
			this.btnExclude.Text = ">";
			// 
			// LinkedListBox
			// 
			this.Controls.Add(this.btnInclude);
			this.Controls.Add(this.btnExclude);
			this.Controls.Add(this.grpExcluded);
			this.Controls.Add(this.grpIncluded);
			this.Name = "LinkedListBox";
			this.Size = new System.Drawing.Size(392, 312);
			this.grpExcluded.ResumeLayout(false);
			this.grpIncluded.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
