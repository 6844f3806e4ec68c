using System;
using System.Collections;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.Collections.Root
{
	/// <summary>
	/// A project's root collection: it owns every object of one type in the project, makes new
	/// ones and destroys them. It links nothing, having no parent.
	/// </summary>
	[Serializable]
	public abstract class RootCollectionBase : TalraBexCollectionBase, ITalraBexRootCollection
	{
		protected RootCollectionBase()
		{
		}

		protected RootCollectionBase(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		ProjectDataObjectBase ITalraBexRootCollection.CreateItem(Guid xiGuid)
		{
			return CreateRootItem(xiGuid);
		}

		protected abstract ProjectDataObjectBase CreateRootItem(Guid xiGuid);

		/// <summary>
		/// Unlinks the object from everything it is related to and takes it out of the project.
		/// The dictionary holds, by property, what the object was linked to, so that it can be
		/// put back.
		/// </summary>
		public IDictionary DestroyItem(ProjectDataObjectBase xiItemToDestroy)
		{
			IDictionary lLinked = xiItemToDestroy.DestroyItem();
			Remove(xiItemToDestroy);
			return lLinked;
		}
	}

	[Serializable]
	public class ActivityGroupRootCollection : RootCollectionBase
	{
		public ActivityGroupRootCollection()
		{
		}

		public ActivityGroupRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new ActivityGroup this[int index]
		{
			get { return (ActivityGroup) InnerList[index]; }
		}

		/// <summary>
		/// A new ActivityGroup with the given id, held by the project.
		/// </summary>
		public ActivityGroup CreateItem(Guid xiGuid)
		{
			ActivityGroup lItem = new ActivityGroup(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class SubActivityGroupRootCollection : RootCollectionBase
	{
		public SubActivityGroupRootCollection()
		{
		}

		public SubActivityGroupRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new SubActivityGroup this[int index]
		{
			get { return (SubActivityGroup) InnerList[index]; }
		}

		/// <summary>
		/// A new SubActivityGroup with the given id, held by the project.
		/// </summary>
		public SubActivityGroup CreateItem(Guid xiGuid)
		{
			SubActivityGroup lItem = new SubActivityGroup(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class ContactRootCollection : RootCollectionBase
	{
		public ContactRootCollection()
		{
		}

		public ContactRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new Contact this[int index]
		{
			get { return (Contact) InnerList[index]; }
		}

		/// <summary>
		/// A new Contact with the given id, held by the project.
		/// </summary>
		public Contact CreateItem(Guid xiGuid)
		{
			Contact lItem = new Contact(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class IssueRootCollection : RootCollectionBase
	{
		public IssueRootCollection()
		{
		}

		public IssueRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new Issue this[int index]
		{
			get { return (Issue) InnerList[index]; }
		}

		/// <summary>
		/// A new Issue with the given id, held by the project.
		/// </summary>
		public Issue CreateItem(Guid xiGuid)
		{
			Issue lItem = new Issue(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class ActionPointRootCollection : RootCollectionBase
	{
		public ActionPointRootCollection()
		{
		}

		public ActionPointRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new ActionPoint this[int index]
		{
			get { return (ActionPoint) InnerList[index]; }
		}

		/// <summary>
		/// A new ActionPoint with the given id, held by the project.
		/// </summary>
		public ActionPoint CreateItem(Guid xiGuid)
		{
			ActionPoint lItem = new ActionPoint(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class EventRootCollection : RootCollectionBase
	{
		public EventRootCollection()
		{
		}

		public EventRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new Event this[int index]
		{
			get { return (Event) InnerList[index]; }
		}

		/// <summary>
		/// A new Event with the given id, held by the project.
		/// </summary>
		public Event CreateItem(Guid xiGuid)
		{
			Event lItem = new Event(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class BulletRootCollection : RootCollectionBase
	{
		public BulletRootCollection()
		{
		}

		public BulletRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new Bullet this[int index]
		{
			get { return (Bullet) InnerList[index]; }
		}

		/// <summary>
		/// A new Bullet with the given id, held by the project.
		/// </summary>
		public Bullet CreateItem(Guid xiGuid)
		{
			Bullet lItem = new Bullet(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class TimelineRowRootCollection : RootCollectionBase
	{
		public TimelineRowRootCollection()
		{
		}

		public TimelineRowRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new TimelineRow this[int index]
		{
			get { return (TimelineRow) InnerList[index]; }
		}

		/// <summary>
		/// A new TimelineRow with the given id, held by the project.
		/// </summary>
		public TimelineRow CreateItem(Guid xiGuid)
		{
			TimelineRow lItem = new TimelineRow(xiGuid);
			Add(lItem);
			lItem.CreateEventFire();
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}

	[Serializable]
	public class StatusReportRootCollection : RootCollectionBase
	{
		public StatusReportRootCollection()
		{
		}

		public StatusReportRootCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public new StatusReport this[int index]
		{
			get { return (StatusReport) InnerList[index]; }
		}

		/// <summary>
		/// A new StatusReport with the given id, held by the project.
		/// </summary>
		public StatusReport CreateItem(Guid xiGuid)
		{
			StatusReport lItem = new StatusReport(xiGuid);
			Add(lItem);
			return lItem;
		}

		protected override ProjectDataObjectBase CreateRootItem(Guid xiGuid)
		{
			return CreateItem(xiGuid);
		}
	}
}
