using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>UltraListViewScrollBarLook contains the properties that define the look of the scroll bars</summary>
	[TypeConverter( typeof(ExpandableObjectConverter) )]
	[Serializable]	
	public sealed class UltraListViewScrollBarLook : Infragistics.Win.UltraWinScrollBar.ScrollBarLook
	{
		#region UltraListViewScrollBarLook Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="appearances"></param>
		public UltraListViewScrollBarLook(AppearancesCollection appearances) : base (appearances) {}
		#endregion UltraListViewScrollBarLook Constructor
	}
}
