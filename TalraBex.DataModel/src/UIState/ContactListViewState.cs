/*
 * Builds the default layout for the contact list view: a small page header with no bullets above a
 * single grid of contacts. InitialiseEmptyControlStates adds only the control states missing from
 * mControlStates, and builds the grid through DefaultGridControlState. That method takes its
 * columns from DefaultColumnLayoutData and sets a name-ascending sort. The header starts at 0.05
 * and the grid at 0.95 of the view height. HeaderSizeUpdated then moves the grid height by the
 * opposite of any header change, so the two keep the same total.
 */
using System;
using System.Xml.Serialization;

using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;
using TalraBex.Common;

using System.Drawing;

namespace TalraBex.DataModel.UIState
{
    /// <summary>
    /// The view state applicable for the ContactList view, which is the main view for
    /// Contacts in SMP.
    /// </summary>
    [Serializable()]
    [XmlType("ContactListViewState")]
    public class ContactListViewState : ViewState
    {
        /// <summary>
        /// Constructor for the ContactListViewState class.  This view state must be constructed
        /// with a Guid, a view state type (eViewType) and a name (string).
        /// </summary>
        /// <param name="xiGuid">The guid for the view state.  Usually Guid.NewGuid().</param>
        /// <param name="xiType">The type of view state - ContactList in this instance.</param>
        /// <param name="xiName">The name of the view state.</param>
        public ContactListViewState(Guid xiGuid, eViewType xiType, string xiName)
            : base(xiGuid, xiType, xiName)
        {
            Trace.Write(eTraceLevel.DEBUG, "ContactListViewState::Constructor()");

            Trace.Write(eTraceLevel.DEBUG, "ActionListViewState::Constructor() done.");
        }

        /// <summary>
        /// This method initialises all empty ControlState items in our ControlState mapping
        /// collection.
        /// The empty ControlStates are provided by a call to GetStandardControlState(..).
        /// </summary>
        public override void InitialiseEmptyControlStates()
        {
            Trace.Write(eTraceLevel.DEBUG, "ContactListViewState::InitialiseEmptyControlStates() for StakeholderGrid View State");

            // Each control state is added only when its control type is not yet a key in
            // mControlStates. States already present keep their settings, for instance ones
            // restored from a saved view, and a second call adds nothing.
            if (mControlStates.ContainsKey(eControlType.PageHeader) == false)
            {
                // initialise the header
                PageHeaderControlState state = this.GetStandardHeaderControlState();
                // The standard header comes with bullet selections, and clearing them leaves a
                // header with no bullets. Its height of 0.05 pairs with the grid's 0.95, so
                // together they take a full height ratio of 1.0.
                state.ClearBulletSelection(); // don't need any bullets here....
                state.HeightRatio = 0.05f;
                this.AddControlState(state);
            }

            // The grid is keyed by ContactList, the control type that DefaultGridControlState
            // gives the state it builds. This check therefore finds the grid once it has been
            // added.
            if (mControlStates.ContainsKey(eControlType.ContactList) == false)
            {
                // DefaultGridControlState constructs a new GridControlState on each call, so this
                // view state gets its own grid settings object.
                this.AddControlState(this.DefaultGridControlState());
            }

            Trace.Write(eTraceLevel.DEBUG, "ContactListViewState::InitialiseEmptyControlStates() - stakeholders created.");
        }

        /// <summary>
        /// This method returns a default grid control state.  This MUST return a GridControlState
        /// (or inherited from that class) for correct operation of the column choosing functionality.
        /// </summary>
        /// <returns></returns>
        protected override GridControlState DefaultGridControlState()
        {
            // The control type passed here is the key the grid is stored and looked up under.
            // InitialiseEmptyControlStates and HeaderSizeUpdated both look for ContactList, so the
            // three places must use the same value.
            GridControlState state = new GridControlState(eControlType.ContactList);

            // Columns come from DefaultColumnLayoutData, so a change to the default column set
            // there also changes every grid built here.
            state.Columns = this.DefaultColumnLayoutData();

            // A height of 0.95 assumes the 0.05 header set in InitialiseEmptyControlStates.
            // HeaderSizeUpdated changes it later whenever the header height changes.
            state.HeightRatio = 0.95f;
            state.WidthRatio = 1.0f;
            state.LeftRatio = 0f;
            state.TopRatio = 0f;
            // In this grid, rows are coloured and columns are not.
            state.ColourColumns = false;
            state.ColourRows = true;
            string defaultFontName = CustomSettings.Font.DefaultFontName;
            float fontSize = CustomSettings.Font.ContactListFontSize;
            // The font uses the shared default font name at the contact list size, with the style
            // chosen by FontHelper.Style from that name and FontStyle.Regular.
            state.ControlFont = new Font(defaultFontName, fontSize, Common.FontHelper.Style(defaultFontName, FontStyle.Regular));
            state.ControlFontColour = CustomSettings.Colours.GridTextColour;
            // Two sort settings are set together and must agree. SortOrder orders Contact objects
            // by their Name property, looked up by reflection from a string, and ColumnSortOrder
            // marks the ContactName column as sorted ascending. If the property is renamed,
            // GetProperty returns null for the old name.
            state.SortOrder = state.ChangeControlSortOrder(eControlType.ContactList,
                typeof(Contact), new System.Reflection.PropertyInfo[] { 
                    typeof(Contact).GetProperty("Name") }, true);
            state.ColumnSortOrder = new GridControlState.ColumnSort[] { 
                new GridControlState.ColumnSort(GridControlState.eColumnName.ContactName, GridControlState.eSortOrder.Ascending) };

            // set the date format as required
            state.DateFormat = DateFormat.GetDefaultFormat(eDateFormatConsumer.Grids);

            return state;
        }

        /// <summary>
        /// This method returns a default set of GridControlState.ColumnLayoutData objects. These
        /// objects define the default appearance of the columns on the grid control maintained by this
        /// ViewState.
        /// </summary>
        /// <returns></returns>
        public override GridControlState.ColumnLayoutData[] DefaultColumnLayoutData()
        {
            // define an default plan here for the position of the columns on the grid control

            #region define the array

            GridControlState.ColumnLayoutData columnContactName = new GridControlState.ColumnLayoutData();
            // The contact name column is the only one here that sets DisableInColumnChooser to
            // true while leaving ExcludeFromColumnChooser false. That is the same pairing the
            // leading columns of the activity group grids use.
            columnContactName.ColumnName = GridControlState.eColumnName.ContactName;
            columnContactName.ColumnWidthRatio = 0.15f;
            columnContactName.Visible = true;
            columnContactName.ExcludeFromColumnChooser = false;
            columnContactName.DisableInColumnChooser = true;

            // Eight columns start visible: ContactName, ProjectRole, OfficePhone, MobilePhone,
            // Email, ProjectTeam, SteeringCommittee and Comment. The rest start hidden but still
            // carry a width ratio.
            GridControlState.ColumnLayoutData columnProjectRole = new GridControlState.ColumnLayoutData();
            columnProjectRole.ColumnName = GridControlState.eColumnName.ProjectRole;
            columnProjectRole.ColumnWidthRatio = 0.12f;
            columnProjectRole.Visible = true;

            GridControlState.ColumnLayoutData columnDepartment = new GridControlState.ColumnLayoutData();
            columnDepartment.ColumnName = GridControlState.eColumnName.Department;
            columnDepartment.ColumnWidthRatio = 0.12f;
            columnDepartment.Visible = false;

            GridControlState.ColumnLayoutData columnCompany = new GridControlState.ColumnLayoutData();
            columnCompany.ColumnName = GridControlState.eColumnName.Company;
            columnCompany.ColumnWidthRatio = 0.12f;
            columnCompany.Visible = false;

            GridControlState.ColumnLayoutData columnJobTitle = new GridControlState.ColumnLayoutData();
            columnJobTitle.ColumnName = GridControlState.eColumnName.JobTitle;
            columnJobTitle.ColumnWidthRatio = 0.12f;
            columnJobTitle.Visible = false;

            GridControlState.ColumnLayoutData columnOfficePhone = new GridControlState.ColumnLayoutData();
            columnOfficePhone.ColumnName = GridControlState.eColumnName.OfficePhone;
            columnOfficePhone.ColumnWidthRatio = 0.11f;
            columnOfficePhone.Visible = true;

            GridControlState.ColumnLayoutData columnMobilePhone = new GridControlState.ColumnLayoutData();
            columnMobilePhone.ColumnName = GridControlState.eColumnName.MobilePhone;
            columnMobilePhone.ColumnWidthRatio = 0.11f;
            columnMobilePhone.Visible = true;

            GridControlState.ColumnLayoutData columnEmail = new GridControlState.ColumnLayoutData();
            columnEmail.ColumnName = GridControlState.eColumnName.Email;
            columnEmail.ColumnWidthRatio = 0.14f;
            columnEmail.Visible = true;

            // The variable is named for team members, but the column it sets up is
            // eColumnName.ProjectTeam.
            GridControlState.ColumnLayoutData columnTeamMember = new GridControlState.ColumnLayoutData();
            columnTeamMember.ColumnName = GridControlState.eColumnName.ProjectTeam;
            columnTeamMember.ColumnWidthRatio = 0.095f;
            columnTeamMember.Visible = true;

            GridControlState.ColumnLayoutData columnNominalAllocation = new GridControlState.ColumnLayoutData();
            columnNominalAllocation.ColumnName = GridControlState.eColumnName.NominalAllocation;
            columnNominalAllocation.ColumnWidthRatio = 0.10f;
            columnNominalAllocation.Visible = false;

            GridControlState.ColumnLayoutData columnSteeringCommittee = new GridControlState.ColumnLayoutData();
            columnSteeringCommittee.ColumnName = GridControlState.eColumnName.SteeringCommittee;
            columnSteeringCommittee.ColumnWidthRatio = 0.09f;
            columnSteeringCommittee.Visible = true;

            GridControlState.ColumnLayoutData columnStakeholder = new GridControlState.ColumnLayoutData();
            columnStakeholder.ColumnName = GridControlState.eColumnName.Stakeholder;
            columnStakeholder.ColumnWidthRatio = 0.08f;
            columnStakeholder.Visible = false;

            GridControlState.ColumnLayoutData columnProjectManager = new GridControlState.ColumnLayoutData();
            columnProjectManager.ColumnName = GridControlState.eColumnName.ProjectManager;
            columnProjectManager.ColumnWidthRatio = 0.08f;
            columnProjectManager.Visible = false;

            GridControlState.ColumnLayoutData columnProjectSponsor = new GridControlState.ColumnLayoutData();
            columnProjectSponsor.ColumnName = GridControlState.eColumnName.ProjectSponsor;
            columnProjectSponsor.ColumnWidthRatio = 0.08f;
            columnProjectSponsor.Visible = false;

            // Here the variable names differ from the column names too: the contact home phone,
            // fax and address columns map to HomePhone, BusinessFax and BusinessAddress.
            GridControlState.ColumnLayoutData columnContactHomePhone = new GridControlState.ColumnLayoutData();
            columnContactHomePhone.ColumnName = GridControlState.eColumnName.HomePhone;
            columnContactHomePhone.ColumnWidthRatio = 0.12f;
            columnContactHomePhone.Visible = false;

            GridControlState.ColumnLayoutData columnContactFax = new GridControlState.ColumnLayoutData();
            columnContactFax.ColumnName = GridControlState.eColumnName.BusinessFax;
            columnContactFax.ColumnWidthRatio = 0.12f;
            columnContactFax.Visible = false;

            GridControlState.ColumnLayoutData columnContactAddress = new GridControlState.ColumnLayoutData();
            columnContactAddress.ColumnName = GridControlState.eColumnName.BusinessAddress;
            columnContactAddress.ColumnWidthRatio = 0.15f;
            columnContactAddress.Visible = false;

            GridControlState.ColumnLayoutData columnComment = new GridControlState.ColumnLayoutData();
            columnComment.ColumnName = GridControlState.eColumnName.Comment;
            columnComment.ColumnWidthRatio = 0.19f;
            columnComment.Visible = true;

            // The user-defined sort order column is hidden and is the only column here excluded
            // from the column chooser.
            GridControlState.ColumnLayoutData columnUserDefSortOrder = new GridControlState.ColumnLayoutData();
            columnUserDefSortOrder.ColumnName = GridControlState.eColumnName.UserDefinedSortOrder;
            columnUserDefSortOrder.ColumnWidthRatio = 0.05f;
            columnUserDefSortOrder.Visible = false;
            columnUserDefSortOrder.ExcludeFromColumnChooser = true;
            #endregion

            // Columns are returned in this array's order, not the order they are declared in
            // above. For example, JobTitle, Department and Company follow ProjectRole, the fax and
            // home phone columns sit before Email, and UserDefinedSortOrder comes last.
            return new GridControlState.ColumnLayoutData[]
            {
                columnContactName,
                columnProjectRole,
                columnJobTitle,
                columnDepartment,
                columnCompany,
                columnOfficePhone,
                columnMobilePhone,
                columnContactFax,
                columnContactHomePhone,
                columnEmail,
                columnContactAddress,
                columnProjectManager,
                columnTeamMember,
                columnNominalAllocation,
                columnProjectSponsor,
                columnSteeringCommittee,
                columnStakeholder,
                columnComment,
                columnUserDefSortOrder
            };
        }

        /// <summary>
        /// Called when the header size is updated, we must update the height of the 
        /// stakeholder grid - if one is available.
        /// </summary>
        /// <param name="xiOldValue"></param>
        /// <param name="xiNewValue"></param>
        protected override void HeaderSizeUpdated(float xiOldValue, float xiNewValue)
        {
            Trace.Write(eTraceLevel.DEBUG, "ContactListViewState::HeaderSizeUpdated() 0.95 - stakeholders");
            // The as cast gives null when there is no ContactList state or it is not a
            // GridControlState. The null check then skips the resize.
            GridControlState child = this.GetControlState(eControlType.ContactList) as GridControlState;

            if (child != null)
            {
                // The grid grows or shrinks by the opposite of the header's change. For example,
                // moving the header from 0.05 to 0.10 adds 0.05 - 0.10 = -0.05, which takes the
                // grid from 0.95 to 0.90 and keeps their sum at 1.0.
                child.HeightRatio += xiOldValue - xiNewValue;
            }
            Trace.Write(eTraceLevel.DEBUG, "ContactListViewState::HeaderSizeUpdated() 0.95 - stakeholders done");
        }
    }
}
