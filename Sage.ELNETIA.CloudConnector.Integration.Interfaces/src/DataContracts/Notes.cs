using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>Notes written as the text a notes field keeps: one note a line, its date, user and content.</summary>
	public static class Notes
	{
		public static string ToStringForSaving(IEnumerable<Note> notes)
		{
			StringBuilder text = new StringBuilder();
			foreach (Note note in notes)
			{
				text.AppendFormat(CultureInfo.InvariantCulture, "{0:g} {1}: {2}", note.NoteDate, note.User, note.Content).AppendLine();
			}
			return text.ToString().TrimEnd();
		}
	}
}
