/*
 * Abstract base for grid column helpers that tie each grid column, named by eColumnName, to a
 * chain of reflected properties read from a row's data object. Subclasses supply the chains,
 * bullet types, row and parent types and command properties through the abstract members, and the
 * constructor calls SetUpColumnInfoTables to fill the tables. PopulateDataSource and
 * RefreshDataSource turn each data source column key into an eColumnName and fill the cell through
 * CellValue, which follows the chain from the row's object. Filter lists and filter conditions are
 * chosen from the type at the chain's end, and UpdateBulletCollection turns a new bullet list into
 * destroy and change event arguments.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;

using TalraBex.Utils.Trace;
using static TalraBex.DataModel.UIState.GridControlState;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel;
using TalraBex.ControlLib.Events;
using TalraBex.Pagination;
using TalraBex.Common;
using TalraBex.Language;

namespace TalraBex.ControlLib.Grid
{

	public abstract class GridBaseColumnHelper 
	{
		/// <summary>
		/// Maps an eColumnName to the eBulletType of a bullet column; UpdateBulletCollection
		/// handles only columns present here.
		/// </summary>
		protected Hashtable mBulletTypes;
		/// <summary>
		/// Maps an eColumnName to a PropertyInfo array, the chain UpdateBulletCollection walks to
		/// reach a bullet collection from the parent object.
		/// </summary>
		protected Hashtable mColumnInfo;
		protected Hashtable mColumnInfoParent;

		/// <summary>
		/// Selects which chain ColumnPropertyInfoArray returns for a column: the one ending at the
		/// cell's value or the one ending at its parent object; ChildPropertyInfo compares the two.
		/// </summary>
		public enum eCell
		{
			Null,
			CellValue,
			CellParent,

			// The sort dialogues ask for the properties a column sorts by, which is its cell value.
			Header = CellValue, CellText = CellValue
		}

		public  GridBaseColumnHelper ()
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.GridBaseColumnHelper()");

			// A virtual call from a base constructor runs the subclass override before the
			// subclass constructor body, so the override can rely only on field initialisers, not
			// on state set in that body.
			SetUpColumnInfoTables();

			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.GridBaseColumnHelper()");
		}
		
		public abstract void Template(out TalraBexUltraGrid xiGrid, out UltraDataSource xiDataSource, bool xiPaginating);
		public abstract PropertyInfo[] GetParentEventSourceProperties();
		public abstract void SetUpColumnInfoTables();
		public abstract IDictionary CreateCloneCommandProperties (IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAbove);
		public abstract Hashtable FirstItemCommandProperties(int xiUDSO);
		public abstract eColumnName DefaultColumnName {get;}
		public abstract object NewValue(eColumnName xiColumName, object xiCellValue);
		/// <summary>
		/// CellValue applies the returned array left to right, starting at the row object;
		/// ShowItemsInFilter and NewFilterCondition read the PropertyType of its last element.
		/// </summary>
		public abstract PropertyInfo[] ColumnPropertyInfoArray(eColumnName xiColumnName, eCell xiCell);
		public abstract Type RowDataSourceType();
		public abstract Type RowDataSourceParentType();
		public abstract PropertyInfo RowDataSourceParentInfo();

		public abstract PropertyInfo GetHiddenProperty();
		public abstract PropertyInfo GetUDSOProperty();
		public abstract PropertyInfo GetSavedUDSOProperty();

		public abstract string GridPlaceHolderText
		{
			get;
		}

		public abstract void InitialiseObjectToAdd(ProjectDataObjectBase xiItem);


		/// <summary>
		/// Every element must be an UltraGridColumn, as foreach casts each one. Button and
		/// DropDownValidate columns become CheckBoxWithText; any other style is left as it is.
		/// </summary>
		public static void SetPaginationColumnStyles(ArrayList xiColumns)
		{
			foreach(UltraGridColumn ultraColumn in xiColumns)
			{
				if(	(ultraColumn.Style == ColumnStyle.Button) 
				  ||(ultraColumn.Style == ColumnStyle.DropDownValidate))
				{
					ultraColumn.Style = ColumnStyle.CheckBoxWithText;
				}
			}		
		}

		/// <summary>
		/// The list depends on the PropertyType of the last property in the column's value chain,
		/// which must hold at least one property since that index is read unchecked; a type matched
		/// by none of the branches yields an empty array.
		/// </summary>
		public virtual ValueListItem[] ShowItemsInFilter(eColumnName xiColumnName)
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.ShowItemsInFilter()");

			ValueListItem[] retVal = new ValueListItem[0];

			PropertyInfo[] pis = ColumnPropertyInfoArray(xiColumnName,eCell.CellValue);

			System.Type propType = pis[pis.Length -1 ].PropertyType;
			
			if(propType==typeof(eEventType))
			{
				// These data values are enum names as strings, as are the impact ones, whereas the
				// issue status entries below hold the enum values themselves.
				retVal = new ValueListItem[3];
				retVal[0] = new ValueListItem();
				retVal[0].DataValue = eEventType.Action.ToString();
				retVal[0].DisplayText = StringCache.Instance["ActionTag"];

				retVal[1] = new ValueListItem();
				retVal[1].DataValue = eEventType.Meeting.ToString();
				retVal[1].DisplayText = StringCache.Instance["MeetingTag"];

				retVal[2] = new ValueListItem();
				retVal[2].DataValue = eEventType.Milestone.ToString();
				retVal[2].DisplayText = StringCache.Instance["MilestoneTag"];
			}

			else if(propType==typeof(eIssueStatus))
			{
				retVal = new ValueListItem[2];
				retVal[0] = new ValueListItem();
				retVal[0].DataValue = eIssueStatus.Live;
				retVal[0].DisplayText = StringCache.Instance["IssueStatusLiveTag"];

				retVal[1] = new ValueListItem();
				retVal[1].DataValue = eIssueStatus.Resolved;
				retVal[1].DisplayText = StringCache.Instance["IssueStatusResolvedTag"];

			}

			else if(propType==typeof(eIssueImpact))
			{
				retVal = new ValueListItem[3];
				retVal[0] = new ValueListItem();
				retVal[0].DataValue = eIssueImpact.High.ToString();
				retVal[0].DisplayText = StringCache.Instance["ImpactHighTag"];

				retVal[1] = new ValueListItem();
				retVal[1].DataValue = eIssueImpact.Medium.ToString();
				retVal[1].DisplayText = StringCache.Instance["ImpactMediumTag"];

				retVal[2] = new ValueListItem();
				retVal[2].DataValue = eIssueImpact.Low.ToString();
				retVal[2].DisplayText = StringCache.Instance["ImpactLowTag"];
			}

			else if(propType==typeof(bool))
			{
				retVal = new ValueListItem[2];
				retVal[0] = new ValueListItem();
				// Yes and No carry true and false as their data values, which the column holds.
				retVal[0].DataValue = true;
				retVal[0].DisplayText = StringCache.Instance["BooleanEditorYesTag"];

				retVal[1] = new ValueListItem();
				retVal[1].DataValue = false;
				retVal[1].DisplayText = StringCache.Instance["BooleanEditorNoTag"];
			}

			else if(propType==typeof(ActivityGroup))
			{
				// One entry per activity group in the current project, with ToString as the data
				// value and no display text set here.
				IActivityGroupCollectionRO activityGroups = Interface.Instance.CurrentProject.ActivityGroups;
				
				retVal =  new ValueListItem[activityGroups.Count];

				for(int i=0;i<activityGroups.Count;i++)
				{
					retVal[i] = new ValueListItem();
					retVal[i].DataValue = activityGroups[i].ToString();
				}
			}

			else if(propType==typeof(SubActivityGroup))
			{
				// Sub activity group columns are offered the same project activity group list as
				// ActivityGroup columns.
				IActivityGroupCollectionRO activityGroups = Interface.Instance.CurrentProject.ActivityGroups;
				
				retVal =  new ValueListItem[activityGroups.Count];

				for(int i=0;i<activityGroups.Count;i++)
				{
					retVal[i] = new ValueListItem();
					retVal[i].DataValue = activityGroups[i].ToString();
				}
			}

			else if(propType==typeof(Contact))
			{
				IContactCollectionRO contacts = Interface.Instance.CurrentProject.Contacts;
				
				retVal =  new ValueListItem[contacts.Count];

				for(int i=0;i<contacts.Count;i++)
				{
					retVal[i] = new ValueListItem();
					retVal[i].DataValue = contacts[i].ToString();
				}
			}

			else if(propType==typeof(string) && xiColumnName==eColumnName.EventSubGroup)
			{
				// A string-typed EventSubGroup column also gets the activity group list; any other
				// string column falls through to the empty array.
				IActivityGroupCollectionRO activityGroups = Interface.Instance.CurrentProject.ActivityGroups;
				
				retVal =  new ValueListItem[activityGroups.Count];

				for(int i=0;i<activityGroups.Count;i++)
				{
					retVal[i] = new ValueListItem();
					retVal[i].DataValue = activityGroups[i].ToString();
				}
			}
			
			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.ShowItemsInFilter()");
			return retVal;
		}

		/// <summary>
		/// eEventType columns get an EventFilterCondition and every other column a plain
		/// FilterCondition; the type is read as in ShowItemsInFilter, so the value chain must not
		/// be empty.
		/// </summary>
		public virtual FilterCondition NewFilterCondition(eColumnName xiColumnName,UltraGridColumn xiUltraColumn,FilterComparisionOperator xiOperator,object xiValue)
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.NewFilterCondition()");
			FilterCondition retVal=null;

			PropertyInfo[] pis = ColumnPropertyInfoArray(xiColumnName,eCell.CellValue);

			System.Type propType = pis[pis.Length -1 ].PropertyType;
			
			if(propType==typeof(eEventType))
			{
				retVal = new EventFilterCondition(xiUltraColumn,xiOperator,xiValue);
			}
			else
			{
				retVal = new FilterCondition(xiUltraColumn,xiOperator,xiValue);
			}

			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.NewFilterCondition()");

			return retVal;
		}

		/// <summary>
		/// The table is keyed by PropertyInfo: the row parent property maps to xiOriginalParent and
		/// the UDSO property to xiUDSO.
		/// </summary>
		public virtual Hashtable CreatePasteCommandProperties(IProjectDataObjectBaseRO xiObjectToPaste, ProjectDataObjectBase xiOriginalParent,int xiUDSO )
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: CreatPasteCommandProperties()");

			Hashtable retVal = new Hashtable();

			PropertyInfo pi = RowDataSourceParentInfo();

			retVal.Add(pi, xiOriginalParent);

			PropertyInfo udsoinfo = this.GetUDSOProperty();
			retVal.Add(udsoinfo, xiUDSO);

			Trace.Write(eTraceLevel.UICONTROL, "Exit: CreatPasteCommandProperties()");

			return retVal;
		}

        /// <summary>
        /// Clears the rows, then adds one row per GridControlItemAssignment whose data item is
        /// exactly of RowDataSourceType; other entries add no row. The out flags report whether
        /// saved UDSO values exist and whether one differs from the current UDSO.
        /// </summary>
        public void PopulateDataSource(UltraDataSource xiDataSource, FilterableCollection xiCollection, out bool xoEnableRestoreUDSO, out bool xoUDSOSaved, ref Hashtable xiRowHeightHash)
        {
            Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.PopulateDataSource");
            xoEnableRestoreUDSO = false;
            xoUDSOSaved = false;
            xiDataSource.Rows.Clear();
            PropertyInfo rowDataSourceObjectPropertyInfo = null;
            bool rowDataSourceIdPropertyInfoSet = false;
            bool masterColumn = false;

            foreach (object obj in xiCollection)
            {
                GridControlItemAssignment assignment = obj as GridControlItemAssignment;
                if (assignment != null)
                {
                    ProjectDataObjectBase objToCheck = assignment.DataItem as ProjectDataObjectBase;
                    // The height ratio is recorded for every assignment, matching type or not, and
                    // the data item must be a ProjectDataObjectBase for Guid to be read; Add
                    // throws on a Guid the table already holds.
                    xiRowHeightHash.Add(objToCheck.Guid, assignment.HeightRatio);

                    // These checks stop once a difference is found, and int.MaxValue in the saved
                    // property means no saved value. Saved 5 with current 2 sets both flags and
                    // ends the checks; saved 3 with current 3 sets only xoUDSOSaved.
                    if (!xoEnableRestoreUDSO && GetSavedUDSOProperty() != null)
                    {
                        int savedRowValue = (int)GetSavedUDSOProperty().GetValue(objToCheck, null);
                        if (savedRowValue != int.MaxValue)
                        {
                            xoUDSOSaved = true;
                            if (savedRowValue != (int)GetUDSOProperty().GetValue(objToCheck, null))
                            {
                                xoEnableRestoreUDSO = true;
                            }
                        }
                        else
                        {
                            masterColumn = true;
                        }
                    }
                    // Once any checked item has no saved value, xoUDSOSaved is reset to false on
                    // every later item, so it ends false even if other items had saved values;
                    // xoEnableRestoreUDSO keeps any true it already got.
                    if (masterColumn)
                    {
                        xoUDSOSaved = false;
                    }

                    // The comparison is on the exact type, so an object of a subclass of
                    // RowDataSourceType gets no row.
                    if (objToCheck != null && objToCheck.GetType() == RowDataSourceType())
                    {

                        if (rowDataSourceObjectPropertyInfo == null && !rowDataSourceIdPropertyInfoSet)
                        {
                            rowDataSourceObjectPropertyInfo = objToCheck.GetType().GetProperty("Id");
                            rowDataSourceIdPropertyInfoSet = true;
                        }

                        // One value per data source column, in column order; a key that is no
                        // eColumnName member is parsed to 0 by ColumnEnumFromString.
                        object[] rowContents = new object[xiDataSource.Band.Columns.Count];
                        for (int col = 0; col < xiDataSource.Band.Columns.Count; col++)
                        {
                            string colKey = xiDataSource.Band.Columns[col].Key;
                            eColumnName newColumn = ColumnEnumFromString(colKey);
                            rowContents[col] = CellValue(newColumn, objToCheck, eCell.CellValue);
                        }
                        UltraDataRow newRow = xiDataSource.Rows.Add(rowContents);
                        // The Tag keeps the data object so RefreshDataSource can re-read every
                        // cell later.
                        newRow.Tag = objToCheck;
                    }
                }
            }

            Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.PopulateDataSource()");
        }

		/// <summary>
		/// Rewrites every cell of every row from the object in its Tag, so it expects rows built by
		/// PopulateDataSource; a Tag not exactly of RowDataSourceType is written back as the cell
		/// value unchanged.
		/// </summary>
		public void RefreshDataSource(UltraDataSource xiDataSource)
		{
			foreach(UltraDataRow dataRow in xiDataSource.Rows)
			{
				for(int col = 0; col < xiDataSource.Band.Columns.Count; col ++)
				{
					string colKey = xiDataSource.Band.Columns[col].Key;
					eColumnName newColumn = ColumnEnumFromString(colKey);
					dataRow[col] = CellValue(newColumn, dataRow.Tag, eCell.CellValue);
				}
			}
		}

		/// <summary>
		/// Follows the column's chain from the row object: for a chain [P, Q] it returns row.P.Q,
		/// and if row.P is null it stops and returns null. A null object, one not exactly of
		/// RowDataSourceType, or a null chain returns the object unchanged.
		/// </summary>
		public object CellValue(eColumnName xiColumnName,object xiRowDataSource,eCell xiCell)
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.CellValue()");
			object retVal=xiRowDataSource;

			if(retVal!=null && retVal.GetType()==this.RowDataSourceType())
			{
				PropertyInfo[] pis = ColumnPropertyInfoArray(xiColumnName,xiCell);
				if(pis!=null)
				{
					for(int i=0;i<pis.Length;i++)
					{
						if(retVal==null)
						{
							break;
						}
						
						retVal = pis[i].GetValue(retVal,null);
					}
				}

				// An empty chain gives an empty string for CellValue; for CellParent the row
				// object itself is returned.
				if(pis!=null && pis.Length==0)
				{
					if(xiCell==eCell.CellValue)
					{
						return "";
					}
				}
			}
			
			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.CellValue()");
			return retVal;
		}

		/// <summary>
		/// Returns the value chain's property at the index equal to the parent chain's length. With
		/// a value chain of 3 and a parent chain of 2, levelOfChild is 1 and index 3 - 1 = 2 is
		/// read, the last property; the parent chain must be shorter or the index falls past the
		/// end.
		/// </summary>
		public PropertyInfo ChildPropertyInfo(eColumnName xiColumnName)
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.ChildPropertyInfo()");
			PropertyInfo retVal=null;

			
			PropertyInfo[] pis     = ColumnPropertyInfoArray(xiColumnName, eCell.CellValue);
			PropertyInfo[] parents = ColumnPropertyInfoArray(xiColumnName, eCell.CellParent);


			int levelOfChild = pis.Length - parents.Length;
			retVal           = pis[pis.Length - levelOfChild];

			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.ChildPropertyInfo()");
			return retVal;
		}

		/// <summary>
		/// Any failed parse, such as an unknown name, null or an empty string, gives 0. Enum.Parse
		/// matches case-sensitively here and also accepts a numeric string even when no member has
		/// that value.
		/// </summary>
		public eColumnName ColumnEnumFromString(string xiColumnName)
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBaseColumnHelper.ColumnEnumFromString()");
			eColumnName retVal= 0;
			try
			{
				retVal = (eColumnName) Enum.Parse(typeof(eColumnName),xiColumnName);
			}
			catch
			{
				retVal = 0;
			}
			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBaseColumnHelper.ColumnEnumFromString()");
			return retVal;
		}

		/// <summary>
		/// Columns missing from mBulletTypes return an empty list. Otherwise the result holds
		/// destroy events for existing bullets whose Id is absent from xiNewBullets and change
		/// events for the kept ones, in collection order, then change events for added bullets,
		/// then a SortOrder change for every kept and added bullet.
		/// </summary>
		public virtual ArrayList UpdateBulletCollection(eColumnName xiColumnName, IProjectDataObjectBaseRO xiParent, IBulletCollectionRO xiNewBullets)
		{
			Trace.Write(eTraceLevel.UICONTROL, "Entry: GridBase.UpdateBulletCollection()");
			ArrayList retVal = new ArrayList();
			
			if(mBulletTypes.Contains(xiColumnName) )
			{
				eBulletType bulletType = (eBulletType) mBulletTypes[xiColumnName] ;
				PropertyInfo[] bulletCollInfos = mColumnInfo[xiColumnName] as PropertyInfo[];
				
				bool found = true;
				IBulletCollectionRO bullets = null;
				int i=0;
				object objectToCheck = xiParent;
				// Walks the chain from xiParent, applying a step only when its declaring type is
				// exactly the current object's type; a step that does not match is skipped and the
				// next is tried on the same object. The walk ends at the first IBulletCollectionRO
				// value or at the chain's end, leaving bullets null if none was met.
				while(found)
				{
					if(objectToCheck != null && bulletCollInfos[i].DeclaringType == objectToCheck.GetType())
					{
						object val = bulletCollInfos[i].GetValue(objectToCheck,null);
						if(val is IBulletCollectionRO)
						{
							bullets = val as IBulletCollectionRO;
							found = false;
						}
						objectToCheck = bulletCollInfos[i].GetValue(objectToCheck,null);
					}
					i++;
					if(i==bulletCollInfos.Length)
					{
						found = false;
					}
				}


				
				if(bullets!=null)
				{
					// work out the ones to add remove as only these actually change the over model
					ListDictionary newItems = new ListDictionary();
					ListDictionary sortOrderItems = new ListDictionary();
					foreach(IBulletRO newBullet in xiNewBullets)
					{
						// Keyed by Id; ListDictionary.Add throws on a repeated Id, so the new
						// bullets need distinct Ids.
						newItems.Add(newBullet.Id,newBullet);
					}

					foreach(IBulletRO bullet in bullets)
					{
						// Existing and new bullets are matched by Id, not by reference.
						if(!newItems.Contains(bullet.Id))
						{
							// remove it
							retVal.Add(new ControlDestroyedEventArgs((DataObjectBase) bullet));
						}
						else
						{
							// update it
							IBulletRO newBullet = (IBulletRO)newItems[bullet.Id];
							Hashtable propsToCheck = new Hashtable();
							// Parent is entered before any comparison, so the count checked below
							// is never zero and each kept bullet yields a change event carrying at
							// least its Parent.
							propsToCheck.Add(typeof(Bullet).GetProperty("Parent"), xiParent);

							foreach(PropertyInfo prop in typeof(Bullet).GetProperties())
							{
								// Identity, event and parent members are left out. SortOrder is
								// collected for every kept bullet whether it changed or not; other
								// properties are entered with the new value only when
								// object.Equals reports a difference.
								if(	(prop.Name != "OnValueChanged") &&
									(prop.Name != "Guid") &&
									(prop.Name != "Id") &&
									(prop.Name != "OnObjectDestroyed") &&
									(prop.Name != "Parent") &&
									(prop.Name != "ParentInternal"))
								{
									object val = prop.GetValue(newBullet,null);
									if(prop.Name == "SortOrder")
									{
										sortOrderItems.Add(bullet,val);
									}
									else
									{
										if(!object.Equals(prop.GetValue(bullet,null), val))
										{
											propsToCheck.Add(prop,prop.GetValue(newBullet,null)) ;
										}
									}
								}
							}

							// need to check they are all the same else add a changed event
							if(propsToCheck.Count != 0)
							{
								retVal.Add(new ControlChangedEventArgs(bullet,propsToCheck));
							}
							// Removing each matched Id leaves only the added bullets in newItems.
							newItems.Remove(bullet.Id);
						}
					}

					// anything left in newitems should be added
					foreach(DictionaryEntry de in newItems)
					{
						IBulletRO newBullet = (IBulletRO) de.Value;
						
						// An added bullet is described only by Parent, the column's bullet type
						// and Text; its SortOrder is applied by the loop below.
						Hashtable propsToCheck = new Hashtable();
						propsToCheck.Add(typeof(Bullet).GetProperty("Parent"), xiParent);
						propsToCheck.Add(typeof(Bullet).GetProperty("Type"),bulletType);
						propsToCheck.Add(typeof(Bullet).GetProperty("Text"),newBullet.Text);
						
						retVal.Add(new ControlChangedEventArgs(de.Value as IProjectDataObjectBaseRO,propsToCheck));

						// add it with the new sort order
						sortOrderItems.Add(newBullet,newBullet.SortOrder);
						
					}

					// These SortOrder changes are appended after all destroy and change events;
					// kept bullets are keyed by their existing object and added ones by the new
					// object.
					foreach(DictionaryEntry de in sortOrderItems)
					{
						// need to sort out the sort order
						IBulletRO rowBullet = (IBulletRO) de.Key;

						Hashtable propsToChange = new Hashtable();
						propsToChange.Add(typeof(Bullet).GetProperty("SortOrder"),de.Value);
						retVal.Add(new ControlChangedEventArgs(de.Key as IProjectDataObjectBaseRO,propsToChange));
					}
				}
			}

			Trace.Write(eTraceLevel.UICONTROL, "Exit: GridBase.UpdateBulletCollection()");
			return retVal;
		}


		/// <summary>
		/// Null by default; subclasses override these two members to name a row grouping column and
		/// its property.
		/// </summary>
		public virtual string RowGroupColumn
		{
			get
			{
				return null;
			}
		}

		public virtual PropertyInfo RowGroupProperty
		{
			get
			{
				return null;
			}
		}
		


	}
}
