/*
 * Checks where each link annotation points. Validate reads every link target and lets
 * GetTargetType classify it. Page targets are checked against the page count, and web targets go
 * through CheckURL. Each bad link gets one failed entry with the URL_INCORRECT fix id. CheckURL
 * sends real HTTP or HTTPS requests, so validation time grows with the number of web links and
 * with TimeOutInSeconds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// Checks the targets of link annotations: a page destination must name a page of the
    /// document, and a web address must be well formed and answer a request.
    /// </summary>
    internal class LinkDestinationsStructural : StructuralValidatorImpl
    {
        /// <summary>
        /// This timeout applies to each request and is multiplied by 1000 for the millisecond
        /// Timeout. With UseHeadFirst, one dead link can wait through two timeouts, which is 120
        /// seconds at the default.
        /// </summary>
        public int TimeOutInSeconds { get; set; } = 60;

        /// <summary>
        /// Ask with HEAD first, and with GET only when HEAD fails.
        /// </summary>
        public bool UseHeadFirst { get; set; } = true;

        public override bool Initialize()
        {
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_18";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_DESTINATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LINK_DESTINATIONS_STRUCTURAL_NOT_APPLICABLE;
                _standardProfiles.Add(Standards.STRUCTURAL, new StandardProfile
                {
                    StandardCategory = Resources.STRUCTURAL_CATEGORY,
                    StandardName = Resources.STRUCTURAL_STANDARD,
                    CheckpointName = Resources.STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT,
                    TestName = Resources.STRUCTURAL_LINK_DESTINATION_TEST,
                    Description = Resources.STRUCTURAL_LINK_DESTINATION_TEST_DESC
                });
            }
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            if (!Enabled)
            {
                return ValidationResult.SKIPPED;
            }
            ValidationResult result = ValidationResult.PASSED;
            bool anyLink = false;
            foreach (IModelElement element in getMethod(model))
            {
                // Elements that are not annotations, links without link attributes and links with
                // no target are skipped and do not count as links.
                ILinkAnnotationExtendedAttributes link = (element as IAnnotation)?.GetExtendedAttributes() as ILinkAnnotationExtendedAttributes;
                if (link == null || link.GetTarget() == null)
                {
                    continue;
                }
                anyLink = true;
                string target = link.GetTarget().ToString();
                // If GetTargetType leaves this value unchanged, the -1 fails the page range check
                // below.
                int pageNo = -1;
                string type = ValidationUtilities.GetTargetType(target, ref pageNo);
                string failure = null;
                if (type == ValidationUtilities.GotoDestination)
                {
                    // Page numbers are zero-based: in a 5-page document, 0 to 4 pass, while 5
                    // fails and the message shows page 6.
                    if (pageNo < 0 || pageNo >= model.GetNumberOfPages())
                    {
                        failure = string.Format(Resources.LINK_DESTINATION_INVALID_PAGE_NO, pageNo + 1);
                    }
                }
                else if (type == ValidationUtilities.URI)
                {
                    URLStatus status = CheckURL(target);
                    if (status.IsMalformed)
                    {
                        failure = string.Format(Resources.FAILED_URL_MALFORMED, target);
                    }
                    else if (status.IsBroken)
                    {
                        failure = string.Format(Resources.FAILED_URL_BROKEN, target, status.ExceptionString);
                    }
                }
                if (failure != null)
                {
                    ValidationResultObject failed = ValidationUtilities.CreateFailedEntry(sID, failure, element);
                    failed.FixObjectId = FixObjectIds.URL_INCORRECT;
                    resList.Add(failed);
                    result = ValidationResult.FAILED;
                }
            }
            // This is tested after the loop because only links with targets count. A failure can
            // only come from such a link, so this return never hides a failure.
            if (!anyLink)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                return ValidationResult.NOT_APPLICABLE;
            }
            if (result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            return result;
        }

        protected URLStatus CheckURL(string url)
        {
            URLStatus status = new URLStatus();
            Uri uri;
            // A relative or unparsable string is reported as malformed, and no request is sent.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                status.IsMalformed = true;
                return status;
            }
            // Other schemes, such as mailto or file, are not requested, and the status returns
            // without being marked malformed or broken.
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                return status;
            }
            // HEAD is tried before GET when UseHeadFirst is set. The first method that gets a
            // response ends the check as not broken.
            foreach (string method in UseHeadFirst ? new[] { "HEAD", "GET" } : new[] { "GET" })
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                    request.Method = method;
                    request.Timeout = TimeOutInSeconds * 1000;
                    // The response is disposed at once, because only getting one matters.
                    using (request.GetResponse())
                    {
                        status.IsBroken = false;
                        return status;
                    }
                }
                catch (WebException ex)
                {
                    // A WebException marks the link broken and keeps its message. The next method
                    // can still clear the mark, so when both fail, the message is the one from
                    // GET. Other exception types are not caught here.
                    status.IsBroken = true;
                    status.ExceptionString = ex.Message;
                }
            }
            return status;
        }
    }
}
