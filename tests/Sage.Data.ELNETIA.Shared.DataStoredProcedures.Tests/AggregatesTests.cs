/*
 * Each test builds a one-table DataSet of Amount numbers with matching Code strings, then calls a
 * public static method on a type named in Sage.LiveCode.CodeSpace.
 */
using System;
using System.Data;
using System.Reflection;
using NUnit.Framework;

namespace Sage.Data.ELNETIA.Shared.DataStoredProcedures.Tests
{
	/// <summary>
	/// The result-set functions of the stored-procedure library (Sage.LiveCode.CodeSpace, internal to
	/// it, so reached by name as its procedures' generator reaches them).
	/// </summary>
	[TestFixture]
	public class AggregatesTests
	{
		private static object Call(string type, string method, params object[] arguments)
		{
			// Passing true makes GetType throw if the type is missing, so the test fails at that
			// point rather than with a null reference later.
			Type codeSpace = typeof(StoredProcedures).Assembly.GetType("Sage.LiveCode.CodeSpace." + type, true);
			return codeSpace.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, arguments);
		}

		private static DataSet Rows(params object[] values)
		{
			DataSet dataSet = new DataSet();
			DataTable table = dataSet.Tables.Add("T");
			table.Columns.Add("Amount", typeof(int));
			table.Columns.Add("Code", typeof(string));
			foreach (object value in values)
				table.Rows.Add(value, "C" + value);
			return dataSet;
		}

		[Test]
		public void SumGivesOneRowAndDistinctKeepsOneRowOfEachValue()
		{
			DataSet sum = Rows(1, 2, 3);
			// SUM changes the DataSet in place: afterwards it has one table whose first row holds
			// SUM_RESULTS as a double, so 1+2+3 gives 6.0. ApplyDistinct returns a new DataSet,
			// and from 1,2,1,2,3 three rows remain.
			Call("Aggregates", "SUM", sum, "Amount");
			DataSet notNumeric = Rows(1, 2);
			Call("Aggregates", "SUM", notNumeric, "Code");
			DataSet distinct = (DataSet)Call("Distinct", "ApplyDistinct", Rows(1, 2, 1, 2, 3));

			Assert.That(sum.Tables.Count, Is.EqualTo(1));
			Assert.That(sum.Tables[0].Rows[0]["SUM_RESULTS"], Is.EqualTo(6.0));
			Assert.That(notNumeric.Tables[0].Rows[0]["SUM_RESULTS"], Is.EqualTo(0.0), "a column that is not numeric sums to 0");
			Assert.That(distinct.Tables[0].Rows.Count, Is.EqualTo(3));
		}
	}
}
