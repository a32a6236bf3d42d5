/*
 * Holds report menu entries in memory. SQLReportInfo carries one entry's five strings, and
 * SQLReportInfoCollection keeps entries in insertion order. The collection can look one up by
 * activity id or filter them by sub-menu into a new collection.
 */
using System;
using System.Collections.Generic;

namespace Sage.Business.Reporting
{
	public class  SQLReportInfo : IReportElementInfo
	{
		/// <summary>
		/// Argument order is id, path, menu, title, activity id, so path comes before the sub-menu;
		/// SQLReportInfoProvider passes the group path as menu.
		/// </summary>
		public SQLReportInfo(string id, string path,string menu, string title, string activityId)
		{
			this._id = id;
			this._subMenu = menu;
			this._path = path;
            this._title = title;
            this._activityId = activityId;
        }
        
		#region Interface
        public string SubMenu
        {
            get { return this._subMenu; }
            set { this._subMenu = value; }
        }

        public String Title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        public String ActivityId
        {
            get { return this._activityId; }
            set { this._activityId = value; }
        }

        public string FilePath
        {
            get { return this._path; }
            set { this._path = value; }
        }

        public string ID
		{
            get { return this._id; }
            set { this._id = value; }
        }

		#endregion
		#region Private members
        private string _subMenu;
        private string _title;
        private string _activityId;
        private string _path;
        private string _id;
		#endregion
    }
    public class SQLReportInfoCollection : IReportElementInfoCollection
    {
        public void Add(IReportElementInfo item)
        {
            // Null items are dropped silently, so Count reflects only the non-null items added.
            if (item != null)
            {
                this._list.Add(item);
            }
        }
        public IReportElementInfo this[int index]
        {
            get { return this._list[index]; }
        }

        public int Count()
        {
            return this._list.Count;
        }

        public IReportElementInfo Find(string activityId)
        {
            // Only SQLReportInfo instances can match, and other implementations are skipped. The
            // first entry whose ActivityId equals the argument by ordinal comparison is returned,
            // and a null argument matches an entry with a null ActivityId.
            foreach (IReportElementInfo info in _list)
            {
                SQLReportInfo myinfo = info as SQLReportInfo;
                if (myinfo!=null && myinfo.ActivityId  == activityId)
                {
                    return myinfo;
                }
            }
            return null;
        }

        public IReportElementInfoCollection GetElementsByCategory(string category)
        {
            // Always returns a collection, which is empty when no SubMenu equals category exactly;
            // the same item objects are added, so changes to them show in both collections.
            IReportElementInfoCollection col = new SQLReportInfoCollection();
            foreach (IReportElementInfo info in this._list)
            {
                if (info.SubMenu == category)
                {
                    col.Add(info);
                }
            }
            return col;

        }

        private List<IReportElementInfo> _list = new List<IReportElementInfo>();
    }
}
