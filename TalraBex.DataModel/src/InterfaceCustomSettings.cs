/*
 * Supplies application, colour and print settings that prefer values stored on the interface's
 * current project and fall back to the inherited defaults. The outer class builds one settings
 * object of each kind from the same Interface and hands them to the base class through the three
 * protected overrides. Each nested class looks up the current project on every read, so switching
 * projects changes the results without rebuilding anything. A null Interface or a missing project
 * yields the base values. Setters only write the base store and never touch the project, so while
 * a project value is present it keeps winning over anything assigned here.
 */
using System;
using System.Drawing;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ConfigLibrary;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Settings facade whose three parts are fixed at construction; the parts themselves stay live
	/// because they resolve the project on each access.
	/// </summary>
	public class InterfaceCustomSettings : CustomSettings
	{
        /// <summary>
        /// Kept next to the three settings objects, each of which holds its own reference to the
        /// same Interface.
        /// </summary>
        private Interface mInterface;
        InterfaceApplicationSettings mApplicationSettings;
        InterfaceColourSettings mColourSettings;
        InterfacePrintSettings mPrintSettings;

        public InterfaceCustomSettings(Interface xiInterface)
        {
            mInterface = xiInterface;
            // Built once per instance; the overrides below return these same objects on every call
            // rather than creating new ones.
            mApplicationSettings = new InterfaceApplicationSettings(xiInterface);
            mColourSettings = new InterfaceColourSettings(xiInterface);
            mPrintSettings = new InterfacePrintSettings(xiInterface);
        }

        /// <summary>
        /// The base class reaches the project-aware application settings through this property.
        /// </summary>
        protected override ApplicationSettings ApplicationInner
        {
            get { return mApplicationSettings; }
        }

        protected override ColoursSettings ColoursInner
        {
            get { return mColourSettings; }
        }

        protected override PrintSettings PrintInner
        {
            get { return mPrintSettings; }
        }

        /// <summary>
        /// Application settings in which the project can override the performance icon type.
        /// </summary>
        public class InterfaceApplicationSettings : ApplicationSettings
        {
            private Interface mInterface;

            public InterfaceApplicationSettings(Interface xiInterface)
            {
                mInterface = xiInterface;
            }

            /// <summary>
            /// Resolved afresh on every access. It is null when there is no Interface or the
            /// Interface has no current project, and every override checks for null before using
            /// it.
            /// </summary>
            private IProjectRO Project
            {
                get 
                {
                    if (mInterface == null)
                    {
                        return null;
                    }
                    return mInterface.CurrentProject;
                }
            }

            public override int PerformanceIconType
            {
                get
                {
                    // The project value is used only when the project exists and its
                    // PerformanceImageTypeSet flag is true. A project holding an image type with
                    // the flag false still gives the base value. The project's type is converted
                    // to int to match the base property.
                    return Project == null || Project.PerformanceImageTypeSet == false
                        ? base.PerformanceIconType
                        : (int)Project.PerformanceImageType;
                }

                set
                {
                    // Only the base value changes; while the project flag is set, the getter keeps
                    // returning the project's type instead of this value.
                    base.PerformanceIconType = value;
                }
            }
        }

        /// <summary>
        /// Colour settings in which one project font colour overrides many text colours at once,
        /// and separate project integers override the print border, grid header and second
        /// highlight row.
        /// </summary>
        public class InterfaceColourSettings : ColoursSettings
        {
            private Interface mInterface;

            public InterfaceColourSettings(Interface xiInterface)
            {
                mInterface = xiInterface;
            }

            private IProjectRO Project
            {
                get
                {
                    if (mInterface == null)
                    {
                        return null;
                    }
                    return mInterface.CurrentProject;
                }
            }

            public override bool ProjectHasCustomFontColourSet
            {
                // Uses Color.IsEmpty, which is true only for Color.Empty itself; the getters below
                // compare ARGB integers instead.
                get { return Project != null && Project.ProjectCustomFontColour.IsEmpty == false; }
            }

            public override Color DefaultItemText
            {
	            get 
	            { 
		            // Comparing ARGB integers ignores colour names, so any colour whose ARGB
		            // equals that of Color.Empty counts as unset and the base colour is used. Any
		            // other project colour replaces the default text colour.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.DefaultItemText;
                    }
	            }
                set
                {
                    // Writes only the base colour; a set project font colour still hides it on
                    // read.
                    base.DefaultItemText = value;
                }
            }

            public override Color PrintBorder
            {
                get
                {
                    // The project stores this colour as an ARGB integer rather than a Color. It is
                    // compared with Color.Empty's ARGB value and rebuilt with Color.FromArgb, so a
                    // stored value whose alpha, red, green and blue bytes are all 255, 0, 0 and 0
                    // reads back as opaque red.
                    if (Project != null && Project.PrintBorderColour != Color.Empty.ToArgb())
                    {
                        return Color.FromArgb(this.Project.PrintBorderColour);
                    }
                    else
                    {
                        return base.PrintBorder;
                    }
                }
                set
                {
                    base.PrintBorder = value;
                }
            }

            public override Color GridTitleText
            {
	            get 
	            { 
		            // Same project font colour override as DefaultItemText.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.GridTitleText;
                    }
	            }
                set
                {
                    base.GridTitleText = value;
                }
            }

            public override Color GridHeader
            {
                get
                {
                    // Also an ARGB integer on the project, decoded with Color.FromArgb when it
                    // differs from Color.Empty's ARGB value.
                    if (Project != null && Project.GridHeader != Color.Empty.ToArgb())
                    {
                        return Color.FromArgb(this.Project.GridHeader);
                    }
                    else
                    {
                        return base.GridHeader;
                    }
                }
                set
                {
                    base.GridHeader = value;
                }
            }

            public override Color SecondHighlightRow
            {
                get
                {
                    // Driven by the project's GridHeader integer, so a project that sets a grid
                    // header colour gets that same colour for this row as well.
                    if (Project != null && Project.GridHeader != Color.Empty.ToArgb())
                    {
                        return Color.FromArgb(this.Project.GridHeader);
                    }
                    else
                    {
                        return base.SecondHighlightRow;
                    }
                }
                set
                {
                    base.SecondHighlightRow = value;
                }
            }

            public override Color GridTextColour
            {
	            get 
	            { 
		            // Grid text follows the project font colour under the same ARGB test.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.GridTextColour;
                    }
	            }
                set
                {
                    base.GridTextColour = value;
                }
            }

            public override Color TimelineLabelText
            {
	            get 
	            { 
		            // Timeline label and scale text follow the project font colour too, so one
		            // project setting recolours the whole timeline text.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.TimelineLabelText;
                    }
	            }
                set
                {
                    base.TimelineLabelText = value;
                }
            }

            public override Color TimelineScaleText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.TimelineScaleText;
                    }
	            }
                set
                {
                    base.TimelineScaleText = value;
                }
            }

            public override Color GridHeaderText
            {
	            get 
	            { 
		            // Header text uses the project font colour, while the header background comes
		            // from the separate GridHeader integer.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.GridHeaderText;
                    }
	            }
                set
                {
                    base.GridHeaderText = value;
                }
            }

            public override Color ProjectDirectionHeaderText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.ProjectDirectionHeaderText;
                    }
	            }
                set
                {
                    base.ProjectDirectionHeaderText = value;
                }
            }

            public override Color BulletDefaultColour
            {
	            get 
	            { 
		            // Bullet, item-type and contact text colours below each apply the same font
		            // colour override.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.BulletDefaultColour;
                    }
	            }
                set
                {
                    base.BulletDefaultColour = value;
                }
            }

            public override Color ActionText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.ActionText;
                    }
	            }
                set
                {
                    base.ActionText = value;
                }
            }

            public override Color BrilanixDefaultColour
            {
	            get 
	            { 
		            // Same font colour test; it falls back to the base value when no project
		            // colour is set.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.BrilanixDefaultColour;
                    }
	            }
                set
                {
                    base.BrilanixDefaultColour = value;
                }
            }

            public override Color BulletBoxTitleText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.BulletBoxTitleText;
                    }
	            }
                set
                {
                    base.BulletBoxTitleText = value;
                }
            }

            public override Color ContactGridText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.ContactGridText;
                    }
	            }
                set
                {
                    base.ContactGridText = value;
                }
            }

            public override Color ContactText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.ContactText;
                    }
	            }
                set
                {
                    base.ContactText = value;
                }
            }

            public override Color IssueText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.IssueText;
                    }
	            }
                set
                {
                    base.IssueText = value;
                }
            }

            public override Color MeetingText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.MeetingText;
                    }
	            }
                set
                {
                    base.MeetingText = value;
                }
            }

            public override Color MilestoneText
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.MilestoneText;
                    }
	            }
                set
                {
                    base.MilestoneText = value;
                }
            }

            public override Color PageFooterTextColour
            {
	            get 
	            { 
		            // Footer colours for the page and for PowerPoint export both follow the
		            // project font colour when it is set.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.PageFooterTextColour;
                    }
	            }
                set
                {
                    base.PageFooterTextColour = value;
                }
            }

            public override Color PowerPointExportFooterTextColour
            {
	            get 
	            { 
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.PowerPointExportFooterTextColour;
                    }
	            }
                set
                {
                    base.PowerPointExportFooterTextColour = value;
                }
            }

            public override Color TimelineEventText
            {
	            get 
	            { 
		            // Timeline event text uses the same override as the other timeline text
		            // colours.
		            if (this.Project != null && 
                        (this.Project.ProjectCustomFontColour.ToArgb() != Color.Empty.ToArgb()))
                    {
                        return this.Project.ProjectCustomFontColour;
                    }
                    else
                    {
                        return base.TimelineEventText;
                    }
	            }
                set
                {
                    base.TimelineEventText = value;
                }
            }
        }

        /// <summary>
        /// Print settings in which the project can choose the PowerPoint template, subject to the
        /// file existing on disk.
        /// </summary>
        public class InterfacePrintSettings : PrintSettings
        {
            private Interface mInterface;

            public InterfacePrintSettings(Interface xiInterface)
            {
                mInterface = xiInterface;
            }

            private IProjectRO Project
            {
                get
                {
                    if (mInterface == null)
                    {
                        return null;
                    }
                    return mInterface.CurrentProject;
                }
            }

            /// <summary>
            /// Returns a template file name, not a full path, checked under a fixed subfolder of
            /// the user's local application data folder.
            /// </summary>
            public override string PowerpointTemplate
            {
                get
                {
                    // First choice is the project's template name. It is used only when it is
                    // non-null, non-empty and the combined path names an existing file; otherwise
                    // the base template is tried.
                    if (Project != null && 
                        Project.PowerpointTemplateFile != null && 
                        Project.PowerpointTemplateFile != String.Empty)
                    {
                        //check that this file exists?
                        string lTestForFileExistence = System.IO.Path.Combine(
                            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                            @"Sydaza Technologies\IPM\" + Project.PowerpointTemplateFile);
                        if (System.IO.File.Exists(lTestForFileExistence) == true)
                        {
                            return Project.PowerpointTemplateFile;
                        }
                    }
                    // The base template gets the same existence check. If neither file exists, the
                    // result is an empty string rather than a name that cannot be opened.
                    string lTestForXiFileExistence = System.IO.Path.Combine(
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                        @"Sydaza Technologies\IPM\" + base.PowerpointTemplate);
                    if (System.IO.File.Exists(lTestForXiFileExistence) == true)
                    {
                        return base.PowerpointTemplate;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }

                set
                {
                    // Stores the base template name; a project template whose file exists still
                    // takes precedence on read.
                    base.PowerpointTemplate = value;
                }
            }
        }
	}
}
