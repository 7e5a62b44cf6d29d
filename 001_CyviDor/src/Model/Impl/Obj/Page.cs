/*
 * Models one page. It stores the page number, the tab setting, five page boxes, the transition
 * duration and flag, and the original rotation in fields. It also owns an artifacts child and an
 * annotations child, which are created during Init. Unset numbers are marked by -1 rather than by
 * nullable types. Every method logs Begin and Finish through the action logger, and the setters do
 * no validation. SetID also refreshes the structural children after the base ID changes.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>A page element.</summary>
  public class Page : EnumerableModelElement, IPage
  {
    #region IPage

    //attribute names
		public static readonly string PageNumAttributeName = "pageNum";
    /// <summary>
    /// PageElement.PageNumAttributeName is initialized from PageNumAttributeName above, so changing
    /// that key also changes the one page elements use.
    /// </summary>
    public static readonly string TabsAttributeName = "Tabs";
    public static readonly string MediaBoxAttributeName = "mediaBox";
    public static readonly string CropBoxAttributeName = "cropBox";
    public static readonly string BleedBoxAttributeName = "bleedBox";
    public static readonly string ArtBoxAttributeName = "artBox";
    public static readonly string TrimBoxAttributeName = "trimBox";
    public static readonly string DurationAttributeName = "duration";
    public static readonly string HasTransitionAttributeName = "hasTransition";
    public static readonly string OriginalRotateAttributeName = "rotate";

		//element type name
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Page);

		public Page(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
			// Only logs. The model and the type name built from ElementType.Page go to
			// EnumerableModelElement.
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "Page", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "Page", "Finish");
		}

		/// <summary>
		/// Returns Page, matching the value used to build ModelElementTypeName for the base
		/// constructor.
		/// </summary>
		public override ElementType GetElementType()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetElementType", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetElementType", "Finish");
			return ElementType.Page;
		}

		// ElementBase
		protected override void Init(Common.IInternalModel model)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "Init", "Begin");
			base.Init(model);

			// Until this runs, artifacts and annotations are null, and GetArtifacts and
			// GetAnnotations return null. The casts throw InvalidCastException if
			// SetStructuralElement returns an object of another type.
			artifacts = (IArtifacts)SetStructuralElement(ElementType.Artifacts, model);
			annotations = (IAnnotations)SetStructuralElement(ElementType.Annotations, model);
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "Init", "Finish");
		}

    // ModelElement
    public override void SetID(int newID)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetID", "Begin");
      base.SetID(newID);
      // Runs after base.SetID, so anything it reads from this page already sees newID. Swapping
      // the two calls would let it work from the previous ID.
      SetStructuralChildrenModelElementInfos();
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetID", "Finish");
    }

    // IPage
    public IArtifacts GetArtifacts()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtifacts", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtifacts", "Finish");
      return artifacts;
    }

    public IAnnotations GetAnnotations()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetAnnotations", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetAnnotations", "Finish");
      return annotations;
    }

    public int GetNumber()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetNumber", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetNumber", "Finish");
			// Returns -1 until SetNumber is called. SetNumber accepts any int, so SetNumber(-1)
			// marks the number as unset again.
			return pageNum;
		}

		public void SetNumber(int newNumber)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetNumber", "Begin");
			pageNum = newNumber;
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetNumber", "Finish");
    }
    
		public string GetTabs()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTabs", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTabs", "Finish");
      // Starts as an empty string, not null, so a page whose tabs were never set returns "".
      // SetTabs stores null or any other value as given.
      return tabs;
    }

    public void SetTabs(string newTabs)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTabs", "Begin");
      tabs = newTabs;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTabs", "Finish");
    }

    /// <summary>
    /// The box getters each return the field as stored. A box that was never set is the
    /// default-constructed ASFixedRect from the field initializer.
    /// </summary>
    public ASFixedRect GetMediaBox()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetMediaBox", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetMediaBox", "Finish");
      return mediaBox;
    }

    public ASFixedRect GetCropBox()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetCropBox", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetCropBox", "Finish");
      return cropBox;
    }

    public ASFixedRect GetBleedBox()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetBleedBox", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetBleedBox", "Finish");
      return bleedBox;
    }

    public ASFixedRect GetArtBox()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtBox", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtBox", "Finish");
      return artBox;
    }

    public ASFixedRect GetTrimBox()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTrimBox", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTrimBox", "Finish");
      return trimBox;
    }

    public double GetDuration()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetDuration", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetDuration", "Finish");
      // Returns -1 until SetDuration is called. Duration and hasTransition are set independently,
      // so a page can report a duration while HasTransition is false, or the reverse.
      return duration;
    }

    public bool HasTransition()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "HasTransition", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "HasTransition", "Finish");
      return hasTransition;
    }

    /// <summary>
    /// The box setters store the argument as given, with no check of its coordinates or of how the
    /// boxes relate to one another.
    /// </summary>
    public void SetMediaBox(ASFixedRect mediaBox)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetMediaBox", "Begin");
      this.mediaBox = mediaBox;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetMediaBox", "Finish");
    }

    public void SetCropBox(ASFixedRect cropBox)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetCropBox", "Begin");
      this.cropBox = cropBox;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetCropBox", "Finish");
    }

    public void SetBleedBox(ASFixedRect bleedBox)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetBleedBox", "Begin");
      this.bleedBox = bleedBox;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetBleedBox", "Finish");
    }

    public void SetArtBox(ASFixedRect artBox)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetArtBox", "Begin");
      this.artBox = artBox;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetArtBox", "Finish");
    }

    public void SetTrimBox(ASFixedRect trimBox)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTrimBox", "Begin");
      this.trimBox = trimBox;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTrimBox", "Finish");
    }

    public void SetDuration(double duration)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetDuration", "Begin");
      // Any double is stored, including NaN and negatives other than -1. Only -1 is the
      // initialized unset marker.
      this.duration = duration;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetDuration", "Finish");
    }

    public void SetHasTransition(bool hasTransition)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetHasTransition", "Begin");
      this.hasTransition = hasTransition;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetHasTransition", "Finish");
    }

    public short GetOriginalRotate()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetOriginalRotate", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "GetOriginalRotate", "Finish");
      // Returns -1 until SetOriginalRotate is called, and any short value passed is stored
      // unchanged.
      return originalRotate;
    }

    public void SetOriginalRotate(short originalRotate)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetOriginalRotate", "Begin");
      this.originalRotate = originalRotate;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Page", "SetOriginalRotate", "Finish");
    }

    /// <summary>
    /// Protected, so subclasses can read and replace the five boxes directly, bypassing the setters
    /// and their logging.
    /// </summary>
    protected ASFixedRect mediaBox = new ASFixedRect();
    protected ASFixedRect cropBox = new ASFixedRect();
    protected ASFixedRect bleedBox = new ASFixedRect();
    protected ASFixedRect artBox = new ASFixedRect();
    protected ASFixedRect trimBox = new ASFixedRect();
    string tabs = string.Empty;
    /// <summary>
    /// -1 marks pageNum, duration and originalRotate as not set, and hasTransition starts false.
    /// </summary>
    int pageNum = -1;
    double duration = -1;
    bool hasTransition = false;
    short originalRotate = -1;

    /// <summary>
    /// Assigned only in Init, from SetStructuralElement. This class has no setters for them, so
    /// these children stay as Init left them.
    /// </summary>
    IArtifacts artifacts;
    IAnnotations annotations;

    #endregion
  }
}
