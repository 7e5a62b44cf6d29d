namespace CyviDor.Model.Impl
{
  /// <summary>
  /// Model implementation a handler and its factory use.
  /// </summary>
  public enum ModelElementFactoryType
  {
    Xml,
    Obj,
    Library,
    // Names the other parts pass for the host-backed handler; they select the Obj implementation.
    Internal = Obj, DefaultCABFactory = Obj, CompressedDataMode = Obj, ModelWithoutBagNumbers = Obj, BLL = Obj, Impl = Obj, Lazy = Obj
  }
}
