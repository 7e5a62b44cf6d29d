using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    /// <summary>
    /// Class to hold info about tag annotations
    /// </summary>
    public class TagAnnotations
    {
        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="pageNumber">page number of the annotation</param>
        /// <param name="basicElements">annotation tags</param>
        public TagAnnotations(int pageNumber, List<BasicElement> basicElements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"TagAnnotations", @"TagAnnotations", @"Begin");
            PageNumber = pageNumber;
            // Sorted by Bottom, ties broken by Left; e.g. Bottom values 5,5,2 with Left 9,1,0 give
            // (2,0),(5,1),(5,9). Throws if the list or any LocationInformation is null, and the
            // sorted copy is detached from the caller's list.
            BasicElements =
                basicElements.OrderBy(b => b.LocationInformation.Bottom).ThenBy(bb => bb.LocationInformation.Left).ToList();
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"TagAnnotations", @"TagAnnotations", @"Finish");
        }

        /// <summary>
        /// annotation page number
        /// </summary>
        public int PageNumber { get; private set; }

        /// <summary>
        /// annotation tags (basic annotations that instert in annotation)
        /// </summary>
        public List<BasicElement> BasicElements { get; private set; }
    }

    /// <summary>
    /// Event that fires when finishing to add/remove annotations in pdf according UPDATED tags
    /// </summary>
    public class TagAnnotationsCompositePresentationEvent : CompositePresentationEvent<List<TagAnnotations>>
    {
    }
}
