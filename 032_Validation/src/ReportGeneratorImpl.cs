/*
 * Builds an HTML compliance report and an XML failure-condition file from a list of validation
 * results. The constructor stores the model, the validation manager and the result list. Each
 * Generate method loads an HTML template into the shared _document and fills its summary labels.
 * fillLists then rebuilds _results, filing every result under each standard its validator has a
 * profile for, and populateTableResults writes one table per non-empty standard into template
 * elements found by id. GenerateMatternhorn reads the PDF_UA_1 list from that same hashtable, so
 * it must run after fillLists. GenerateReportOld builds a standalone page without a template or
 * the hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HtmlAgilityPack;
using CyviDor.Model;
using System.Text.RegularExpressions;
using Validation.Properties;
using System.Xml;
using System.Net;
using System.Windows;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// Report builder whose populate helpers all work on the instance state set up by a Generate
    /// method, so they are only meaningful between loading a template and saving it.
    /// </summary>
    class ReportGeneratorImpl : IReportGenerator
    {
        /// <summary>
        /// The flat result list from the constructor; summary counts read it directly, while the
        /// tables read the per-standard lists that fillLists derives from it.
        /// </summary>
        protected List<ValidationResultObject> _resObjs;
        /// <summary>
        /// Resolves validator ids to validators, whose standard profiles decide the tables a result
        /// lands in and supply checkpoint and test names; it also creates the failure conditions
        /// for the XML file.
        /// </summary>
        protected ValidationManager _validationManager;
        /// <summary>
        /// Template document being filled; each Generate method replaces it, and the populate
        /// methods find their target elements in it by id.
        /// </summary>
        protected HtmlDocument _document;
        /// <summary>
        /// Source of the file path and page count shown in the summary.
        /// </summary>
        protected IModel _model;
        /// <summary>
        /// Maps each Standards value to a List&lt;ValidationResultObject&gt;; one result can sit in
        /// several lists, one per profile its validator has.
        /// </summary>
        protected Hashtable _results = new Hashtable();

        public ReportGeneratorImpl(IModel model, ValidationManager manager, List<ValidationResultObject> resObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "ReportGeneratorImpl", "Begin");
            _resObjs = resObj;
            _validationManager = manager;
            _model = model;

            // Seeds a list per standard so the keys exist at construction; fillLists clears and
            // recreates all of them, including OBNERIA_2018 and OBNERIA_2021, before any table is
            // built.
            _results[Standards.STRUCTURAL] = new List<ValidationResultObject>();
            _results[Standards.S508] = new List<ValidationResultObject>();
            _results[Standards.PDF_UA_1] = new List<ValidationResultObject>();
            _results[Standards.WCAG2_0] = new List<ValidationResultObject>();
            _results[Standards.OBNERIA] = new List<ValidationResultObject>();
            _results[Standards.WCAG2_1] = new List<ValidationResultObject>();
            _results[Standards.WCAG2_2] = new List<ValidationResultObject>();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "ReportGeneratorImpl", "Finish");
        }

        /// <summary>
        /// fillLists and populateTableResults cast _results[standard] without a null check, so
        /// every standard a validator can report must get a list here; a missing key yields null
        /// from the Hashtable and the later Add or Count would throw.
        /// </summary>
        protected void ResetResultsHashtable()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "ResetResultsHashtable", "Begin");
            _results.Clear();
            _results[Standards.STRUCTURAL] = new List<ValidationResultObject>();
            _results[Standards.S508] = new List<ValidationResultObject>();
            _results[Standards.PDF_UA_1] = new List<ValidationResultObject>();
            _results[Standards.WCAG2_0] = new List<ValidationResultObject>();
            _results[Standards.OBNERIA] = new List<ValidationResultObject>();
            _results[Standards.OBNERIA_2018] = new List<ValidationResultObject>();
            _results[Standards.WCAG2_1] = new List<ValidationResultObject>();
            _results[Standards.WCAG2_2] = new List<ValidationResultObject>();
            _results[Standards.OBNERIA_2021] = new List<ValidationResultObject>();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "ResetResultsHashtable", "Finish");
        }

        /// <summary>
        /// Adds nothing to the body; it only reports whether a body node was given.
        /// </summary>
        protected bool AppendBodyHeader(HtmlNode body)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "AppendBodyHeader", "Begin");
            if (body == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "AppendBodyHeader", "Finish");
                return false;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "AppendBodyHeader", "Finish");
            return true;
        }

        /// <summary>
        /// Returns false and leaves the document untouched when head is null; otherwise appends the
        /// title and content-type meta markup.
        /// </summary>
        protected bool AppendHead(HtmlNode head)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "AppendHead", "Begin");
            if (head == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "AppendHead", "Finish");
                return false;
            }

            HtmlNode metaTitle = HtmlNode.CreateNode("<TITLE>CommonLook Compliance Report</TITLE><META content=\"text/html; charset=unicode\" http-equiv=Content-Type>");
            head.AppendChild(metaTitle);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "AppendHead", "Finish");
            return true;

        }

        /// <summary>
        /// Rebuilds _results from scratch, then, keeping input order, adds each result to the list
        /// of every standard in its validator's profile keys. Example: a result whose validator has
        /// profiles for S508 and WCAG2_1 ends up in both lists and so appears in both tables. Every
        /// result's ValidatorId must resolve to a validator through the manager.
        /// </summary>
        protected void fillLists()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "fillLists", "Begin");
            ResetResultsHashtable();
            foreach (ValidationResultObject obj in _resObjs)
            {
                IValidator validator = _validationManager.GetValidatorForID(obj.ValidatorId);

                foreach (Standards standard in validator.GetStandardProfiles().Keys)
                {
                    ((List<ValidationResultObject>)_results[standard]).Add(obj);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "fillLists", "Finish");
        }

        /// <summary>
        /// Maps a standard to its localized display name, used as the table heading. WCAG2_2 and
        /// OBNERIA_2021 come from their own resource classes; any unlisted value gives "Unknown
        /// Standard".
        /// </summary>
        protected string GetStandardName(Standards standard)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Begin");
            switch (standard)
            {
                case Standards.STRUCTURAL:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.STRUCTURAL_STANDARD;
                case Standards.S508:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.S508;
                case Standards.WCAG2_0:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.WCAG2_0;
                case Standards.PDF_UA_1:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.PDF_UA_1;
                case Standards.OBNERIA:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.OBNERIA;
                case Standards.OBNERIA_2018:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.OBNERIA_2018;
                case Standards.WCAG2_1:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.Resources.WCAG2_1;
                case Standards.WCAG2_2:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return Validation.Properties.WCAG22_Resources.WCAG2_2;
                case Standards.OBNERIA_2021:
                    return Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
                default:
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetStandardName", "Finish");
                    return "Unknown Standard";
            }
        }

        /// <summary>
        /// Turns the result's zero-based page indexes into a one-based, comma-and-space list.
        /// Example: pages [0, 2] give "1, 3". An empty page list gives "".
        /// </summary>
        protected string GetPageNumbers(ValidationResultObject obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetPageNumbers", "Begin");
            List<int> pages = obj.GetPages();
            StringBuilder pageString = new StringBuilder();
            foreach (int pageNume in pages)
            {
                pageString.Append((pageNume + 1).ToString());
                pageString.Append(", ");
            }

            string results = pageString.ToString();
            // Each number is followed by ", ", so the last separator is cut off here.
            if (results.EndsWith(", "))
            {
                results = results.Substring(0, results.Length - 2);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetPageNumbers", "Finish");
            return results;
        }

        /// <summary>
        /// Fills the template section for one standard: sets its heading, makes its group visible,
        /// and writes a header row plus one row per merged result. A standard with no results
        /// returns at once, so its group keeps whatever display the template gives it.
        /// </summary>
        protected void populateTableResults(Standards standard)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateTableResults", "Begin");
            List<ValidationResultObject> resultsList = (List<ValidationResultObject>)_results[standard];

            if (resultsList.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateTableResults", "Finish");
                return;
            }


            // The template must hold elements whose ids end in the enum's numeric value; for a
            // value of 3 these are "GridView3", "Group3" and "H_3". GetElementbyId returns null
            // for a missing id, and the next lines would then throw.
            string tableID = "GridView" + (int)standard;
            string groupID = "Group" + (int)standard;
            string hTag = "H_" + (int)standard;


            _document.GetElementbyId(hTag).InnerHtml = WebUtility.HtmlEncode(GetStandardName(standard));
            _document.GetElementbyId(groupID).SetAttributeValue("style", "display : block");

            HtmlNode table = _document.GetElementbyId(tableID);
            // Replaces any existing table content with a single encoded space, so rows are
            // appended to an emptied table.
            table.InnerHtml = WebUtility.HtmlEncode(" ");

            //add the table headers
            HtmlNode headerNode = _document.CreateElement("tr");
            // Header row with eight columns, in the same order as the cells appended for each data
            // row below.
            headerNode.SetAttributeValue("class", "grid_header_row");


            HtmlNode headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.SERIAL);
            headerCol.SetAttributeValue("style", "width:5%");
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.PAGE_NUM);
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.ElementPath);
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.CHECKPOINT_NAME);
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.TEST_NAME);
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.TEST_STATUS);
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.STATUS_REASON);
            headerNode.AppendChild(headerCol);

            headerCol = _document.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.COMMENTS);
            headerNode.AppendChild(headerCol);

            table.AppendChild(headerNode);


            // Row class, toggled between grid_row and grid_alt_row for each row that is appended.
            string styleString = "grid_row";


            // Converts each result into a printable record with status text, one-based page list,
            // description and comment.
            List<ValidationResultPrint> printValueResults = new List<ValidationResultPrint>();
            foreach (ValidationResultObject obj in resultsList)
            {
                ValidationResultPrint print = new ValidationResultPrint();
                print.ValidatorId = obj.ValidatorId;
                print.Result = ValidationResultObject.GetStatusString(obj.Result);
                print.PageNum = GetPageNumbers(obj);
                print.Description = obj.Description;
                print.Comment = obj.Comment;

                // Only the first element with issues supplies the path; a result with none leaves
                // ElementPath null.
                if (obj.GetElementsWithIssues().Count > 0)
                {
                    print.ElementPath = ValidationUtilities.GetElementPath(obj.GetElementsWithIssues().First());
                }

                printValueResults.Add(print);

            }

            // First pass drops records that match on all six fields, keeping the first of each
            // group.
            printValueResults = printValueResults
                                .GroupBy(r => new { r.ValidatorId, r.Result, r.PageNum, r.ElementPath, r.Comment, r.Description })
                                .Select(g => g.First()).ToList();

            // Second pass merges records that differ only in pages and element path, joining both
            // with "," in order of first appearance. Example: two records for the same validator,
            // result, comment and description with PageNum "1, 3" and "3" merge into "1, 3,3"; a
            // null element path joins as an empty string.
            printValueResults = printValueResults
                       .GroupBy(r => new { r.ValidatorId, r.Result, r.Comment, r.Description,})
                       .Select(r => new ValidationResultPrint {
                          ValidatorId = r.First().ValidatorId,
                          PageNum = string.Join(",", r.Select(t=>t.PageNum)),
                          ElementPath = string.Join(",", r.Select(t=>t.ElementPath)),
                          Result = r.First().Result,
                          Comment = r.First().Comment,
                          Description = r.First().Description
                        }).ToList();

            //now add each of these results to the table
            int count = 0; //This is the value we are going to use to regulate the garbage collector / Dispatcher


            // Rows are emitted only for records whose validator id still resolves; records without
            // one add nothing and do not advance the count.
            foreach (ValidationResultPrint printObj in printValueResults)
            {
                IValidator valid = _validationManager.GetValidatorForID(printObj.ValidatorId);
                if (valid != null)
                {
                    count++;
                    // On every 500th counted row, memory is reclaimed and the UI dispatcher is
                    // pumped. The empty delegate is invoked at Background priority and blocks
                    // until it runs, which lets pending UI work proceed during long reports. With
                    // no WPF Application there is no UI to pump.
                    if(count%500 == 0)
                    {
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.GetTotalMemory(true);
                        PumpApplicationDispatcher();
                    }


                    // The row is appended even when the validator has no profile for this
                    // standard; such a row has no cells but still uses a serial number and takes
                    // its turn in the style alternation.
                    HtmlNode tr = _document.CreateElement("tr");
                    tr.SetAttributeValue("class", styleString);
                    if (styleString == "grid_row")
                    {
                        styleString = "grid_alt_row";
                    }
                    else
                    {
                        styleString = "grid_row";
                    }

                    // The profile for this table's standard supplies the checkpoint and test names
                    // shown in the row.
                    StandardProfile prof = valid.GetProfileForStandard(standard);
                    if (prof != null)
                    {

                        HtmlNode cell = _document.CreateElement("td");
                        // Serial number column; count was already incremented, so numbering starts
                        // at 1.
                        cell.InnerHtml = WebUtility.HtmlEncode(count.ToString());
                        tr.AppendChild(cell);

                        cell = _document.CreateElement("td");
                        // Splits the merged page list and keeps each number once, in first-seen
                        // order. Trace for "1, 3,3": the pieces are "1", " 3" and "3";
                        // int.TryParse accepts the surrounding space, so toAdd becomes [1, 3] and
                        // the cell reads "1,3". Pieces that do not parse are dropped.
                        if (printObj.PageNum != "")
                        {
                            string[] numbers = printObj.PageNum.Split(',');
                            List<int> toAdd = new List<int>();
                            foreach (string num in numbers)
                            {
                                int newNum = 0;
                                if(int.TryParse(num, out newNum) && !toAdd.Contains(newNum))
                                {
                                    toAdd.Add(newNum);
                                }
                            }
                            cell.InnerHtml = WebUtility.HtmlEncode(string.Join(",", toAdd));
                        }
                        else
                        {
                            // An empty page list stays empty, since splitting it would yield no
                            // numbers anyway.
                            cell.InnerHtml = WebUtility.HtmlEncode(printObj.PageNum);
                        }
                        tr.AppendChild(cell);

                        cell = _document.CreateElement("td");
                        // May hold several comma-joined paths after the merge step.
                        cell.InnerHtml = WebUtility.HtmlEncode(printObj.ElementPath);
                        tr.AppendChild(cell);

                        cell = _document.CreateElement("td");
                        cell.InnerHtml = WebUtility.HtmlEncode(prof.CheckpointName);
                        tr.AppendChild(cell);

                        cell = _document.CreateElement("td");
                        cell.InnerHtml = WebUtility.HtmlEncode(prof.TestName);
                        tr.AppendChild(cell);

                        cell = _document.CreateElement("td");
                        cell.InnerHtml = WebUtility.HtmlEncode(printObj.Result);
                        tr.AppendChild(cell);

                        cell = _document.CreateElement("td");
                        // The description fills the STATUS_REASON column.
                        cell.InnerHtml = WebUtility.HtmlEncode(printObj.Description);
                        tr.AppendChild(cell);


                        cell = _document.CreateElement("td");
                        cell.InnerHtml = WebUtility.HtmlEncode(printObj.Comment);
                        tr.AppendChild(cell);
                    }

                    table.AppendChild(tr);

                }

            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateTableResults", "Finish");
        }

        /// <summary>
        /// Lets pending UI work of the WPF Application run. Kept apart from the table code so that
        /// the report can be written where WPF is absent.
        /// </summary>
        protected void PumpApplicationDispatcher()
        {
            Application.Current?.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate () { }));
        }

        /// <summary>
        /// Returns the part after the last backslash of the model's file path. Example:
        /// "C:\docs\a.pdf" gives "a.pdf". A path with no backslash, or with its only backslash at
        /// index 0, is returned whole, as is a null or empty path.
        /// </summary>
        protected string GetFileName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetFileName", "Begin");
            string retVal = _model.GetAcrobatFilePath();

            //first, remove the full file path if it exists
            if (!string.IsNullOrEmpty(retVal))
            {
                int lastIndex = retVal.LastIndexOf('\\');
                if (lastIndex > 0)
                {
                    retVal = retVal.Substring(lastIndex + 1);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetFileName", "Finish");
            return retVal;
        }
        
        /// <summary>
        /// Today's date without time, formatted as a long date for the current culture.
        /// </summary>
        protected string GetCurrentDate()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetCurrentDate", "Begin");
            DateTime tmpDate = DateTime.Now;
            tmpDate = tmpDate.Date;
            string retVal = tmpDate.ToLongDateString();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetCurrentDate", "Finish");
            return retVal;
        }

        protected string GetNumberOfPages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetNumberOfPages", "Begin");
            string retVal = _model.GetNumberOfPages().ToString();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetNumberOfPages", "Finish");
            return retVal;
        }

        /// <summary>
        /// Counts distinct validator ids, not results. Example: three results from two validators
        /// give "2".
        /// </summary>
        protected string GetNumberOfTests()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetNumberOfTests", "Begin");
            string retVal = _resObjs.Cast<ValidationResultObject>().Select(obj => obj.ValidatorId).Distinct().Count().ToString();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetNumberOfTests", "Finish");
            return retVal;
        }

        /// <summary>
        /// Counts results, not validators, whose status equals the given one; used for the failed,
        /// warning, passed, user-verification and not-applicable totals.
        /// </summary>
        protected string GetNumberForStatus(ValidationResult result)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetNumberForStatus", "Begin");
            string retVal = _resObjs.Cast<ValidationResultObject>().Where(obj => obj.Result == result).Count().ToString();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GetNumberForStatus", "Finish");
            return retVal;
        }

        /// <summary>
        /// Writes localized labels, file name, date and status totals into fixed element ids; both
        /// templates must contain every id, since a missing one yields null and this method would
        /// throw. It reads only _resObjs, so it does not depend on fillLists.
        /// </summary>
        protected void populateSummaryAndHeadings()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateSummaryAndHeadings", "Begin");
            _document.GetElementbyId("RPT_FILE_NAME_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_FILE_NAME_LBL);
            _document.GetElementbyId("RPT_TITLE").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_TITLE);
            _document.GetElementbyId("FileName").InnerHtml = WebUtility.HtmlEncode(GetFileName());
            _document.GetElementbyId("RPT_DATE_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_DATE_LBL);
            _document.GetElementbyId("Date").InnerHtml = WebUtility.HtmlEncode(GetCurrentDate());
            _document.GetElementbyId("RPT_RESULTS_SUMMARY_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_RESULTS_SUMMARY_LBL);
            _document.GetElementbyId("RPT_NUM_PAGES_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_PAGES_LBL + " " + GetNumberOfPages());
            _document.GetElementbyId("RPT_NUM_TESTS_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_TESTS_LBL + " " + GetNumberOfTests());
            _document.GetElementbyId("RPT_NUM_FAILED_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_FAILED_LBL + " " + GetNumberForStatus(ValidationResult.FAILED));
            _document.GetElementbyId("RPT_NUM_WARNING_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_WARNING_LBL + " " + GetNumberForStatus(ValidationResult.WARNING));
            _document.GetElementbyId("RPT_NUM_PASSED_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_PASSED_LBL + " " + GetNumberForStatus(ValidationResult.PASSED));
            _document.GetElementbyId("RPT_NUM_USER_VERIFY_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_USER_VERIFY_LBL + " " + GetNumberForStatus(ValidationResult.USER_VERIFICATION));
            _document.GetElementbyId("RPT_NUM_NA_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_NUM_NA_LBL + " " + GetNumberForStatus(ValidationResult.NOT_APPLICABLE));
            _document.GetElementbyId("RPT_STRUCTURAL_RESULTS_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_STRUCTURAL_RESULTS_LBL);
            _document.GetElementbyId("RPT_ACCESSIBILITY_RESULTS_LBL").InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.RPT_ACCESSIBILITY_RESULTS_LBL);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateSummaryAndHeadings", "Finish");
        }

        /// <summary>
        /// Sets the Mode element; only the AI template flow calls this.
        /// </summary>
        protected void populateSummaryAndHeadingsAI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateSummaryAndHeadingsAI", "Begin");
            _document.GetElementbyId("Mode").InnerHtml = WebUtility.HtmlEncode("CommonLook AI");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "populateSummaryAndHeadingsAI", "Finish");
        }


        /// <summary>
        /// Runs the same steps as GenerateReportAI minus the mode label, with loading, filling and
        /// saving held under the static lock so calls from any instance write one report at a time.
        /// The XML file is written after the lock is released, next to the report: "out.html" gives
        /// "out matterhorn.xml".
        /// </summary>
        public bool GenerateReportTest(string fileName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReportAI", "Begin");
            _document = new HtmlDocument();
                lock (reportTemplateLock)
                {
                _document.Load(ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath() + "ReporttemplateAI.html");
                populateSummaryAndHeadings();
                fillLists();
                // Iterates every key in _results; populateTableResults skips the empty lists, so
                // only standards with results get a table.
                foreach (Standards standard in _results.Keys)
                {
                    populateTableResults(standard);
                }

                 _document.Save(fileName);
                  }
            string matmernhornFilePath = fileName.Replace(".html", " matterhorn.xml");
            GenerateMatternhorn(matmernhornFilePath);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReportAI", "Finish");
            return true;
        }


        /// <summary>
        /// Static, so one lock is shared by every instance of this class.
        /// </summary>
        private static readonly object reportTemplateLock = new object();
        /// <summary>
        /// AI-template report: summary, mode label, tables, then the XML file next to the report
        /// with no space before the suffix, so "out.html" gives "outmatterhorn.xml". Table order
        /// follows the Hashtable's key enumeration, not the enum order.
        /// </summary>
        public bool GenerateReportAI(string fileName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReportAI", "Begin");
            _document = new HtmlDocument();
            _document.Load(ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath() + "ReporttemplateAI.html");
            populateSummaryAndHeadings();
            populateSummaryAndHeadingsAI();
            fillLists();
            foreach(Standards standard in _results.Keys)
            {
                populateTableResults(standard);
            }

             _document.Save(fileName);
            string matmernhornFilePath = fileName.Replace(".html", "matterhorn.xml");
            GenerateMatternhorn(matmernhornFilePath);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReportAI", "Finish");
            return true;
        }


        /// <summary>
        /// Standard-template report; unlike the AI variants, the XML file goes to a fixed name in
        /// the checkpoint configuration folder rather than next to the report.
        /// </summary>
        public bool GenerateReport(string fileName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReport", "Begin");
            _document = new HtmlDocument();
            _document.Load(ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath() + "Reporttemplate.html");
            populateSummaryAndHeadings();
            fillLists();
            foreach (Standards standard in _results.Keys)
            {
                populateTableResults(standard);
            }

             _document.Save(fileName);
            GenerateMatternhorn(ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath() + "matterhorn.xml");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReport", "Finish");
            return true;
        }

        /// <summary>
        /// Writes one XML element per PDF_UA_1 result that has a non-empty MatterhornIndex, wrapped
        /// in a single root element. Because it reads _results, it must run after fillLists; with
        /// no matching results the file holds only an empty root.
        /// </summary>
        public bool GenerateMatternhorn(string fileName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateMatternhorn", "Begin");
            XmlDocument doc = new XmlDocument();
            StringBuilder results = new StringBuilder();
            results.Append("<MatterhornProtocolReport>");
            List<ValidationResultObject> resultsList = _results[Standards.PDF_UA_1] as List<ValidationResultObject>;

            foreach (ValidationResultObject obj in resultsList)
            {
                if(obj.MatterhornIndex != null && obj.MatterhornIndex.Length > 0)
                {
                    IMatterhornFailureCondition condition = _validationManager.CreateFailureCondition(obj.MatterhornIndex);
                    // Only conditions of the ICLMatterhornFailureCondition kind take an element
                    // path, and only from the first element with issues.
                    if(condition is ICLMatterhornFailureCondition)
                    {
                        if(obj.GetElementsWithIssues().Count > 0)
                        {
                            ((ICLMatterhornFailureCondition)condition).SetElementPath(ValidationUtilities.GetElementPath(obj.GetElementsWithIssues().First()));
                        }
                    }
                    // Escapes ampersands that stand alone between spaces so LoadXml can parse the
                    // text; an ampersand in any other spot is passed through unchanged.
                    results.Append(condition.ToXML().Replace(" & ", " &amp; "));
                }
            }
            results.Append("</MatterhornProtocolReport>");
            // Parses the assembled string in one go; LoadXml throws an XmlException if any
            // condition's XML is not well formed.
            doc.LoadXml(results.ToString());

            doc.CreateXmlDeclaration("1.0", Encoding.UTF8.ToString(), "no");
            doc.Save(fileName);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateMatternhorn", "Finish");
            return true;

        }

        /// <summary>
        /// Builds a page from scratch with a single structural-results table of four columns, using
        /// neither the template, _document nor _results.
        /// </summary>
        public bool GenerateReportOld(string fileName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReportOld", "Begin");
            HtmlDocument completeDoc = new HtmlDocument();
            HtmlNode html = completeDoc.CreateElement("html");
            HtmlNode head = completeDoc.CreateElement("head");
            HtmlNode body = completeDoc.CreateElement("body");
            html.AppendChild(head);
            html.AppendChild(body);
            completeDoc.DocumentNode.AppendChild(html);
            AppendHead(head);
            AppendBodyHeader(body);

            HtmlNode title = HtmlNode.CreateNode("<h2>Structural Validation Results</h2>");
            body.AppendChild(title);

            HtmlNode table = completeDoc.CreateElement("table");

            HtmlNode headerRow = completeDoc.CreateElement("tr");
            HtmlNode headerCol = completeDoc.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.CHECKPOINT_NAME);
            headerRow.AppendChild(headerCol);

            headerCol = completeDoc.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.TEST_NAME);
            headerRow.AppendChild(headerCol);

            headerCol = completeDoc.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.TEST_STATUS);
            headerRow.AppendChild(headerCol);

            headerCol = completeDoc.CreateElement("th");
            headerCol.SetAttributeValue("scope", "col");
            headerCol.InnerHtml = WebUtility.HtmlEncode(Validation.Properties.Resources.STATUS_REASON);
            headerRow.AppendChild(headerCol);

            table.AppendChild(headerRow);

            //add the results to the table
            foreach (ValidationResultObject obj in _resObjs)
            {
                HtmlNode em = completeDoc.CreateElement("tr");

                IValidator valid = _validationManager.GetValidatorForID(obj.ValidatorId);
                if (valid != null)
                {

                    StandardProfile prof = valid.GetProfileForStandard(Standards.STRUCTURAL);
                    if (prof != null)
                    {

                        HtmlNode cell = completeDoc.CreateElement("td");
                        // Here the values go into InnerHtml as they are, without the HtmlEncode
                        // step the template tables apply, so markup inside them is parsed as HTML.
                        cell.InnerHtml = prof.CheckpointName;
                        em.AppendChild(cell);

                        cell = completeDoc.CreateElement("td");
                        cell.InnerHtml = prof.TestName;
                        em.AppendChild(cell);

                        cell = completeDoc.CreateElement("td");
                        cell.InnerHtml = ValidationResultObject.GetStatusString(obj.Result);
                        em.AppendChild(cell);

                        cell = completeDoc.CreateElement("td");
                        cell.InnerHtml = obj.Description;
                        em.AppendChild(cell);
                    }


                }

                table.AppendChild(em);
            }

            body.AppendChild(table);

            completeDoc.Save(fileName);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ReportGeneratorImpl", "GenerateReportOld", "Finish");
            return true;
        }


    }
}
