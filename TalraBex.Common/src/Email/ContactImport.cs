/*
 * Holds one contact's name, email address, job details, phone numbers and addresses as plain
 * settable strings, with no validation or formatting on get or set.
 */
using Microsoft.Office.Interop.Outlook;
using TalraBex.Utils.Trace;

namespace TalraBex.Common.Email
{
	public class ContactImport
	{
		/// <summary>
		/// Only writes entry and exit trace lines; no field is set, so every property reads null
		/// until assigned.
		/// </summary>
		public ContactImport()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "ContactImport: constructor entry");
			Trace.Write(eTraceLevel.METHOD_EXIT, "ContactImport: constructor exit");
		}
		
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public string EmailAddress
		{
			get
			{
				return mEmailAddress;
			}
			set
			{
				mEmailAddress = value;
			}
		}

		public string Department
		{
			get
			{
				return mDepartment;
			}
			set
			{
				mDepartment = value;
			}
		}

		public string Company
		{
			get
			{
				return mCompany;
			}
			set
			{
				mCompany = value;
			}
		}

		public string JobTitle
		{
			get
			{
				return mJobTitle;
			}
			set
			{
				mJobTitle = value;
			}
		}

		/// <summary>
		/// Office, mobile and home phones and the business fax are separate strings, and nothing
		/// checks that any of them is filled.
		/// </summary>
		public string OfficePhone
		{
			get
			{
				return mOfficePhone;
			}
			set
			{
				mOfficePhone = value;
			}
		}

		public string MobilePhone
		{
			get
			{
				return mMobilePhone;
			}
			set
			{
				mMobilePhone = value;
			}
		}

		public string HomePhone
		{
			get
			{
				return mHomePhone;
			}
			set
			{
				mHomePhone = value;
			}
		}

		public string BusinessFax
		{
			get
			{
				return mBusinessFax;
			}
			set
			{
				mBusinessFax = value;
			}
		}

		/// <summary>
		/// Each address is kept whole as one string rather than split into parts.
		/// </summary>
		public string BusinessAddress
		{
			get
			{
				return mBusinessAddress;
			}
			set
			{
				mBusinessAddress = value;
			}
		}

		public string HomeAddress
		{
			get
			{
				return mHomeAddress;
			}
			set
			{
				mHomeAddress = value;
			}
		}

		/// <summary>
		/// Backing fields, one per property; nothing else in the class reads or writes them.
		/// </summary>
		private string mName;
		private string mEmailAddress;
		private string mDepartment;
		private string mCompany;
		private string mJobTitle;
		private string mOfficePhone;
		private string mMobilePhone;
		private string mHomePhone;
		private string mBusinessFax;
		private string mBusinessAddress;
		private string mHomeAddress;
	}
}
