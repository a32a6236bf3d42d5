/*
 * Builds a TaskInfoList of dynamic and static task infos and checks the security IDs they get.
 */
using NUnit.Framework;

namespace Sage.UI.AppShell.Tests
{
	[TestFixture]
	public class TaskInfoListTests
	{
		[Test]
		public void DynamicProviderBuildsListsOfTaskInfos()
		{
			TaskInfoList root = new TaskInfoList();
			ITaskInfoList bills = root.CreateList("Bills");
			bills.AddItem(root.CreateDynamicTaskInfo("AP", "Bills", 2345));
			bills.AddItem(root.CreateStaticTaskInfo("Post", 3001));
			root.AddList(bills);

			ITaskInfoList list = (ITaskInfoList)root.TaskList[0];
			ITaskInfo dynamicInfo = (ITaskInfo)list.TaskList[0];
			// 2345 gives the prefix 2000, and 3104 below gives 3000: the task number down to its
			// thousand, then the application and name.
			Assert.AreEqual("2000,AP - Bills", dynamicInfo.SecurityID);
			Assert.AreEqual(2345, dynamicInfo.SolvinorTaskID);
			// A static info's security ID is just its number as text.
			Assert.AreEqual("3001", ((ITaskInfo)list.TaskList[1]).SecurityID);
		}

		[Test]
		public void DynamicSecurityNameIsCutToThirtyCharacters()
		{
			ITaskInfo info = new TaskInfoList().CreateDynamicTaskInfo("AP", "Enter invoices in the standard view", 3104);

			// "AP - Enter invoices in the sta" is 30 characters, and the rest of the name is
			// dropped.
			Assert.AreEqual("3000,AP - Enter invoices in the sta", info.SecurityID);
		}
	}
}
