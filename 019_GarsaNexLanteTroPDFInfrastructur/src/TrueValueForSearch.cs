using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Custom attribute definition - used for when the '<value>' has to be a True value in Dictionary for Search operations 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TrueValueForSearch : Attribute
    {
        /// <summary>
        /// Marker attribute with no data; only its presence on a property matters.
        /// </summary>
        public TrueValueForSearch()
        {
        }
    }
}
