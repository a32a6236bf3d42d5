/*
 * Lets a single-instance task have several running instances, up to an InstanceLimit that is read
 * from and written back to the task's XML. When nothing is running, executing spawns an instance
 * directly. Otherwise a dialog lists the running instances, offers a new one only below the limit,
 * and either spawns an instance or brings the chosen window to the front.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Diagnostics;
using Sage.UI.WindowsAPI;


namespace Sage.ApplicationServices.UI.Desktop
{
	[ComVisible(false)]
	public class MultiInstanceTask : SingleInstanceTask
	{
		/// <summary>
		/// -1 means no limit, and it is also the value kept when the attribute is absent.
		/// </summary>
		private static readonly int INFINITE_LIMIT= -1;
		protected static readonly string INSTANCE_LIMIT_ATTRIBUTE= "InstanceLimit";
		private int _instanceLimit= INFINITE_LIMIT;


		public MultiInstanceTask():base()
		{
		}
		
		public int InstanceLimit
		{
			get
			{
				return _instanceLimit;
			}
			set
			{
				_instanceLimit= value;
			}
		}

		protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml (taskNode);
			SetInstanceLimit(taskNode);
		}

		protected override void ExecuteTask(ITaskReference outerTask)
		{
			if (CanTaskExecute())
			{			
				ITaskInstance[] instances= base.ActiveTaskRegistry.RunningTaskInstances(this.ID);
				if ((null == instances)||(instances.Length== 0))
				{
					SpawnNewTaskInstance();
				}
				else
				{
					// For example, a limit of 3 with 2 running allows a new instance, but 3
					// running does not; -1 always allows one.
					bool bCanInstantiate= (InstanceLimit== INFINITE_LIMIT)||(instances.Length< InstanceLimit);
					SelectTaskInstanceForm dlg= new SelectTaskInstanceForm(_appshell.Theme, bCanInstantiate, instances);
					// The dialog is owned by the shell's window, found through its handle.
					DialogResult result= dlg.ShowDialog(new Win32Window(new System.IntPtr(_appshell.WindowHandle)));
					if (result== DialogResult.OK)
					{
						if (dlg.CreateNewInstance)
						{
							SpawnNewTaskInstance();
						}
						else
						{
							BringSolvinorTaskWindowToFront(dlg.TaskInstance.WindowHandle);
						}
					}
				}
			}
		}

		protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			base.WriteTaskInfoAttributes (taskDocument, taskInfoElement);
			taskInfoElement.Attributes.Append(GetInstanceLimit (taskDocument));
		}

		private XmlAttribute GetInstanceLimit(XmlDocument taskDocument)
		{
			XmlAttribute instanceLimitAttribute= taskDocument.CreateAttribute (INSTANCE_LIMIT_ATTRIBUTE);
			// The limit is written even when unlimited, so a saved definition carries
			// InstanceLimit="-1".
			instanceLimitAttribute.Value= Convert.ToString(InstanceLimit);
			return instanceLimitAttribute;
		}

		private void SetInstanceLimit(XmlNode taskNode)
		{
			XmlNode appNameAttribute= taskNode.Attributes.GetNamedItem(INSTANCE_LIMIT_ATTRIBUTE);
			if (appNameAttribute!= null)
			{
				// A value of 0 blocks new instances once one is running, because Length < 0 never
				// holds.
				InstanceLimit= Convert.ToInt32(appNameAttribute.Value);
			}
		}

	}
}
