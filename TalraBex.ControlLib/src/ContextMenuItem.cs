using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Grid;
using TalraBex.Language;
using TalraBex.Commands;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib
{
	/// <summary>
	/// Context menu item identified by a key, with the rule for when it is enabled
	/// </summary>
	public class ContextMenuItem
	{
		/// <summary>
		/// Can be changed after construction, while Key stays fixed.
		/// </summary>
		private eMenuEnabledType mMenuEnabledType;
		private string mKey;

		/// <summary>
		/// Constructor
		/// </summary>
		public ContextMenuItem( string xiKey, eMenuEnabledType xiEnabledType )
		{
			mKey = xiKey;
			mMenuEnabledType = xiEnabledType;
		}

		public eMenuEnabledType MenuEnabledType
		{
			get
			{
				return mMenuEnabledType;
			}
			set
			{
				mMenuEnabledType = value;
			}
		}

		public string Key
		{
			get
			{
				return mKey;
			}
		}
	}
}
