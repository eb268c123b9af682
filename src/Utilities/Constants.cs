using System;
using System.Reflection;
using galmeRo.mSecure.Resources.Localization;
using System.Globalization;

namespace galmeRo.mSecure.Utilities
{
	/// <summary>
	/// Global constants for the application
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The app name
		/// </summary>
		public const string kAppName = "mSecure";

		/// <summary>
		/// Personal GroupID
		/// </summary>
		public const Int32 kPersonalGroupID = 3;

		/// <summary>
		/// Business GroupID
		/// </summary>
		public const Int32 kBusinessGroupID = 4;

		/// <summary>
		/// Xml header
		/// </summary>
		public const string kXmlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";

		/// <summary>
		/// Plist Header
		/// </summary>
		public const string kPListHeader = "<!DOCTYPE plist";

		/// <summary>
		/// mBackup xml header
		/// </summary>
		public const string kMBackupXmlHeader = "<mBackupData appName=\"mSecure\"";

		/// <summary>
		/// mSecure Sync xml header
		/// </summary>
		public const string kMSyncXmlHeader = "<mSecureData ";

		/// <summary>
		/// Field type value used for password fields.
		/// </summary>
		public const int kMPasswordFieldType = 8;

		/// <summary>
		/// Name of the sync file kept in the Dropbox folder.
		/// </summary>
		public const string kDropBoxFile = "mSecureSync.mscc";

		/// <summary>
		/// Open/save dialog filter strings, in description|pattern pairs.
		/// </summary>
		public const string kMSIMFileFilter = "mSecure Backup Files (*.msim)|*.msim|All Files (*.*)|*.*;";
		public const string kSyncFileFilter = "mSecure Sync Files (*.mscc)|*.mscc|All Files (*.*)|*.*;";

		/// <summary>
		/// Default Type Filter
		/// </summary>
		public static string kTypeShowAll = Localization.All_Types;

		/// <summary>
		/// Default Type Filter
		/// </summary>
		public static string kUnassignedType = Localization.Unassigned;

		/// <summary>
		/// Default Group Filter
		/// </summary>
		public static string kGroupsShowAll = Localization.All_Groups;

		/// <summary>
		/// Default Group Filter
		/// </summary>
		public static string kUnassignedGroup = Localization.Unassigned;

		/// <summary>
		/// Default Groups
		/// </summary>
		public static string kPersonalGroup = Localization.GName_Personal;
		/// <summary>
		/// These labels are read from the current UI culture once, when the class is first used;
		/// later culture changes do not update them.
		/// </summary>
		public static string kBusinessGroup = Localization.GName_Business;

		/// <summary>
		/// Return the version of the mSecure assembly
		/// </summary>
		/// <returns>a string of the form Version {major}.{minor}.{build}.{revision}</returns>
		public static string GetCurrentVersion()
		{
			string sRetVal;

			//Get the version and set the major, minor, edit and modification level
			System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
			int iMajor = version.Major;
			int iMinor = version.Minor;
			int iBuild = version.Build;
			int iRevision = version.Revision;

			// Build is always shown even when zero, e.g. 2.1.0 gives "Version 2.1.0".
			sRetVal = String.Format("Version {0}.{1}.{2}", iMajor, iMinor, iBuild);

			//Only append if not 0.  This is along the same lines as the navigator/explorer which always shows a major.minor.build and then appends
			// .revision if revision is not 0.
			if (iRevision != 0)
			{
				sRetVal += String.Format(".{0}", iRevision);
			}

			return sRetVal;
		}

		/// <summary>
		/// Get a datetime in an XML string format
		/// </summary>
		/// <param name="dateTime">The DateTime object</param>
		/// <returns>The string in Xml date format (2005-09-23T01.22.01z)</returns>
		public static string GetXMLDateStringFromDate(DateTime dateTime)
		{
			// The format gives only the hours of the offset ("zz" yields "+05"), so the minutes
			// are appended below. For +05:30 the result ends "+0530".
			String sRetVal = dateTime.ToString("yyyy-MM-dd'T'HH.mm.sszz", CultureInfo.InvariantCulture);

			//Get the time zone offset
			string sTimeZoneOffset = dateTime.ToString("zzz", CultureInfo.InvariantCulture);

			//If we have at least hours then append the last two characters to our return string
			if (sTimeZoneOffset.Length == 5 || sTimeZoneOffset.Length == 6)
			{
				// "zzz" is "+hh:mm", so the last two characters are the offset minutes.
				sRetVal += sTimeZoneOffset.Substring(sTimeZoneOffset.Length - 2, 2);
			}
			else
			{
				//Shouldn't happen unless there is a bug in .NET, but just in case append 00 to the end so we don't have a formatting error
				sRetVal += "00";
			}
			return sRetVal;
		}

		/// <summary>
		/// Return a datetime from an XML string
		/// </summary>
		/// <param name="xmlDateTime">The Xml string (2005-09-23T01.22.01z)</param>
		/// <returns>A DateTime object</returns>
		public static DateTime GetDateTimeFromXMLDateString(String xmlDateTime)
		{
			// Stays DateTime.MinValue for null or empty input.
			DateTime dtTemp = DateTime.MinValue;
			if (!string.IsNullOrEmpty(xmlDateTime))
			{
				// The return value is ignored, so a string matching none of these formats yields
				// DateTime.MinValue, the same as null or empty input. The AM and PM forms drop the
				// marker, so "01 PM" parses as 01:00.
				DateTime.TryParseExact(xmlDateTime, new string[] { "yyyy-MM-dd'T'HH.mm.sszz", "yyyy-MM-dd'T'HH.mm.ss 'AM'zz", "yyyy-MM-dd'T'HH.mm.ss 'PM'zz", "yyyy-MM-dd'T'HH.mm.sszzz", "yyyy-MM-dd'T'HH.mm.ss 'AM'zzz", "yyyy-MM-dd'T'HH.mm.ss 'PM'zzz" }, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dtTemp);
			}
			return dtTemp;
			
		}

		/// <summary>
		/// Removes any valid X/Html charaters that are not valid xml chars
		/// </summary>
		/// <remarks>
		/// This function does not encode xml (ie &lt;, &gt;, &amp;, ", or ')
		/// </remarks>
		/// <param name="s">string value</param>
		/// <returns>Cleaned string</returns>
		public static string RemoveBadChars(string s)
		{
			// Null comes back as null, not as an empty string.
			if (String.IsNullOrEmpty(s))
				return s;

			char[] buffer = s.ToCharArray();
			for (int i = 0; i < buffer.Length; i++)
			{
				// Replacement is one char for one char, so the length never changes. Each half of
				// a surrogate pair is not a control character and passes through.
				buffer[i] = ReplaceBadCharToSpace(buffer[i]);
			}
			return new string(buffer);
		}

		/// <summary>
		/// ReplaceBadCharToSpace
		/// </summary>
		/// <param name="c">channar to replace</param>
		/// <returns></returns>
		private static char ReplaceBadCharToSpace(char c)
		{
			//W3C recommended Characters available in XML
			// CC 09, 0A, 0D, 20-D7FF, FFEE-FFFD, 10000-10FFFF

			//Control characters other than tab, line feed and carriage return are replaced with a space
			if (Char.IsControl(c) && c != '\t' && c != '\n' && c != '\r')
				return ' ';
			return c;
		}


		/// <summary>
		/// Controls the End Lines in the string, just loop through the string and if we find a CR add an LF
		/// </summary>
		/// <param name="s">The string to parse</param>
		/// <returns>a cleaned string</returns>
		public static string NormalizeEndLines(String s)
		{
			// A CRLF pair is one line break; every other CR becomes LF first.
			String sTemp = s.Replace("\r\n", "\n").Replace('\r', '\n');

			//bug #1570 - made sure \n has at least one \r before it
			sTemp = sTemp.Replace("\n", "\r\n");

			return sTemp;
		}

		/// <summary>
		/// Replaces any tabs in the string with spaces and then normalizes the end lines
		/// </summary>
		/// <param name="s">The string to parse</param>
		/// <returns>a cleaned string</returns>
		public static string NormalizeEndLinesAndTabs(String s)
		{
			// Each tab becomes one space; no column alignment is kept.
			String sTemp = s.Replace('\t', ' ');
			sTemp = NormalizeEndLines(sTemp);
			return sTemp;
		}
	}
}
