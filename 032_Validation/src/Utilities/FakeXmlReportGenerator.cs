/*
 * Returns the strings gathered in pdfUAValidator's static queues as a list, taking alt_text when
 * it is set and falling back to stoExt when it is null.
 */
using System.Collections.Generic;
using static Validation.pdfUAValidator;

namespace Validation.Utilities
{
    public static class FakeXmlReportGenerator
    {
        public static List<string> GetFoundAltText() 
        {
            List<string> foundAltText = new List<string>();
            if (alt_text != null)
                foundAltText = alt_text.GetFoundAltText();
            else
                foundAltText = stoExt.GetFoundAltText();
            return foundAltText;
        }
     

    }
}
