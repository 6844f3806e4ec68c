using System;
using System.Drawing;
using System.Xml.Serialization;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// A bullet point
	/// </summary>
	[Serializable]
	public class Bullet : ProjectDataObjectBase,
        IProjectDataObjectBaseRO,
        IBulletRO,
        IComparable
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public Bullet() : this(Guid.Empty)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xiGuid">Guid to use.</param>
		public Bullet(Guid xiGuid) : base(xiGuid)
		{
            Trace.Trace.Write(eTraceLevel.Method, "Bullet constructor entered");

            // Default colour and a font at the configured default name and bullet size, so a new
            // bullet always has a non-null font and colour to draw with.
            mColour = CustomSettings.Colours.BulletDefaultColour;
            mFont = new TalraBexFont(new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultBulletFontSize));
            // Empty rather than null text, so ToString and CompareTo have a string to work with on
            // a fresh bullet.
            mText = "";

            Trace.Trace.Write(eTraceLevel.Method, "Bullet constructor exited");
        }

        /// <summary>
        /// See base class.
        /// </summary>
        public override string ToString()
        {
            Trace.Trace.Write(eTraceLevel.Method, "Bullet.ToString entered");
            Trace.Trace.Write(eTraceLevel.Method, "Bullet.ToString exited");
            return mText;
        }
		#endregion Constructors

        #region Event Handling
        // This event will be fired when a Bullet is created.  This allows the UI to attach to
        // bullets after they are re-constructed through deserialisation.
        [NonSerialized]
        protected static DataObjectBase.ObjectCreatedEventHandler mOnObjectCreated;

        /// <summary>
        /// On Object Created event
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof(Bullet))]
        [XmlIgnore]
        public static DataObjectBase.ObjectCreatedEventHandler OnObjectCreated
        {
            set { mOnObjectCreated = value; }
            get { return mOnObjectCreated; }
        }

        // Fires the object created event.
        internal void CreateEventFire()
        {
            // Nothing is raised when no handler is attached; the handler is static, so one
            // subscriber receives creation events for every bullet.
            if (OnObjectCreated != null)
            {
                DataObjectCreatedEventArgs eventData = new DataObjectCreatedEventArgs(this);
                OnObjectCreated(this, eventData);
            }
        }
        #endregion


        #region Serialised Attributes

        /// <summary>
        /// The text of this bullet.
        /// </summary>
        public string Text
		{
			get => mText;
			set
			{
				// The old value is captured before assignment so the change event reports both
				// values; the event fires even when the new text equals the old.
				string xiOldValue = mText;
				mText = value;
				ChangeEventFire("Text", xiOldValue, value);
			}
		}

        /// <summary>
        /// The indent level of this bullet.
        /// </summary>
        public int IndentLevel
		{
			get => mIndentLevel;
			set
			{
				int xiOldValue = mIndentLevel;
				mIndentLevel = value;
				ChangeEventFire("IndentLevel", xiOldValue, value);
			}
		}

        /// <summary>
        /// Position in being dragged and dropped
        /// </summary>
        [ContextSpecificPaste(ePasteContext.BulletSortOrder, typeof (Bullet))]
        public int SortOrder
        {
            get => mSortOrder;
            set
            {
                int xiOldValue = mSortOrder;
                mSortOrder = value;
                ChangeEventFire("SortOrder", xiOldValue, mSortOrder);
            }
        }

        /// <summary>
        /// The status is a property to indicate the level of information required to complete the bullet.
        /// </summary>
        public eBrilanixStatus BrilanixStatus
		{
			get => mBrilanixStatus;
			set
			{
				eBrilanixStatus xiOldValue = mBrilanixStatus;
				mBrilanixStatus = value;
				ChangeEventFire("BrilanixStatus", xiOldValue, value);
			}
		}

        /// <summary>
        /// Used for dynamic font changes
        /// </summary>
        [XmlIgnore]
        public Font Font
        {
            get
            {
                Font fon;
                // With the project font in use, only size and style come from this bullet and the
                // name comes from the settings; this branch reads mFont without a null check, so
                // mFont must be set whenever the flag is true.
                if (UseProjectCustomFont)
                {
                    fon = new Font(CustomSettings.Font.DefaultFontName, mFont.Size, mFont.Style);
                }
                else
                {
                    fon = mFont != null ? mFont.Font : null;
                }

                return fon;
            }
            set
            {
                // The flag is decided before mFont is replaced, by comparing the current font with
                // the incoming one. It is true when there is no current font or the two are
                // deep-equal, and false otherwise, so a setter call that changes the font switches
                // the bullet to its own font.
                mUseProjectCustomFont = mFont == null ||
                                        TalraBexFont.DeepEquals(mFont, new TalraBexFont(value));
                // The event reports the old value as a plain Font, or null when no font was set
                // before.
                Font xiOldValue = mFont != null ? mFont.Font : null;
                mFont = new TalraBexFont(value);
                ChangeEventFire("Font", xiOldValue, value);
            }
        }

        /// <summary>
        /// Accessor for the bullet font.
        /// </summary>
        public TalraBexFont TalraBexFont
        {
            get => mFont;
            set
            {
                TalraBexFont xiOldValue = mFont;
                mFont = value;
                ChangeEventFire("TalraBexFont", xiOldValue, value);
            }
        }

		/// <summary>
		/// Indicates whether to use the project-wide font (for this description) or use the
		/// individual font set in this description.
		/// </summary>
		public bool UseProjectCustomFont
		{
            get => mUseProjectCustomFont;
            set => mUseProjectCustomFont = value;
        }

        /// <summary>
        /// The colour of this bullet.
        /// </summary>
        [XmlIgnore]
        public Color Colour
        {
            get
            {
                int intCol = mColour.ToArgb();
                Color c = Color.Empty;
                // Colour.Empty is compared by ARGB value, so any stored colour whose ARGB is zero
                // reads back as the default item text colour rather than the stored value.
                if (intCol == c.ToArgb())
                {
                    return CustomSettings.Colours.DefaultItemText;
                }
                else
                {
                    return mColour;
                }
            }
            set
            {
                Color xiOldValue = mColour;
                mColour = value;
                ChangeEventFire("Colour", xiOldValue, value);
            }
        }

        /// <summary>
        /// Used for serialising only.
        /// </summary>
        public int ColourArgb
        {
            get => mColour.ToArgb();
            // Writes the field directly, so loading a colour from serialised data fires no change
            // event.
            set => mColour = Color.FromArgb(value);
        }

        /// <summary>
        /// The parent of the Bullet.  This is one of ActivityGroup, Project.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Parent, typeof(Bullet))]
        [XmlIgnore]
        public ProjectDataObjectBase Parent
        {
            get => mParent;
            set
            {
                // A relationship update only happens when the parent actually changes; assigning
                // the same parent again does nothing.
                if (value != mParent)
                {
                    UpdateRelationship(eRelationship.BulletHasParent, value);
                }
            }
        }

        /// <summary>
        /// Read-only access to the parent of the Bullet.
        /// </summary>
        [XmlIgnore]
        IProjectDataObjectBaseRO IBulletRO.Parent
        {
            get => mParent;
        }

        /// <summary>
        /// Type of the bullet.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.BulletType, typeof(Bullet))]
        public eBulletType Type
        {
            get => mType;
            set
            {
                eBulletType xiOldValue = mType;
                // Unlike the other setters, no event is raised when the value is unchanged.
                if (value != mType)
                {
                    mType = value;
                    ChangeEventFire("Type", xiOldValue, mType);
                }
            }
        }
		#endregion Serialiased Attributes


		#region Non-Serialised Attributes

        /// <summary>
        /// Does not fire an Update event or perform any other action.
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Bullet))]
        [XmlIgnore]
        public int SortOrderNoUpdate
        {
            get => mSortOrder;
            // Writes the same field as SortOrder but raises no change event, which lets callers
            // renumber many bullets without a burst of notifications.
            set => mSortOrder = value;
        }
        #endregion Non-Serialised Attributes


        #region Raw Relationship Handling
        /// <summary>
        /// Accessor for raw relationship cache.  Derived classes must redeclare and set their own
        /// HybridDictionary.
        /// </summary>
        protected override System.Collections.Specialized.HybridDictionary RelationshipCache
        {
            set => mRelationshipCache = value;
            get => mRelationshipCache;
        }

        /// <summary>
        /// Parent for Bullet is a set relationship
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof (Bullet))]
        [Relationship(eRelationship.BulletHasParent, true)]
        [Obsolete()]
        protected ProjectDataObjectBase ParentInternal
        {
            get => mParent;
            set
            {
                ProjectDataObjectBase oldParent = mParent;
                // mParent is assigned before the checks below, so those checks compare against the
                // new parent and keep the previous one in oldParent.
                mParent = value;

                // Normal and status report bullets are never registered with either helper; only
                // the other types are tracked.
                if (mType != eBulletType.Normal && mType != eBulletType.StatusReportIssue &&
                    mType != eBulletType.StatusReportSummary)
                {
                    // The tests are tried in order. When the current project is the new parent, the
                    // bullet is added to the project helper and, if it left the activity group
                    // helper's parent, also removed from that helper.
                    if (mParent == Interface.Instance.CurrentProject && mParent != oldParent)
                    {
                        BulletHelper.ProjectBulletHelper.AddBullet(this);
                        if (oldParent == BulletHelper.AGDBulletHelper.Parent)
                        {
                            BulletHelper.AGDBulletHelper.RemoveBullet(this);
                        }
                    }
                    else if (mParent == BulletHelper.AGDBulletHelper.Parent && mParent != oldParent)
                    {
                        BulletHelper.AGDBulletHelper.AddBullet(this);
                    }
                    else if (oldParent == BulletHelper.AGDBulletHelper.Parent && mParent != oldParent)
                    {
                        // This branch removes a bullet from the activity group helper when it leaves
                        // that helper's parent for some parent other than the current project.
                        BulletHelper.AGDBulletHelper.RemoveBullet(this);
                    }
                }
            }
        }
        #endregion Raw Relationship  Handling

        #region Subset Creation
        /// <summary>
        /// Return a subset of the bullets.  It includes only the bullets of the given type.
        /// </summary>
        /// <param name="xiBullets">Subset of bullets form this collection.</param>
        /// <param name="xiType">The type of bullet to include.</param>
        /// <returns>IBulletCollectionRO.</returns>
        internal static IBulletCollectionRO SubsetFromCollection(BulletCollection xiBullets, eBulletType xiType)
        {
            BulletCollection subset = new BulletCollection();
            foreach (Bullet bull in xiBullets)
            {
                // Bullets are added in collection order; an empty input or no matching type gives
                // an empty collection, never null.
                if (bull.Type == xiType)
                    subset.Add(bull);
            }
            return subset;
        }

		/// <summary>
		/// Return a subset of bullets of the supplied indent levels.
		/// </summary>
		/// <param name="xiBullets">Subset of bullets form this collection.</param>
		/// <param name="xiStartIndent">Start indent level.</param>
		/// <param name="xiEndIndent">Exclude bullets with indent greater than this.</param>
		/// <returns>IBulletCollectionRO.</returns>
		public static IBulletCollectionRO IndentedBullets(BulletCollection xiBullets, 
			int xiStartIndent, int xiEndIndent)
		{
			Trace.Trace.Write(eTraceLevel.Method, "static Bullet.IndentedBullets entered");
			BulletCollection subset = new BulletCollection();
			foreach (Bullet bull in xiBullets)
			{
				// Both bounds are inclusive: a start of 1 and an end of 2 keep levels 1 and 2. If
				// the start is above the end, the result is empty.
				if (bull.IndentLevel >= xiStartIndent && bull.IndentLevel <= xiEndIndent)
					subset.Add(bull);
			}
			Trace.Trace.Write(eTraceLevel.Method," static Bullet.IndentedBullets exited");
			return subset;
		}
		#endregion Subset Creation


		#region IComparable Members

		/// <summary>
		/// Comparison of bullets is based on their text only.
		/// </summary>
		/// <param name="obj">IComparable object to compare against.</param>
		/// <returns></returns>
		public override int CompareTo(object obj)
		{
            Trace.Trace.Write(eTraceLevel.Method, "Bullet.CompareTo entered");
            // Null text is treated as empty on both sides, so two bullets with null text compare
            // as equal.
            string strLocalText = mText ?? "";

            if (obj is Bullet)
			{
                Trace.Trace.Write(eTraceLevel.Method, "Bullet.CompareTo " + obj);
                Bullet other = (Bullet)obj;
                string strOtherText = other.mText ?? "";
                // Uses culture-sensitive string comparison, so the resulting order can depend on
                // the current culture.
                return strLocalText.CompareTo(strOtherText);
			}
			if (obj is String)
			{
                Trace.Trace.Write(eTraceLevel.Method, "Bullet.CompareTo " + obj);
                string strOtherText = (string)obj;
                // A null string argument is not matched by the 'is String' test, so it reaches the
                // throw below.
                return strLocalText.CompareTo(strOtherText);
			}
			throw new ArgumentException("object is not a Bullet");
		}

		#endregion IComparable Members

		#region Data Members
        [NonSerialized] 
        protected static System.Collections.Specialized.HybridDictionary mRelationshipCache;
        private string mText;
        private int mIndentLevel;
		private eBrilanixStatus mBrilanixStatus;
        private TalraBexFont mFont;
        private bool mUseProjectCustomFont;
        private Color mColour;
        [NonSerialized]
        private ProjectDataObjectBase mParent;
        private eBulletType mType;
        /// <summary>
        /// New bullets start at Int32.MaxValue, so they sort after any bullet that has been given
        /// an explicit position.
        /// </summary>
        private int mSortOrder = Int32.MaxValue;
        #endregion
    }
}
