using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    public class TagAnnotationsCompositePresentationEvent : CompositePresentationEvent<List<TagAnnotations>> { }

    public class TagAnnotations
    {
        /// <summary>Class for structural tag each page's annotations annot
        ///<param name = "pageNumber">page number for each annottation on a page</param>
        ///<param name="basicElements">basic elements on each page</param>
        /// </summary>
        public TagAnnotations(int pageNumber, List<BasicElement> basicElements)
        {
            // If the sort below throws, the Finish entry is never logged.
            ActionLogger.GetInstance.Log("Infrastructure", "TagAnnotations", "TagAnnotations", "Begin");
            PageNumber = pageNumber;
            // This sorts ascending by Bottom, then by Left, so elements with Bottom 100 at Left 50
            // and Left 10 come out Left 10 first. ToList builds a new list, and a null
            // basicElements throws.
            BasicElements = basicElements.OrderBy(b => b.LocationInformation.Bottom).ThenBy(bb => bb.LocationInformation.Left).ToList<BasicElement>();
            ActionLogger.GetInstance.Log("Infrastructure", "TagAnnotations", "TagAnnotations", "Finish");
        }

        public int PageNumber { get; private set; }

        public List<BasicElement> BasicElements { get; private set; }
    }
}
