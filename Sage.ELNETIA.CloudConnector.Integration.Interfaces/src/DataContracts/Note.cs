/*
 * Holds one note tied to another entry through ReferenceUniqueIdentifier, with its author, text
 * and date; Notes.ToStringForSaving renders lists of these as text.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>A note on an entry.</summary>
	[DataContract]
	public class Note
	{
		public Note(string uniqueIdentifier, string referenceUniqueIdentifier, string user, string content, DateTime noteDate)
		{
			UniqueIdentifier = uniqueIdentifier;
			ReferenceUniqueIdentifier = referenceUniqueIdentifier;
			User = user;
			Content = content;
			NoteDate = noteDate;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string ReferenceUniqueIdentifier { get; set; }

		[DataMember]
		public string User { get; set; }

		[DataMember]
		public string Content { get; set; }

		/// <summary>
		/// The saved text shows this with the invariant culture's general short date and time
		/// pattern, so seconds are dropped there.
		/// </summary>
		[DataMember]
		public DateTime NoteDate { get; set; }
	}
}
