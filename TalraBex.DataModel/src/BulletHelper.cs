/*
 * Mirrors the bullets of one parent, a Project or an ActivityGroup, and reports adds, removes and
 * edits through ProjectBulletsChanged as the bullet types involved plus a change kind. Setting
 * Parent reloads the list in sort order. After that, handlers hooked on each bullet's destroyed
 * and value-changed events keep the list current. One shared instance follows the current project
 * and another follows the project's PPActivityGroup.
 */
using System;
using System.Collections;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Summary description for BulletHelper.
	/// </summary>
	public class BulletHelper
	{
		private BulletCollection mBullets = new BulletCollection();
		public IBulletCollectionRO Bullets
		{
			get{return (IBulletCollectionRO)mBullets;}
		}
		private IProjectDataObjectBaseRO mParent = null;
		public BulletHelper()
		{
		}

		#region ProjectBulletsChanged Event Handling

		public delegate void ProjectBulletsChangedHandler(object sender, ProjectBulletsChangedArgs args);

		public event ProjectBulletsChangedHandler ProjectBulletsChanged;

		/// <summary>
		/// Raised with a null sender, so handlers must take everything they need from the args.
		/// </summary>
		protected void OnProjectBulletsChanged(ProjectBulletsChangedArgs e)
		{  
			if (ProjectBulletsChanged != null) 
				ProjectBulletsChanged(null, e);
		}

		#endregion

		private static BulletHelper mProjectBulletHelper = null;
		/// <summary>
		/// Each get reassigns Parent to the current project, so a project switch reloads the list.
		/// Repeat gets for the same project keep the list, because the setter ignores an unchanged
		/// value.
		/// </summary>
		public static BulletHelper ProjectBulletHelper
		{
			get
			{
				if (mProjectBulletHelper == null)
				{
					mProjectBulletHelper = new BulletHelper();
					((BulletCollection)mProjectBulletHelper.Bullets).MaintainItemSortOrders = true;
				}

				mProjectBulletHelper.Parent = Interface.Instance.CurrentProject;
				return mProjectBulletHelper;
			}
		}

		private static BulletHelper mAGDBulletHelper = null;
		/// <summary>
		/// Parent is set only when this instance is first created and a project is open then; later
		/// project switches do not re-point it.
		/// </summary>
		public static BulletHelper AGDBulletHelper
		{
			get
			{
				if (mAGDBulletHelper == null)
				{
					mAGDBulletHelper = new BulletHelper();
					if (Interface.Instance.CurrentProject != null)
						mAGDBulletHelper.Parent = Interface.Instance.CurrentProject.PPActivityGroup;
				}

				return mAGDBulletHelper;
			}
		}

		public IProjectDataObjectBaseRO Parent
		{
			get {return mParent;}
			// Any change of parent unhooks and drops all bullets without raising an event.
			// Listeners then hear only AddRange's Add event, or nothing if the new parent has no
			// bullets or is neither a Project nor an ActivityGroup.
			set
			{
				if (mParent != value) // Must check this to avoid infinite loop
				{
					mParent = value;
					ClearBullets();
					if (mParent is Project)
						AddRange(((Project)mParent).Bullets.Sort((IComparer)new BulletSortOrderComparer(true)) as BulletCollection);
					else if (mParent is ActivityGroup)
						AddRange(((ActivityGroup)mParent).Bullets.Sort((IComparer)new BulletSortOrderComparer(true)) as BulletCollection);
				}
			}
		}

		/// <summary>
		/// Accepted only if the bullet's Parent is the very object mirrored here (== on interface
		/// types compares references) and the bullet is not already listed; otherwise nothing
		/// happens and no event is raised.
		/// </summary>
		public void AddBullet(IBulletRO xiBullet)
		{
			if (xiBullet.Parent == Parent)
			{
				if (!mBullets.Contains(xiBullet))
				{
					xiBullet.OnObjectDestroyed += new DataObjectBase.ObjectDestroyedEventHandler(BulletDestroyed);
					xiBullet.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(BulletChanged);
					mBullets.Add(xiBullet);
					OnProjectBulletsChanged(new ProjectBulletsChangedArgs(new eBulletType[] {xiBullet.Type}, eBulletChangeType.Add));
				}
			}
		}

		private void BulletDestroyed(object xiSender, DataObjectDestroyedEventArgs xiArgs)
		{
			if(xiSender is IBulletRO)
				RemoveBullet((IBulletRO)xiSender);
		}

		private void BulletChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs)
		{
			IBulletRO lBullet = xiArgs.UpdatedObject as IBulletRO;
			if (lBullet != null)
			{
				if (lBullet.Parent != Parent)
				{
					// This Bullet has asked to be added to my List but my parent is wrong. Just remove it.
					RemoveBullet(lBullet);
				}
				else
				{
					// Just a change to one of our bullets... simply propagate the event.
					OnProjectBulletsChanged(new ProjectBulletsChangedArgs(new eBulletType[] {lBullet.Type}, eBulletChangeType.Change));
				}
			}
		}

		/// <summary>
		/// Unsubscribing with a new delegate instance works because delegates are equal when they
		/// wrap the same method on the same target. An unlisted bullet is left alone.
		/// </summary>
		public void RemoveBullet(IBulletRO xiBullet)
		{
			if (mBullets.Contains(xiBullet))
			{
				mBullets.Remove(xiBullet);
				xiBullet.OnObjectDestroyed -= new DataObjectBase.ObjectDestroyedEventHandler(BulletDestroyed);
				xiBullet.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(BulletChanged);
				OnProjectBulletsChanged(new ProjectBulletsChangedArgs(new eBulletType[] {xiBullet.Type}, eBulletChangeType.Remove));
			}
		}

		public void ClearBullets()
		{
			foreach (IBulletRO lBullet in mBullets)
			{
				lBullet.OnObjectDestroyed -= new DataObjectBase.ObjectDestroyedEventHandler(BulletDestroyed);
				lBullet.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(BulletChanged);
			}
			mBullets.Clear();
		}

		/// <summary>
		/// Raises one Add event naming each distinct new type: new bullets of types A, A and B give
		/// lTypes {A, B} and a single event. Bullets already listed are skipped. Unlike AddBullet,
		/// this method makes no parent check.
		/// </summary>
		public void AddRange(IBulletCollectionRO xiBullets)
		{
			int lCount = 0;
			if (xiBullets != null && xiBullets.Count > 0)
			{
				ArrayList lTypes = new ArrayList();
				foreach (IBulletRO lBullet in xiBullets)
				{
					if (!mBullets.Contains(lBullet))
					{
						mBullets.Add(lBullet);
						lBullet.OnObjectDestroyed += new DataObjectBase.ObjectDestroyedEventHandler(BulletDestroyed);
						lBullet.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(BulletChanged);
						
						if(!lTypes.Contains(lBullet.Type))
						{
							lTypes.Add(lBullet.Type);
							lCount++;
						}
					}
				}

				if(lCount>0)
					OnProjectBulletsChanged(new ProjectBulletsChangedArgs((eBulletType[])lTypes.ToArray(typeof(eBulletType)), eBulletChangeType.Add));
			}
		}
	}
}
