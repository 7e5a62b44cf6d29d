/*
 * Defines the bookmarks container element of a model, registered under the type name derived from
 * ElementType.Bookmarks, and logs begin and finish around its constructor and type query.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
   public sealed class Bookmarks : ModelElementContainer, IBookmarks
   {
      /// <summary>
      /// Computed once per type and passed to the base constructor, so every instance shares this
      /// name.
      /// </summary>
      public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Bookmarks);

      public Bookmarks(IInternalModel model)
         : base(ModelElementTypeName, model)
      {
         ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "Bookmarks", "Begin");
         ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "Bookmarks", "Finish");
      }

      public override ElementType GetElementType()
      {
         ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "GetElementType", "Begin");
         ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "GetElementType", "Finish");
         return ElementType.Bookmarks;
      }
   }
}
