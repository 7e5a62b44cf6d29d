/*
 * MEF export attribute whose contract name serves as a view name, with a region name carried as
 * export metadata.
 */
using System;
using System.ComponentModel.Composition;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ViewExportAttribute : ExportAttribute, IViewRegionRegistration
    {
        /// <summary>
        /// With no contract name, ContractName and so ViewName are null.
        /// </summary>
        public ViewExportAttribute()
            : base(typeof(object))
        {
        }

        public ViewExportAttribute(string viewName)
            : base(viewName, typeof(object))
        {
        }

        public string ViewName
        {
            get { return ContractName; }
        }

        /// <summary>
        /// Set as a named argument on the attribute.
        /// </summary>
        public string RegionName { get; set; }
    }
}
