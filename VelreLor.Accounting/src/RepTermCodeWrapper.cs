using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text.RegularExpressions;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;

namespace VelreLor.Accounting
{
	/// <summary>
	/// The current company's own terms: its descriptions of field codes ("&lt;303I&gt;" or "[303I]"), the
	/// widths of those fields, and its custom lists (CTL_TS_CUSTOM_LIST).
	/// </summary>
	public static class RepTermCodeWrapper
	{
		private static readonly Regex AngleToken = new Regex(@"<(\d+[A-Z]*)>");

		public static string ReplaceCustomDescriptions(string text)
		{
			return new FormattingService().ReplaceDescriptions(AngleToken.Replace(text ?? "", "[$1]"));
		}

		/// <summary>The width of a section of a field code; section 0 is the whole field, all its sections.</summary>
		public static int GetFieldWidth(int fieldCode, int section)
		{
			FormattingService formatting = new FormattingService();
			if (section != 0)
			{
				return formatting.GetSectionLength(fieldCode, section);
			}
			int width = 0;
			foreach (DataRow row in formatting.GetSectionsForFieldCode(fieldCode).Rows)
			{
				if (Convert.ToInt32(row["SECTION"]) != 0)
				{
					width += Convert.ToInt32(row["CSLEN"]);
				}
			}
			return width;
		}

		/// <summary>The entries of a custom list, in order, and the one chosen by default (empty when none is).</summary>
		public static IEnumerable<string> GetCustomList(int listNumber, out string defaultValue)
		{
			defaultValue = "";
			List<string> entries = new List<string>();
			using (tsDbConnection connection = new tsDbConnection(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				Hashtable parameters = new Hashtable();
				parameters["__list"] = listNumber;
				foreach (DataRow row in connection.Transactional.ExecuteScan("CTL_TS_CUSTOM_LIST", "LSTNUM = __list", parameters, null, new StringCollection(), null, LockAction.None, "LSTSEQ").Rows)
				{
					entries.Add(Convert.ToString(row["LSTITEM"]));
					if (Convert.ToInt32(row["LSTDFLT"]) != 0)
					{
						defaultValue = Convert.ToString(row["LSTITEM"]);
					}
				}
			}
			return entries;
		}
	}
}
