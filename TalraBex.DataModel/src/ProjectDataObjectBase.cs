using System;
using System.ComponentModel;	// TypeConverterAttribute
using System.Reflection;
using System.Linq;
using System.Runtime.Serialization;


using System.Xml.Serialization;


using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Design.Serialization;

using TalraBex.Utils;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using static TalraBex.Constants;

using TalraBex.ConfigLibrary;

using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Comparers;


using TalraBex.DataModel.Objects;

using System.Windows.Forms;

using TalraBex.Language;


namespace TalraBex.DataModel
{
	#region ProjectDataObjectBase Class

	/// <summary>
	/// Abstract class that serves as a base class for all TalraBex data objects
	/// </summary>
	[Serializable]
	public abstract class ProjectDataObjectBase : DataObjectBase, IProjectDataObjectBaseRO, IComparable
	{
        #region Member Variables
        /// <summary>
        /// Values stored by property name
        /// </summary>
        protected Hashtable mPropertyBag;

        /// <summary>
        /// Handler hooked onto child objects to forward their change events
        /// </summary>
        [NonSerialized]
        protected internal ValueChangedEventHandler mChildHandler;

        /// <summary>
        /// Id of this object
        /// </summary>
        [NonSerialized]
        protected int mId;
        #endregion

		#region Constructors(s)
		/// <summary>
		/// Constructor for the ProjectDataObjectBase object
        /// 
        /// This constructor will auto generate an Id if none is specified by the Project
        /// file. 
		/// </summary>
		/// <param name="xiGuid">
		/// The new guid for this instance.  If this guid is System.Guid.Empty, or is null, a new one will be generated.
		/// </param>
        protected ProjectDataObjectBase(Guid xiGuid)
            : base(xiGuid)
        {
            Trace.Write(eTraceLevel.Low, "Enter");

            mChildHandler = new ValueChangedEventHandler(this.ChildOnValueChanged);

            // Code below is used when Serializing/Deserializing
            // and no id is specified in the Project file.
            // Since the constructor is not called when deserializing,
            // we need a way to generate unique ids as we build up
            // the project.
            int nextIdToGenerate = (mHighestId += 1);

            // This method is mainly used when reading in a saved project.  The
            // Id's should be saved in the file
            lock (mIdLookup.SyncRoot)
            {
                // Skips ids already claimed, since a loaded object may have set its id before this
                // constructor runs; mHighestId is static, so every id given out here is above all
                // earlier ones.
                while (mIdLookup.ContainsKey(nextIdToGenerate))
                {
                    nextIdToGenerate = (mHighestId += 1);
                }

                // Goes through the Id setter so the id is registered in mIdLookup and mHighestId
                // stays at or above it.
                this.Id = nextIdToGenerate;
            } // lock

            Trace.Write(eTraceLevel.Low, "Exit");
        }
        #endregion

        #region Private/Protected Methods
        /// <summary>
        /// Highest Id handed out so far.
        /// </summary>
        [NonSerialized]
        protected static int mHighestId = 0;

        /// <summary>
        /// List of Id's.
        /// 
        /// Will be used like a dictionary.  The key is the Id, and the value is 
        /// the ProjectDataObject
        /// </summary>
		private static Hashtable mIdLookup = new Hashtable();

        /// <summary>
        /// There was a bug - since fixed - that allowed 2 objects to share the same ID.  When
        /// that happens the first object loaded gets the key in mIdLookup, the others just
        /// sit there out of sight.  This means that objects can get lost in the hierarchy.
        /// 
        /// We don't want to show this warning every time a project is open so we just show 
        /// it once and then set this flag.
        /// 
        /// Just one instance across all instances of the class.
        /// </summary>
        private static bool mShowCorruptFileWarning = true;

        protected abstract HybridDictionary RelationshipCache
        {
            get;
            set;
        }

        /// <summary>
        /// This method returns the PropertyInfo for a relationship
        /// 
        /// eRelationship must be of a type corresponding to derived type
        /// 
        /// </summary>
        /// <param name="xiRelationship">The relationship to find</param>
        /// <returns>
        /// The target PropertyInfo
        /// If nothing was found, null is returned (this happens for getting a relationship not supported by the derived type)
        /// </returns>
        public PropertyInfo GetMatchingProperty(eRelationship xiRelationship)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            PropertyInfo target = null;

            // populate the cache if it isn't already done
            if (RelationshipCache == null)
            {
                this.PopulateRelationshipCache();
            }

            target = RelationshipCache[xiRelationship] as PropertyInfo;

            Trace.Write(eTraceLevel.Low, "exit");
            return target;
        }





        /// <summary>
        /// This method updates a relationship between 2 ProjectDataObject's
        /// 
        /// If the relationship is between single items, a relationship link is created
        /// on each PDO instance specified in the parameter list
        /// 
        /// If the relationship is between an item, and a collection (of N), the item is
        /// added to each item in the collection
        /// 
        /// If the relationship is a collection, a link is created for each item in the
        /// collection
        /// 
        /// If the target PDO does not have an opposing property, linking is a NOP
        /// </summary>
        /// <param name="xiRelationship">The Relationship to create</param>
        /// <param name="xiValue">The ProjDataObject to link</param>
        /// <exception cref="ArgumentException">if relationship does not exist in object</exception>
        /// <exception cref="DataModelException">if there is a failure updating the model</exception>
        /// <exception cref="DataModelCorruptException">if there is a failure updating the model, and the model cannot be recovered</exception>
        public void UpdateRelationship(eRelationship xiRelationship, ProjectDataObjectBase xiValue)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            // all objects need this version of the call
            this.UpdateRelationship(xiRelationship, xiValue, false);

            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method updates a relationship between 2 ProjectDataObject's, allowing the ability
        /// to force the update, even when the value has not changed
        /// 
        /// If the relationship is between single items, a relationship link is created
        /// on each PDO instance specified in the parameter list
        /// 
        /// If the relationship is between an item, and a collection (of N), the item is
        /// added to each item in the collection
        /// 
        /// If the relationship is a collection, a link is created for each item in the
        /// collection
        /// </summary>
        /// <param name="xiRelationship">The Relationship to create</param>
        /// <param name="xiValue">The ProjDataObject to link</param>
        /// <param name="xiForceIfSameValue">Flag to force the update, even if the value has not changed</param>
        /// <exception cref="ArgumentException">if relationship does not exist in object</exception>
        /// <exception cref="DataModelException">if there is a failure updating the model</exception>
        /// <exception cref="DataModelCorruptException">if there is a failure updating the model, and the model cannot be recovered</exception>
        public void UpdateRelationship(eRelationship xiRelationship, ProjectDataObjectBase xiValue, bool xiForceIfSameValue)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            PropertyInfo info = this.GetMatchingProperty(xiRelationship);
            ProjectDataObjectBase oldValue = null;


            if (info != null)
            {
                // don't allow collections to be updated this way
                if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)) ||
                    info.PropertyType == typeof(TalraBexCollectionBase))
                {
                    throw new ArgumentException("Relationship Update only valid on single items, not collections: " + xiRelationship.ToString(), "xiRelationship");
                } // if
                // If this is a ProjectDataObject property, 
                // check to see if the property really changed
                // If it did,
                // a: set the new value
                // b: sever the old relationship
                // c: set the new relationship
                else if (info.PropertyType.IsSubclassOf(typeof(ProjectDataObjectBase)) ||
                    info.PropertyType == typeof(ProjectDataObjectBase))
                {
                    oldValue = info.GetValue(this, null) as ProjectDataObjectBase;
                    // xiForceIfSameValue lets RecreateRelationships rebuild the opposing link even
                    // when this side already holds the value.
                    if (oldValue != xiValue || xiForceIfSameValue)
                    {
                        // The property is set before the opposing links are touched; each failure
                        // path puts oldValue back so this side never keeps a half-made link.
                        info.SetValue(this, xiValue, null);
                        try
                        {
                            // remove link from opposing object
                            if (oldValue != null)
                            {
                                // Unlinks the old target first; if that throws, only this property
                                // has changed, so restoring it is enough and the error is a
                                // recoverable DataModelException.
                                oldValue.DeleteLink(xiRelationship, this);
                            }
                        }
                        catch (Exception generalException)
                        {
                            info.SetValue(this, oldValue, null);
                            throw new DataModelException(eExceptionSeverity.NoYes,
                                "Unable to update relationship: " + xiRelationship.ToString(),
                                generalException);
                        }

                        try
                        {
                            // add link to opposing object
                            if (xiValue != null)
                            {
                                xiValue.AddLink(xiRelationship, this);
                            }
                        }
                        catch (Exception)
                        {
                            // Adding the new link failed after the old link was removed, so both
                            // the property and the old opposing link are restored; if that restore
                            // also fails the model is reported as corrupt.
                            try
                            {
                                // either the project is already corrupt, or the input field eRelationship was of the wrong type
                                // reset the invalid property
                                info.SetValue(this, oldValue, null);
                                // attempt to reset the relationship
                                if (oldValue != null)
                                {
                                    oldValue.AddLink(xiRelationship, this);
                                }
                            }
                            catch (Exception generalExceptionCorrupt)
                            {
                                // previous project file corruption?  xiValue not of the right type? Or is this a problem recovering?
                                throw new DataModelCorruptException(eExceptionSeverity.FatalNo,
                                    "Unable to update relationship: " + xiRelationship.ToString(),
                                    generalExceptionCorrupt);
                            } // catch

                            // Rethrows the original failure once the restore has worked.
                            throw;
                        } // catch
                    } // if
                } // else if
                
                // check event first, check object change second
                if (this.OnValueChanged != null && oldValue != xiValue)
                {
                    try
                    {
                        this.OnValueChanged(this, new DataObjectUpdatedEventArgs(this,
                                                                                 this.GetMatchingProperty(xiRelationship).Name,
                                                                                 oldValue,
                                                                                 xiValue));
                    }
                    catch (Exception generalException)
                    {
                        throw new DataModelException(eExceptionSeverity.FatalNo,
                            "Unable to execute OnValueChanged event",
                            generalException);
                    }
                }
            } // if

            Trace.Write(eTraceLevel.Low, "exit");



            // cannot create opposing link here, because we wont be able to determine the target types
            // so that would only be possible if we had an enum in both directions....
            return;
        }

        /// <summary>
        /// This method saves the value in the local object
        /// This also assumes that the specified property did not exist before this method is called.
        /// </summary>
        /// <param name="xiPropertyName">The name of the property being set</param>
        /// <param name="xiValue">The new value of the property</param>
        protected void AddValueToPropertyBag(string xiPropertyName, object xiValue)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            this.mPropertyBag[xiPropertyName] = xiValue;

            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method adds a link of the given relationship to the target (calling) object to the 
        /// supplied parameter list.  A link to opposing relationship will be made for the xiObjectToAdd
        /// object.
        /// 
        /// Target nature (collection vs. items) is determined by the eRelationship value
        /// </summary>
        /// <param name="xiRelationship">The target relationship to create</param>
        /// <param name="xiObjectToAdd">The ProjectDataObject to link</param>
        /// <exception cref="DataModelException">If there is an error while updating the link</exception>
        protected internal void AddLink(eRelationship xiRelationship, ProjectDataObjectBase xiObjectToAdd)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            System.Reflection.PropertyInfo info = this.GetMatchingProperty(xiRelationship);

            if (info != null)
            {
                // we should add it in if this is a collection
                if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)) ||
                    info.PropertyType == typeof(TalraBexCollectionBase))
                {
                    TalraBexCollectionBase coll = info.GetValue(this, null) as TalraBexCollectionBase;
                    if (coll != null)
                    {
                        // The Contains check keeps a repeated link from adding the same object
                        // twice, so links can be rebuilt more than once.
                        if (!coll.Contains(xiObjectToAdd))
                        {
                            coll.Add(xiObjectToAdd);
                        }
                    }
                }
                // we should add it in if this is a single item, and it is not already there
                else if (info.PropertyType.IsSubclassOf(typeof(ProjectDataObjectBase)) ||
                    info.PropertyType == typeof(ProjectDataObjectBase))
                {
                    ProjectDataObjectBase currentValue = info.GetValue(this, null) as ProjectDataObjectBase;
                    // Calling UpdateRelationship only on a real change stops the two sides from
                    // calling each other without end, since UpdateRelationship calls AddLink back
                    // on the opposing object.
                    if (currentValue != xiObjectToAdd)
                    {
                        this.UpdateRelationship(xiRelationship, xiObjectToAdd);
                    }
                }
            }
            else
            {
                // A missing relationship here means the type has no property tagged for it, which
                // is a coding error rather than bad data.
                throw new DataModelException(eExceptionSeverity.NoYes, "Relationship " + xiRelationship.ToString() + " not found on object? This is a program error.  Target type: " + this.GetType());
            }


            // do this now, else the event fired on one object will have a different
            // post state equal to the opposing object (since we're linking these things
            // together, the properties at the end will reflect the exception...).
            if (this.OnValueChanged != null)
            {
                try
                {
                    this.OnValueChanged(this, 
                                        new DataObjectUpdatedEventArgs(xiObjectToAdd,
                                                                       this.GetMatchingProperty(xiRelationship).Name,
                                                                       null,
                                                                       xiObjectToAdd));
                }
                catch (Exception generalException)
                {
                    throw new DataModelException(eExceptionSeverity.NoYes,
                        "Unable to execute OnValueChanged event",
                        generalException);
                }
            }

            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method removes from the target object (mechanism to find the object is specified in 
        /// the target eRelationship) the supplied parameter list.
        /// </summary>
        /// <param name="xiRelationship">The target relationship to delete</param>
        /// <param name="xiObjectToDelete">The ProjectDataObject to unlink</param>
        protected internal void DeleteLink(eRelationship xiRelationship, 
                                           ProjectDataObjectBase xiObjectToDelete)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            System.Reflection.PropertyInfo info = this.GetMatchingProperty(xiRelationship);

            if (info != null)
            {
                // we should remove it here if it was found
                if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)) ||
                    info.PropertyType == typeof(TalraBexCollectionBase))
                {
                    TalraBexCollectionBase coll = info.GetValue(this, null) as TalraBexCollectionBase;
                    if (coll != null)
                    {
                        if (coll.Contains(xiObjectToDelete))
                        {
                            //  unHook the child handler for remove objects
                            coll.Remove(xiObjectToDelete);
                            // The child handler is unhooked only when the object was really in the
                            // collection, so objects never linked are left alone.
                            xiObjectToDelete.OnValueChanged -= mChildHandler;
                        }
                    }
                }
                // we should remove it if it was set to this object
                else if (info.PropertyType.IsSubclassOf(typeof(ProjectDataObjectBase)) ||
                    info.PropertyType == typeof(ProjectDataObjectBase))
                {
                    ProjectDataObjectBase currentValue = info.GetValue(this, null) as ProjectDataObjectBase;
                    // Only clears the property when it points at the object being unlinked, so a
                    // link already moved to another object is kept.
                    if (currentValue == xiObjectToDelete)
                    {
                        this.UpdateRelationship(xiRelationship, null);
                    }
                }
            }

            // GetMatchingProperty gives null when this type lacks the relationship, and then the
            // Name lookup below throws.
            if (this.OnValueChanged != null)
            {
                this.OnValueChanged(this,
                                    new DataObjectUpdatedEventArgs(this,
                                                                   this.GetMatchingProperty(xiRelationship).Name,
                                                                   xiObjectToDelete,
                                                                   null));
            } // if
            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method searches its own relationship cache, and calls each opposing object to also
        /// update their relationship cache.
        /// </summary>
        protected internal void RecreateRelationships()
        {
            Trace.Write(eTraceLevel.Low, "enter");

            // populate the cache if it isn't already done
            if (RelationshipCache == null)
            {
                this.PopulateRelationshipCache();
            }

            // Collection relationships are rebuilt from the far side, with each member linking
            // back to this object.
            foreach (eRelationship relationship in RelationshipCache.Keys)
            {
                PropertyInfo info = (PropertyInfo)RelationshipCache[relationship];
                // note the forceupdate bit in this logic - we need to update the target PDO, even if the value has
                // not changed - this is to enforce a set of rules, that may not be enforced in the PDO until after
                // recreation is attempted (which is very common between bullets (which hold an xref) and reports,
                // which hold their own collection of bullets.
                if (info.PropertyType.IsSubclassOf(typeof(ProjectDataObjectBase)) ||
                    info.PropertyType == typeof(ProjectDataObjectBase))
                {
                    this.UpdateRelationship(relationship, info.GetValue(this, null) as ProjectDataObjectBase, true);
                }
                else
                {
                    TalraBexCollectionBase coll = info.GetValue(this, null) as TalraBexCollectionBase;
                    if (coll != null)
                    {
                        for (int i = 0; i < coll.Count; i++)
                        {
                            coll[i].UpdateRelationship(relationship, this, true);
                        }
                    }
                }
            } // foreach

            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method populates the relationship cache in this instance of the object, for use by
        /// this and other routines.  This also checks for duplicate relationship usage within an instance
        /// of this object.
        /// </summary>
        /// <exception cref="DataModelCorruptException">If the cache cannot be built.  This is likely due to code corruption.</exception>
        protected void PopulateRelationshipCache()
        {
            Trace.Write(eTraceLevel.Low, "enter");

            // Keys are eRelationship values; each must map to exactly one property within a type.
            HybridDictionary xRelations = new HybridDictionary(/* we never know how many, don't bother */);

            // search all properties, looking for valid relationship objects
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | 
                                                                     BindingFlags.NonPublic | 
                                                                     BindingFlags.Instance);

            foreach (PropertyInfo info in properties)
            {
                object[] foundAttributes = info.GetCustomAttributes(typeof(RelationshipAttribute), true);
                foreach (RelationshipAttribute ra in foundAttributes)
                {
                    // A relationship tagged on two properties could not be resolved to a single
                    // property, so it is treated as fatal.
                    if (xRelations.Contains(ra.Relationship))
                    {
                        throw new DataModelCorruptException(eExceptionSeverity.FatalNo,
                            "An eRelationship value was repeated within an object: " + ra.Relationship.ToString() + " in object type: " + this.GetType().ToString());
                    } // if

                    xRelations.Add(ra.Relationship, info);
                } // foreach
            } // foreach

            this.RelationshipCache = xRelations;
            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This recursive method searches all relationships (properties) of the given object for 
        /// a ProjectDataObject instance.  If a property is set, the method is called recursively
        /// on that target object.
        /// 
        /// Do not call this method if xiProject is null, however all method calls will protect against
        /// a null value.
        /// </summary>
        /// <param name="xiProject">The target Project file</param>
        /// <param name="xiStack">A parameter stack used to make sure we don't enter a circular reference</param>
        protected virtual void AddSubtreeToRoot(Project xiProject, Stack xiStack)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            // The stack holds the current path only, so a cycle is cut while an object reached by
            // two routes is still visited each time; the root Contains check keeps it from being
            // added twice.
            if(!xiStack.Contains(this))
            {
                xiStack.Push(this);

                // Children are visited before this object is added to its root collection, so the
                // deepest objects reach their roots first.
                if (RelationshipCache == null)
                {
                    this.PopulateRelationshipCache();
                }

                foreach (eRelationship relation in RelationshipCache.Keys)
                {
                    PropertyInfo info = RelationshipCache[relation] as PropertyInfo;
                    if (info != null)
                    {
                        object validateObject = info.GetValue(this, null);

                        TalraBexCollectionBase coll = validateObject as TalraBexCollectionBase;
                        if(coll != null)
                        {
                            foreach(ProjectDataObjectBase target in coll)
                            {
                                target.AddSubtreeToRoot(xiProject, xiStack);
                            } // foreach
                        } else 
                        {
                            ProjectDataObjectBase targetPDO = validateObject as ProjectDataObjectBase;
                            if(targetPDO != null)
                            {
                                targetPDO.AddSubtreeToRoot(xiProject, xiStack);
                            } // if targetPDO != null
                        } // else validateObject != null
                    } // if info != null
                } // foreach relations

                // add this object to the project's root collection for its type
                ITalraBexRootCollection ourRoot = xiProject.RootCollectionFromType(this.GetType());
                // A null root means the project keeps no root collection for this type, and the
                // object is then skipped.
                if (ourRoot != null && !((TalraBexCollectionBase)ourRoot).Contains(this))
                {
                    ourRoot.Add(this);
                }

                // we need to pop ourself off the stack, because we've already searched this node
                // in the tree.
                xiStack.Pop();
            } // if !xiStack.Contains

            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method destroys the calling instance of the
        /// object in the ProjectDataObject data model.
        /// </summary>
        protected internal IDictionary DestroyItem()
        {
            Trace.Write(eTraceLevel.Low, "Enter");

            HybridDictionary allLinkedObjects = new HybridDictionary();

            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public |
                                                                      BindingFlags.NonPublic |
                                                                      BindingFlags.Instance);

            // The clone keeps the original links so they can be rebuilt if destroying fails
            // partway.
            ProjectDataObjectBase aClone = this.Clone();

            try
            {
                for (int i = 0; i < properties.Length; ++i)
                {
                    PropertyInfo info = properties[i];

                    if (info.PropertyType.IsSubclassOf(typeof(ProjectDataObjectBase)) ||
                        info.PropertyType == typeof(ProjectDataObjectBase))
                    {
                        RelationshipAttribute[] foundAttributes = info.GetCustomAttributes(typeof(RelationshipAttribute), true) as RelationshipAttribute[];
                        if (foundAttributes.Length > 0)
                        {
                            // Records the linked object before UpdateRelationship clears the
                            // property, so callers get what used to be linked.
                            if (allLinkedObjects[info] == null)
                            {
                                allLinkedObjects[info] = info.GetValue(this, null);
                            } // if
                            // Only the first RelationshipAttribute is cleared even though more
                            // than one may be present.
                            this.UpdateRelationship(foundAttributes[0].Relationship, null);
                        } // if
                    }
                    else if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)) ||
                              info.PropertyType == typeof(TalraBexCollectionBase))
                    {
                        TalraBexCollectionBase coll = info.GetValue(this, null) as TalraBexCollectionBase;
                        if (coll != null)
                        {
                            // Builds an empty collection of the same type, using a constructor
                            // taking a relationship and one more argument, to hold a copy of the
                            // members before the original is emptied.
                            TalraBexCollectionBase saveOff2 = coll.GetType().InvokeMember(string.Empty, 
                                                                                          BindingFlags.CreateInstance,
                                                                                          null,
                                                                                          null,
                                                                                          new object[] { eRelationship.Null, null }) as TalraBexCollectionBase;
                            saveOff2.AddRange(coll);
							allLinkedObjects[info] = saveOff2;

                            coll.RemoveAll();
                            coll.DeleteParentLink();
                        } // if
                    } // else if
                } // for
                this.DestroyEventFire();
            } // try
            catch (Exception destroyException)
            {
                try
                {
                    // On failure this object gets a fresh guid and the clone takes the old one,
                    // then the clone rebuilds the links; if that also fails the model is reported
                    // as corrupt.
                    Guid oldGuid = this.Guid;

                    this.ForceNewGuid(System.Guid.NewGuid());
                    aClone.ForceNewGuid(oldGuid);
					aClone.RecreateRelationships();
                } // try
                catch (Exception)
                {
                    throw new DataModelCorruptException(eExceptionSeverity.FatalNo, "Unable to destroy object: " + this.GetType().ToString(), destroyException);
                } // catch

                throw new DataModelException(eExceptionSeverity.NoYes, "Unable to destroy object: " + this.GetType().ToString(), destroyException);
            } // catch

            Trace.Write(eTraceLevel.Low, "Exit");
            return allLinkedObjects;
        }

        public static void ResetUDSOs(ITalraBexCollectionBaseRO xiObjectCollection,
                                      FieldInfo xiTargetProperty,
                                      string xiEventChangeName)
        {
            // Numbers the items 0, 1, 2 … in enumeration order; xiEventChangeName is not used and
            // no change events fire.
            int i = 0;
            foreach (IProjectDataObjectBaseRO obj in xiObjectCollection)
            {
                xiTargetProperty.SetValue(obj, i++);
            }
        }

        /// <summary>
        /// This method updates UDSO numbers in the target relationship (specified in the parameters 
        /// passed), and handles linking and unlinking of other PDO instances in the supplied collection
        /// </summary>
        /// <param name="xiObjectCollection">A collection of IDataObjectRO objects</param>
        /// <param name="xiObjectAdded">
        /// The object that was just added (not necessarily at the end of the list), if Count+1 == xiValue, else null if nothing was added.
        /// This is the object at xiValue - 1 that will have no changes
        /// </param>
        /// <param name="xiValue">The UDS value of the currently modifying object</param>
        /// <param name="xiOldValue">The original UDS value of the currently modifying object</param>
        /// <param name="xiTargetProperty">The target Property Info (use member variable member)</param>
        /// <param name="xiEventChangeName">The event change name (eProperty from the member object)</param>
        /// <returns>
        /// The corrected UDS number (after the previously incorrect number was passed into this method.
        /// </returns>
        protected static int UpdateUDSOs(ITalraBexCollectionBaseRO xiObjectCollection, 
                                         ProjectDataObjectBase xiObjectAdded,
                                         int xiValue, 
                                         int xiOldValue, 
                                         FieldInfo xiTargetProperty, 
                                         string xiEventChangeName)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            int returnValue = xiValue;

            if (xiTargetProperty != null)
            {
                int highestValue = int.MinValue;
                int lowestValue = int.MaxValue;

                foreach (ProjectDataObjectBase obj in xiObjectCollection)
                {
                    if (obj != xiObjectAdded)
                    {
                        int objValue = (int)xiTargetProperty.GetValue(obj);
                        int objNextValue = objValue;

                        // Moving an item from xiOldValue down the list to xiValue shifts those in
                        // between up by one; e.g. old 2, new 5 turns 3,4,5 into 2,3,4.
                        if (objValue > xiOldValue && objValue <= xiValue)
                        {
                            int oldValue2 = objValue;
                            //decrement UDSO value

                            xiTargetProperty.SetValue(obj, (objValue - 1));

                            obj.ChangeEventFire(xiEventChangeName, oldValue2, (int)xiTargetProperty.GetValue(obj));
                            objNextValue = (objValue - 1);
                        } // if
                        else if (objValue < xiOldValue && objValue >= xiValue)
                        {
                            int oldValue2 = objValue;
                            //increment UDSO value

                            xiTargetProperty.SetValue(obj, objValue + 1);

                            obj.ChangeEventFire(xiEventChangeName, oldValue2, (int)xiTargetProperty.GetValue(obj));
                            objNextValue = (objValue + 1);
                        } // else if

                        if (objNextValue > highestValue)
                        {
                            highestValue = objNextValue;
                        } // if

                        if (objNextValue < lowestValue)
                        {
                            lowestValue = objNextValue;
                        } // if
                    } // if
                } // foreach

                // Clamps the result to one past either end, so with others at 1..4 a requested 9
                // becomes 5 and a requested -3 becomes 0; with no other items the bounds stay at
                // the int limits and xiValue comes back unchanged.
                if (lowestValue <= highestValue && returnValue > highestValue)
                {
                    returnValue = (highestValue + 1);
                }
                else if (lowestValue <= highestValue && returnValue < lowestValue)
                {
                    returnValue = (lowestValue - 1);
                }
            }
            Trace.Write(eTraceLevel.Low, "exit");

            return returnValue;
        }

        public virtual ProjectDataObjectBase Clone()
        {
            Trace.Write(eTraceLevel.Low, "Enter");

            // A shallow copy, so the clone shares mPropertyBag and the collection objects with
            // this object.
            ProjectDataObjectBase aClone = (ProjectDataObjectBase)this.MemberwiseClone();
            // kludge - but this will allow us to 
            // not conflict when adding clone back into a collection
            // where the instances are compared with the Guid/Value scheme
            aClone.ForceNewGuid(System.Guid.NewGuid());
            Trace.Write(eTraceLevel.Low, "Exit");
            return aClone;
        }

        /// <summary>
        /// This method sorts the target collection, in ascending order.
        /// 
        /// The target collection is always the opposing end of the specified relationship,
        /// NOT the calling object collection (which is nonsensical in this data model).
        /// 
        /// So why do I pass in this comparer if the Relationship will always be enough?  Because
        /// I may want to change my sort criteria to a different comparison method, while not
        /// really changing the sorting algorithm at all (which this discards; it calls the
        /// TalraBexCollectionBase's Sort method).
        /// </summary>
        /// <param name="xiComparer">The relationship that describes where to get the opposing collection</param>
        protected internal void Sort(TalraBexCollectionComparer xiComparer)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            // GetMatchingProperty gives null for a relationship this type lacks, which makes the
            // next line throw.
            PropertyInfo info = this.GetMatchingProperty(xiComparer.Relationship);

            // only collections can be sorted
            if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)) ||
                info.PropertyType == typeof(TalraBexCollectionBase))
            {
                TalraBexCollectionBase coll = info.GetValue(this, null) as TalraBexCollectionBase;
                // Sort and Filter return a collection that is written back, so the property ends
                // up holding the returned instance.
                coll = coll.Sort(xiComparer);
                info.SetValue(this, coll, null);
            }

            Trace.Write(eTraceLevel.Low, "exit");
        }

        /// <summary>
        /// This method will remove any elements from the collection, that does not pass the 
        /// specified filter.
        /// </summary>
        /// <param name="xiFilter">The TalraBexCollectionFilter object that defines how to filter the supplied collection</param>
        protected internal void Filter(TalraBexCollectionFilter xiFilter)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            PropertyInfo info = this.GetMatchingProperty(xiFilter.Relationship);

            // only collections can be filtered
            if (info.PropertyType.IsSubclassOf(typeof(TalraBexCollectionBase)) ||
                info.PropertyType == typeof(TalraBexCollectionBase))
            {
                TalraBexCollectionBase coll = info.GetValue(this, null) as TalraBexCollectionBase;
                coll = coll.Filter(xiFilter);
                info.SetValue(this, coll, null);
            }

            Trace.Write(eTraceLevel.Low, "exit");
        }
        #endregion
        public void ValueChangedHandlerAdd(ValueChangedEventHandler xiHandler)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            this.OnValueChanged = (ValueChangedEventHandler)System.Delegate.Combine(this.OnValueChanged, xiHandler);

            Trace.Write(eTraceLevel.Low, "enter");
        }

        #region Misc. Routines
        protected static DateTime DateTimeFromString(string xiStringDate)
        {
            Trace.Write(eTraceLevel.Low, "enter");
            Trace.Write(eTraceLevel.Low, "exit");
            // Expects at least eight digits, year then month then day, as in 20240131; shorter or
            // non-numeric input throws.
            return new DateTime(int.Parse(xiStringDate.Substring(0, 4)),
                                int.Parse(xiStringDate.Substring(4, 2)),
                                int.Parse(xiStringDate.Substring(6, 2)));
        } // DateTimeFromString

        protected static string StringFromDateTime(DateTime xiDate)
        {
            Trace.Write(eTraceLevel.Low, "enter");
            Trace.Write(eTraceLevel.Low, "exit");
            return xiDate.ToString(eDateEdit.DateTimeFormat);
        } // StringFromDateTime
        #endregion



        public void ValueChangedHandlerRemove(ValueChangedEventHandler xiHandler)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            this.OnValueChanged = (ValueChangedEventHandler)System.Delegate.Remove(this.OnValueChanged, xiHandler);

            Trace.Write(eTraceLevel.Low, "exit");
        }

        #region Routines
        protected void ChildOnValueChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.Low, "enter");
            if (OnValueChanged != null)
            {
                // Appends this object to the end of the chain, so the chain runs from the object
                // that changed out to the outermost listener.
                DataObjectBase[] oNewObjectChain = new DataObjectBase[xiArgs.ObjectChain.Length + 1];
                xiArgs.ObjectChain.CopyTo(oNewObjectChain, 0);
                oNewObjectChain[xiArgs.ObjectChain.Length] = this;

                DataObjectUpdatedEventArgs oArgs = new DataObjectUpdatedEventArgs(oNewObjectChain,
                                                                                    xiArgs.PropertyName,
                                                                                    xiArgs.OldValue,
                                                                                    xiArgs.NewValue);
                OnValueChanged(this, oArgs);
            }//if
            Trace.Write(eTraceLevel.Low, "exit");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id of this object, used in look up
        /// </summary>
        [ContextSpecificPaste(ePasteContext.Ignore, typeof(ProjectDataObjectBase))]
        public int Id
        {
            get
            {
                return this.mId;
            }
            set
            {
                int oldId = this.mId;
                bool eventFire = false;
				bool isDuplicateIdInList = false;
                bool isCorruptId = false;

                if (this.mId != value)
                {
                    object dummyValue;

                    lock (mIdLookup.SyncRoot)
                    {
						// A key held by another object means a duplicate id, which leaves this
						// object unregistered under it and mId unchanged, unless both are report
						// milestones, which share the id; the ContainsKey result is kept
						// because the indexer alone gives null for both a missing key and a null
						// value.
						isDuplicateIdInList = mIdLookup.ContainsKey(value);
						dummyValue = mIdLookup[value];

                        // we need to remove the old id 1st, and add the new one 2nd.  These 2 ops are BOTH required (we CANNOT just
                        // call Set[old,new]
                        if (isDuplicateIdInList && dummyValue != this)
                        {
                            //allow to share mIds
                            //it's okay for report milestones to match each other
                            if (!(this is ReportMilestone && dummyValue is ReportMilestone))
                            {
                                isCorruptId = true;
                            }
                            else
                            {
                                // The id stays registered to the other milestone; this one takes
                                // it and gives up its own.
                                mIdLookup.Remove(mId);
                                mId = value;
                            }
                        } // if
                        else
                        {
                            // Removing the old key before adding the new one is required, because
                            // Hashtable.Add throws on a key that already exists; mIdLookup then
                            // holds each object under its current id only.
                            mIdLookup.Remove(mId);
                            mId = value;
                            mIdLookup.Add(mId, this);
                            eventFire = true;
                        } // else
                    } // lock
                }

                if (isCorruptId)
                {
                    // The warning is shown at most once until ClearIdCache resets the flag, and
                    // never when either object is a Bullet.
                    if (mShowCorruptFileWarning &&
                        !(this is Bullet) &&
                        !(mIdLookup[value] is Bullet))
                    {
                        MessageBox.Show(StringCache.Instance[MamConstants.MSG_PROJECT_REPLANLEVELERROR]);
                        mShowCorruptFileWarning = false;
                    } // if
                } // if
                else
                {
                    // Keeps mHighestId at or above every id accepted, so the constructor never
                    // hands out an id loaded from a file.
                    mHighestId = mId >= mHighestId ? mId : mHighestId;

                    //we may be adding the item to the model for the first time, only fire the event
                    //if this is a pre-existing object
                    if (eventFire)
                    {
                        // Fires only when the id really changed and was registered; a rejected
                        // duplicate raises no event.
                        this.ChangeEventFire(eProperty.Id.ToString(), oldId, this.mId);
                    } // if
                }
            }
        }

        #endregion



        public PropertyInfo GetPropertyInfo(eRelationship xiRelationship)
        {
            Trace.Write(eTraceLevel.Low, "enter");

            Trace.Write(eTraceLevel.Low, "exit");

            // Unlike GetMatchingProperty this does not build the cache, so it throws while
            // RelationshipCache is still null.
            return this.RelationshipCache[xiRelationship] as PropertyInfo;
        }

        public static void ClearIdCache()
        {
            // Also resets the counter and the one-time warning, so a newly opened project starts
            // numbering from 1 and can warn again.
            mIdLookup.Clear();
            mHighestId = 0;
            mShowCorruptFileWarning = true;
        }

		#region IComparable Members

		public abstract int CompareTo(object obj);

		#endregion
	} // class ProjectDataObjectBase
	#endregion



} // namespace
