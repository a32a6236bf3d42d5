using System;
using System.Data;
using System.IO;
using JallaNor.WordIntegration.Interfaces;
using NUnit.Framework;
using Sage.Business.AOF.Services;
using Sage.Data.ELNETIA;

namespace VelreLor.WordDocumentPlugin.Tests
{
    /// <summary>
    /// "Link as attachment" of the new-document window (068 NewDocumentWindowViewModel): once the document is made,
    /// the window asks the plug-in to link it. (The window's Create names WPF's MessageBoxImage, which Mono lacks, so
    /// the test makes the plug-in's call that Create makes.)
    /// </summary>
    [TestFixture]
    public class LinkAsAttachmentTests
    {
        [Test]
        public void ALinkedDocument_IsAmongTheEntitysAttachments_Once()
        {
            string company = Path.Combine(Path.GetTempPath(), "LinkAsAttachmentTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(company);
            string document = Path.Combine(company, "Offer.docx");
            File.WriteAllText(document, "offer");
            var plugin = (IWordPluginDataService)new Sage.ELNETIA.WordIntegration.ServiceLocator().GetService(typeof(IWordPluginDataService), "ELNETIA300");
            plugin.ContextInformation = "<Context><CompanyDataFolder>" + company + "</CompanyDataFolder><Filename>AR_CUSTOMER</Filename><TableID>12</TableID><EntityID>C-100</EntityID></Context>";
            try
            {
                Assert.IsTrue(plugin.LinkDocumentToEntity(document));
                Assert.IsTrue(plugin.LinkDocumentToEntity(document), "a document made again over the linked one");

                // The customer's attachments, as the attachments dialog (062) reads them.
                DataTable customers = new DataTable("AR_CUSTOMER");
                customers.PrimaryKey = new[] { customers.Columns.Add("ID") };
                DataTable attachments = new AttachmentsService(new AccountingConnectionInfo(company, "ann", "")).GetAttachments(customers.Rows.Add("C-100")).Tables[0];
                Assert.AreEqual(1, attachments.Rows.Count);
                Assert.AreEqual("Offer.docx", attachments.Rows[0]["Name"]);
                Assert.AreEqual(document, attachments.Rows[0]["Location"]);
                Assert.AreEqual(File.GetLastWriteTime(document), attachments.Rows[0]["FileModifiedTime"]);
                StringAssert.EndsWith("\\" + Environment.UserName, (string)attachments.Rows[0]["Owner"]);
                Assert.AreEqual(0, new AttachmentsService(new AccountingConnectionInfo(company, "ann", "")).GetAttachments(customers.Rows.Add("C-200")).Tables[0].Rows.Count);
            }
            finally
            {
                Directory.Delete(company, true);
            }
        }
    }
}
