using System.Collections;
using System.Xml;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Maintains a collection of task policies.
    /// </summary>
    internal class TaskPoliciesCollection
    {
        /// <summary>
        /// Adds a policy to the collection.
        /// </summary>
        /// <param name="policy">The policy to add.</param>
        public void AppendPolicy(ITaskPolicy policy)
        {
            // The same policy added twice is applied twice and written twice.
            _policies.Add( policy );
        }

        /// <summary>
        /// Triggers the policies in the collection to apply thier changes to the specified task.
        /// </summary>
        /// <param name="task">The task to apply the policies to.</param>
        public void ApplyPolicies(ITask task)
        {
            // Policies run in the order they were appended, so a later policy sees whatever an
            // earlier one changed.
            foreach(ITaskPolicy policy in _policies)
            {
                policy.Apply(task);
            }
        }

        /// <summary>
        /// Removes all policies in the collection.
        /// </summary>
        public void Clear()
        {
            _policies.Clear();
        }

        /// <summary>
        /// The number of policies in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _policies.Count;
            }
        }

        /// <summary>
        /// Appends the policies in the collection to the specified element as child elements in order to persist the collection to XML.
        /// </summary>
        /// <param name="taskDocument">The XmlDocument that the taskPoliciesElement belongs to.</param>
        /// <param name="taskPoliciesElement"></param>
        public void WriteTaskPolicies(XmlDocument taskDocument, XmlElement taskPoliciesElement)
        {
            // With no policies the element is left untouched and no builder is created.
            if (this.Count > 0)
            {
                Sage.Xml.XmlDocumentBuilder builder = new Sage.Xml.XmlDocumentBuilder(taskDocument);
                foreach (ITaskPolicy policy in _policies)
                {
                    // Each policy's XML is added as child elements in collection order.
                    builder.AddElementsFromXml(taskPoliciesElement, policy.Xml);
                }
            }
        }

        /// <summary>
        /// The collection of policies being maintained.
        /// </summary>
        private ArrayList _policies = new ArrayList();
    }
}
