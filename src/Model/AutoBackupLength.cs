/*
 * Pairs a backup count with its localized label, and keeps a fixed list of four choices that the
 * static constructor builds once.
 */
using System.Collections.Generic;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Model
{
	public class AutoBackupLength
	{
		#region Static Members

		/// <summary>
		/// The entries are in display order: 10, 20, 30, then the Keep_All entry with length -1, so
		/// code that reads Length must handle that negative value.
		/// </summary>
		public static List<AutoBackupLength> ABLList;

		static AutoBackupLength()
		{
			ABLList = new List<AutoBackupLength>();
			ABLList.Add(new AutoBackupLength(10, Localization.Keep_Last_10));
			ABLList.Add(new AutoBackupLength(20, Localization.Keep_Last_20));
			ABLList.Add(new AutoBackupLength(30, Localization.Keep_Last_30));
			ABLList.Add(new AutoBackupLength(-1, Localization.Keep_All));
		}
		#endregion

		#region Properties

		public int Length { get; private set; }
		public string Text { get; private set; }

		#endregion

		#region Constructors

		public AutoBackupLength(int length, string text)
		{
			this.Length = length;
			this.Text = text;
		}

		#endregion
	}
}
