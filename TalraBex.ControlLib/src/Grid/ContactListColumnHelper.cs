/*
 * Builds the grid layout and matching data source for a list of Contact objects, and maps each
 * grid column to the Contact property it shows. Template creates a fresh UltraDataSource and
 * TalraBexUltraGrid and declares every column twice under the same key: once in the data source
 * band with a CLR type, and once as a configured UltraGridColumn. SetUpColumnInfoTables fills the
 * column-to-property tables that ColumnPropertyInfoArray reads, so it has to run before lookups
 * can find entries. The remaining overrides hand the shared grid logic the Contact properties for
 * the hidden flag, the current and saved UDSO, and the parent Project. They also build the
 * property-to-value tables used to create a first, cloned or added contact.
 */
using System;
using System.Collections;
using System.Reflection;
using TalraBex.Utils.Trace;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// Supplies the contact-specific column set and property mappings through
    /// GridBaseColumnHelper's overridable members; apart from the placeholder cache, the only state
    /// it touches is the column info tables.
    /// </summary>
    public class ContactListColumnHelper : GridBaseColumnHelper
    {
        /// <summary>
        /// Cache for the grid placeholder text; the empty string marks it as not yet built, and
        /// GridPlaceHolderText fills it on first read.
        /// </summary>
        private string mPlaceHolderText = "";

        /// <summary>
        /// Only traces entry and exit; the column info tables are not built here, so
        /// SetUpColumnInfoTables must be called separately before ColumnPropertyInfoArray is used.
        /// </summary>
        public ContactListColumnHelper()
        {
            Trace.Write(eTraceLevel.METHOD, "Entry: ContactListColumnHelper.ContactListColumnHelper()");
            Trace.Write(eTraceLevel.METHOD, "Exit : ContactListColumnHelper.ContactListColumnHelper()");
        }

        /// <summary>
        /// Both outputs are created anew on every call. For each column, the key passed to
        /// Band.Columns.Add and to the UltraGridColumn constructor is the same enum name string,
        /// which is how the grid column binds to its data source column. xiPaginating only decides
        /// whether pagination styles are applied.
        /// </summary>
        public override void Template(out TalraBexUltraGrid xiGrid, out UltraDataSource xiDataSource, bool xiPaginating)
        {
            Trace.Write(eTraceLevel.METHOD, "Entry: ContactListColumnHelper.Template()");

            xiDataSource = new UltraDataSource();
            xiGrid = new TalraBexUltraGrid();

            // Collects the configured columns in display order; the order of the Add calls below
            // is the order the columns land in the band.
            ArrayList zColumnArrayList = new ArrayList();
            UltraGridColumn zColumn = null;
            // A single combo editor shared by all five boolean columns; its two items map true and
            // false to the localized yes and no texts.
            UltraComboEditor zBooleanEditor = new UltraComboEditor();
            zBooleanEditor.Items.Add(true, StringCache.Instance["BooleanEditorYesTag"]);
            zBooleanEditor.Items.Add(false, StringCache.Instance["BooleanEditorNoTag"]);

            // Each column key comes from GridControlState.eColumnName.ToString(), so renaming an
            // enum member changes both the data source key and the grid key together.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Name.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Name.ToString());
            UltraTextEditor txtEditor = new UltraTextEditor();
            zColumn.EditorControl = txtEditor;
            // RevertValue restores the previous cell value when the typed text cannot be accepted;
            // Name is the only column that sets this.
            zColumn.InvalidValueBehavior = Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValue;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            // Every column sets Nullable.Nothing, which governs what the grid stores when a cell
            // is emptied.
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            // Tag records the CLR type of the column's value and always matches the type given to
            // the data source column, here string.
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Name);
            // Always merges adjacent cells with equal values in this column whatever the sort
            // order; the boolean columns and Comment use OnlyWhenSorted instead.
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            // Only Name and Role use the HTML column style, so only their cell text is rendered as
            // formatted markup.
            zColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.HTML;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            UltraComboEditor zProjectRoleListEditor = new UltraComboEditor();
            // Role is configured like Name (fresh text editor, HTML style, Always merge), but
            // without InvalidValueBehavior.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Role.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Role.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Role);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.HTML;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // Department, Company, job title, the phone and fax columns and PostalAddress all
            // follow one pattern: string data, a new text editor each, multi-line cells, Always
            // merge and the default item text colour.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Department.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Department.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Department);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Company.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Company.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Company);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Contact_JobTitle.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Contact_JobTitle.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Contact_JobTitle);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.OfficePhone.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.OfficePhone.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.OfficePhone);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.MobilePhone.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.MobilePhone.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.MobilePhone);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // The email column differs from the other text columns only in appearance: underlined
            // font and EmailLinkColour in place of DefaultItemText.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.EmailAddress.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.EmailAddress.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.EmailAddress);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.EmailLinkColour;
            zColumnArrayList.Add(zColumn);

            // Boolean columns pair the shared yes/no editor with the CheckBox style, and merge
            // equal neighbours only when the grid is sorted.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ProjectTeam.ToString(), typeof(bool));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.ProjectTeam.ToString());
            zColumn.EditorControl = zBooleanEditor;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(bool);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.ProjectTeam);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            zColumn.Style = ColumnStyle.CheckBox;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // NominalAllocation stores an int. With MaskDataMode Raw the stored value excludes the
            // '%' literal, while IncludeLiterals makes the display show it, so a stored 40 appears
            // as 40%.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.NominalAllocation.ToString(), typeof(int));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.NominalAllocation.ToString());
            zColumn.MaskInput = "nnn%";
            zColumn.MaskDataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            zColumn.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // The column's own editor repeats the mask and bounds entry to 0 through 100, so
            // typing 150 exceeds MaxValue. MaskClipMode Raw makes copied text omit the '%', and
            // PromptChar ' ' shows unfilled positions as blanks.
            UltraNumericEditor zNominalAllocationEditor = new UltraNumericEditor();
            zNominalAllocationEditor.MaskInput = "nnn%";
            zNominalAllocationEditor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            zNominalAllocationEditor.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            zNominalAllocationEditor.MinValue = 0;
            zNominalAllocationEditor.MaxValue = 100;
            zNominalAllocationEditor.PromptChar = ' ';
            zColumn.EditorControl = zNominalAllocationEditor;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.MaskedEdit;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(int);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.NominalAllocation);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // SteeringCommittee, Stakeholder, ProjectManager and ProjectSponsor repeat the
            // ProjectTeam setup exactly, all sharing zBooleanEditor.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.SteeringCommittee.ToString(), typeof(bool));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.SteeringCommittee.ToString());
            zColumn.EditorControl = zBooleanEditor;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(bool);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.SteeringCommittee);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            zColumn.Style = ColumnStyle.CheckBox;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Stakeholder.ToString(), typeof(bool));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Stakeholder.ToString());
            zColumn.EditorControl = zBooleanEditor;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(bool);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Stakeholder);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            zColumn.Style = ColumnStyle.CheckBox;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ProjectManager.ToString(), typeof(bool));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.ProjectManager.ToString());
            zColumn.EditorControl = zBooleanEditor;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(bool);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.ProjectManager);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            zColumn.Style = ColumnStyle.CheckBox;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.ProjectSponsor.ToString(), typeof(bool));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.ProjectSponsor.ToString());
            zColumn.EditorControl = zBooleanEditor;
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(bool);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.ProjectSponsor);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            zColumn.Style = ColumnStyle.CheckBox;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // Home phone, fax and postal address return to the plain string pattern used for
            // Department.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Contact_HomePhone.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Contact_HomePhone.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Contact_HomePhone);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.OfficeFax.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.OfficeFax.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.OfficeFax);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.PostalAddress.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.PostalAddress.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.PostalAddress);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // Comment is a plain string column but merges only when sorted, unlike the other text
            // columns, which merge always.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Comment.ToString(), typeof(string));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Comment.ToString());
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Tag = typeof(string);
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Comment);
            zColumn.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            zColumn.CellAppearance.ForeColor = CustomSettings.Colours.DefaultItemText;
            zColumnArrayList.Add(zColumn);

            // Mnemonic holds an int that SetUpColumnInfoTables maps to ContactListCurrentUDSO. It
            // is hidden and zero-width, so it gets no caption styling or colour beyond the header
            // text.
            xiDataSource.Band.Columns.Add(GridControlState.eColumnName.Mnemonic.ToString(), typeof(int));
            zColumn = new UltraGridColumn(GridControlState.eColumnName.Mnemonic.ToString());
            zColumn.Tag = typeof(int);
            zColumn.Hidden = true;
            zColumn.Width = 0;
            zColumn.EditorControl = new UltraTextEditor();
            zColumn.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            zColumn.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            zColumn.Header.Caption = GridControlState.ColumnTitle(GridControlState.eColumnName.Mnemonic);
            zColumnArrayList.Add(zColumn);

            // Pagination styles are applied to the collected column objects before they are copied
            // into the band, so the changes carry into the layout.
            if (xiPaginating)
            {
                GridBaseColumnHelper.SetPaginationColumnStyles(zColumnArrayList);
            }

            // AddRange takes an object array, so the ArrayList is copied into one sized to its
            // exact count.
            object[] zColumns = new object[zColumnArrayList.Count];
            zColumnArrayList.CopyTo(zColumns, 0);
            // The band is keyed "TalraBexBand" and registered through BandsSerializer before
            // DataSource is assigned, so the predefined columns are in the layout when the grid
            // binds to the data source.
            UltraGridBand zBand = new UltraGridBand("TalraBexBand", -1);
            zBand.Columns.AddRange(zColumns);
            xiGrid.DisplayLayout.BandsSerializer.Add(zBand);
            xiGrid.DataSource = xiDataSource;
            Trace.Write(eTraceLevel.METHOD, "Exit : ContactListColumnHelper.Template()");
        }

        /// <summary>
        /// Each call replaces all three tables with new empty Hashtables. Hashtable.Add throws on a
        /// duplicate key, so starting fresh is what lets this method run more than once without an
        /// ArgumentException.
        /// </summary>
        public override void SetUpColumnInfoTables()
        {
            Trace.Write(eTraceLevel.METHOD, "Entry: ContactListColumnHelper.SetUpColumnInfoTables()");
            //column info tables

            mColumnInfo = new Hashtable();
            mColumnInfoParent = new Hashtable();
            // mBulletTypes is created empty and receives no entries in this method.
            mBulletTypes = new Hashtable();

            // Each column key maps to a one-element array holding the Contact property looked up
            // by name. GetProperty returns null for an unknown name, so a misspelt name yields an
            // array containing null rather than an exception here.
            mColumnInfo.Add(GridControlState.eColumnName.Name, new PropertyInfo[] {
                typeof(Contact).GetProperty("Name")});
            // Every parent entry is an empty array, so ColumnPropertyInfoArray returns an empty
            // array, not null, for CellParent on any column listed here.
            mColumnInfoParent.Add(GridControlState.eColumnName.Name, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.Role, new PropertyInfo[] {
                typeof(Contact).GetProperty("Role")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Role, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.Department, new PropertyInfo[] {
                typeof(Contact).GetProperty("Department")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Department, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.Company, new PropertyInfo[] {
                typeof(Contact).GetProperty("Company")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Company, new PropertyInfo[] {
				});

            // The enum member and the property name differ here: Contact_JobTitle reads JobTitle,
            // and likewise Contact_HomePhone reads HomePhone further down.
            mColumnInfo.Add(GridControlState.eColumnName.Contact_JobTitle, new PropertyInfo[] {
                typeof(Contact).GetProperty("JobTitle")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Contact_JobTitle, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.OfficePhone, new PropertyInfo[] {
                typeof(Contact).GetProperty("OfficePhone")});
            mColumnInfoParent.Add(GridControlState.eColumnName.OfficePhone, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.MobilePhone, new PropertyInfo[] {
                typeof(Contact).GetProperty("MobilePhone")});
            mColumnInfoParent.Add(GridControlState.eColumnName.MobilePhone, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.EmailAddress, new PropertyInfo[] {
                typeof(Contact).GetProperty("EmailAddress")});
            mColumnInfoParent.Add(GridControlState.eColumnName.EmailAddress, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.ProjectTeam, new PropertyInfo[] {
                typeof(Contact).GetProperty("ProjectTeam")});
            mColumnInfoParent.Add(GridControlState.eColumnName.ProjectTeam, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.NominalAllocation, new PropertyInfo[] {
                typeof(Contact).GetProperty("NominalAllocation")});
            mColumnInfoParent.Add(GridControlState.eColumnName.NominalAllocation, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.SteeringCommittee, new PropertyInfo[] {
                typeof(Contact).GetProperty("SteeringCommittee")});
            mColumnInfoParent.Add(GridControlState.eColumnName.SteeringCommittee, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.Stakeholder, new PropertyInfo[] {
                typeof(Contact).GetProperty("Stakeholder")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Stakeholder, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.ProjectManager, new PropertyInfo[] {
                typeof(Contact).GetProperty("ProjectManager")});
            mColumnInfoParent.Add(GridControlState.eColumnName.ProjectManager, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.ProjectSponsor, new PropertyInfo[] {
                typeof(Contact).GetProperty("ProjectSponsor")});
            mColumnInfoParent.Add(GridControlState.eColumnName.ProjectSponsor, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.Contact_HomePhone, new PropertyInfo[] {
                typeof(Contact).GetProperty("HomePhone")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Contact_HomePhone, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.OfficeFax, new PropertyInfo[] {
                typeof(Contact).GetProperty("OfficeFax")});
            mColumnInfoParent.Add(GridControlState.eColumnName.OfficeFax, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.PostalAddress, new PropertyInfo[] {
                typeof(Contact).GetProperty("PostalAddress")});
            mColumnInfoParent.Add(GridControlState.eColumnName.PostalAddress, new PropertyInfo[] {
				});

            mColumnInfo.Add(GridControlState.eColumnName.Comment, new PropertyInfo[] {
                typeof(Contact).GetProperty("Comment")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Comment, new PropertyInfo[] {
				});

            // The hidden Mnemonic column is backed by ContactListCurrentUDSO, the same property
            // GetUDSOProperty and CreateCloneCommandProperties use for row position.
            mColumnInfo.Add(GridControlState.eColumnName.Mnemonic, new PropertyInfo[] {
                typeof(Contact).GetProperty("ContactListCurrentUDSO")});
            mColumnInfoParent.Add(GridControlState.eColumnName.Mnemonic, new PropertyInfo[] {
            });
        }

        /// <summary>
        /// Returns null: no parent event source properties are declared for contacts.
        /// </summary>
        public override PropertyInfo[] GetParentEventSourceProperties()
        {
            return null;
        }

        /// <param name="xiAddFromPalette">Ignored parameter in this general case ... pass the parameter on for use by thos objects that do use it.</param>
        public override IDictionary CreateCloneCommandProperties(IProjectDataObjectBaseRO xiObjectToClone, bool xiAddFromPalette, bool xiAddAbove)
        {
            // Builds a table keyed by Contact PropertyInfo objects with the values for the new
            // contact. xiAddFromPalette is not read. Name is always the localized default name
            // rather than a copy of the source's name.
            Trace.Write(eTraceLevel.METHOD, "Entry: ContactListColumnHelper.CreateCloneCommandProperties()");

            Hashtable zPropInfoTable = new Hashtable();
            zPropInfoTable.Add(typeof(Contact).GetProperty("Name"), StringCache.Instance["DefaultNewContactName"]);

            // If the source is not an IContactRO (including null), the table holds only the Name
            // entry, with no UDSO or Project.
            IContactRO zRowObj = xiObjectToClone as IContactRO;
            if (zRowObj != null)
            {
                // The new position is taken from the source row: with the source at UDSO 5, adding
                // below gives 6 and adding above gives 5, the source's own slot.
                int zMnemonic = zRowObj.ContactListCurrentUDSO + 1;
                if (xiAddAbove)
                {
                    zMnemonic = zRowObj.ContactListCurrentUDSO;
                }
                zPropInfoTable.Add(typeof(Contact).GetProperty("ContactListCurrentUDSO"), zMnemonic);
                // The Project reference is copied from the source, so the new contact belongs to
                // the same project as the row it was cloned from.
                zPropInfoTable.Add(typeof(Contact).GetProperty("Project"), zRowObj.Project);
            }

            Trace.Write(eTraceLevel.METHOD, "Exit : ContactListColumnHelper.CreateCloneCommandProperties()");
            return zPropInfoTable;
        }

        /// <summary>
        /// Given the specified column return the information about what properties are represented there
        /// </summary>
        /// <param name="xiColumnName">The column we are interested in</param>
        /// <param name="xiCell">The cell are we interested in</param>
        /// <returns>An array of the column's properities</returns>
        public override PropertyInfo[] ColumnPropertyInfoArray(GridControlState.eColumnName xiColumnName, eCell xiCell)
        {
            // Returns null when xiCell is neither CellValue nor CellParent, or when the column has
            // no entry in the chosen table, so callers must handle null as well as an empty array.
            Trace.Write(eTraceLevel.METHOD, "Entry: ContactListColumnHelper.ColumnPropertyInfoArray()");

            PropertyInfo[] zPropArray = null;
            // CellValue reads from mColumnInfo and CellParent from mColumnInfoParent; both are
            // filled by SetUpColumnInfoTables.
            if (xiCell == eCell.CellValue)
            {
                if (mColumnInfo.ContainsKey(xiColumnName))
                {
                    zPropArray = (PropertyInfo[])mColumnInfo[xiColumnName];
                }
            }
            else if (xiCell == eCell.CellParent)
            {
                if (mColumnInfoParent.ContainsKey(xiColumnName))
                {
                    zPropArray = (PropertyInfo[])mColumnInfoParent[xiColumnName];
                }
            }

            Trace.Write(eTraceLevel.METHOD, "Exit: ContactListColumnHelper.ColumnPropertyInfo()");
            return zPropArray;
        }

        /// <summary>
        /// Current Mnemonic is derived from first item in row so don't need to write back changed value
        /// </summary>
        public override object NewValue(GridControlState.eColumnName xiColumName, object xiCellValue)
        {
            // Returns the cell value unchanged for every column; xiColumName is not consulted.
            Trace.Write(eTraceLevel.METHOD, "Entry: ContactListColumnHelper.NewValue()");
            Trace.Write(eTraceLevel.METHOD, "Exit: ContactListColumnHelper.NewValue()");
            //just use id in cell (shouldn't have changed)
            return xiCellValue;
        }

        /// <summary>
        /// Contact.Project is the link from each row to its parent, consistent with
        /// RowDataSourceParentType returning Project.
        /// </summary>
        public override PropertyInfo RowDataSourceParentInfo()
        {
            return typeof(Contact).GetProperty("Project");
        }

        public override Type RowDataSourceParentType()
        {
            return typeof(Project);
        }

        /// <summary>
        /// Values for the first contact in an empty list. The name is the literal "New Contact",
        /// where the clone path uses a localized string. The project comes from
        /// Interface.Instance.CurrentProject, and the position is the UDSO the caller passes.
        /// </summary>
        public override Hashtable FirstItemCommandProperties(int xiUDSO)
        {
            return new Hashtable { { typeof(Contact).GetProperty("Name"), "New Contact" },
                { typeof(Contact).GetProperty("Project"), Interface.Instance.CurrentProject },
                { typeof(Contact).GetProperty("ContactListCurrentUDSO"), xiUDSO }};
        }

        /// <summary>
        /// Name is the column reported as the default.
        /// </summary>
        public override GridControlState.eColumnName DefaultColumnName
        {
            get { return GridControlState.eColumnName.Name; }
        }

        public override Type RowDataSourceType()
        {
            return typeof(Contact);
        }

        /// <summary>
        /// ContactListHidden is the Contact property that carries the row's hidden flag for this
        /// list.
        /// </summary>
        public override PropertyInfo GetHiddenProperty()
        {
            return typeof(Contact).GetProperty("ContactListHidden");
        }

        /// <summary>
        /// Current and saved positions use separate properties: ContactListCurrentUDSO here and
        /// ContactListSavedUDSO in GetSavedUDSOProperty.
        /// </summary>
        public override PropertyInfo GetUDSOProperty()
        {
            return typeof(Contact).GetProperty("ContactListCurrentUDSO");
        }

        public override PropertyInfo GetSavedUDSOProperty()
        {
            return typeof(Contact).GetProperty("ContactListSavedUDSO");
        }

        public override string GridPlaceHolderText
        {
            get
            {
                // The format template's argument is the lower-cased contact tag; for example, a
                // template "No {0}s" with tag "Contact" would give "No contacts". If the formatted
                // result is itself empty, it is rebuilt on every read.
                if (mPlaceHolderText == "")
                {
					mPlaceHolderText = string.Format(StringCache.Instance["GridPlaceholderTextTag"], StringCache.Instance["ContactTag"].ToLower());
				}

                return mPlaceHolderText;
            }
        }

        public override void InitialiseObjectToAdd(ProjectDataObjectBase xiItem)
        {
            // Only checks the type, without changing the item. Anything that is not a Contact,
            // null included, raises a fatal InvalidParameterException.
            if (!(xiItem is Contact))
            {
                throw new InvalidParameterException(eExceptionSeverity.Fatal, "ContactList attempting to add an object that isn't a contact.");
            }
        }
    }
}
