using System;

namespace AdminUI
{
    /// <summary>
    /// Name is set only through the constructor, so every use must supply it.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Parameter)]
    public sealed class ValueProviderAttribute : Attribute
    {
        // This is a positional argument
        public ValueProviderAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull]
        public string Name { get; private set; }
    }

    /// <summary>
    /// Several contracts may be stacked on one method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContractAnnotationAttribute : Attribute
    {
        /// <summary>
        /// Same as passing false for forceFullStates.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract)
            : this(contract, false) {
        }

        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
        {
            Contract = contract;
            ForceFullStates = forceFullStates;
        }

        [NotNull]
        public string Contract { get; private set; }

        public bool ForceFullStates { get; private set; }
    }

    /// <summary>
    /// Use this annotation to specify HTML attributes that will be used when
    /// calling `Html.TextBoxFor`
    /// </summary>
    /// <example>
    /// <code>
    /// @Html.TextBoxFor(m => m.Name, new { @class = "Css_Class_Name" })
    /// </code>
    /// is equal to
    /// <code>
    /// [HtmlElementAttributes(class="Css_Class_Name")]
    /// </code>
    /// </example>
    [AttributeUsage(AttributeTargets.Property |
                    AttributeTargets.Field |
                    AttributeTargets.Parameter)]
    public sealed class HtmlElementAttributesAttribute : Attribute
    {
        /// <summary>
        /// Leaves Name null, which is why the property is marked CanBeNull.
        /// </summary>
        public HtmlElementAttributesAttribute()
        {
        }

        public HtmlElementAttributesAttribute([NotNull] string name)
        {
            Name = name;
        }

        [CanBeNull]
        public string Name { get; private set; }
    }

    /// <summary>
    /// Use this annotation to specify a value that might be assigned
    /// to an HTML attribute.
    /// </summary>
    /// <remarks>
    /// The following HTML helper extensions expose attributes
    /// that support the annotation: a, actionlink, textarea, checkbox, radio,
    /// dropdownlist, listbox, htmlattributes.
    /// </remarks>
    /// <example>
    /// HTML declaration:
    /// <code>
    /// <div>@Html.ActionLink(linkText: "Change", actionName: "Change", routeValues: null,
    ///                      htmlAttributes: new {data_ajax="false"})</div>
    /// </code>
    /// could be defined as follows:
    /// <code>
    /// <a href="Url"
    /// [HtmlElementAttributes("a", 
    /// data-ajax="false’]">Change</a>
    /// </code>
    /// </example>
    [AttributeUsage(AttributeTargets.Property |
                    AttributeTargets.Field |
                    AttributeTargets.Parameter)]
    public sealed class HtmlAttributeValueAttribute : Attribute
    {
        /// <summary>
        /// Unlike HtmlElementAttributesAttribute, this type has no parameterless constructor, so
        /// Name is always supplied.
        /// </summary>
        public HtmlAttributeValueAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull]
        public string Name { get; private set; }
    }
}
