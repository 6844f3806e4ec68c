using System;
using System.Collections.Generic;

using static TalraBex.Constants;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Used to decide where to paste and how in the paste of a root collection
	/// </summary>
	public enum ePasteContext
	{
		/// <summary>
		/// Not a paste, simply an add through the scripting mechanism, do not touch
		/// </summary>
		Ignore = 0,

		/// <summary>
		/// Add RootCollectionType As Child to the passed in xiParent
		/// </summary>
		Parent,

		/// <summary>
		/// Add RootCollectionType as the responsible contact to the passed in xiParent
		/// </summary>
		ResponsibleContact,

		/// <summary>
		/// Do not add to any collections, just take apart any relationships
		/// </summary>
		Hidden,

		/// <summary>
		/// Add as the main and Gantt timeline rows to AG before the main timeline row
		/// </summary>
		TimelineRow,

		/// <summary>
		/// Add as the Review timeline rows to AG before the main timeline row
		/// </summary>
		TimelineReviewRow,

		/// <summary>
		/// Add connecting to the current SAGDetail for each row added
		/// </summary>
		AGSUDSO,

		/// <summary>
		/// Add connecting to the current Action List for each row added
		/// </summary>
		ALOTUDSO,

		/// <summary>
		/// Add connecting to teh action list when opened from a currentaction/nextactivitygroup/baseline, etc.
		/// </summary>
		ActionListUDSO,

		/// <summary>
		/// Add to AG Detail List
		/// </summary>
		AGDUDSO,

		ContactListUDSO,
		
		IssueLogUDSO,

		/// <summary>
		/// Use after AG pasting, to allow bullets to know what type they are
		/// </summary>
		BulletType,

		BulletSortOrder,
		DueDate,

		AGDSavedOrder,

		/// <summary>
		/// Links from an event to its report, copied only in a nested create
		/// </summary>
		EventReport,

		// Names the callers use for these contexts.
		None = Ignore, ParentListObject = Parent
		
	}
}
