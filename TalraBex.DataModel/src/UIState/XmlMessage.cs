using System;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// The string cache tags of the grid column titles, and the code analysis categories and rules
	/// that the grid state classes name when they suppress a message. A tag missing from the
	/// string tables shows as itself.
	/// </summary>
	public sealed class XmlMessage
	{
		private XmlMessage()
		{
		}

		public const string FXCOP_CATEGORY_NAMING = "Microsoft.Naming";
		public const string FXCOP_CATEGORY_DESIGN = "Microsoft.Design";
		public const string SERIALIZABLE_TYPES_MUST_USE_XML_TYPE_ATTRIBUTE = "SerializableTypesMustUseXmlTypeAttribute";
		public const string IDENTIFIERS_SHOULD_NOT_CONTAIN_TYPE_NAMES = "CA1720:IdentifiersShouldNotContainTypeNames";

		public const string ACTION_LIST_SORT_ORDER = "Action List Order";
		public const string ACTION_POINT_DESCRIPTION = "Action Point Description";
		public const string ACTION_POINT_RESPONSIBLE = "Action Point Responsible";
		public const string ACTION_STATUS = "Action Status";
		public const string ACTIVITY_GROUP = "Activity Group";
		public const string ACTIVITY_GROUP_FREE_TEXT = "Activity Group Text";
		public const string ACTIVITY_GROUP_TIMELINE_ORDER = "Activity Group Timeline Order";
		public const string ACTIVITY_GROUP_TITLE = "Activity Group Title";
		public const string ADDITIONAL1 = "Additional 1";
		public const string ADDITIONAL2 = "Additional 2";
		public const string ADDITIONAL3 = "Additional 3";
		public const string BUDGET = "Budget";
		public const string BUSINESS_ADDRESS = "Business Address";
		public const string BUSINESS_FAX = "Business Fax";
		public const string COMMENT = "Comment";
		public const string COMPANY = "Company";
		public const string COMPLETION = "Completion";
		public const string CREATION_DATE = "Creation Date";
		public const string DATE_RAISED = "Date Raised";
		public const string DEFINITE_DELIVERABLES = "Deliverables";
		public const string DEPARTMENT = "Department";
		public const string DESCRIPTION = "Description";
		public const string DUE_DATE = "Due Date";
		public const string EMAIL = "E-mail";
		public const string END_DATE = "End Date";
		public const string EVENT_TYPE = "Event Type";
		public const string HOME_PHONE = "Home Phone";
		public const string IMPACT = "Impact";
		public const string INVOLVED = "Involved";
		public const string ISSUE_DESCRIPTION = "Issue Description";
		public const string ISSUE_ID = "Issue ID";
		public const string ISSUE_NAME = "Issue Name";
		public const string ISSUE_RESPONSIBLE = "Issue Responsible";
		public const string ISSUE_STATUS = "Issue Status";
		public const string JOB_TITLE = "Job Title";
		public const string KEY_ISSUES = "Key Issues";
		public const string MOBILE_PHONE = "Mobile Phone";
		public const string NAME_COLUMN = "Name";
		public const string NOMINAL_ALLOCATION = "Nominal Allocation";
		public const string OBJECTIVES = "Objectives";
		public const string OFFICE_PHONE = "Office Phone";
		public const string PERFORMANCE = "Performance";
		public const string PRIORITY = "Priority";
		public const string PRIORITY_LOWER = "priority";
		public const string PROJECT_MANAGER = "Project Manager";
		public const string PROJECT_ROLE = "Project Role";
		public const string PROJECT_SPONSOR = "Project Sponsor";
		public const string PROJECT_TEAM = "Project Team";
		public const string RESPONSIBLE = "Responsible";
		public const string STAKEHOLDER = "Stakeholder";
		public const string START_DATE = "Start Date";
		public const string STATUS = "Status";
		public const string STEERING_COMMITTEE = "Steering Committee";
		public const string SUCCESS_METRICS = "Success Metrics";
		public const string USER_DEFINED_SORT_ORDER = "User Defined Order";
	}
}
