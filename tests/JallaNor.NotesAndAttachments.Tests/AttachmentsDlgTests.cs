/*
 * Tests the attachments dialog and the data set copy helper against an AttachmentsService whose
 * company database lives in a fresh temporary folder for each test. A drop is simulated by calling
 * the dialog's private grid drop handler through reflection with a file-drop DataObject. The rows
 * the drop adds are read back from the data set the dialog was shown with, and UpdateAttachments
 * then saves them through the service, which a fresh read confirms.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Business.AOF.Services;
using Sage.Data.AOF;

namespace JallaNor.NotesAndAttachments.Tests
{
	/// <summary>
	/// The attachments dialog over an AttachmentsService kept in a company database of the
	/// Pervasive stand-in. Files are dropped on the grid as Explorer would drop them; on Unix a
	/// path written with a leading "//" is both a UNC path and an existing file.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class AttachmentsDlgTests
	{
		private string _folder;
		private AttachmentsService _service;
		private DataRow _item;

		[SetUp]
		public void CreateCompany()
		{
			_folder = Path.Combine(Path.GetTempPath(), "JallaNor.NotesAndAttachments.Tests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			_service = new AttachmentsService(new CompanyConnection(_folder));

			// The item is an in-memory APVEN row with only its VENDOR key; it is not stored in the
			// company database.
			DataTable vendors = new DataTable("APVEN");
			vendors.Columns.Add("VENDOR", typeof(string));
			vendors.PrimaryKey = new[] { vendors.Columns["VENDOR"] };
			_item = vendors.Rows.Add("10-1");
		}

		[Test]
		public void DroppedFile_AddedAsUncRow_AndSavedByUpdateAttachments()
		{
			string file = Path.Combine(_folder, "bid.pdf");
			File.WriteAllText(file, "bid");
			// Prefixing "/" to an absolute path gives the leading "//": for example /tmp/x/bid.pdf
			// becomes //tmp/x/bid.pdf.
			string unc = "/" + file;

			DataSet attachments = _service.GetAttachments(_item);
			using (AttachmentsDlg dlg = new AttachmentsDlg(_service))
			{
				dlg.Show(_item, attachments);
				// Only the prefix of the caption is compared.
				Assert.AreEqual("Manage Attachments", dlg.Text.Substring(0, "Manage Attachments".Length));

				DragEventArgs drop = Drop(dlg, unc);
				// Drop starts the effect at None, so Copy here shows the handler accepted the
				// file.
				Assert.AreEqual(DragDropEffects.Copy, drop.Effect);
				Assert.AreEqual(1, attachments.Tables[0].Rows.Count);
				Assert.AreEqual("bid.pdf", attachments.Tables[0].Rows[0]["Name"]);
				Assert.AreEqual(unc, attachments.Tables[0].Rows[0]["Location"]);
				Assert.IsTrue(attachments.Tables[0].Rows[0].IsNull("Owner"), "Pervasive data keeps no owner");

				// The dropped row exists only in the in-memory set until this call, which is what
				// the fresh read after the dialog closes checks.
				dlg.UpdateAttachments();
				dlg.Hide();
			}

			DataTable saved = _service.GetAttachments(_item).Tables[0];
			Assert.AreEqual(1, saved.Rows.Count);
			Assert.AreEqual(unc, saved.Rows[0]["Location"]);
		}

		[Test]
		public void DataSetWithoutAttachmentColumns_Refused()
		{
			// A table named Attachments but lacking the attachment columns makes Show throw
			// ArgumentException.
			DataSet wrong = new DataSet();
			wrong.Tables.Add(new DataTable("Attachments"));
			using (AttachmentsDlg dlg = new AttachmentsDlg(_service))
				Assert.Throws<ArgumentException>(() => dlg.Show(_item, wrong));
		}

		[Test]
		public void CopyDataSet_ReplacesDestinationTablesWithCopies()
		{
			DataSet source = _service.GetAttachments(_item);
			// The values follow the attachments table's column order, with the location sixth of
			// seven.
			source.Tables[0].Rows.Add("APVEN", "10-1", "plan.dwg", null, DateTime.Today, "//s/plan.dwg", null);
			DataSet dest = new DataSet();
			dest.Tables.Add(new DataTable("Old"));

			NotesAndAttachmentsHelper.CopyDataSet(source, dest);

			// The destination's Old table is gone and a copy of the source table, not the same
			// object, takes its place; a null source throws ArgumentNullException.
			Assert.AreEqual(1, dest.Tables.Count);
			Assert.AreEqual("//s/plan.dwg", dest.Tables[0].Rows[0]["Location"]);
			Assert.AreNotSame(source.Tables[0], dest.Tables[0]);
			Assert.Throws<ArgumentNullException>(() => NotesAndAttachmentsHelper.CopyDataSet(null, dest));
		}

		/// <summary>
		/// Invokes the private handler with a null sender, allowed effect Copy and current effect
		/// None.
		/// </summary>
		private static DragEventArgs Drop(AttachmentsDlg dlg, params string[] files)
		{
			DataObject data = new DataObject(DataFormats.FileDrop, files);
			DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
			typeof(AttachmentsDlg).GetMethod("gridAttachments_OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(dlg, new object[] { null, e });
			return e;
		}

		/// <summary>
		/// Points the Pervasive access provider at the test folder as its data source.
		/// </summary>
		private class CompanyConnection : IConnectionInfo
		{
			private readonly string _folder;

			public CompanyConnection(string folder)
			{
				_folder = folder;
			}

			public string ConnectionString
			{
				get { return "Data Source=" + _folder; }
			}

			public string Provider
			{
				get { return "Sage.Data.Pervasive.PervasiveAccessProvider, Sage.Data.Pervasive"; }
			}
		}
	}
}
