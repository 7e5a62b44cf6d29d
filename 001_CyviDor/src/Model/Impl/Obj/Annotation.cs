/*
 * Holds the state of one annotation element in the model: subtype, title and contents strings,
 * several flags, and an extended attribute set chosen by the subtype. The extended set is built
 * lazily by GetExtendedAttributes and rebuilt whenever SetSubtype changes the subtype. A Widget
 * subtype gets the widget attribute class, a Link subtype gets the link class, and any other
 * subtype gets none. Both attribute classes are private, so callers reach them only through the
 * interfaces that GetExtendedAttributes returns. Every method and constructor writes a Begin entry
 * and a Finish entry to the shared action logger around its work.
 */
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Obj
{
  //
  // class Annotation
  //
  public class Annotation : OptionalContentGroupMember, IAnnotation
  {
    /// <summary>
    /// The registered type name comes from the ElementType value rather than a literal, and it is
    /// passed to the base constructor.
    /// </summary>
    public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Annotation);

    public static readonly String SubtypeAttributeName = "Subtype";
    public static readonly String TitleAttributeName = "Title";
    public static readonly String HiddenAttributeName = "Hidden";
    public static readonly String NormalAppearanceAttributeName = "N";
    public static readonly String ContentsAttributeName = "Contents";
    public static readonly String HasContentsAttributeName = "hasContents";

    /// <summary>
    /// CreateExtendedAttributes switches on these subtype strings. The string switch is exact and
    /// case-sensitive, so a subtype of "widget" in lower case gets no extended attributes.
    /// </summary>
    private const String Widget = "Widget";
    private const String Link = "Link";

    /// <summary>
    /// Strings start empty rather than null and flags start false, so getters return usable values
    /// before any setter runs.
    /// </summary>
    private String contents = String.Empty;
    private bool hidden = false;
    private bool hasContents = false;
    private bool hasNormalAppearance = false;
    private String subtype = String.Empty;
    private String title = String.Empty;

    /// <summary>
    /// Holds the subtype-specific attribute set. It stays null until GetExtendedAttributes or
    /// SetSubtype creates it, and it remains null for any subtype other than Widget or Link.
    /// </summary>
    private ModelElementExtendedAttributes extendedAttributes = null;

    //-- Constructors -------------------------------------------------

    public Annotation(IInternalModel model) : base(ModelElementTypeName, model)
    {
      // The constructor only logs, and every field keeps its declared default.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "Annotation", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "Annotation", "Finish");
    }

    //-- Overridden Methods -------------------------------------------

    public override ElementType GetElementType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetElementType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetElementType", "Finish");return ElementType.Annotation; }

    //-- Data Access --------------------------------------------------

    //-- Values

    public String GetSubtype() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetSubtype", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetSubtype", "Finish");return subtype; }

    /// <summary>
    /// Changing the subtype replaces the extended attribute set. The old set is discarded and a new
    /// one is built, so values stored in the old set are not carried over. Setting an equal subtype
    /// does nothing, and the existing set keeps its values.
    /// </summary>
    public void SetSubtype(String newSubtype)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetSubtype", "Begin");
      // String inequality compares by value, so an equal string from another instance counts as no
      // change. For example, with subtype Link, SetSubtype("Widget") discards the link set and
      // creates a widget set, while SetSubtype("Link") keeps the current set.
      if (this.subtype != newSubtype)
      {
        // The field must be assigned before CreateExtendedAttributes runs, because that method
        // reads the subtype through GetSubtype.
        this.subtype = newSubtype;
        // The old set can be null here, either because it was never requested or because the
        // previous subtype had no set.
        if (extendedAttributes != null)
        {
          extendedAttributes.Discard();
        }

        // The set is built at once here, unlike GetExtendedAttributes, which builds it on demand.
        // For an unknown subtype this stores null.
        this.extendedAttributes = CreateExtendedAttributes();
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetSubtype", "Finish");
    }

    public String GetTitle() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetTitle", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetTitle", "Finish");return title; }

    public void SetTitle(String newTitle) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetTitle", "Begin");this.title = newTitle; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetTitle", "Finish"); }

    public bool IsHidden() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "IsHidden", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "IsHidden", "Finish");return hidden; }

    public void SetHidden(bool hidden) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHidden", "Begin");this.hidden = hidden; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHidden", "Finish"); }

    public String GetContents() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetContents", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetContents", "Finish");return contents; }

    /// <summary>
    /// The value is stored as given with no check, so a null argument replaces the empty default
    /// with null.
    /// </summary>
    public void SetContents(String newContent) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetContents", "Begin");contents = newContent; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetContents", "Finish"); }

    public bool HasNormalAppearance() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasNormalAppearance", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasNormalAppearance", "Finish");return hasNormalAppearance; }

    public void SetHasNormalAppearance(bool normalAppearance) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasNormalAppearance", "Begin");hasNormalAppearance = normalAppearance; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasNormalAppearance", "Finish"); }

    /// <summary>
    /// Returns the subtype's attribute set. It creates the set on the first call and reuses it on
    /// later calls, so values set through it persist. For a subtype other than Widget or Link the
    /// result is null, and because null is not cached, each call tries creation again.
    /// </summary>
    public IModelElementExtendedAttributes GetExtendedAttributes()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetExtendedAttributes", "Begin");
      // The null check covers two cases: the set was never built, or the current subtype has no
      // set.
      if (extendedAttributes == null)
      {
        extendedAttributes = CreateExtendedAttributes();
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetExtendedAttributes", "Finish");
      return extendedAttributes;
    }

    /// <summary>
    /// Picks the attribute class by exact subtype match and passes this annotation to its
    /// constructor, so the new set is tied to its owner. Each branch logs Finish before it returns,
    /// because the return leaves the method straight away.
    /// </summary>
    private ModelElementExtendedAttributes CreateExtendedAttributes() {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Begin");
      switch (GetSubtype())
      {
        case Widget:
          LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Finish");return new WidgetAnnotationExtendedAttributes(this);
        case Link:
          LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Finish");return new LinkAnnotationExtendedAttributes(this);
        // Any other subtype, including the default, yields no extended attributes, so callers of
        // GetExtendedAttributes must handle null.
        default:
          {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Finish");
            return null;
          }
      }
    }

    //-- ContentElement Interface Implementation ----------------------

    public bool HasContents() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasContents", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasContents", "Finish");return hasContents; }

    /// <summary>
    /// This flag is stored apart from the contents text. SetContents does not change it, and the
    /// flag and the text can disagree.
    /// </summary>
    public void SetHasContents(bool hasContents) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasContents", "Begin");this.hasContents = hasContents; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasContents", "Finish"); }

    //-- Extended Attributes ------------------------------------------

    private class LinkAnnotationExtendedAttributes : ModelElementExtendedAttributes, ILinkAnnotationExtendedAttributes
    {
      /// <summary>
      /// This attribute set is created for Link annotations. It holds a map flag, a target object
      /// and a target type, each set and read directly with no checks.
      /// </summary>
      public static readonly String IsMapAttributeName = "IsMap";
      public static readonly String TargetAttributeName = "Target";
      public static readonly String TargetTypeAttributeName = "TargetType";

      /// <summary>
      /// isMap defaults to false, and _targetType defaults to the enum's default value until it is
      /// set.
      /// </summary>
      private bool isMap;
      private TargetType _targetType;

      /// <summary>
      /// The owning annotation goes to the base class, and this constructor adds only logging.
      /// </summary>
      public LinkAnnotationExtendedAttributes(IAnnotation annotation) : base(annotation) {
        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "LinkAnnotationExtendedAttributes", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "LinkAnnotationExtendedAttributes", "Finish"); }

      public bool IsMap() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "IsMap", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "IsMap", "Finish");return isMap; }

      /// <summary>
      /// The target is typed as object, so any value can be stored and callers must cast it back
      /// themselves.
      /// </summary>
      object target = null;
      public object GetTarget() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTarget", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTarget", "Finish");return target; }

      public void SetMap(bool map) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetMap", "Begin");this.isMap = map; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetMap", "Finish"); }

      public void SetTarget(object target) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTarget", "Begin");this.target = target; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTarget", "Finish"); }

      public void SetTargetType(TargetType targetType) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTargetType", "Begin");_targetType = targetType; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTargetType", "Finish"); }

      public TargetType GetTargetType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTargetType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTargetType", "Finish");return _targetType; }
    }

    private class WidgetAnnotationExtendedAttributes : ModelElementExtendedAttributes, IWidgetAnnotationExtendedAttributes
    {
      /// <summary>
      /// This attribute set is created for Widget annotations. It holds a field name, a field type,
      /// a tooltip, a parent identifier and an integer of field flags, each with a plain getter and
      /// setter. The tooltip and the field name each have a separate presence flag.
      /// </summary>
      public static readonly String TooltipAttributeName = "TU";
      public static readonly String FlagsAttributeName = "Ff";
      public static readonly String WidgetAnnotationParentAttributeName = "Parent";
      public static readonly String FieldTypeAttributeName = "FT";
      public static readonly String HasTooltipAttributeName = "hasTU";
      public static readonly String FieldNameAttributeName = "T";
      public static readonly String HasFieldNameAttributeName = "hasT";

      /// <summary>
      /// The presence flags start false and the strings start empty. Setting the tooltip or field
      /// name text does not change HasTooltip or HasFieldName, so callers must set those flags
      /// themselves.
      /// </summary>
      private bool hasFieldName;
      private String tooltip = String.Empty;
      private String widgetAnnotationParent = String.Empty;
      private String fieldType = String.Empty;
      private bool hasTooltip;
      private String fieldName = String.Empty;
      /// <summary>
      /// The flags are kept as a raw int, with no masking or range check in the setter.
      /// </summary>
      private int fieldFlags;

      public WidgetAnnotationExtendedAttributes(IAnnotation annotation) : base(annotation) {
        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "WidgetAnnotationExtendedAttributes", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "WidgetAnnotationExtendedAttributes", "Finish"); }
      public String GetTooltip() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetTooltip", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetTooltip", "Finish");return tooltip; }

      public String GetWidgetAnnotationParentIdentifier() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetWidgetAnnotationParentIdentifier", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetWidgetAnnotationParentIdentifier", "Finish");return widgetAnnotationParent; }

      public String GetFieldType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldType", "Finish");return fieldType; }

      public void SetTooltip(String tooltip) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetTooltip", "Begin");this.tooltip = tooltip; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetTooltip", "Finish"); }

      public void SetWidgetAnnotationParentIdentifier(String widgetAnnotationParent) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetWidgetAnnotationParentIdentifier", "Begin");this.widgetAnnotationParent = widgetAnnotationParent; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetWidgetAnnotationParentIdentifier", "Finish"); }

      public void SetFieldType(String fieldType) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldType", "Begin");this.fieldType = fieldType; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldType", "Finish"); }

      public bool HasTooltip() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasTooltip", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasTooltip", "Finish");return hasTooltip; }

      public void SetHasTooltip(bool hasTooltip) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasTooltip", "Begin");this.hasTooltip = hasTooltip; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasTooltip", "Finish"); }

      public String GetFieldName() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldName", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldName", "Finish");return fieldName; }

      public void SetFieldName(String fieldName) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldName", "Begin");this.fieldName = fieldName; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldName", "Finish"); }

      public bool HasFieldName() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasFieldName", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasFieldName", "Finish");return hasFieldName; }

      public void SetHasFieldName(bool hasFieldName) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasFieldName", "Begin");this.hasFieldName = hasFieldName; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasFieldName", "Finish"); }

      public void SetFieldFlags(int fieldFlags) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldFlags", "Begin");this.fieldFlags = fieldFlags; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldFlags", "Finish"); }

      public int GetFieldFlags() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldFlags", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldFlags", "Finish");return fieldFlags; }
    }
  }
}
