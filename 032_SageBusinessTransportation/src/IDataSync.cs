/*
 * Callbacks for a record updated, inserted or deleted in a file, with its raw bytes.
 */
namespace Sage.Business.Transportation {
	public interface IDataSync {
		void Updated(string file, int recordid, byte[] oldData, byte[] newData);
		void Inserted(string file, int recordid, byte[] newData);
		void Deleted(string file, int recordid, byte[] oldData);
	}
}
