namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Link annotations.
  /// </summary>
  public interface ILinkAnnotationExtendedAttributes : IModelElementExtendedAttributes
  {
    bool IsMap();
    object GetTarget();
    void SetMap(bool map);
    void SetTarget(object target);
    void SetTargetType(TargetType targetType);
    TargetType GetTargetType();
  }
}
