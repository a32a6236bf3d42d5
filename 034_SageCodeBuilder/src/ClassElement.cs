/*
 * Models one generated partial class and renders it, with its members, as C# source. The class
 * owns typed collections of constructors, methods, fields, delegates, events, properties, indexers
 * and nested classes. BuildElement writes the declaration, then delegates, events and fields, then
 * constructors, then the remaining members, copying each member's text together with its comment,
 * attributes and region. Public members that lack a comment are given default XML comment text
 * while the list is assembled, so building changes those members. Nested classes learn their
 * parent through the NestedClasses added event, which also passes the namespace unit down the
 * tree.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Sage.CodeBuilder;

namespace Sage.CodeBuilder
{
    public class ClassElement : BaseSourceCodeElement
    {
        /// <summary>
        /// Full names of the base class and interfaces, kept free of duplicates and written after
        /// the colon in the order they were added.
        /// </summary>
        StringCollection m_inheritanceTypes = new StringCollection();
        /// <summary>
        /// Created in every constructor and added as the first constructor, so Constructors is
        /// never empty; its name supplies the class name in the declaration.
        /// </summary>
        ConstructorElement m_defaultConstructor;

        SourceCodeElementCollection<ConstructorElement> m_constructors = new SourceCodeElementCollection<ConstructorElement>();
        SourceCodeElementCollection<MethodElement> m_methods = new SourceCodeElementCollection<MethodElement>();
        SourceCodeElementCollection<FieldElement> m_fields = new SourceCodeElementCollection<FieldElement>();
        SourceCodeElementCollection<DelegateElement> m_delegates = new SourceCodeElementCollection<DelegateElement>();
        SourceCodeElementCollection<EventElement> m_events = new SourceCodeElementCollection<EventElement>();
        SourceCodeElementCollection<PropertyElement> m_properties = new SourceCodeElementCollection<PropertyElement>();
        SourceCodeElementCollection<IndexerElement> m_indexers = new SourceCodeElementCollection<IndexerElement>(); 

        NamespaceUnit m_namespaceUnit;

        SourceCodeElementCollection<ClassElement> m_nestedClasses = new SourceCodeElementCollection<ClassElement>();
        /// <summary>
        /// Null for a top-level class. When set, the class is nested: its type name is built from
        /// the parent's, and BuildElement skips writing its comment and attributes.
        /// </summary>
        ClassElement m_parentNestedClass;


        internal ClassElement(NamespaceUnit namespaceUnit, AccessModifier accessModifier, string className)
            : this(namespaceUnit,
                   accessModifier,
                   className,
                   (StringCollection)null,
                   (ClassElement)null)
        {
        }
        internal ClassElement(NamespaceUnit namespaceUnit, AccessModifier accessModifier, string className, ClassElement parentNestedClass)
            : this(namespaceUnit,
                   accessModifier,
                   className,
                   (StringCollection)null,
                   parentNestedClass)
        {
        }
        internal ClassElement(NamespaceUnit namespaceUnit, AccessModifier accessModifier, string className, StringCollection baseParameterList)
            : this(namespaceUnit,
                   accessModifier,
                   className,
                   baseParameterList,
                   (ClassElement)null)
        {
        }

        /// <summary>
        /// Cannot initiate outside of the framework.  You need NamespaceUnit.Classes.Add to get an
        /// initialized instance of ClassElement
        /// </summary>
        internal ClassElement(NamespaceUnit namespaceUnit, 
            AccessModifier accessModifier, 
            string className, 
            StringCollection baseParameterList, 
            ClassElement parentNestedClass)
            : base(className, accessModifier)
        {
            m_namespaceUnit = namespaceUnit;
            m_parentNestedClass = parentNestedClass;
            // The default constructor takes the class's name and access, and any base parameters
            // become its ": base(...)" arguments.
            m_defaultConstructor = new ConstructorElement(className, accessModifier, this);

            if (baseParameterList != null)
                m_defaultConstructor.AddDerivedBaseParameters(baseParameterList);


            Constructors.Add(m_defaultConstructor);

            // The handler runs when the collection raises its added event, reparenting any class
            // added to NestedClasses.
            m_nestedClasses.SourceCodeElementAdded += new SourceCodeElementCollection<ClassElement>.SourceCodeElementAddedHandler(NestedClasses_SourceCodeElementAdded);
        }

        void NestedClasses_SourceCodeElementAdded(object sender, ElementAddedEventArgs<ClassElement> e)
        {
            e.AddedItem.SetParentNestedClass(this);
        }

        /// <summary>
        /// Records the parent and takes its namespace unit, then recurses so that every descendant
        /// nested class also picks up that unit.
        /// </summary>
        internal void SetParentNestedClass(ClassElement parentNestedClass)
        {
            m_parentNestedClass = parentNestedClass;
            m_namespaceUnit = parentNestedClass.m_namespaceUnit;

            // Ensure all sub nested classes are also accurately updated as we go deeper into the process
            foreach (ClassElement ce in NestedClasses)
                ce.SetParentNestedClass(this);
            
        }


        internal bool IsNestedClass
        {
            get { return m_parentNestedClass != null; }
        }


        public void SetNamespaceUnit(NamespaceUnit namespaceUnit)
        {
            m_namespaceUnit = namespaceUnit;
        }

        /// <summary>
        /// A top-level class combines namespace and name: namespace "Gen.Models" and class "Order"
        /// give "Gen.Models.Order". A nested class appends its name to the parent's full type,
        /// giving for example "Gen.Models.Order.Line".
        /// </summary>
        public DataType ClassDataType
        {
            get
            {
                if (m_parentNestedClass == null)
                    return new DataType(string.Format("{0}.{1}", m_namespaceUnit.Namespace, Name));           
                
                return new DataType(m_parentNestedClass.ClassDataType.FullyDefinedType + "." + Name); 
            }
        }

        /// <summary>
        /// Matches on the full name as recorded by AddInheritanceType; a type that was added under
        /// a different string spelling does not match.
        /// </summary>
        public bool DoesInheritFrom(System.Type t)
        {
            return m_inheritanceTypes.Contains(t.FullName);
        }

        public SourceCodeElementCollection<ConstructorElement> Constructors
        {
            get { return m_constructors; }
        }
        public SourceCodeElementCollection<MethodElement> Methods
        {
            get { return m_methods; }
        }
        public SourceCodeElementCollection<FieldElement> Fields
        {
            get { return m_fields; }
        }
        public SourceCodeElementCollection<DelegateElement> Delegates
        {
            get { return m_delegates; }
        }
        public SourceCodeElementCollection<EventElement> Events
        {
            get { return m_events; }
        }
        public SourceCodeElementCollection<PropertyElement> Properties
        {
            get { return m_properties; }
        }
        public SourceCodeElementCollection<IndexerElement> Indexers
        {
            get { return m_indexers; }
        }

        public SourceCodeElementCollection<ClassElement> NestedClasses
        {
            get { return m_nestedClasses; }
        }

        /// <summary>
        /// The class is created with this class as its parent and then added, which also triggers
        /// the reparenting handler.
        /// </summary>
        public ClassElement CreateNestedClass(AccessModifier accessModifier, string className)
        {
            ClassElement ce = new ClassElement(m_namespaceUnit, accessModifier, className, this);
            this.NestedClasses.Add(ce);
            return ce;
        }

        public ClassElement CreateNestedClass(AccessModifier accessModifier, string className, StringCollection baseParameterList)
        {
            ClassElement ce = new ClassElement(m_namespaceUnit, accessModifier, className, baseParameterList, this);
            this.NestedClasses.Add(ce);
            return ce;
        }

        
        public ConstructorElement DefaultConstructor
        {
            get { return m_defaultConstructor; }
        }

        public void AddInheritanceType(System.Type t)
        {
            AddInheritanceType(t.FullName);
        }
        /// <summary>
        /// Duplicates are ignored, so adding the same base type twice writes it only once.
        /// </summary>
        public void AddInheritanceType(string type)
        {
            if (!m_inheritanceTypes.Contains(type))
                m_inheritanceTypes.Add(type);
        }


        /// <summary>
        /// This combines all of the elements: delegates, events, fields, indexers, properties,
        /// methods and nested classes into a single list to be used
        /// </summary>
        private List<BaseSourceCodeElement> getTotalElements()
        {
            List<BaseSourceCodeElement> totalElements = new List<BaseSourceCodeElement>();

            // Only public members with no comment get defaults. The defaults are stored on the
            // members themselves, so they persist and later builds see HasComment as true.
            foreach (BaseSourceCodeElement delEle in this.Delegates)
            {
                if (!delEle.Comment.HasComment && delEle.Access == AccessModifier.Public)
                {
                    delEle.Comment.AddSummaryLine(Strings.DefaultDelegateComment);
                    delEle.Comment.AddCommentParameter("sender", Strings.DefaultDelegateObjSenderComment);
                    delEle.Comment.AddCommentParameter("e", Strings.DefaultDelegateEventComment);
                }
                totalElements.Add(delEle);
            }

            foreach (BaseSourceCodeElement eveEle in this.Events)
            {
                if (!eveEle.Comment.HasComment && eveEle.Access == AccessModifier.Public)
                {
                    eveEle.Comment.AddSummaryLine(Strings.DefaultEventComment);
                }
                totalElements.Add(eveEle);
            }
            foreach (BaseSourceCodeElement fldEle in this.Fields)
            {
                if (!fldEle.Comment.HasComment && fldEle.Access == AccessModifier.Public)
                {
                    fldEle.Comment.AddSummaryLine(Strings.DefaultFieldComment);
                }
                totalElements.Add(fldEle);
            }

            foreach (BaseSourceCodeElement indEle in this.Indexers)
            {
                if (!indEle.Comment.HasComment && indEle.Access == AccessModifier.Public)
                {
                    indEle.Comment.AddSummaryLine(Strings.DefaultIndexerComment);
                }
                totalElements.Add(indEle);
            }
            foreach (BaseSourceCodeElement proEle in this.Properties)
            {
                if (!proEle.Comment.HasComment && proEle.Access == AccessModifier.Public)
                {
                    // A property whose accessor type is Get gets the getter text; every other
                    // accessor type gets the setter text.
                    if (((PropertyElement)proEle).PropertyAccessor == PropertyAccessorType.Get)
                        proEle.Comment.AddSummaryLine(Strings.DefaultGetterComment);
                    else
                        proEle.Comment.AddSummaryLine(Strings.DefaultSetterComment);
                }
                totalElements.Add(proEle);
            }
            foreach (BaseSourceCodeElement methEle in this.Methods)
            {
                if (!methEle.Comment.HasComment && methEle.Access == AccessModifier.Public)
                {
                    methEle.Comment.AddSummaryLine(Strings.DefaultDescription);

                    MethodElement methodEle = (MethodElement)methEle;
                    // Adds one param entry per parameter name, each with the same default text.
                    for (int i = 0; i < methodEle.Parameters.Count; i++)
                    {
                        string paramName = methodEle.Parameters.GetParamName(i);
                        methEle.Comment.AddCommentParameter(paramName, Strings.DefaultDescription);
                    }
                }
                totalElements.Add(methEle);
            }

            // Nested classes are listed without default comments here; each adds its own default
            // summary when it is built.
            foreach (BaseSourceCodeElement ce in this.NestedClasses)
                totalElements.Add(ce);


            return totalElements;
        }

        /// <summary>
        /// Output order is the class comment and attributes (top-level classes only), the
        /// declaration line, an opening brace, delegates, events and fields, a blank line, the
        /// constructors, then everything else.
        /// </summary>
        protected override void BuildElement()
        {
            if (!this.Comment.HasComment)
                this.Comment.AddSummaryLine(Strings.DefaultClassComment);

            if (!IsNestedClass)
            {
                AddSourceBlock(this.Comment.Text);

                if (Attributes.HasAttributes)
                    AddSourceBlock(Attributes.Text);
            }

            // The declaration is always partial and uses the default constructor's name, with the
            // modifier's enum name lowercased. For example, Public with two base types gives
            // "public partial class Order : System.EventArgs, IFoo".
            string classDefinition = string.Format("{0} partial class {1}", this.Access.ToString().ToLower(), this.DefaultConstructor.Name);
            if (m_inheritanceTypes.Count > 0)
            {
                classDefinition += " :";
                for (int i = 0; i < m_inheritanceTypes.Count; i++)
                {
                    classDefinition += " " + m_inheritanceTypes[i];
                    if (i + 1 < m_inheritanceTypes.Count)
                        classDefinition += ",";
                }
            }

            // Class Declaration
            AddSourceLine(classDefinition, false);
            OpenCurlyBraces(true, true);

            // totalElements holds every member except constructors. The next three calls write the
            // early groups and remove them from it, leaving indexers, then properties, then
            // methods, then nested classes, each group in insertion order.
            List<BaseSourceCodeElement> totalElements = getTotalElements();

            // Delegates, Events and Fields should be before the Constructor
            // All other elements should be ordered as they were entered
            addElementsToDocument(this.Delegates.ToArray(), totalElements);
            addElementsToDocument(this.Events.ToArray(), totalElements);
            addElementsToDocument(this.Fields.ToArray(), totalElements);
            // Always separates the field block from the constructors, even when no fields were
            // written.
            AddNewline();

            // Create Constructors
            for (int i = 0; i < Constructors.Count; i++)
            {
                addElementToDocument(Constructors[i]);
                // Puts a blank line between constructors, and after the last one only when other
                // members follow.
                if (i + 1 < Constructors.Count || totalElements.Count > 0)
                    AddNewline();
            }


            // Create Methods
            for (int i = 0; i < totalElements.Count; i++)
            {
                if (i > 0) AddNewline();
                addElementToDocument(totalElements[i]);
            }


            CloseCurlyBraces(false, false);
        }

        /// <summary>
        /// Writes each element, then removes its first matching entry from totalElements so the
        /// later loop does not write it again.
        /// </summary>
        private void addElementsToDocument(BaseSourceCodeElement[] elements, List<BaseSourceCodeElement> totalElements)
        {
            if (elements == null || elements.Length == 0)
                return;

            foreach (BaseSourceCodeElement ele in elements)
            {
                addElementToDocument(ele);
                totalElements.Remove(ele);
            }
        }


        /// <summary>
        /// Writes the comment and attributes before the element text, and wraps everything in
        /// region directives when Region is set. Each element line is re-indented by this class's
        /// current depth, on top of any indent the element applied itself.
        /// </summary>
        private void addElementToDocument(BaseSourceCodeElement element)
        {
            if (!string.IsNullOrEmpty(element.Region))
            {
                AddSourceLine("#region " + element.Region, true);
                AddNewline();
            }

            if (element.Comment.HasComment)
                AddSourceBlock(element.Comment.Text);

            if (element.Attributes.HasAttributes)
                AddSourceBlock(element.Attributes.Text);

            StringCollection elementText = element.GetElementText();
            for (int j = 0; j < elementText.Count; j++)
                AddSourceLine(elementText[j], false);

            // Expects the element to produce at least one line. A newline is added only when the
            // last line lacks one, so each element ends on its own line.
            if(!elementText[elementText.Count-1].EndsWith(System.Environment.NewLine))
                AddNewline();

            if (!string.IsNullOrEmpty(element.Region))
            {
                // The blank line before #endregion and the newline after #region keep the region
                // markers apart from the member text.
                AddNewline();
                AddSourceLine("#endregion", true);
            }
        }
    }
}
