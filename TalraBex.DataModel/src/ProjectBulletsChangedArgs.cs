/*
 * Event data pairing a bullet change kind with the bullet types it affected, both kept as passed
 * in.
 */
using System;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel
{
	public class ProjectBulletsChangedArgs : EventArgs
	{
		#region Private fields

		private eBulletType[] mBulletType;
		private eBulletChangeType mChange;

		#endregion


		#region Constructors

		public ProjectBulletsChangedArgs( eBulletType[] xiType, eBulletChangeType xiChange )
		{
			mBulletType = xiType;
			mChange = xiChange;
		}

		#endregion


		#region Public properties

		public eBulletChangeType Change
		{
			get { return mChange; }
		}

		/// <summary>
		/// Returns the caller's array itself, so edits to its elements show through every holder.
		/// </summary>
		public eBulletType[] TypesChanged
		{
			get { return mBulletType; }
		}

		#endregion
	}
}
