using System.Collections.Generic;
using CyviDor.Model;

namespace Validation
{
    /// <summary>
    /// Validates tags' children.
    /// </summary>
    interface IStructuralValidator : IValidator
    {
        /// <summary>
        /// Validates tags' children.
        /// </summary>
        ValidationResult ValidateChildren(ITag tag, ref List<ValidationResultObject> resList);

        /// <summary>
        /// Validates tags' parent tag.
        /// </summary>
        ValidationResult ValidateParent(IModelElement tag, ref List<ValidationResultObject> resList);

        /// <summary>
        /// Validate tag count.
        /// </summary>
        ValidationResult ValidateTagCount(ITag tag, ref List<ValidationResultObject> resList);

    }
}
