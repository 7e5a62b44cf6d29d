namespace CyviDor.Model
{
  /// <summary>Kind of change recorded for a model element.</summary>
  public enum ChangeType { Add, Delete, Modify, ModifyAttributesOnly, ModifyPageReferencesOnly }

  /// <summary>Writing direction of a text run.</summary>
  public enum TextOrientation { Horizontal, VerticalCW, VerticalACW }

  /// <summary>How a destination names its page.</summary>
  public enum PageType { Integer, IndirectReference }

  /// <summary>PDF object type that holds a destination name.</summary>
  public enum NameType { StringObject, NameObject }

  /// <summary>Kind of target of a link annotation (the kinds the validation part tells apart).</summary>
  public enum TargetType { GotoDestination, NamedAction, URI }
}
