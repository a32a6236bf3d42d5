/*
 * Renders a one-line event declaration typed by the given delegate's name with the access modifier
 * lowercased, for example "public event ChangedHandler Changed;".
 */
namespace Sage.CodeBuilder
{
    public class EventElement : BaseSourceCodeElement
    {
        DelegateElement m_delegateElement;

        public EventElement(string eventName, AccessModifier protectionLevel, DelegateElement delegateElement)
            : base(eventName, protectionLevel)
        {
            m_delegateElement = delegateElement;
        }

        public DelegateElement Delegate
        {
            get { return m_delegateElement; }
        }

        protected override void BuildElement()
        {
            // Uses the delegate's short name, so that name must resolve where the event is
            // emitted.
            string eventText = string.Format("{0} event {1} {2};",
                                            this.Access.ToString().ToLower(),
                                            this.Delegate.Name,
                                            this.Name);

            this.AddSourceLine(eventText, false);
        }
    }
}
