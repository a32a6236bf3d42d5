/*
 * Holds six GUID strings in braces that serve as class identifiers for business-layer and
 * presentation-layer objects; each is a compile-time constant, so assemblies that reference it
 * copy its text in when they are built.
 */
namespace Sage.ELNETIA.AccountsReceivable.Public {
    /// <summary>
    /// Object class IDs
    /// </summary>
    public sealed class ARClassIds {
        public const string ARBusinessLayer_ReferenceContactData_CLSID           = @"{054BFC50-0C20-444E-894E-4AB1615FAD84}";
        public const string ARBusinessLayer_DuplicateContactData_CLSID           = @"{A5D9074E-9627-4944-B6DA-20EEF9671181}";
        public const string ARBusinessLayer_ARCustomer_CLSID                     = @"{AEAFE218-76B4-41F5-9B6A-4419C57FBF76}";
        public const string ARBusinessLayer_ARContact_CLSID                      = @"{3A6F9C2B-B3BB-4D04-81EA-48C6F5859DCD}";
        public const string ARPresentationLayer_CustomerCategorize_CLSID         = @"{BC03BDAB-6699-49F7-92A1-4592A62DC520}";
        public const string ARPresentationLayer_ContactCategorize_CLSID          = @"{F1EE6179-4478-4DA2-99FA-501C4010438B}";

        /// <summary>
        /// Private, so the type is never instantiated and its members are reached only through the
        /// type name.
        /// </summary>
        private ARClassIds() { }
    }
}
