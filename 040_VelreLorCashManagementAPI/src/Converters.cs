/*
 * Maps between the API's entry entities and the core cash activity model in both directions,
 * passing along the wrapped transaction and cash detail objects. Going back to the API, it also
 * gathers informational messages per entry and warnings without repeats into the response.
 */
using System;
using System.Collections.Generic;
using VelreLor.AccountingCore;

namespace VelreLor.CashManagement_API
{
    internal class Converters
    {
        //From API "detail" to core model
        internal static AccountingCore.Models.CMCashActivityModel ConvertToCore_CashMgmt (IList<Entities.CMEntry> cmEntries, 
            string registerCMTName = "" , string historyCMTName = "")
        {
            // A null list yields an empty model. Each entry becomes one transaction model with its
            // details in the same order, and an entry with null details gets none.
            AccountingCore.Models.CMCashActivityModel coreCashActivityModel = new AccountingCore.Models.CMCashActivityModel();

            if (cmEntries != null)
            {
                foreach (var o in cmEntries)
                {
                    // Transaction entity
                    var coreCMTran = new AccountingCore.Models.CMTransactionModel();
                    coreCMTran.CMTran = o._transaction;

                    // Transaction's detail items
                    if (o.CashEntryDetails != null)
                    {
                        foreach (var cashDetail in o.CashEntryDetails)
                            coreCMTran.CMCashDetailEntries.Add (cashDetail._cashDetail);
                    }

                    coreCashActivityModel.CMTranEntries.Add (coreCMTran);
                }
            }

            return coreCashActivityModel;
        }

        // From core to API
        internal static Entities.CMResponse ConvertToAPI_CashMgmt (AccountingCore.Models.CMCashActivityModel coreCashActivityModel, List<Entities.InformationalMessage> fileCreatedInfoMessages)
        {
            var response = new Entities.CMResponse();
            
            // Add the informational messages from the last activities
            response.Warnings = new List<string>();
            // The caller's list becomes the response's own list, so per-entry messages added below
            // are appended to it as well; file-created messages keep line number 0.
            response.InformationalMessages = fileCreatedInfoMessages;

            // Create and populate the cash mamagement entries
            // (Reminder: highest level header is dropped)
            response.AdjustedCashMgmtEntries = new List<Entities.CMEntry>();
            // Starts at 1 for the first entry and moves up only after an entry whose message
            // collection is not null.
            short lineNum = 1;
            foreach (var cmt in coreCashActivityModel.CMTranEntries)
            {
                // Entries
                var apiEntry = new Entities.CMEntry();
                apiEntry._transaction = cmt.CMTran;

                    // Detail entries
                    foreach (var cmtDetail in cmt.CMCashDetailEntries)
                    {
                        Entities.CMEntryDetail entryDetail = new Entities.CMEntryDetail ();
                        entryDetail._cashDetail = cmtDetail;
                        apiEntry.CashEntryDetails.Add (entryDetail);
                    }

                response.AdjustedCashMgmtEntries.Add(apiEntry);
                
                // Keep track of the warnings and informational messages
                if (cmt.WarningsAndInformation != null)
                { 
                    // Each information message is tagged with the current entry's line number.
                    foreach (var msg in cmt.WarningsAndInformation.GetMessagesOfType (AccountingCore.Message.MessageLevelEnum.Information))
                    {
                        Entities.InformationalMessage infoMsg = new Entities.InformationalMessage();
                        infoMsg.LineNumber = lineNum;
                        infoMsg.MessageText = msg.MessageText;
                        response.InformationalMessages.Add(infoMsg);
                    }

                    // Warnings only needs the text
                    foreach (var msg in cmt.WarningsAndInformation.GetMessagesOfType (AccountingCore.Message.MessageLevelEnum.Warning))
                    {
                        // Warnings are matched on exact text across all entries, so the same
                        // warning raised on two entries appears once.
                        if (!response.Warnings.Contains(msg.MessageText))
                            response.Warnings.Add(msg.MessageText);
                    }

                    lineNum++;
                }
            }

            return response;
        }
    }
}
