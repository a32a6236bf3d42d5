/*
 * Builds and holds task records with security IDs. The factory methods create TaskInfo objects and
 * derive each security ID from the task ID or from a prefix and name. A TaskInfoList keeps both
 * single items and nested lists in one backing collection, which is created lazily when first
 * needed.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Sage.UI.AppShell
{
	[ComVisible(false)]
	internal class TaskInfo : ITaskInfo
	{
		private string m_taskName;
		private string m_securityID;
		private int m_solvinorTaskID;

		public TaskInfo()
		{
		}

		public TaskInfo(string taskName, int taskID, string secID)
		{
			m_taskName = taskName;
			m_securityID = secID;
			m_solvinorTaskID = taskID;
		}

		#region ITaskInfo Members

		public string TaskName
		{
			get
			{
				return m_taskName;
			}
			set
			{
				m_taskName = value;
			}
		}

		/// <summary>
		/// Read-only; the security ID can only be set through the three-argument constructor.
		/// </summary>
		public string SecurityID
		{
			get
			{
				return m_securityID;
			}
		}

		public int SolvinorTaskID
		{
			get
			{
				return m_solvinorTaskID;
			}
			set
			{
				m_solvinorTaskID = value;
			}
		}

		#endregion
	}

	[ClassInterface(ClassInterfaceType.None), Guid("66D1D74D-607F-4bb7-B858-515E8490A080")]
	public class TaskInfoList : ITaskInfoList, ITaskInfoFactory
	{
		#region ITaskInfoList Members
		private string m_Name;
		private ArrayList m_TaskList;
		private const int X_PROG_NAME_SIZE = 30;

		public TaskInfoList()
		{

		}

		public TaskInfoList(string name)
		{
			this.Name = name;
		}
		public string Name
		{
			get
			{
				return m_Name;
			}

			set
			{
				m_Name = value;
			}
		}

		public void AddItem(ITaskInfo item)
		{
			TaskList.Add(item);
		}

		/// <summary>
		/// Nested lists go into the same collection as single items, so readers of TaskList get a
		/// mix of ITaskInfo and ITaskInfoList entries.
		/// </summary>
		public void AddList(ITaskInfoList list)
		{
			TaskList.Add(list);
		}

		#endregion

		#region ITaskInfoFactory Members

		public ITaskInfoList CreateList(string name)
		{
			TaskInfoList list = new TaskInfoList(name);

			return list;
		}

		public ITaskInfo CreateStaticTaskInfo(string name, int taskID)
		{
			// The static security ID is just the task ID as decimal text, for example 42 becomes
			// "42".
			string secIDString = taskID.ToString();
			return this.CreateTaskInfo(name, taskID, secIDString);
		}
		public ITaskInfo CreateDynamicTaskInfo(string prefix, string name, int taskID)
		{
			string secIDFormat = string.Format("{0} - {1}", prefix, name);
			if(secIDFormat.Length > X_PROG_NAME_SIZE)
			{
				// The program name in the application security file has to be 30 
				// characters or less.
				secIDFormat = secIDFormat.Substring(0, X_PROG_NAME_SIZE);
			}

			// Integer division rounds the task ID down to a multiple of 1000. For example, ID 2345
			// with prefix "A" and name "B" gives "2000,A - B".
			string secIDString = string.Format("{0},{1}", ((taskID / 1000) * 1000),  secIDFormat);
			return this.CreateTaskInfo(name, taskID, secIDString);
		}
		public ITaskInfo CreateTaskInfo(string name, int taskID, string securityID)
		{
			TaskInfo taskInfo = new TaskInfo(name, taskID, securityID);
			return taskInfo;
		}

		#endregion

		public IList TaskList
		{
			get
			{
				// Both add methods go through this getter, so they never touch a null list.
				if(m_TaskList == null)
				{
					m_TaskList = new ArrayList();
				}
				return m_TaskList;
			}
		}
	}
}
