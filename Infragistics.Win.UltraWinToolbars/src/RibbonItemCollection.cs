using System;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Layout;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region GroupPhaseChangeAction
	
	// track size changes in group caused by tool size changes and 
	// group layout phase changes
	//
	internal class GroupPhaseChangeAction : RibbonPhaseAction
	{		
		/// <summary>
		/// The group layout item whose phase this action changes; undo actions reuse the same
		/// instance.
		/// </summary>
		private RibbonGroupLayoutItem layout;
		/// <summary>
		/// Stays -1 until Perform records it on the undo action; only read when replaying outside a
		/// new operation.
		/// </summary>
		private int		extentAfter = -1;

		// Added support for using the next larger layout extent.
		private int nextLargerExtent = -1;

		/// <summary>
		/// The phase passed in is the one the group moves to when performed, not the one it is in
		/// now.
		/// </summary>
		internal GroupPhaseChangeAction( 
									RibbonGroupLayoutItem layout,
									RibbonLayoutPhase phase,
									RibbonTabResizeHistory actionHistory
									)
			: base( phase, actionHistory )
		{
			this.layout = layout;
		}

		#region Layout

		internal RibbonGroupLayoutItem Layout
		{
			get { return this.layout; }
		}

		#endregion //Layout	
	
		#region ExtentAfter

		// Added an ExtentAfter property that will be set correctly when the action is
		// undone. This may be different that what the layout item has cached during
		// MinimumSize and MaximumSize phases
		//
		internal int ExtentAfter
		{
			get { return this.extentAfter;	}
		    set { this.extentAfter = value;	}
		}

		#endregion //ExtentAfter	
	
		#region NextLargerExtent

		// Added support for using the next larger layout extent.
		internal int NextLargerExtent
		{
			get { return this.nextLargerExtent; }
			set { this.nextLargerExtent = value; }
		}

		#endregion //NextLargerExtent	

		/// <summary>
		/// Snapshots the group's current phase so the returned action, when performed, puts the
		/// group back where it is now. Derived classes also snapshot tool sizes here, so it must be
		/// called before PerformAction.
		/// </summary>
		protected virtual GroupPhaseChangeAction CreateUndoAction( object context )
		{
			return new GroupPhaseChangeAction( this.layout, this.layout.LayoutPhase, this.TabActionHistory );
		}

		/// <summary>
		/// Picks how much cached layout to throw away for the phase just entered. During a new
		/// operation the plain group action skips the listed phases, because they only change the
		/// phase flag and tool sizes are unchanged.
		/// </summary>
		internal void InvalidateLayoutIfNecessary( RibbonLayoutPhase previousPhase, object actionContext )
		{
			// When a GroupPhaseChangeAction is being performed in a new undo operation
			// context don't invalidate the layout for the phases below.
			bool skipInvalidateLayout = (
				actionContext == RibbonTabResizeHistory.NewOperationContextId &&
				this.GetType() == typeof( GroupPhaseChangeAction ) );

			// Skip calls to InvalidateLayout when we are in the middle of a new undo operation
			// and we the action is a GroupPhaseChangeAction.
			// 
			if ( skipInvalidateLayout )
				switch( this.Phase )
				{
					case RibbonLayoutPhase.CollapseRibbonGroup:
					case RibbonLayoutPhase.RemovingToolCaptions:
					case RibbonLayoutPhase.CollapsingExpandingLargeTools2:
					case RibbonLayoutPhase.CollapsingExpandingGallery:
					case RibbonLayoutPhase.CollapsingExpandingLargeTools:
					case RibbonLayoutPhase.ReducingPreviewItems:						
					case RibbonLayoutPhase.IncreasingPreviewItems:						
						return;
				}
			
			// Horizontal groups in ReduceRowCount always drop their items; vertical ones fall
			// through to MinimumSize handling (no invalidation) once the previous phase is at or
			// past MinimumSize.
			switch ( this.Phase )
			{
				case RibbonLayoutPhase.ReduceRowCount:
					if ( layout.Group.LayoutDirection == RibbonGroupToolLayoutDirection.Horizontal )	
					{
						// invalidate the layout
						layout.InvalidateLayoutItems( );
						this.TabActionHistory.TabLayout.InvalidateLayout( );
						break;
					}
					else if ( previousPhase >= RibbonLayoutPhase.MinimumSize )
						goto case RibbonLayoutPhase.MinimumSize;

					// Invalidate the layout since then will cause the cached layout info of
					// the tools to be updated when we need it for a subsequent action
					// (such as a CollapsingExpandingLargeTools2)
					layout.InvalidateLayoutItems( );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;
				case RibbonLayoutPhase.RemovingToolCaptions:				
				case RibbonLayoutPhase.CollapsingExpandingGallery:				
				case RibbonLayoutPhase.RemoveSeparators:
					layout.InvalidateLayoutItems( );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;
				// Growing phases call InvalidateLayout(true) so cached sizes are recomputed, not
				// just item positions.
				case RibbonLayoutPhase.PreferredSize:
				case RibbonLayoutPhase.IncreasingPreviewItems:
					layout.InvalidateLayout( true );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;	
				case RibbonLayoutPhase.CollapsingExpandingLargeTools:
					// if the previous phase comes before PreferredSize force a resize,
					// otherwise only the layout items need to be invalidated
					if ( previousPhase < RibbonLayoutPhase.PreferredSize )
						layout.InvalidateLayout( true );
					else 
						layout.InvalidateLayoutItems( );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;				
				case RibbonLayoutPhase.CollapsingExpandingLargeTools2:	
					// Invalidate the layout since then will cause the cached layout info of
					// the tools to be updated when we need it for a subsequent action
					layout.InvalidateLayoutItems( );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;
				// Coming from the initial phase (default value or lower) there is nothing cached
				// to refresh, so it is treated like MinimumSize.
				case RibbonLayoutPhase.CollapseRibbonGroup:									
					// Invalidate the layout since then will cause the cached layout info of
					// the tools to be updated when we need it for a subsequent action
					// (such as a CollapsingExpandingLargeTools2) unless the previous phase
					// is the initial one
					if ( previousPhase <= default( RibbonLayoutPhase ) )
						goto case RibbonLayoutPhase.MinimumSize;
					layout.InvalidateLayoutItems( );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;
				case RibbonLayoutPhase.ReducingPreviewItems:									
					// we don't need to invalidate the layout item and clean the sizing caches
					// since this action typically reduces the size of something
					if ( previousPhase < RibbonLayoutPhase.ReducingPreviewItems )
						layout.InvalidateLayoutItems( );
					else
						layout.InvalidateLayout( true );
					this.TabActionHistory.TabLayout.InvalidateLayout();
					break;
				// These phases are resized at the tab level, so the group cache is left alone.
				case RibbonLayoutPhase.MinimumSize:
				case RibbonLayoutPhase.MaximumSize:
					// nothing to do here since these actions are performed at the tab level
					break;
				default :
					break;
			}
		}

		protected virtual void PerformAction(object context)
		{}

		internal override bool CanPerform( object context )
		{
			return true;
		}		
		
		/// <summary>
		/// Order matters: the undo action is built first, then tool sizes change, then the phase is
		/// set, then layouts are invalidated, and only after that is the tab's minimum width read.
		/// </summary>
		internal override bool Perform( object context, out ActionHistory.ActionBase undoAction )
		{
			if ( this.CanPerform( context ) )
			{
				// Captured before PerformAction because the invalidation choices depend on where
				// the group came from.
				RibbonLayoutPhase previousPhase = this.layout.LayoutPhase;
				
			    // Added an ExtentAfter property that will be set correctly when the action is
			    // undone. This may be different that what the layout item has cached during
			    // MinimumSize and MaximumSize phases
			    GroupPhaseChangeAction groupAction = this.CreateUndoAction( context ) as GroupPhaseChangeAction;

				// The undo action captures the extents before this step runs, so undoing restores
				// the tab to the width it had here.
				groupAction.ExtentAfter   = this.TabActionHistory.CurrentExtent;
				// Get the next larger layout extent.
				groupAction.NextLargerExtent = this.TabActionHistory.NextLargerExtent < 0 ?  this.TabActionHistory.CurrentExtent : this.TabActionHistory.NextLargerExtent;

			    undoAction = groupAction;
				
				this.PerformAction( context );
				
				// Set after PerformAction so a subclass's CreateUndoAction and PerformAction still
				// see the old phase.
				this.layout.LayoutPhase = this.Phase;
				
				this.InvalidateLayoutIfNecessary( previousPhase, context );

				// In a new operation the extent is measured from the freshly invalidated tab
				// layout; on undo or redo the stored values are replayed so the extents match the
				// recorded state rather than cached MinimumSize/MaximumSize values.
				int extentAfter;
				int nextLargerExtent;

				// Added an ExtentAfter property that will be set correctly when the action is
				// undone. This may be different that what the layout item has cached during
				// MinimumSize and MaximumSize phases. 
				if ( context == RibbonTabResizeHistory.NewOperationContextId )
				{
					// Get the new extent from the layout item
					extentAfter = ( (ILayoutItem)this.TabActionHistory.TabLayout ).MinimumSize.Width;

					// Get the next larger layout extent.
					nextLargerExtent = extentAfter != this.TabActionHistory.CurrentExtent ? Math.Max(extentAfter, this.TabActionHistory.CurrentExtent) : Math.Max(this.TabActionHistory.NextLargerExtent, extentAfter);

					// Since we cached the next larger layout extent and then used it to compute a new
					// value, we need to update it. 
					if (groupAction.NextLargerExtent < nextLargerExtent)
						groupAction.NextLargerExtent = nextLargerExtent;
				}
				else
				{
					// Use the extent saved in the action
					extentAfter = this.ExtentAfter;

					// Get the next larger layout extent.
					nextLargerExtent = this.NextLargerExtent;
				}

				// NextLargerExtent is never smaller than the measured extent; e.g. current 500
				// shrinking to 460 keeps 500 as the next larger extent.
				this.TabActionHistory.CurrentExtent = extentAfter;

				// Get the next larger layout extent.
				this.TabActionHistory.NextLargerExtent = nextLargerExtent;

		        return true;
			}

			undoAction = null;
			return false;
		}

		public override string ToString()
		{
			return "Group phase change. Group='" + layout.Group.ToString() + "' Phase=" + Phase.ToString();
		}
	}

	#endregion //GroupPhaseChangeAction
	
	#region SingleToolSizeChangeAction
	
	/// <summary>
	/// Resizes one tool; in a new CollapsingExpandingGallery step the change is rejected if it
	/// would make the tool wider.
	/// </summary>
	internal class SingleToolSizeChangeAction : GroupPhaseChangeAction
	{
		private RibbonToolLayoutItem   tool;
		private ToolBase.ToolSizeInfo  size;

		internal SingleToolSizeChangeAction( 
										RibbonToolLayoutItem tool,
										ToolBase.ToolSizeInfo  size,
										RibbonGroupLayoutItem layout, 
										RibbonLayoutPhase phase,
										RibbonTabResizeHistory actionHistory)
			: base( layout, phase, actionHistory )
		{
			this.tool = tool;
			this.size = size;			
		}

		internal override bool CanPerform( object context )
		{
			return true;
		}
		
		/// <summary>
		/// The undo action carries the tool's size from before this change so undo reverts it.
		/// </summary>
		protected override GroupPhaseChangeAction CreateUndoAction( object context )
		{
			return new SingleToolSizeChangeAction( this.tool,
				this.tool.Tool.CurrentToolSizeInfo,																		
				this.Layout,
				this.Layout.LayoutPhase, 
				this.TabActionHistory	);
		}
		
		protected override void PerformAction(object context)
		{
			// Clamping only happens on the first run of a new operation; replays apply the stored
			// size as is.
			bool clampRequest = false;

			// if the request is comming from a new resize operation
			// clamp the resulting tool width to the current preffered 
			// size if necessary
			//
			if ( context == RibbonTabResizeHistory.NewOperationContextId )
			{
				switch ( this.Phase )
				{
					case	RibbonLayoutPhase.CollapsingExpandingGallery:					
						clampRequest = true;
						break;
				}
			}
			
			// Every path resets cached sizes after SetCurrentToolSize so later layout reads the
			// new size.
			if ( clampRequest == false )
			{
				tool.Tool.SetCurrentToolSize( this.size );
				tool.ResetCachedSizes();
				return;
			}
			
			// get the cached preferred size of the tool before making
			// the size change ( this will cause the preferred to be calced and cached )
			//
			Size prevSize = ( (ILayoutItem)tool ).PreferredSize;

			// get the previous tool size 
			//
			ToolBase.ToolSizeInfo prevToolSizeInfo = tool.Tool.CurrentToolSizeInfo;

			// set the new toolsize wipeout the existing cached sizes
			//
			tool.Tool.SetCurrentToolSize( this.size );
			// Reading PreferredSize before this reset is what keeps the old width to compare
			// against.
			tool.ResetCachedSizes();

			// calc the new logical size of this tool
			//
			Size newSize = tool.Tool.CalculateLogicalSizeOfToolInstance();

			// compare the new logical width to the previously cached one 
			// if the new size is larger then 
			// restore the tool size to this action's previous state ( ie. undo th change ).
			// otherwise our size change is ok so accept it 
			// 
			if ( newSize.Width > prevSize.Width )
			{
				// Growing wider in a shrink step is undone in place; the action still counts as
				// performed.
				tool.Tool.SetCurrentToolSize( prevToolSizeInfo );
				tool.ResetCachedSizes();
			}
		}			
		
		public override string ToString()
		{
			return "Single Tool Size Change. Tool='" + this.tool.ToString() + "' Phase=" + Phase.ToString();
		}
	}

	#endregion //SingleToolSizeChangeAction
	
	#region MultiToolSizeChangeAction
	
	/// <summary>
	/// Resizes several tools at once; tools and sizes are parallel arrays, and sizes must not be
	/// longer than tools.
	/// </summary>
	internal class MultiToolSizeChangeAction : GroupPhaseChangeAction
	{
		private RibbonToolLayoutItem[]	tools;
		private ToolBase.ToolSizeInfo[] sizes;

		protected RibbonToolLayoutItem[] Tools {
			get { return this.tools; }
		}

		protected ToolBase.ToolSizeInfo[] Sizes {
			get { return this.sizes; }
		}

		internal MultiToolSizeChangeAction(
										RibbonToolLayoutItem[] tools,
										ToolBase.ToolSizeInfo[]  sizes,
										RibbonGroupLayoutItem layout, 
										RibbonLayoutPhase phase,
										RibbonTabResizeHistory actionHistory
										)
			: base( layout, phase, actionHistory )
		{
			this.tools = tools;
			this.sizes	= sizes;
		}

		internal override bool CanPerform( object context )
		{
			return true;
		}
		
		/// <summary>
		/// The snapshot is indexed by sizes.Length, so the undo action covers the same tools in the
		/// same order.
		/// </summary>
		protected override GroupPhaseChangeAction CreateUndoAction( object context )
		{
			ToolBase.ToolSizeInfo[]  prevSizes = new ToolBase.ToolSizeInfo[ sizes.Length ];

			for ( int i = 0; i < prevSizes.Length; i++ )
				prevSizes[ i ] = tools[ i ].Tool.CurrentToolSizeInfo; 

			return new MultiToolSizeChangeAction( this.tools,
												  prevSizes,																		
												  this.Layout,
												  this.Layout.LayoutPhase, this.TabActionHistory );
		}
		
		protected override void PerformAction(object context)
		{
			for ( int i = 0; i < sizes.Length; i++ )
			{
				tools[ i ].Tool.SetCurrentToolSize( this.sizes[ i ] );
				tools[ i ].ResetCachedSizes();
			}
		}			
		
		public override string ToString()
		{
			return "Multi Tool Size Change. Tool Count='" + this.tools.Length.ToString( ) + "' Phase=" + Phase.ToString();
		}
	}


	#endregion //MultiToolSizeChangeAction
	
	#region CollapsedGroupChangeAction
	
	/// <summary>
	/// Tool resize plus setting the group's collapsed state.
	/// </summary>
	internal class CollapsedGroupChangeAction : MultiToolSizeChangeAction
	{
		private bool isCollapsed = false;

		
		internal CollapsedGroupChangeAction(
										RibbonToolLayoutItem[] tools,
										ToolBase.ToolSizeInfo[]  sizes,
										RibbonGroupLayoutItem layout, 
										RibbonLayoutPhase phase,
										RibbonTabResizeHistory actionHistory,
										bool isCollapsed
										)
			: base( tools, sizes, layout, phase, actionHistory )
		{
			this.isCollapsed = isCollapsed;
		}

		internal override bool CanPerform( object context )
		{
			return true;
		}
		
		/// <summary>
		/// Records the group's current IsCollapsed so undo can restore both tool sizes and the
		/// collapsed flag.
		/// </summary>
		protected override GroupPhaseChangeAction CreateUndoAction( object context )
		{
			ToolBase.ToolSizeInfo[]  prevSizes = new ToolBase.ToolSizeInfo[ this.Sizes.Length ];

			for ( int i = 0; i < prevSizes.Length; i++ )
				prevSizes[ i ] = this.Tools[ i ].Tool.CurrentToolSizeInfo; 

			return new CollapsedGroupChangeAction( this.Tools,
												  prevSizes,																		
												  this.Layout,
												  this.Layout.LayoutPhase, 
												  this.TabActionHistory,
												  this.Layout.IsCollapsed);
		}
		
		/// <summary>
		/// Tool sizes are applied before the collapsed state so the group has its restored sizes
		/// when it changes state.
		/// </summary>
		protected override void PerformAction(object context)
		{
			for ( int i = 0; i < Sizes.Length; i++ )
			{
				Tools[ i ].Tool.SetCurrentToolSize( this.Sizes[ i ] );
				Tools[ i ].ResetCachedSizes();
			}

			// Only collapse the actual group ui element
			if ( isCollapsed == false || this.Layout == this.Layout.Group.Layout )
				this.Layout.SetIsCollapsed( isCollapsed );

			// Call IsGroupPopupOpen instead of IsCollapsedGroupPopupVisible since
			// the layout item may not be have been updated to reflect the fact that
			// the ui element is now visible
			if ( isCollapsed && !this.Layout.Group.IsGroupPopupOpen )
				this.Layout.Group.HideContainedControls();
		}			
		
		public override string ToString()
		{
			return "Collapse Group Size Change. Tool Count='" + this.Tools.Length.ToString( ) + "' Phase=" + Phase.ToString();
		}
	}


	#endregion //CollapsedGroupChangeAction	
}
