/*
 * Declares a Prism event whose payload is a Pagination object, together with that payload class
 * holding a page number, a header flag and two drag source lists.
 */
using System;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors {
    
    public class PaginationCompositePresentationEvent : CompositePresentationEvent<Pagination> {}

	public class Pagination {

        /// <summary>
        /// Both drag source lists have no initializer, so they stay null until a publisher assigns
        /// them.
        /// </summary>
        public System.Collections.Generic.List<IDragSource> AnnotDragSource { get; set; }
        public System.Collections.Generic.List<IDragSource> ArtifactDragSource { get; set; }

        public int PageNum { get; set; }
		public Boolean IsHeader { get; set; }


	}
}
