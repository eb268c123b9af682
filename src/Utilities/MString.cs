/*
 * Turns literal backslash-n and backslash-quote sequences in a string into CRLF breaks and plain
 * quotes.
 */
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Utilities
{
	public class MString : Localization
	{
		public static string CRLF(string s)
		{
            // Null or empty input returns an empty string, never null.
            string sRetVal = string.Empty;
            if (!string.IsNullOrEmpty(s))
            {
                sRetVal = s.Replace("\\n", "\r\n");
                sRetVal = sRetVal.Replace("\\\"", "\"");
            }

			return sRetVal;
		}
	}
}
