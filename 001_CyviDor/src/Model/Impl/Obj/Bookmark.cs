/*
 * Holds one bookmark element: a type string, a title string and a destination object, each with a
 * plain getter and setter that log around their work. It extends ModelElementContainer, so a
 * bookmark can contain child elements as well as carry these values. The destination is typed as
 * object, and nothing here checks what is stored in it.
 */
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Obj
{
  //
  // class Bookmark
  //
  public class Bookmark : ModelElementContainer, IBookmark
  {
    /// <summary>
    /// The registered type name comes from the ElementType value and is passed to the base
    /// constructor.
    /// </summary>
    public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Bookmark);

    public static readonly String TypeAttributeName = "Type";
    public static readonly String TitleAttributeName = "Title";
    public static readonly String DestinationAttributeName = "Dest";

    /// <summary>
    /// The destination starts as an empty string even though it is typed object. A caller that
    /// casts it must therefore handle a string when no destination has been set.
    /// </summary>
    private object destination = String.Empty;
    private String type = String.Empty;
    private String title = String.Empty;

    //-- Constructors -------------------------------------------------

    public Bookmark(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "Bookmark", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "Bookmark", "Finish");
    }

    //-- Overridden Methods -------------------------------------------

    public override ElementType GetElementType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetElementType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetElementType", "Finish");return ElementType.Bookmark; }

    //-- Data Access --------------------------------------------------

    //-- Values

    public String GetBookmarkType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetBookmarkType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetBookmarkType", "Finish");return type; }

    /// <summary>
    /// Setters store the argument unchecked, so a null argument replaces the empty default with
    /// null.
    /// </summary>
    public void SetBookmarkType(String newType) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetBookmarkType", "Begin");type = newType; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetBookmarkType", "Finish"); }

    public String GetTitle() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetTitle", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetTitle", "Finish");return title; }

    public void SetTitle(String newTitle) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetTitle", "Begin");title = newTitle; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetTitle", "Finish"); }

    //-- References

    public object GetDestination() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetDestination", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetDestination", "Finish");return destination; }

    /// <summary>
    /// Any object can be stored here, including a kind other than the default empty string.
    /// </summary>
    public void SetDestination(object newDestination) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetDestination", "Begin");destination = newDestination; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetDestination", "Finish"); }
  }
}
