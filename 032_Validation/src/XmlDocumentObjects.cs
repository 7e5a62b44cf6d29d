/*
 * Holds the facts gathered about one document: flags for tagging, protection, corruption and
 * source format, plus the source, metadata, page count, errors and verification agents. The
 * constructor sets DocumentSource and Metadata to empty strings and creates an empty agent list,
 * while Errors stays null.
 */
using System;
using System.Collections.Generic;

using CyviDor.Acrobat.StructureValidator;

namespace Validation
{
    public class XmlDocumentObjects
    {
        public XmlDocumentObjects()
        {
            DocumentSource = String.Empty;
            Metadata = String.Empty;
            VerificationAgentList = new List<VerificationAgent>();
        }

        public bool IsTagged { get; set; }

        public bool IsProtected { get; set; }

        public bool IsCorrupted { get; set; }

        public string DocumentSource { get; set; } 

        public string Metadata { get; set; }

        public long NumberOfPages { get; set; }

        public bool IsWord { get; set; }

        public bool IsExcel { get; set; }

        public bool IsPowerPoint { get; set; }

        public bool IsXFA { get; set; }

        public bool IsBroken { get; set; }

        public string Errors { get; set; }

        public List<VerificationAgent> VerificationAgentList { get; set; }
    }
}
