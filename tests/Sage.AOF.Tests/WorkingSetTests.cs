/*
 * Exercises working-set value scopes and editing. Values added at Self scope stay private, while
 * values added at a wider scope are visible from new working sets. A working set's own value hides
 * a shared one until it is removed. AddValue refuses duplicates while SetValue and UpdateValue
 * replace, and ExportValues with ImportValues carries over only the named keys that exist.
 */
using NUnit.Framework;
using Sage.AOF;

namespace Sage.AOF.Tests
{
	[TestFixture]
	public class WorkingSetTests
	{
		[Test]
		public void ValueAtSelfStaysInItsWorkingSet_WiderScopeReachesANewOne()
		{
			WorkingSet first = new WorkingSet();
			first.AddValue("mine", 1);
			Assert.IsTrue(first.Contains("mine"));
			// The default Contains of a new working set does not see another set's Self-scope
			// value.
			Assert.IsFalse(new WorkingSet().Contains("mine"));

			// Shared values outlive their working set, so each test shares a key of its own.
			string key = System.Guid.NewGuid().ToString();
			first.AddValue(key, "session", WorkingSetScope.AppDomain);
			WorkingSet other = new WorkingSet();
			// The AppDomain value is found at Management scope and at the default scope; only a
			// Self-scope lookup misses it.
			Assert.AreEqual("session", other.GetValue(key, WorkingSetScope.Management));
			Assert.AreEqual("session", other.GetValue(key));
			Assert.IsFalse(other.Contains(key, WorkingSetScope.Self));
			Assert.IsNull(other.GetValue(key, WorkingSetScope.Self));
		}

		[Test]
		public void OwnValueHidesTheSharedOne()
		{
			string key = System.Guid.NewGuid().ToString();
			new WorkingSet().AddValue(key, "shared", WorkingSetScope.Local);
			WorkingSet ws = new WorkingSet();
			ws.SetValue(key, "own");
			// Even when asked at AppDomain scope, the working set's own value wins over the shared
			// one.
			Assert.AreEqual("own", ws.GetValue(key, WorkingSetScope.AppDomain));
			ws.RemoveValue(key);
			// After RemoveValue, the shared Local value shows through again.
			Assert.AreEqual("shared", ws.GetValue(key));
		}

		[Test]
		public void AddRefusesAKeyAlreadyHeld_SetAndUpdateReplace()
		{
			WorkingSetV1 ws = new WorkingSet();
			ws.AddValue("k", 1);
			// A second AddValue on the same key throws ArgumentException; SetValue and UpdateValue
			// replace the value instead.
			Assert.Throws<System.ArgumentException>(() => ws.AddValue("k", 2));
			ws.SetValue("k", 3);
			ws.UpdateValue("k", 4);
			Assert.AreEqual(4, ws.GetValue("k"));
			// UpdateValue only replaces, so a key never added throws.
			Assert.Throws<System.ArgumentException>(() => ws.UpdateValue("absent", 1));
		}

		[Test]
		public void ExportedValuesImportIntoAnotherWorkingSet()
		{
			WorkingSet source = new WorkingSet();
			source.AddValue("a", 1);
			source.AddValue("b", 2);
			WorkingSet target = new WorkingSet();
			// "missing" is skipped on export and "b" was never named, so only "a" arrives.
			target.ImportValues(source.ExportValues(new[] { "a", "missing" }));
			Assert.AreEqual(1, target.GetValue("a"));
			Assert.IsFalse(target.Contains("b"));
			Assert.IsFalse(target.Contains("missing"));
		}
	}
}
