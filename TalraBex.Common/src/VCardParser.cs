using System.IO;
using TalraBex.Utils.Trace;
using TalraBex.Common.Email;


namespace  TalraBex.Common
{
	/// <summary>
	/// Reads the first contact of a vCard text file into a ContactImport; Contact stays null until
	/// Parse has run.
	/// </summary>
	public class VCardParser
	{
		private ContactImport mContact;

		private string mFileName;

		public VCardParser(string xiFilename)
		{
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(234));
			mFileName = xiFilename;
			Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(235));
		}

		public void Parse()
		{
			Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(236));
			// An empty file has no first line and leaves the contact empty.
			TextReader tr = new StreamReader(mFileName);
			mContact = new ContactImport();
			
			string currentTextLine = tr.ReadLine();
			if(currentTextLine != null && currentTextLine.ToUpper().StartsWith(_garrovel_EncryptedStringManager.GetString(237)))
			{
				bool inAddressImage = false;
				// Lines inside an embedded image block are skipped until the closing marker, so
				// encoded picture data is never mistaken for fields.
				while(currentTextLine != null)
				{
					if(currentTextLine.ToUpper().StartsWith(_garrovel_EncryptedStringManager.GetString(238)))
						inAddressImage = true;
					if(inAddressImage && currentTextLine.ToUpper().StartsWith(_garrovel_EncryptedStringManager.GetString(239)))
						inAddressImage = false;
					
					if(!inAddressImage)
					{
						ReadVCardString(currentTextLine);
					}

					currentTextLine = tr.ReadLine();
					// The next card's first line ends this contact.
					if(currentTextLine != null && currentTextLine.ToUpper().StartsWith(_garrovel_EncryptedStringManager.GetString(237)))
						break;

					// Fix for 17893 - supports the continuation of lines with multiple vars e.g. Outlook export
					if(currentTextLine != null)
					{
						// Joins continued lines before they are parsed, dropping the trailing
						// marker each time; a marker on the last line appends nothing, since
						// ReadLine returns null.
						while(currentTextLine.EndsWith(_garrovel_EncryptedStringManager.GetString(240)))
						{
							currentTextLine = currentTextLine.Remove(currentTextLine.Length -1, 1);
							currentTextLine += tr.ReadLine();
						}
					}					
				}
			}
			tr.Close();

            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(241));
		}
		
		private void ReadVCardString(string xiLine)
		{
            Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(242));

			string currentTextLine = xiLine;
			// Splits only on the first colon, so values that contain colons stay whole.
			string[] splitText = currentTextLine.Split(new char[] {':'},2);

			if(splitText.Length == 2)
			{
				string varText = splitText[0].ToUpper();
				if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(243)))
				{
					mContact.Name = splitText[1];
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(244)))
				{
					// Company and department are split at the first semicolon; without one the
					// whole value is the company.
					string[] companyNames = splitText[1].Split(new char[] {';'},2);

					if(companyNames.Length > 1)
					{
						mContact.Company = companyNames[0];
						mContact.Department = companyNames[1];
					}
					else
					{
						mContact.Company = splitText[1];
					}
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(245)))
				{
					mContact.JobTitle = splitText[1];
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(246)))
				{
					mContact.BusinessFax = splitText[1];
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(247)))
				{
					mContact.OfficePhone = splitText[1];
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(248)))
				{
					mContact.HomePhone = splitText[1];
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(249)))
				{
					mContact.MobilePhone = splitText[1];
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(250)) || varText.StartsWith(_garrovel_EncryptedStringManager.GetString(251)))
				{
					if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(252)) || varText.StartsWith(_garrovel_EncryptedStringManager.GetString(253)))
					{
						// Outlook split the address so we need to
						// clean it up
						string modAddress = splitText[1].Replace(_garrovel_EncryptedStringManager.GetString(254),_garrovel_EncryptedStringManager.GetString(18));
						
						if(modAddress.StartsWith(_garrovel_EncryptedStringManager.GetString(255)))
						{
							modAddress = modAddress.Substring(2);
						}
						modAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(255),_garrovel_EncryptedStringManager.GetString(18));

						if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(250)))
						{
							modAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(256),_garrovel_EncryptedStringManager.GetString(18));
							mContact.BusinessAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(257),_garrovel_EncryptedStringManager.GetString(240));
						}
						else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(251)))
						{
							modAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(256),_garrovel_EncryptedStringManager.GetString(18));
							mContact.HomeAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(257),_garrovel_EncryptedStringManager.GetString(240));
						}
					}
					else
					{
						// Outlook split the address so we need to
						// clean it up
						string modAddress = splitText[1].Replace(_garrovel_EncryptedStringManager.GetString(258),_garrovel_EncryptedStringManager.GetString(18));
						modAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(254),_garrovel_EncryptedStringManager.GetString(18));

						modAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(255),_garrovel_EncryptedStringManager.GetString(18));

						if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(250)))
						{
							mContact.BusinessAddress = modAddress.Replace(_garrovel_EncryptedStringManager.GetString(259),_garrovel_EncryptedStringManager.GetString(260));
						}
						else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(251)))
						{
							mContact.HomeAddress = modAddress;
						}
					}
				}
				else if(varText.StartsWith(_garrovel_EncryptedStringManager.GetString(261)))
				{
					mContact.EmailAddress = splitText[1];
				}
			}

			Trace.Write(eTraceLevel.INFORMATION, _garrovel_EncryptedStringManager.GetString(262));
		}

		public ContactImport Contact
		{
			get
			{
				return mContact;
			}
		}
	}
}
