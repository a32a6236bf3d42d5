/*
 * Checks that the formatting service turns bracketed field-code tokens into the company's
 * descriptions from CTL_TS_SECTIONS, where section 0 holds the description and later sections hold
 * lengths, and that it lays values out by those lengths and strips the layout again. The last test
 * checks that the text service returns the text of an XML file found by an XPath.
 */
using System.IO;
using NUnit.Framework;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	[TestFixture]
	public class FormattingTests
	{
		[Test]
		public void TokenBecomesCompanysCustomDescription()
		{
			AccountingConnectionInfo company = CompanyData.Create(
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"INSERT INTO CTL_TS_SECTIONS VALUES (69, 0, 0, 'account type')",
				"INSERT INTO CTL_TS_SECTIONS VALUES (8, 0, 0, 'cheque')");
			FormattingService service = new FormattingService(company.Database, "ann", "pw");

			Assert.AreEqual("Account type list", service.ReplaceDescriptions("[69I] list"));
			Assert.AreEqual("print cheques, [70I]", service.ReplaceDescriptions("print [8P], [70I]"));
			// Both modifiers stack: Pluralize and then "I" on token 8 give "Cheques".
			Assert.AreEqual("Cheques", service.ReplaceDescriptions(FormattingService.ModifyString(FormattingService.ModifyString("[8]", FormattingService.Modifier.Pluralize), "I")));
		}

		[Test]
		public void ValuesAreLaidOutInTheFieldsSections()
		{
			AccountingConnectionInfo company = CompanyData.Create(
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"INSERT INTO CTL_TS_SECTIONS VALUES (303, 0, 0, 'contract')",
				"INSERT INTO CTL_TS_SECTIONS VALUES (303, 1, 2, '')",
				"INSERT INTO CTL_TS_SECTIONS VALUES (303, 2, 3, '')");
			FormattingService service = new FormattingService(company.Database, "ann", "pw");

			// Sections 1 and 2 have lengths 2 and 3, so "12345" is split as "12-345", and
			// UnformatText drops the separator again.
			Assert.AreEqual(3, service.GetSectionLength(303, 2));
			Assert.AreEqual("12-345", service.FormatText(303, 0, "12345"));
			Assert.AreEqual("12345", service.UnformatText("CN_CONTRACT", "CONTRACT", "12-345"));
		}

		[Test]
		public void TextServiceReadsTextByXPath()
		{
			string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<Pages><APPages><Intro><Text>Enter bills</Text></Intro></APPages></Pages>");

			TextService service = new TextService(path);

			Assert.AreEqual("Enter bills", service.GetText("//APPages//Intro//Text"));
			// An XPath that matches nothing yields an empty string rather than null.
			Assert.AreEqual(string.Empty, service.GetText("//Missing"));
		}
	}
}
