/*
 * Groups row operations by table name. Each table maps to a list of (action code, row id) pairs,
 * kept in the order they were added, with duplicates retained.
 */
using System;
using System.Collections.Generic;

namespace Sage.JalroBex.Replicator
{
    public class IndividualOperationCollection : Dictionary<string, List<Tuple<string, Guid>>>
    {
        public IndividualOperationCollection() : base()
        {

        }

        public enum Action
        {
            Insert = 0,
            Update = 1,
            Delete = 2
        }

        public void AddInsert(string tableName, Guid id)
        {
            Add(tableName, Action.Insert, id);
        }

        public void AddUpdate(string tableName, Guid id)
        {
            Add(tableName, Action.Update, id);
        }

        public void AddDelete(string tableName, Guid id)
        {
            Add(tableName, Action.Delete, id);
        }

        /// <summary>
        /// The first call for a table creates its list. The action is stored as the first letter of
        /// its enum name, so Insert, Update and Delete become "I", "U" and "D".
        /// </summary>
        public void Add(string tableName, Action action, Guid id)
        {
            List<Tuple<string, Guid>> values;
            if (!TryGetValue(tableName, out values))
            {
                values = new List<Tuple<string, Guid>>();
                Add(tableName, values);
            }

            values.Add(new Tuple<string, Guid>(action.ToString().Substring(0, 1), id));
        }
    }
}
