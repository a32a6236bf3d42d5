/*
 * Tests AttachmentsService against a fresh company database for each test, created in its own
 * folder under Metadata.DataFolder. An in-memory APVEN table, keyed on VENDOR, supplies the item
 * rows. Attachments are fetched as a DataSet for one item row, new rows are added with
 * AddNewAttachment, and UpdateAttachments writes the changes back. The tests cover a round trip
 * with a deletion, the column checks of ValidateAttachmentsDataSet, a delete that conflicts with
 * another user's earlier delete, and an item table without a key.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Sage.Business.AOF.Services;

namespace Sage.Business.AOF.Tests
{
	/// <summary>
	/// The attachments of items kept by AttachmentsService in a company database of the Pervasive
	/// stand-in, used the way 062's AttachmentsDlg uses them.
	/// </summary>
	[TestFixture]
	public class AttachmentsServiceTests
	{
		private CompanyConnection _company;
		private DataTable _vendors;

		[SetUp]
		public void CreateCompanyDatabase()
		{
			// A GUID-named folder gives each test an empty database of its own.
			string folder = Path.Combine(Metadata.DataFolder, "Company" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			_company = new CompanyConnection(folder);

			_vendors = new DataTable("APVEN");
			_vendors.Columns.Add("VENDOR", typeof(string));
			_vendors.Columns.Add("VNAME", typeof(string));
			// The primary key identifies the item; the last test shows that a keyless table is
			// refused.
			_vendors.PrimaryKey = new[] { _vendors.Columns["VENDOR"] };
			_vendors.Rows.Add("10-1", "Acme Supply");
			_vendors.Rows.Add("2-7", "Birch Lumber");
		}

		[Test]
		public void Attachments_AddedToItem_SavedAndReadBack()
		{
			DataRow item = _vendors.Rows[0];
			DataSet attachments = new AttachmentsService(_company).GetAttachments(item);
			AttachmentsService.ValidateAttachmentsDataSet(attachments);
			// The IsPervasiveData extended property marks this kind of data, and whether it is
			// present is passed to AddNewAttachment below.
			bool isPervasiveData = attachments.ExtendedProperties.Contains("IsPervasiveData");
			Assert.IsTrue(isPervasiveData);
			Assert.AreEqual(0, attachments.Tables[0].Rows.Count);

			DateTime modified = new DateTime(2021, 3, 4, 5, 6, 7);
			// Rows are added to the attachments table in memory only; nothing is stored until
			// UpdateAttachments.
			AttachmentsService.AddNewAttachment(isPervasiveData, item, attachments.Tables[0], "bid.pdf", "", @"\\server\share\bid.pdf", modified, @"DOMAIN\ann");
			AttachmentsService.AddNewAttachment(isPervasiveData, item, attachments.Tables[0], "plan.dwg", "", @"\\server\share\plan.dwg", modified, @"DOMAIN\ann");
			new AttachmentsService(_company).UpdateAttachments(item, attachments);
			// After writing, UpdateAttachments accepts the changes, leaving the dataset with none
			// pending.
			Assert.IsFalse(attachments.HasChanges());

			DataSet read = new AttachmentsService(_company).GetAttachments(item);
			// Sorting by Name fixes the order as bid.pdf, then plan.dwg, whatever the storage
			// order.
			DataRow[] rows = read.Tables[0].Select(null, "Name");
			Assert.AreEqual(2, rows.Length);
			Assert.AreEqual("bid.pdf", rows[0]["Name"]);
			Assert.AreEqual(@"\\server\share\plan.dwg", rows[1]["Location"]);
			Assert.AreEqual(modified, rows[0]["FileModifiedTime"]);
			// The owner passed in is not kept for this kind of data, so the column reads as null.
			Assert.IsTrue(rows[0].IsNull("Owner"), "Pervasive data keeps no owner");
			// Attachments are kept per item, so the second vendor has none.
			Assert.AreEqual(0, new AttachmentsService(_company).GetAttachments(_vendors.Rows[1]).Tables[0].Rows.Count, "another item has none");

			rows[0].Delete();
			// Deleting one row of the read-back dataset and updating removes only that attachment.
			new AttachmentsService(_company).UpdateAttachments(item, read);
			Assert.AreEqual("plan.dwg", new AttachmentsService(_company).GetAttachments(item).Tables[0].Rows[0]["Name"]);
		}

		[Test]
		public void ValidateAttachmentsDataSet_RejectsDataSetWithoutAttachmentColumns()
		{
			// An empty DataSet has no attachments table at all.
			Assert.Throws<ArgumentException>(() => AttachmentsService.ValidateAttachmentsDataSet(new DataSet()));

			DataSet attachments = new DataSet();
			DataTable table = attachments.Tables.Add("Attachments");
			foreach (string column in new[] { "ItemTable", "ItemKey", "Name", "FileModifiedTime" })
				table.Columns.Add(column);
			// Without Location, the first four columns are not enough.
			Assert.Throws<ArgumentException>(() => AttachmentsService.ValidateAttachmentsDataSet(attachments), "no Location");

			table.Columns.Add("Location");
			Assert.Throws<ArgumentException>(() => AttachmentsService.ValidateAttachmentsDataSet(attachments), "no Description or Owner");
			// With IsPervasiveData set, Description and Owner are no longer required, so
			// validation passes.
			attachments.ExtendedProperties["IsPervasiveData"] = true;
			AttachmentsService.ValidateAttachmentsDataSet(attachments);
		}

		[Test]
		public void UpdateAttachments_RemovedByAnotherUser_ThrowsDataUpdateExceptionAroundConcurrency()
		{
			DataRow item = _vendors.Rows[0];
			DataSet attachments = new AttachmentsService(_company).GetAttachments(item);
			AttachmentsService.AddNewAttachment(true, item, attachments.Tables[0], "bid.pdf", "", @"\\server\share\bid.pdf", DateTime.Today, "ann");
			new AttachmentsService(_company).UpdateAttachments(item, attachments);

			// mine is read while the attachment still exists, as a second user would read it.
			DataSet mine = new AttachmentsService(_company).GetAttachments(item);
			attachments.Tables[0].Rows[0].Delete();
			// The first copy deletes the attachment and saves that deletion.
			new AttachmentsService(_company).UpdateAttachments(item, attachments);

			mine.Tables[0].Rows[0].Delete();
			// Deleting the already-removed row again finds nothing to delete; the service wraps
			// the resulting DBConcurrencyException in a DataUpdateException.
			DataUpdateException e = Assert.Throws<DataUpdateException>(() => new AttachmentsService(_company).UpdateAttachments(item, mine));
			Assert.IsInstanceOf<DBConcurrencyException>(e.InnerException);
		}

		[Test]
		public void GetAttachments_ItemTableWithoutKey_Throws()
		{
			DataTable noKey = new DataTable("NOKEY");
			noKey.Columns.Add("A");
			// Rows.Add returns the new row, so the item passed in belongs to a table with no
			// primary key.
			Assert.Throws<ArgumentException>(() => new AttachmentsService(_company).GetAttachments(noKey.Rows.Add("x")));
		}
	}
}
