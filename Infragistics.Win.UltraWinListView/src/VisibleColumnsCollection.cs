using System;
using System.Collections;
using Infragistics.Win;
using Infragistics.Shared;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinListView
{
	#region VisibleColumnsCollectionBase Class
	/// <summary>
	/// Collection used by <see cref="UltraListView"/> control internally to maintain list of <see cref="SubItemColumn"/> items which are currently visible.
	/// </summary>
	internal abstract class VisibleColumnsCollectionBase : DisposableObjectCollectionBase
	{
		#region Private Members

		private UltraListView	listView			= null;
		/// <summary>
		/// The list starts dirty, so the first VerifyCollection builds it.
		/// </summary>
		private bool			isDirty				= true;
		private bool			isVerifying			= false;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Creates an instance of <see cref="VisibleColumnsCollectionBase"/> related to the specified <see cref="UltraListView"/> instance.
		/// </summary>
		/// <param name="listView"><see cref="UltraListView"/> that owns this instance of <see cref="VisibleColumnsCollectionBase"/></param>
		internal VisibleColumnsCollectionBase( UltraListView listView ) : base()
		{
			this.listView = listView;
		}

		#endregion Constructor

		#region Base class overrides

		#region PopulateList

		/// <summary>
		/// Abstract method that will be overridden in the derived classes, where the killing of the old list content and the populating with the new contained visible <see cref="UltraListViewItemBase"/> occur.
		/// </summary>
		protected abstract void PopulateList();

		#endregion PopulateList

		#endregion Base class overrides

		#region Properties

		#region public properties

		#region IsDirty

		/// <summary>
		/// Gets or sets the internal flag which marks the collection, as dirty and in need of verifying and re-building, when it's value is true.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				isDirty = value;
			}
		}

		#endregion IsDirty

		#region IsReadOnly

		/// <summary>
		/// The list is read-only to callers because it is filled only from PopulateList through the
		/// inner List.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false ) ]
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		#endregion IsReadOnly

		#endregion public properties

		#region protected properties

		#region InitialCapacity

		/// <summary>
		/// Returns default InitialCapacity for <see cref="VisibleColumnsCollectionBase"/> instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		protected override int InitialCapacity
		{
			get
			{
				// The capacity is one more than the sub-item column count, which leaves room for
				// the main column added in Details and List views.
				return this.listView.SubItemColumns.Count + 1;
			}
		}

		#endregion InitialCapacity

		#endregion

		#endregion Properties

		#region Methods

		#region public methods

		#region VerifyList

		/// <summary>
		/// Verifies List and re-creates it if needed.
		/// </summary>
		public bool VerifyCollection()
		{
			// Check whether we are already verifying VisibleColumnsCollectionBase. This can happen through the
			// event processing loop in a multi-threaded application.
			//
			if ( this.isVerifying )
				return false;
			
			// While collection updates are suspended, the list reports success without rebuilding.
			// isDirty stays set, so the rebuild happens on the first verify after updates resume.
			if (this.listView.versionNumberManager.SuspendCollectionUpdates)
				return true;

			if ( this.isDirty )
			{
				try
				{
					this.isVerifying = true;
					// The flag is cleared before populating, so a dirty mark raised while
					// populating survives until the next verify.
					this.isDirty = false;
					this.List.Clear();
					
					this.PopulateList();
					return true;
				}
				finally
				{
					// This runs even if PopulateList throws, so a failure cannot leave later
					// verify calls returning false forever.
					this.isVerifying = false;
				}
			}
			else
				return true;
		}

		#endregion VerifyList

		#endregion public methods

		#region private and internal methods

		#region Control

		/// <summary>
		/// Returns reference to the <see cref="UltraListView"/> object that owns this collection.
		/// </summary>
		internal UltraListView Control
		{
			get
			{
				return this.listView;
			}
		}

		#endregion Control

		#endregion private and internal methods

		#endregion Methods
	}
	#endregion VisibleColumnsCollectionBase Class

	#region VisibleColumnsCollection
	/// <summary>
	/// Collection used by <see cref="UltraListView"/> control internally to maintain list of <see cref="UltraListViewColumnBase"/> objects which are currently visible.
	/// </summary>
	internal class VisibleColumnsCollection : VisibleColumnsCollectionBase
	{
		#region Private Members
		private bool includeInvisibleColumns = false;
		#endregion Private Members

		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="VisibleColumnsCollection"/> related to the specified <see cref="UltraListView"/> instance.
		/// </summary>
		/// <param name="listView"><see cref="UltraListView"/> that owns this instance of <see cref="VisibleColumnsCollection"/></param>
		internal VisibleColumnsCollection( UltraListView listView ) : base( listView ) 
		{
		}

		internal VisibleColumnsCollection( UltraListView listView, bool includeInvisibleColumns ) : base( listView ) 
		{
			this.includeInvisibleColumns = includeInvisibleColumns;
		}

		#endregion Constructors

		#region Base class overrides

		#region PopulateList

		/// <summary>
        /// Returns reference to a <see cref="UltraListViewColumnBase"/> object at a specified <i>index</i> position in the collection.
		/// </summary>
        /// <param name="index">The zero-based index of the <see cref="UltraListViewColumnBase"/> to retrieve from the collection.</param>
		public UltraListViewColumnBase this[int index] 
		{ 
			get 
			{
				return this.List[index] as UltraListViewColumnBase; 
			}
		}

		/// <summary>
		/// Verifies the new content of the visible <see cref="UltraListViewColumnBase"/> collection.
		/// </summary>
		protected override void PopulateList()
		{
			UltraListView listView = this.Control;
            UltraListViewSubItemColumnsCollection subItemColumns = listView.SubItemColumns;
			int subItemColumnsCount  = subItemColumns.Count;

			UltraListViewStyle view = listView.View;
            // Only Details and List views include the main column. The other views list sub-item
            // columns only.
            if ((view == UltraListViewStyle.Details) || (view == UltraListViewStyle.List))
                    this.List.Add(listView.MainColumn);

			for (int i = 0; i < subItemColumnsCount; i++)
			{
                UltraListViewSubItemColumn subItemColumn = subItemColumns[i];
                // With includeInvisibleColumns set, every sub-item column is kept regardless of
                // its resolved Visible setting.
                if (this.includeInvisibleColumns || subItemColumn.SettingsResolved.Visible)
                {
                    this.List.Add(subItemColumn);
                }
			}

			// Sort the columns by their visible position
			this.List.Sort( new ColumnVisiblePositionComparer( view ) );
		}
		
		#endregion PopulateList

		#endregion Base class overrides
	}
	#endregion VisibleColumnsCollection Class

    #region VisibleToolTipSubItemColumnsCollection

    /// <summary>
    /// Collection used by <see cref="UltraListView"/> control internally to maintain list of <see cref="SubItemColumn"/> objects which are currently visible in the <see cref="UltraListViewItem.ToolTipText"/>.
    /// </summary>.
    internal class VisibleToolTipSubItemColumnsCollection : VisibleColumnsCollectionBase
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="VisibleToolTipSubItemColumnsCollection"/> related to the specified <see cref="UltraListView"/> instance.
        /// </summary>
        /// <param name="listView"><see cref="UltraListView"/> that owns this instance of <see cref="VisibleToolTipSubItemColumnsCollection"/></param>
        internal VisibleToolTipSubItemColumnsCollection(UltraListView listView)
            : base(listView)
        {
        }

        #endregion Constructors

        #region Base class overrides
        #region PopulateList

        /// <summary>
        /// Returns reference to a <see cref="UltraListViewSubItemColumn"/> object at a specified <i>index</i> position in the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the <see cref="UltraListViewSubItemColumn"/> to retrieve from the collection.</param>
        public UltraListViewSubItemColumn this[int index]
        {
            get
            {
                return this.List[index] as UltraListViewSubItemColumn;
            }
        }

        /// <summary>
        /// Verifies the new content of the visible <see cref="VisibleToolTipSubItemColumnsCollection"/> collection.
        /// </summary>
        protected override void PopulateList()
        {
            UltraListViewSubItemColumnsCollection subItemColumns = this.Control.SubItemColumns;
            int subItemColumnsCount = subItemColumns.Count;

            for (int i = 0; i < subItemColumnsCount; i++)
            {
                UltraListViewSubItemColumn currSubItemColumn = subItemColumns[i];

                // Membership follows VisibleInToolTip, not Visible, so a column hidden in the view
                // can still appear in the tooltip.
                if (currSubItemColumn.SettingsResolved.VisibleInToolTip)
                {
                    this.List.Add(currSubItemColumn);
                }
            }

            // Tooltip order ignores the current view and uses each column's tooltip position.
            this.List.Sort(new ColumnVisiblePositionInToolTipComparer());
        }

        #endregion PopulateList
        #endregion Base class overrides
    }	
    #endregion VisibleToolTipSubItemColumnsCollection Class

    #region ColumnVisiblePositionComparer Class

    /// <summary>
	/// Comparer class used for sorting the list of visible <see cref="UltraListViewColumnBase"/> items by their visible position in the view.
	/// </summary>
	internal class ColumnVisiblePositionComparer : IComparer
	{
        private UltraListViewStyle view;

		/// <summary>
		/// Visible positions differ per view, so a comparer is valid only for the view it was built
		/// with.
		/// </summary>
		internal ColumnVisiblePositionComparer( UltraListViewStyle view )
		{
            this.view = view;
		}
		#region IComparer Members

		int IComparer.Compare( object x, object y )
		{
			// Identical references compare equal. A null sorts before any column.
			if ( x == y )
				return 0;

			if ( x == null )
				return -1;

			if ( y == null )
				return 1;

			UltraListViewColumnBase columnX = x as UltraListViewColumnBase;
			UltraListViewColumnBase columnY = y as UltraListViewColumnBase;


			int visiblePositionX = -1;
			int visiblePositionY = -1;

            // Each position is resolved for the comparer's view.
            visiblePositionX = columnX.SettingsResolved.GetVisiblePosition(this.view);
            visiblePositionY = columnY.SettingsResolved.GetVisiblePosition(this.view);

			if ( visiblePositionX == visiblePositionY )
			{
				// MainColumn always has precedence over other columns
				// in case of equal positions
				if ( columnX.SettingsResolved.IsMainColumn ) 
					return -1;

				if ( columnY.SettingsResolved.IsMainColumn ) 
					return 1;

				// Neither column is the main column at this point. Equal positions fall back to
				// collection Index, so columns at position 2 with Index 5 and Index 3 sort as 3
				// then 5.
				UltraListViewSubItemColumn sicX = x as UltraListViewSubItemColumn;
				UltraListViewSubItemColumn sicY = y as UltraListViewSubItemColumn;

				return sicX.Index.CompareTo( sicY.Index );
			}

			return visiblePositionX.CompareTo( visiblePositionY );
		}

		#endregion IComparer Members
	}
	#endregion ColumnVisiblePositionComparer Class

    #region ColumnVisiblePositionInToolTipComparer Class

    /// <summary>
    /// Comparer class used for sorting the list of visible <see cref="SubItemColumn"/> items by their visible position in the tooltip.
    /// </summary>
    internal class ColumnVisiblePositionInToolTipComparer : IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            if (x == y)
                return 0;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            UltraListViewSubItemColumn columnX = x as UltraListViewSubItemColumn;
            UltraListViewSubItemColumn columnY = y as UltraListViewSubItemColumn;

            int visiblePositionX = -1;
            int visiblePositionY = -1;

            visiblePositionX = columnX.VisiblePositionInToolTip;
            visiblePositionY = columnY.VisiblePositionInToolTip;

            // Ties are broken by Index so the order is deterministic even though List.Sort is not
            // a stable sort.
            if (visiblePositionX == visiblePositionY)
            {
                return columnX.Index.CompareTo(columnY.Index);
            }

            return visiblePositionX.CompareTo(visiblePositionY);
        }

        #endregion IComparer Members
    }	
    #endregion ColumnVisiblePositionInToolTipComparer Class
}
