/*
 * Names one table read by a target query. SyncLog.UpdateSyncLog creates one of these for each
 * table it finds.
 */
using System.Xml.Serialization;
namespace Sage.Business.Transportation
{
        public class SourceTable
        {
                string _name;
                [XmlAttribute]
                public string Name
                {
                        get { return _name; }
                        set { _name = value; }
                }
        }

}
