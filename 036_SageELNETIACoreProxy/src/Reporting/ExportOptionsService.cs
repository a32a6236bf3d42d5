/*
 * Gives WCF clients paired get and set access to fields of an IExportOptions object. These cover
 * the mail recipient list, subject and message, the destination and format types, and the HTML,
 * XML and disk file names. Each call resolves the identifier through the inherited GetObject and
 * reads or writes one property, so the options object, not this service, holds the values between
 * calls. On failure, setters pass the identifier and new value to Exceptions.ThrowFaultException,
 * while getters pass only the identifier. If that call returns, getters fall back to null,
 * NoDestination or NoFormat.
 */
using System;
using System.Linq;
using System.ServiceModel;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
    //--------------------------------------------------------------------------
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, 
        UseSynchronizationContext = true)]
    //--------------------------------------------------------------------------
    public class ExportOptionsService : ServiceBase<ExportOptionsService, IExportOptions>, IExportOptionsService
    {
        public ExportOptionsService()
        {
        }

        public void SetMailToList(string strExportOptionsGUID, string strList)
        {
            try
            {
                // The recipient list is stored as one string; this service does not split or check
                // it.
                GetObject(strExportOptionsGUID).MailToList = strList;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, strList);
            }
        }

        public string GetMailToList(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).MailToList;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                return null;
            }
        }

        public void SetMailSubject(string strExportOptionsGUID, string strSubject)
        {
            try
            {
                GetObject(strExportOptionsGUID).MailSubject = strSubject;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, strSubject);
            }
        }

        public string GetMailSubject(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).MailSubject;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                return null;
            }
        }

        public void SetMailMessage(string strExportOptionsGUID, string strMessage)
        {
            try
            {
                // Subject and message are set independently, with no formatting or length check on
                // either.
                GetObject(strExportOptionsGUID).MailMessage = strMessage;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, strMessage);
            }
        }

        public string GetMailMessage(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).MailMessage;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                return null;
            }
        }

        public void SetDestinationType(string strExportOptionsGUID, ExportDestinationType eType)
        {
            try
            {
                GetObject(strExportOptionsGUID).DestinationType = eType;
            }
            catch (Exception e)
            {
                // The requested enum value goes into the fault data, so a failed setter reports
                // which destination was asked for.
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, eType);
            }
        }

        public ExportDestinationType GetDestinationType(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).DestinationType;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                // NoDestination is the fallback if ThrowFaultException returns, so a caller cannot
                // tell it apart from options that really have no destination.
                return ExportDestinationType.NoDestination;
            }
        }

        public void SetFormatType(string strExportOptionsGUID, ExportFormatType eType)
        {
            try
            {
                // This service checks no combination of destination and format type, so any pair
                // can be set.
                GetObject(strExportOptionsGUID).FormatType = eType;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, eType);
            }
        }

        public ExportFormatType GetFormatType(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).FormatType;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                // NoFormat plays the same fallback role for the format type, and it too looks like
                // a real "no format" setting.
                return ExportFormatType.NoFormat;
            }
        }

        public void SetHTMLFileName(string strExportOptionsGUID, string strFilename)
        {
            try
            {
                // Each of the HTML, XML and disk file names has its own setter and getter, and the
                // service does not check whether a path exists or is writable.
                GetObject(strExportOptionsGUID).HTMLFileName = strFilename;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, strFilename);
            }
        }

        public string GetHTMLFileName(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).HTMLFileName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                return null;
            }
        }

        public void SetXMLFileName(string strExportOptionsGUID, string strFilename)
        {
            try
            {
                GetObject(strExportOptionsGUID).XMLFileName = strFilename;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, strFilename);
            }
        }

        public string GetXMLFileName(string strExportOptionsGUID)
        {
            try
            {
                return GetObject(strExportOptionsGUID).XMLFileName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                return null;
            }
        }

        public void SetDiskFileName(string strExportOptionsGUID, string strFilename)
        {
            try
            {
                // ReportForm sets this same disk file name, along with a Disk destination and the
                // PDF format, directly on a report's export options before exporting.
                GetObject(strExportOptionsGUID).DiskFileName = strFilename;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID, strFilename);
            }
        }

        public string GetDiskFileName(string strExportOptionsGUID)
        {
            try
            {
                // If ThrowFaultException returns, the caller gets null from the fallback below
                // instead of a name.
                return GetObject(strExportOptionsGUID).DiskFileName;
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strExportOptionsGUID);
                return null;
            }
        }
    } //class ExportOptionsService
}
