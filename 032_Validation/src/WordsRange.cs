/*
 * Flattens a list of text runs into one string, keeps each contributing element together with its
 * offsets in that string, and then indexes the words of the string by their starting position.
 * Runs are grouped by parent: each group starts with a space, and its runs follow with no
 * separator. When overridingText is set, a grandparent tag that has Alt, Actual or Expansion Text
 * supplies that text once, in place of all the runs beneath it. WordElement works out the text and
 * the base language of one element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
    public class WordsRange
    {
        public HashSet<WordElement> RangeWrodElement { get; private set; }
        public Dictionary<int, string> Words { get; private set; }

        public WordsRange(List<ITextRun> textRuns, bool overridingText)
        {
            ActionLogger.GetInstance.Log("Validation", "WordsRange", "WordsRange", "Begin");

            this.Words = new Dictionary<int, string>();
            this.RangeWrodElement = new HashSet<WordElement>();
            StringBuilder sb = new StringBuilder();


            var textRunsByParent = textRuns.GroupBy(t => t.GetParent());

            if (overridingText)
            {
                // The second grouping is by the parent of each run's parent, so the override test
                // looks at the tag one level above the runs' direct container.
                var textRunsMap = textRunsByParent.GroupBy(t => t.Key.GetParent());

                foreach (var parentIGroup in textRunsMap)
                {
                    ITag parent = parentIGroup.Key as ITag;
                    if (parent.HasActualText() || parent.HasAltText() || parent.HasExpansionText())
                    {
                        AddToString(parent, true, ref sb);
                    }
                    else
                    {
                        foreach (var textRunIGroup in parentIGroup)
                        {
                            bool addSpace = true;
                            foreach (var textRun in textRunIGroup)
                            {
                                AddToString(textRun, addSpace, ref sb);
                                addSpace = false;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var textRunIGroup in textRunsByParent)
                {
                    bool addSpace = true;
                    foreach (var textRun in textRunIGroup)
                    {
                        AddToString(textRun, addSpace, ref sb);
                        addSpace = false;
                    }
                }
            }

            // A word is a run of word characters and apostrophes, and empty or whitespace matches
            // are dropped. Each key is the word's index in the built string. For example, "Hello"
            // and "world" under different parents build " Hello world", which gives {1: "Hello",
            // 7: "world"}; under one parent they build " Helloworld", one word at 1.
            MatchCollection matches = Regex.Matches(sb.ToString(), @"\b[\w']*\b");
            foreach (Match match in matches)
            {
                if (!string.IsNullOrWhiteSpace(match.Value))
                {
                    Words[match.Index] = match.Value;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "WordsRange", "WordsRange", "Finish");
        }

        private void AddToString(IModelElement element, bool addSpace, ref StringBuilder sb)
        {
            ActionLogger.GetInstance.Log("Validation", "WordsRange", "AddToString", "Begin");
            // The start offset is read before the optional space is appended, so when a space is
            // added the element's text begins one character after TextStartIndex.
            WordElement newWordElement = new WordElement(element, sb.Length);
            this.RangeWrodElement.Add(newWordElement);
            if (addSpace)
            {
                sb.Append(" ");
            }
            sb.Append(newWordElement.Text);
            ActionLogger.GetInstance.Log("Validation", "WordsRange", "AddToString", "Finish");
        }
    }

    public class WordElement
    {
        public IModelElement Element { get; private set; }
        public int TextStartIndex { get; private set; }
        public int TextEndIndex { get; private set; }
        public string Text { get; private set; }
        public string Language { get; private set; }

        public WordElement(IModelElement element, int textStartIndex)
        {
            ActionLogger.GetInstance.Log("Validation", "WordElement", "WordElement", "Begin");

            Element = element;
            TextStartIndex = textStartIndex;

            // A text run's language is read from its parent, and a tag's language from the tag
            // itself.
            IModelElement parent = element;
            if (element is ITextRun)
            {
                ITextRun tr = element as ITextRun;
                Text = tr.GetText();
                parent = element.GetParent();
            } 
            else if (element is ITag)
            {
                ITag tag = element as ITag;
                // The texts that are present are joined with single spaces in the order Alt,
                // Actual, Expansion.
                if (tag.HasAltText())
                {
                    Text = tag.GetAltText();
                }
                if (tag.HasActualText())
                {
                    Text = string.IsNullOrEmpty(Text) ? tag.GetActualText() : Text + " " + tag.GetActualText();
                }
                if (tag.HasExpansionText())
                {
                    Text = string.IsNullOrEmpty(Text) ? tag.GetExpansionText() : Text + " " + tag.GetExpansionText();
                }
            }
            TextEndIndex = textStartIndex + Text.Length;

            Language = ValidationUtilities.GetLanguage(parent);
            // Only the part before the first dash is kept, so "en-US" becomes "en"; a value
            // without a dash is kept unchanged.
            if (!string.IsNullOrWhiteSpace(Language))
            {
                int dashIndex = Language.IndexOf("-");
                if (dashIndex > -1)
                {
                    Language = Language.Substring(0, dashIndex);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "WordElement", "WordElement", "Finish");
        }
    }



}
