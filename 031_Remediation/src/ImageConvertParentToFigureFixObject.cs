/*
 * Offers a remediation that retags the nearest enclosing structure tag of a flagged image as a
 * Figure. The constructor stores the remediation services and the validation result in the
 * inherited RemediationServices and ValidationResu members, which Fix reads later. Fix takes the
 * first element the validation result reports and climbs its ancestors to the first ITag. It hands
 * that tag to ConvertTag and returns the result. GetDescription supplies the resource text for the
 * option, and HasDefaultValue reports that no user value is asked for.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class ImageConvertParentToFigureFixObject : FixObjImpl
    {
        public ImageConvertParentToFigureFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "ImageConvertParentToFigureFixObject",
                "Begin");

            // Fix reads both of these inherited members, so they must be set here before Fix is
            // called.
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "ImageConvertParentToFigureFixObject",
                "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "GetDescription", "Begin");

            string result = Resources.IMAGE_TO_FIGURE;

            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "GetDescription", "Finish");

            return result;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "HasDefaultValue", "Begin");
            //There's no default value needed here, the parent of the image will become a figure tag
            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "HasDefaultValue", "Finish");

            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "Fix", "Begin");

            // A null collection and an empty one both reach the shared false return below. Only
            // the first reported element is acted on, and any others are left unchanged.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    IModelElement parent = element.GetParent();
                    // The climb stops at the first ancestor that is an ITag, or earlier at an
                    // element of type Tags, which is never converted. For example, an image whose
                    // parent is not a tag but whose grandparent is has the grandparent converted.
                    while (parent.GetElementType() != ElementType.Tags && !(parent is ITag))
                    {
                        parent = parent.GetParent();
                    }

                    // This is reached only when the walk ended on a real tag. Stopping on the Tags
                    // element falls through to return false.
                    if (parent is ITag)
                    {
                        bool result = RemediationServices.ConvertTag(parent as ITag, "Figure");
                        // Finish is logged on each return path, so every Begin entry in the log is
                        // matched.
                        ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "Fix", "Finish");
                        return result;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "ImageConvertParentToFigureFixObject", "Fix", "Finish");

            return false;
        }
    }
}
