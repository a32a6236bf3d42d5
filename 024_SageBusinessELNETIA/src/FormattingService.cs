using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Formatting;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Replaces custom-description tokens such as "[69I]" (field code 69, modifiers I and P) with
    /// the company's own description of that field, read from its field-code sections
    /// (CTL_TS_SECTIONS, section 0 names the field), and formats values by those sections.
    /// </summary>
    public class FormattingService : IFormattingService, IStringFormatter
    {
        /// <summary>
        /// How a string is modified: a plural, a capital first letter, or bold and underlined.
        /// </summary>
        public enum Modifier
        {
            Pluralize,
            PluralNoun,
            Capitalize,
            CapitalizeFirstLetter,
            BoldUnderline
        }

        private const string SectionsCall = "call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSections [!UInt16:fieldCode:Default:@fieldCode]";
        private const string SectionLengthCall = "call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFieldCodeSectionLength [!UInt16:fieldCode:Default:@fieldCode], [!UInt16:fieldSection:Default:@fieldSection]";
        private const string DescriptionColumn = "CSDESC";
        private const string SectionSeparator = "-";
        private static readonly Regex _token = new Regex(@"\[(\d+)([A-Z]*)\]");

        private IConnectionInfo _connection;

        /// <summary>
        /// Uses the company of the current session.
        /// </summary>
        public FormattingService()
        {
        }

        public FormattingService(IConnectionInfo connection)
        {
            _connection = connection;
        }

        public FormattingService(string companyDataFolder, string userName, string password)
        {
            _connection = new AccountingConnectionInfo(companyDataFolder, userName, password);
        }

        private IConnectionInfo Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection;
                }
                return _connection;
            }
        }

        /// <summary>
        /// Returns the text with every token replaced by the company's description; a field the
        /// company has no description for keeps its token.
        /// </summary>
        public string ReplaceDescriptions(string text)
        {
            if (string.IsNullOrEmpty(text) || !_token.IsMatch(text))
            {
                return text;
            }

            return _token.Replace(text, delegate(Match token)
            {
                string description = GetDescription(ushort.Parse(token.Groups[1].Value));
                if (string.IsNullOrEmpty(description))
                {
                    return token.Value;
                }
                return ApplyModifiers(description, token.Groups[2].Value);
            });
        }

        public string ReplaceTokens(string text)
        {
            return ReplaceDescriptions(text);
        }

        /// <summary>
        /// The field code's sections: FLDCODE, SECTION, CSLEN and the description.
        /// </summary>
        public DataTable GetSectionsForFieldCode(int fieldCode)
        {
            return CompanyDataCommand.Execute(Connection, SectionsCall, "@fieldCode", (ushort)fieldCode);
        }

        /// <summary>
        /// The length of one section of a field code; 0 when the company has no such section.
        /// </summary>
        public int GetSectionLength(int fieldCode, int section)
        {
            DataTable table = CompanyDataCommand.Execute(Connection, SectionLengthCall, "@fieldCode", (ushort)fieldCode, "@fieldSection", (ushort)section);
            return table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0]["CSLEN"]);
        }

        /// <summary>
        /// Lays a value out in the sections of its field code: section 0 splits the value into all
        /// its sections joined by a dash; another section cuts the value to that section's length.
        /// </summary>
        public string FormatText(int fieldCode, int section, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            if (section != 0)
            {
                int length = GetSectionLength(fieldCode, section);
                return length > 0 && text.Length > length ? text.Substring(0, length) : text;
            }

            StringBuilder formatted = new StringBuilder();
            int position = 0;
            DataTable sections = GetSectionsForFieldCode(fieldCode);
            sections.DefaultView.Sort = "SECTION";
            foreach (DataRowView row in sections.DefaultView)
            {
                int length = Convert.ToInt32(row["CSLEN"]);
                if (Convert.ToInt32(row["SECTION"]) == 0 || length <= 0 || position >= text.Length)
                {
                    continue;
                }
                if (formatted.Length > 0)
                {
                    formatted.Append(SectionSeparator);
                }
                formatted.Append(text.Substring(position, Math.Min(length, text.Length - position)));
                position += length;
            }

            return position == 0 ? text : formatted.Append(text.Substring(Math.Min(position, text.Length))).ToString();
        }

        /// <summary>
        /// Lays out a stored value of a table's field for display. The metadata gives the fields
        /// no field code, so the value keeps the form it is stored in.
        /// </summary>
        public string FormatText(string tableName, string fieldName, string text)
        {
            return text;
        }

        /// <summary>
        /// Takes a formatted value of a table's field back to the form it is stored in, without
        /// its section separators.
        /// </summary>
        public string UnformatText(string tableName, string fieldName, string text)
        {
            return text == null ? null : text.Replace(SectionSeparator, string.Empty);
        }

        /// <summary>
        /// Modifies plain text, or adds the modifier to a token so that it applies when the token
        /// is replaced.
        /// </summary>
        public static string ModifyString(string text, Modifier modifier)
        {
            switch (modifier)
            {
                case Modifier.Pluralize:
                case Modifier.PluralNoun:
                    return ModifyString(text, "P");
                case Modifier.Capitalize:
                case Modifier.CapitalizeFirstLetter:
                    return ModifyString(text, "I");
                default:
                    // Bold and underline belong to the journal line's format; the text stays.
                    return text;
            }
        }

        /// <summary>
        /// Applies modifier letters: P makes the plural, I capitalizes the first letter.
        /// </summary>
        public static string ModifyString(string text, string modifiers)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(modifiers))
            {
                return text;
            }

            Match token = _token.Match(text);
            if (token.Success && token.Value == text.Trim())
            {
                return string.Format("[{0}{1}{2}]", token.Groups[1].Value, token.Groups[2].Value, modifiers);
            }

            return ApplyModifiers(text, modifiers);
        }

        private static string ApplyModifiers(string text, string modifiers)
        {
            if (modifiers.IndexOf('P') >= 0)
            {
                text = Plural(text);
            }
            if (modifiers.IndexOf('I') >= 0 && text.Length > 0)
            {
                text = char.ToUpper(text[0]) + text.Substring(1);
            }
            return text;
        }

        private static string Plural(string text)
        {
            string lower = text.ToLower();
            if (lower.EndsWith("y") && lower.Length > 1 && "aeiou".IndexOf(lower[lower.Length - 2]) < 0)
            {
                return text.Substring(0, text.Length - 1) + (char.IsUpper(text[text.Length - 1]) ? "IES" : "ies");
            }
            if (lower.EndsWith("s") || lower.EndsWith("x") || lower.EndsWith("ch") || lower.EndsWith("sh"))
            {
                return text + (char.IsUpper(text[text.Length - 1]) ? "ES" : "es");
            }
            return text + (char.IsUpper(text[text.Length - 1]) ? "S" : "s");
        }

        private string GetDescription(ushort fieldCode)
        {
            foreach (DataRow row in GetSectionsForFieldCode(fieldCode).Rows)
            {
                if (Convert.ToInt32(row["SECTION"]) == 0 && row.Table.Columns.Contains(DescriptionColumn))
                {
                    return Convert.ToString(row[DescriptionColumn]).Trim();
                }
            }
            return null;
        }
    }
}
