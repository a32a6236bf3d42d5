/*
 * Renders a one-line delegate declaration whose return type comes from a DataType. Its signature
 * is fixed to (object sender, E e), where E is the name of the given event-arguments class.
 */
using System;

namespace Sage.CodeBuilder
{
    public class DelegateElement : BaseSourceCodeElement
    {
        DataType m_returnType;
        ClassElement m_eventArguments;

        public DelegateElement(string delegateName, AccessModifier protectionLevel, DataType returnType, ClassElement eventArgsElement)
            : base(delegateName, protectionLevel)
        {
            m_returnType = returnType;
            m_eventArguments = eventArgsElement;
        }

        public DataType ReturnType
        {
            get { return m_returnType; }
        }
        public ClassElement EventArgs
        {
            get { return m_eventArguments; }
        }

        protected override void BuildElement()
        {
            // Uses only the event-args class's short Name, not its full type. For a return type
            // rendered as int, this gives "public delegate int Changed (object sender, ChangedArgs
            // e);".
            string delegateText = string.Format("{0} delegate {1} {2} (object sender, {3} e);",
                                                this.Access.ToString().ToLower(),
                                                this.ReturnType.FullyDefinedType,
                                                this.Name,
                                                this.EventArgs.Name);
            AddSourceLine(delegateText, false);

        }
    }
}
