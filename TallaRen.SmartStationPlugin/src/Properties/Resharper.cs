using System;

namespace TallaRen.SmartStationPlugin.Properties
{
  /// <summary>
  /// Indicates that marked parameter is an ASP.NET MVC master page.
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Parameter)]
  public sealed class AspMvcMasterAttribute : System.Attribute
  { }

  /// <summary>
  /// Indicates that marked parameter is an MVC model type. When applied to a method, the MVC model type is calculated implicitly from the context.
  /// Use this attribute for custom wrappers similar to <c>System.Web.Mvc.Controller.View(String, Object)</c>.
  /// </summary>
  [System.AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcModelTypeAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC partial view. If applied to a method, the MVC partial view name is calculated implicitly from the context.
  /// Use this attribute for custom wrappers similar to <c>System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(HtmlHelper, String)</c>.
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcPartialViewAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET MVC attribute. Suppresses view errors within the marked class or method.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Class | AttributeTargets.Method)]
  public sealed class AspMvcSuppressViewErrorAttribute : System.Attribute
  { }

  /// <summary>Indicates that a parameter is an MVC display template.</summary>
  [System.AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcDisplayTemplateAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET MVC attribute. Indicates that a parameter is an MVC editor template.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcEditorTemplateAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET MVC attribute. Indicates that a parameter is an MVC template.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcTemplateAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC view. If applied to a method, the MVC view name is calculated implicitly from the context.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcViewAttribute : System.Attribute
  { }

  /// <summary>Indicates that a parameter is an MVC view component name.</summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcViewComponentAttribute : System.Attribute
  { }

  /// <summary>Indicates that a parameter is an MVC view component view.</summary>
  [AttributeUsage(System.AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcViewComponentViewAttribute : System.Attribute
  { }

  /// <summary>Indicates that IEnumerable, passed as parameter, is not enumerated.</summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class NoEnumerationAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET MVC attribute.
  /// When applied to a parameter of an attribute,
  /// indicates that this parameter is an MVC action name.
  /// <example><code>
  /// [ActionName("Foo")]
  /// public ActionResult Login(string returnUrl) {
  ///   ViewBag.ReturnUrl = Url.Action("Foo"); // OK
  ///   return RedirectToAction("Bar"); // Error: Cannot resolve action
  /// }
  /// </code></example>
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Property | AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : System.Attribute
  { }

  [AttributeUsage(System.AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class RazorSectionAttribute : System.Attribute
  { }

  /// <summary>
  /// Indicates how method, constructor invocation, or property access
  /// over collection type affects the contents of the collection.
  /// Use <see cref="CollectionAccessType"/> to specify the access type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class CollectionAccessAttribute : System.Attribute
  {
    /// <summary>
    /// The access type is fixed when the attribute is applied, since attribute arguments must be
    /// compile-time constants; the private setter keeps it unchanged afterwards.
    /// </summary>
    public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
    {
      this.CollectionAccessType = collectionAccessType;
    }

    /// <summary>
    /// Gets <see cref="CollectionAccessType"/> value.
    /// </summary>
    public CollectionAccessType CollectionAccessType {get;private set;}
  }

  /// <summary>
  /// Marks an assertion method: analysis assumes execution does not continue past a call whose
  /// marked condition fails. Pair it with AssertionConditionAttribute on the checked parameter.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Method)] public sealed class AssertionMethodAttribute : Attribute { }

  /// <summary>
  /// Goes on a parameter of an assertion method to say which value of that parameter counts as a
  /// failed assertion.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Parameter)] public sealed class AssertionConditionAttribute : Attribute {

    /// <summary>
    /// The condition type is set once here and is only readable through ConditionType.
    /// </summary>
    public AssertionConditionAttribute(AssertionConditionType conditionType)
    {
      this.ConditionType = conditionType;
    }

    /// <summary>
    /// Gets condition type.
    /// </summary>
    public AssertionConditionType ConditionType { get; private set; }
  }

  /// <summary>
  /// Tells Resharper to treat the marked method as one that terminates the flow of the program
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Method)]
  [ObsoleteAttribute("Use [ContractAnnotation('=> halt')] instead")]
  public sealed class TerminatesProgramAttribute : System.Attribute { }

  /// <summary>
  /// Marks a LINQ-style method with deferred enumeration, like Enumerable.Select, so analysis can
  /// follow delegate parameters through chained calls.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Method)]
  public sealed class LinqTunnelAttribute : System.Attribute
  { }

  /// <summary>
  /// Marks a string parameter that holds a regular expression pattern, so the editor can check and
  /// highlight its syntax.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Parameter)]
  public sealed class RegexPatternAttribute : System.Attribute
  { }

  /// <summary>
  /// Per default, ReSharper treats items that are stored to XAML as used.
  /// When using this attributes it is possible to mark additional code to be treated as used code.
  /// This tells ReSharper to check for XAML code referring to the class and their members when looking for unused code (e.g. "Type is never used").
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Class)]
  public sealed class XamlItemsControlAttribute : System.Attribute
  { }

  /// <summary>
  /// Per default, ReSharper treats items that are stored to XAML as used.
  /// When using this attributes it is possible to mark additional code to be treated as used code.
  /// This tells ReSharper to check for XAML code refering to the property and their members when looking for unused code (e.g. "Type is never used").
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class XamlItemBindingOfItemsControlAttribute : System.Attribute
  { }

  /// <summary>ASP.NET attribute. Indicates that method or property is an ASP.NET data field.</summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldAttribute : System.Attribute
  { }

  /// <summary>ASP.NET attribute. Indicates that method or property is a list of ASP.NET data fields.</summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldsAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET attribute. Indicates that property refers to a method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspMethodPropertyAttribute : System.Attribute
  { }

  /// <summary>
  /// ASP.NET attribute. Indicates that property refers to a type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspTypePropertyAttribute : System.Attribute
  {

    /// <summary>
    /// Says whether references to the type's constructors are also created; the value is set once
    /// when the attribute is applied.
    /// </summary>
    public AspTypePropertyAttribute(bool createConstructorReferences)
    {
      this.CreateConstructorReferences = createConstructorReferences;
    }

    /// <summary>
    /// Read-only after construction because the setter is private.
    /// </summary>
    public bool CreateConstructorReferences { get; private set; }
  }

  /// <summary>The attribute is used to identify helper methods in Razor views.</summary>
  [AttributeUsage(System.AttributeTargets.Method)]
  public sealed class RazorHelperCommonAttribute : System.Attribute
  { }

  /// <summary>Indicate that a property responds for Razor file layout.</summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class RazorLayoutAttribute : System.Attribute
  { }

  /// <summary>Indicates that a method writes literal text in Razor views.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteLiteralMethodAttribute : System.Attribute
  { }

  /// <summary>Indicates that a method is a replacement of write helpers in a Razor views.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteMethodAttribute : System.Attribute
  { }

  /// <summary>
  /// Marks the parameter of a Razor write method that receives the value being written.
  /// </summary>
  [AttributeUsage(System.AttributeTargets.Parameter)]
  public sealed class RazorWriteMethodParameterAttribute : System.Attribute
  { }

  [AttributeUsage(System.AttributeTargets.All)]
  public sealed class NoReorder : Attribute
  { }
}
