using System;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Regions;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Region behaviour that adds to its region every view exported with [ViewExport] whose
    /// RegionName is the region's name. The views come from the MEF container, which satisfies
    /// this behaviour's imports when the bootstrapper's behaviour factory creates it.
    /// </summary>
    public class AutoPopulateExportedViewsBehavior : RegionBehavior
    {
        [ImportMany]
        public Lazy<object, IViewRegionRegistration>[] RegisteredViews { get; set; }

        protected override void OnAttach()
        {
            if (Region == null || RegisteredViews == null)
                return;
            foreach (var viewEntry in RegisteredViews.Where(v => v.Metadata.RegionName == Region.Name))
            {
                object view = viewEntry.Value;
                if (!Region.Views.Contains(view))
                    Region.Add(view);
            }
        }
    }
}
