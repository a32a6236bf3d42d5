/*
 * Tests the activation contract of agents through a small subclass that copies the "in" value to
 * "out", or throws when asked to. Activate runs OnActivate against the given working set and
 * raises Activated with that same instance. Failures go to ActivationError handlers, and a handler
 * can swallow the error by setting ErrorHandled. A last test checks that a task session forwards
 * validation errors to its Validation event.
 */
using System;
using NUnit.Framework;

namespace Sage.AOF.Tests
{
	[TestFixture]
	public class AgentTests
	{
		private class CopyAgent : Agent
		{
			/// <summary>
			/// When set, OnActivate throws before touching the working set, so Activated is not
			/// raised.
			/// </summary>
			public bool Fail;

			protected override void OnActivate()
			{
				if (Fail)
					throw new InvalidOperationException("bad input");
				workingSet.SetValue("out", workingSet.GetValue("in"));
			}
		}

		[Test]
		public void ActivationRunsOnTheWorkingSetAndRaisesActivated()
		{
			CopyAgent agent = new CopyAgent();
			WorkingSet seen = null;
			// Captures the working set the event reports, so the test can check it is the very
			// instance passed to Activate.
			agent.Activated += (s, e) => seen = e.WorkingSet;
			WorkingSet ws = new WorkingSet();
			ws.AddValue("in", 42);
			((IAgent)agent).Activate(ws);
			Assert.AreEqual(42, ws.GetValue("out"));
			Assert.AreSame(ws, seen);
		}

		[Test]
		public void ActivationErrorReachesTheCallerUnlessAHandlerMarksItHandled()
		{
			CopyAgent agent = new CopyAgent { Fail = true };
			bool activated = false;
			agent.Activated += (s, e) => activated = true;
			// With no ActivationError handler attached, the exception propagates to the caller.
			Assert.Throws<InvalidOperationException>(() => agent.Activate(new WorkingSet()));

			Exception reported = null;
			agent.ActivationError += (s, e) => reported = e.Error;
			Assert.Throws<InvalidOperationException>(() => agent.Activate(new WorkingSet()));
			Assert.AreEqual("bad input", reported.Message);

			// Handlers accumulate, so the reporting handler still runs; this one also marks the
			// error handled, and Activate returns normally.
			agent.ActivationError += (s, e) => e.ErrorHandled = true;
			Assert.DoesNotThrow(() => agent.Activate(new WorkingSet()));
			// Activated was raised in none of the three failing activations.
			Assert.IsFalse(activated);
		}

		[Test]
		public void TaskSessionPassesValidationsOnAndFindsTheSharedSession()
		{
			TaskSession session = new TaskSession();
			Exception sent = null;
			session.Validation += (s, e) => sent = e.Error;
			Exception refusal = new Exception("read-only");
			session.SendValidation(refusal);
			Assert.AreSame(refusal, sent);
			// A session created on its own has no shared main session.
			Assert.IsNull(session.MainSession);
		}
	}
}
