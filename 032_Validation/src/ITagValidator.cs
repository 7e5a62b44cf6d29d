using System.Collections.Generic;
using CyviDor.Model;
using Validation;

namespace Validation
{
    //Any validator that validates a Tag element will implement this interface (STRUCTURAL and ACCESSIBILITY)
    //SHARED will not impliment this interface because we do not have any use of it. (SHARED tend to test against the file itself like buuching or something
    //instead of understanding the documents structure)

    //This interface will behave much the same as IValidator accept it's validate will expect a TAG as a parameter
    interface ITagValidator : IValidator
    {
        /// <summary>
        /// This overload checks a single tag, while the IValidator overload checks the whole model.
        /// </summary>
        ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList);

        /// <summary>
        /// Lists the element types this validator handles, so the caller can send it only matching
        /// elements.
        /// </summary>
        ElementType[] GetElementSpecificName();
    }
}
