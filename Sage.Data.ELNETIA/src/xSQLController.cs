/*
 * Uses regular expressions to split a text into "create procedure" blocks, each read up to the
 * next one or the end. For each block it records the name, the tables of its first SELECT and the
 * selected fields, in order. A block with no SELECT match still yields a procedure with empty
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// Parses procedure texts, "create procedure Name (parameters) as SELECT fields FROM tables ...",
	/// into StoredProcedures.
	/// </summary>
	public class xSQLController
	{
		private static readonly Regex Procedures = new Regex(@"create\s+procedure\s+(\w+)\s*(?:\([^)]*\))?\s*as\s+(.*?)(?=create\s+procedure|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		/// <summary>
		/// The field list runs up to "from", and the table list up to where, group, order, having,
		/// ';' or the end.
		/// </summary>
		private static readonly Regex Select = new Regex(@"select\s+(?:distinct\s+)?(.*?)\s+from\s+(.*?)(?=\s+(?:where|group|order|having)\b|;|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex Joins = new Regex(@",|\b(?:(?:inner|left|right|full|cross)\s+(?:outer\s+)?)?join\b", RegexOptions.IgnoreCase);
		/// <summary>
		/// Takes a table's name and an optional alias, with or without "as"; "on" is never taken as
		/// an alias.
		/// </summary>
		private static readonly Regex Table = new Regex(@"^\s*([\w\.\[\]]+)(?:\s+(?:as\s+)?(?!on\b)(\w+))?", RegexOptions.IgnoreCase);
		private static readonly Regex FieldAlias = new Regex(@"\s+as\s+\w+\s*$", RegexOptions.IgnoreCase);

		/// <summary>The procedures of the text, in order.</summary>
		public ArrayList Parse(string text)
		{
			ArrayList procedures = new ArrayList();
			foreach (Match procedure in Procedures.Matches(text ?? ""))
			{
				StoredProcedure parsed = new StoredProcedure(procedure.Groups[1].Value);
				Match select = Select.Match(procedure.Groups[2].Value.Trim());
				if (select.Success)
				{
					// Table aliases name their tables in the select fields.
					Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					// For "T1 a INNER JOIN T2 b ON a.K = b.K" the pieces give the tables T1 and
					// T2, with a mapped to T1 and b mapped to T2.
					foreach (string source in Joins.Split(select.Groups[2].Value))
					{
						Match table = Table.Match(source);
						if (table.Success)
						{
							parsed.TableNames.Add(table.Groups[1].Value);
							aliases[table.Groups[1].Value] = table.Groups[1].Value;
							if (table.Groups[2].Success)
							{
								aliases[table.Groups[2].Value] = table.Groups[1].Value;
							}
						}
					}
					foreach (string item in select.Groups[1].Value.Split(','))
					{
						// Drops any "AS alias" of the field, so "b.Y AS Z" leaves "b.Y".
						string field = FieldAlias.Replace(item, "").Trim();
						int dot = field.LastIndexOf('.');
						string table = dot < 0 ? null : field.Substring(0, dot);
						string column = field.Substring(dot + 1);
						if (parsed.TableNames.Count > 1)
						{
							// With several tables, a qualifier is replaced by the table of its
							// alias, so "b.Y" becomes "T2.Y". An unknown qualifier stays as
							// written, and an unqualified field gets the first table.
							field = (table != null && aliases.ContainsKey(table) ? aliases[table] : table ?? parsed.TableNames[0]) + "." + column;
						}
						else
						{
							field = column;
						}
						parsed.SelectFields.Add(field);
					}
				}
				procedures.Add(parsed);
			}
			return procedures;
		}
	}
}
