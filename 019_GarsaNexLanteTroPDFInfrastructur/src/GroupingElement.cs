/*
 * Decides whether an element name belongs to the standard grouping types, checking the name itself
 * first and then its mapped standard name. The class adds no instance state to its role-mapped
 * base; its constructor only logs.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The class presenting grouping structure element
    /// </summary>
    public class GroupingElement : RoleMappedElement
    {
        public GroupingElement(CyviDor.Model.IModelElement modelElement, IStructureElement parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GroupingElement", "Begin");
            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GroupingElement", "Finish");
        }

        internal static bool IsXelementGroupingElement(string itemName)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "IsXelementGroupingElement", "Begin");

            // Two-step test. A name already in the standard list matches at once; otherwise
            // StructureElement.GetStandardName maps it and the mapped name is looked up. Either
            // match returns true, and a name whose mapping is also absent returns false.
            bool retValue = false;
            IList<string> elementList = GetStandardTypeNames();
            retValue = elementList.Contains(itemName);
            if (!retValue)
            {
                string mappedStandardName = StructureElement.GetStandardName(itemName);
                retValue = elementList.Contains(mappedStandardName);
            }

            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "IsXelementGroupingElement", "Finish");

            return retValue;
        }

        /// <summary>
        /// Gets the standard type names.
        /// </summary>
        /// <returns>List of Standard element names</returns>
        protected internal static IList<string> GetStandardTypeNames()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GetStandardTypeNames", "Begin");

            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GetStandardTypeNames", "Finish");

            // The list comes from DocumentFactory on every call; nothing is cached here.
            return DocumentFactory.ListOFStandardGroupTypeNames();
        }


    }
}
