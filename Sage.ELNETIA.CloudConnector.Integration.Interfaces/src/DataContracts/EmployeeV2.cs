/*
 * Carries one payroll employee with the same fields as Employee plus a certified class and union,
 * union local and union class. It does not derive from Employee, so the two types share no base
 * and code handling both must map each separately.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>An employee of payroll, with the union fields.</summary>
	[DataContract]
	public class EmployeeV2
	{
		/// <summary>
		/// The first fourteen parameters match the Employee constructor in order; the last four
		/// fill the union fields. Arguments are stored as given, so FullName is not derived from
		/// the name parts.
		/// </summary>
		public EmployeeV2(string uniqueIdentifier, string fullName, string suffix, string firstName, string middleName, string lastName, string title, string email, string phone, string employeeType, string occupation, string department, string payGroup, bool active, string certifiedClass, string union, string unionLocal, string unionClass)
		{
			UniqueIdentifier = uniqueIdentifier;
			FullName = fullName;
			Suffix = suffix;
			FirstName = firstName;
			MiddleName = middleName;
			LastName = lastName;
			Title = title;
			Email = email;
			Phone = phone;
			EmployeeType = employeeType;
			Occupation = occupation;
			Department = department;
			PayGroup = payGroup;
			Active = active;
			CertifiedClass = certifiedClass;
			Union = union;
			UnionLocal = unionLocal;
			UnionClass = unionClass;
		}

		[DataMember]
		public string UniqueIdentifier { get; set; }

		[DataMember]
		public string FullName { get; set; }

		[DataMember]
		public string Suffix { get; set; }

		[DataMember]
		public string FirstName { get; set; }

		[DataMember]
		public string MiddleName { get; set; }

		[DataMember]
		public string LastName { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public string Phone { get; set; }

		[DataMember]
		public string EmployeeType { get; set; }

		[DataMember]
		public string Occupation { get; set; }

		[DataMember]
		public string Department { get; set; }

		[DataMember]
		public string PayGroup { get; set; }

		[DataMember]
		public bool Active { get; set; }

		/// <summary>
		/// These four trailing members are held as plain strings rather than as the Union,
		/// UnionLocal and UnionClass types.
		/// </summary>
		[DataMember]
		public string CertifiedClass { get; set; }

		[DataMember]
		public string Union { get; set; }

		[DataMember]
		public string UnionLocal { get; set; }

		[DataMember]
		public string UnionClass { get; set; }
	}
}
