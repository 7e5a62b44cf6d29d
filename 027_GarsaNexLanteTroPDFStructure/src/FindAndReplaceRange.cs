/*
 * Builds one searchable text range from a set of find-and-replace elements. The constructor walks
 * the elements once. It appends each element's logical text to a plain string and a second variant
 * of that text to a spaced string, and it records where each element starts in the plain string.
 * Elements flagged for inclusion are collected in RangeElements, and the rest still contribute
 * text. Both strings are then normalized so line breaks, tabs and non-breaking spaces read as
 * ordinary spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class FindAndReplaceRange
    {
        public HashSet<FindAndReplaceElement> RangeElements { get; private set; }

        public string LogicalText { get; private set; }

        public string LogicalTextWithSpaces { get; private set; }

        public FindAndReplaceRange(HashSet<FindAndReplaceElement> elements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceRange", "FindAndReplaceRange", "Begin");
            RangeElements = new HashSet<FindAndReplaceElement>();

            var textBuilder = new StringBuilder();
            var spaceBuilder = new StringBuilder();
            foreach (var e in elements)
            {
                // This offset points into LogicalText, not LogicalTextWithSpaces. It stays valid
                // after the normalization below because every Replace swaps one char for one char.
                // Example: texts "ab" then "cd" give offsets 0 and 2.
                e.TextStartIndex = textBuilder.Length;
                textBuilder.Append(e.LogicalText);

                var structureViewModel = e.LogicalViewModel as StructureElementViewModel;
                var roleMappedElement = structureViewModel != null ? structureViewModel.StructureElement as Infrastructure.RoleMappedElement : null;
                // Role-mapped structure elements that have neither ActualText nor AltText get a
                // space on each side, in the spaced text only, so "Hi" becomes " Hi ".
                if (structureViewModel != null && roleMappedElement != null && !roleMappedElement.HasActualText && !roleMappedElement.HasAltText)
                {
                    spaceBuilder.Append(string.Format(" {0} ", e.LogicalText));
                }
                else if (e.LogicalViewModel is TextViewModel)
                {
                    // Under a ReversedChars parent, each child run's caption is reversed on its
                    // own and the runs are appended in child order, so runs "ab" and "cd" give
                    // "badc". Every child must be a TextRunViewModel or the cast throws.
                    if (e.LogicalViewModel.Parent != null && e.LogicalViewModel.Parent is StructureElementViewModel && (e.LogicalViewModel.Parent as StructureElementViewModel).Type == "ReversedChars")
                    {
                        string st = "";
                        foreach (Infrastructure.Interfaces.IStructureViewModel str in e.LogicalViewModel.Children)
                        {
                            st = ((TextRunViewModel)str).Caption.Reverse().Aggregate(st, (current, c) => current + c.ToString());
                        }
                        spaceBuilder.Append(st);
                    }
                    else
                    {
                        spaceBuilder.Append(e.LogicalText);
                    }
                }
                else if (e.LogicalViewModel is TextRunViewModel)
                {
                    // A single run whose grandparent is ReversedChars is appended reversed, so
                    // "abc" becomes "cba".
                    if (e.LogicalViewModel.Parent != null && e.LogicalViewModel.Parent.Parent != null && e.LogicalViewModel.Parent.Parent is StructureElementViewModel && (e.LogicalViewModel.Parent.Parent as StructureElementViewModel).Type == "ReversedChars")
                    {
                        string st = "";
                        st = (e.LogicalViewModel as TextRunViewModel).Caption.Reverse().Aggregate(st, (current, c) => current + c.ToString());
                        spaceBuilder.Append(st);
                    }
                    else
                    {
                        spaceBuilder.Append(e.LogicalText);
                    }
                }
                else
                {
                    spaceBuilder.Append(e.LogicalText);
                }

                if (e.IsInclude)
                {
                    RangeElements.Add(e);
                }
            }

            // Removing any line break in the text used for comparison, like CR, LF, etc.  Some styling may influence to break line.
            LogicalText = textBuilder.ToString().Replace((char)160, ' ').Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ');
            LogicalTextWithSpaces = spaceBuilder.ToString().Replace((char)160, ' ').Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ');
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceRange", "FindAndReplaceRange", "Finish");
        }
    }
}
