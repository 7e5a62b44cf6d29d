using System.Collections.Generic;
using CyviDor.Model;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// General purpose validator.
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// Shows whether the validator is structural, accessibility or shared, which decides where
        /// its results are grouped.
        /// </summary>
        ValidatorType Type { get; }

        string sID { get; set; }

        /// <summary>
        /// Query the validator to determine whether it handles element specific tests.
        /// This requires the validator to implement a static GetElementName method.
        /// </summary>
        bool isElementSpecific();

        bool Initialize();

        /// <summary>
        /// The dispatcher is settable so the host can hand in the thread that owns the PDF library,
        /// and calls into the library run through it.
        /// </summary>
        Dispatcher PDFLibraryDispatcher { get; set; }

        ActionUtilities ActionUtilitiesObj { get; set; }

        /// <summary>
        /// resList is passed by ref, and each call adds its entries to that list while returning
        /// one overall result.
        /// </summary>
        ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList);

        /// <summary>
        /// The profile of each standard is looked up by its Standards value.
        /// </summary>
        StandardProfile GetProfileForStandard(Standards standardID);

        Dictionary<Standards, StandardProfile> GetStandardProfiles();


    }
}
