/*
 * Decides whether one group of layout elements is a list item, and records where its label sits
 * horizontally. The constructor takes an image path or a text path depending on the first
 * element's model type. The text path splits a label off the leading text runs at the widest gap
 * and tests its shape against number and bullet patterns. It then measures an anchor span over the
 * runs the label covers. CheckWithPrevious then refines IsList against the item before it, so
 * items are checked in reading order after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.Structure
{

    internal class ListItem
    {
        #region [ Public Members ]

        public Anchor Anchor { get; private set; }
        public bool IsImage { get; private set; }
        public string LabelString { get; private set; }
        

        public bool IsList { get; set; }
        public List<BasicElement> Basics { get; private set; }
        public List<TextRunElement> TextRuns { get; private set; }
        #endregion

        #region [ Constructor ]
        public ListItem(List<BasicElement> basics)
        {
            Basics = basics;

            var first = basics.FirstOrDefault();
            if ((first?.ModelElement is IImage) ||
                 (first?.ModelElement is IXObject))
            {
                InitializeForImage(first);
                return;
            }
            InitializeForText(basics);
        }
        #endregion
        #region [ Public Methods ]

        /// <summary>
        /// Refines IsList using the preceding item, whose IsList must already be settled; a null
        /// prev marks the first item as a list. Without both anchors, the value from construction
        /// is kept.
        /// </summary>
        public void CheckWithPrevious(ListItem prev)
        {
            if (prev == null)
            {
                IsList = true;
                return;
            }
            if (Anchor == null || prev.Anchor == null)
            {
                return;
            }
            // Labels starting within 100 units of each other are treated as siblings: this item
            // stays a list item only when the previous one is one and both are images or both are
            // text.
            if (Math.Abs(Anchor.Left - prev.Anchor.Left) < 100)
            {
                IsList = prev.IsList && prev.IsImage == IsImage;
            }
            else if (IsList && LabelString.Trim().Length > 1)
            {
                // prev's first element at or right of its anchor's right edge is taken as the
                // start of its body text. A multi-character label that lines up with that body
                // within 100 units is demoted to non-list.
                var firstBasic = prev.Basics.FirstOrDefault(l => l.LocationInformation.Left >= prev.Anchor.Right);
                if (prev.IsList && firstBasic != null && Math.Abs(firstBasic.LocationInformation.Left - Anchor.Left) < 100)
                {
                    IsList = false;
                }
            }
        }

        #endregion
        #region [ Private Methods ]

        private void InitializeForImage(BasicElement basic)
        {
            IsImage = true;
            LabelString = string.Empty;
            IsList = Basics.OfType<TextRunElement>().ToList().Any(t => !string.IsNullOrEmpty(t.Text));
            Anchor = new Anchor(basic.LocationInformation.Left, basic.LocationInformation.Right);
        }

        private void InitializeForText(List<BasicElement> basics)
        {
            IsImage = false;

            TextRuns = basics.OfType<TextRunElement>().ToList();
            if (TextRuns.Count > 0)
            {
                LabelString = GetTextForLabel().Trim();

                // Anchor stays null when there are no text runs or the label is blank, which makes
                // CheckWithPrevious leave IsList as it is.
                if (!string.IsNullOrWhiteSpace(LabelString))
                {
                    Anchor = CalculateAnchorForText();
                }
            }
        }

        /// <summary>
        /// Starts the span at the first non-blank run, then walks forward consuming the label by
        /// run length. Example: label "1." with runs "1." (right 60), a blank run, then "Item":
        /// "1." empties the label and sets Right to 60, the blank run moves Right to its
        /// bounding-box midpoint, and "Item" stops the walk.
        /// </summary>
        private Anchor CalculateAnchorForText()
        {
            var anchor = new Anchor();
            var basicElement = TextRuns.FirstOrDefault(b => !string.IsNullOrWhiteSpace(b.Text));
            if (basicElement != null)
            {
                anchor.Left = basicElement.LocationInformation.Left;
                anchor.Right = basicElement.LocationInformation.Right;
                var label = LabelString;

                for (var i = TextRuns.IndexOf(basicElement); i < TextRuns.Count; i++)
                {
                    basicElement = TextRuns[i];
                    var text = basicElement.Text.Trim();

                    if (string.IsNullOrWhiteSpace(label))
                    {
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            break;
                        }
                        anchor.Right = basicElement.BoundingBox.MidPointX;
                    }
                    else
                    {
                        if (text.Length > label.Length)
                        {
                            break;
                        }
                        label = label.Substring(text.Length);
                        anchor.Right = basicElement.LocationInformation.Right;
                    }
                }
            }
            return anchor;
        }

        private string GetTextForLabel()
        {

            if (TextRuns == null || TextRuns.Count == 0)
            {
                return string.Empty;
            }
            // The widest gap between adjacent runs is taken as the split between label and body,
            // and runs 0 through that index form the label text.
            var differences = FindTextRunDifferences();
            var maxDifferenceIndex = GetMaxDifferenceIndex(differences);

            // Example: runs "1." (right 60), " " (60 to 65), "Item" (80 to 120) and "text" (left
            // 125) give gaps 0, 15 and 5. The split is at index 1, so the label is "1.", a single
            // token, and IsList stays true.
            IsList = maxDifferenceIndex < TextRuns.Count && differences.Count > 0;
            var builder = new StringBuilder();
            for (var i = 0; i <= maxDifferenceIndex; i++)
            {
                builder.Append(TextRuns[i].Text);
            }

            var text = builder.ToString().Trim();
            // A label of two or more whitespace-separated words is not a list label, though
            // ExtractListText can still set IsList back to true.
            IsList = IsList && Regex.Replace(text, @"\s+", " ")?.Split(' ')?.Length < 2;
            return ExtractListText(text);
        }

        /// <summary>
        /// Maps each left run's index to the absolute gap to the next run's left edge. Leading
        /// whitespace runs are skipped, and the scan stops after a run containing a tab, so runs
        /// past it never compete for the split.
        /// </summary>
        private Dictionary<int, int> FindTextRunDifferences()
        {
            var differences = new Dictionary<int, int>();

            for (int i = 0; i < TextRuns.Count - 1; i++)
            {
                var lBasic = TextRuns[i];
                var right = lBasic.LocationInformation.Right;
                if (string.IsNullOrWhiteSpace(lBasic.Text) && differences.Count == 0) continue;


                var rBasic = TextRuns[i + 1];
                differences.Add(i, Math.Abs(rBasic.LocationInformation.Left - right));
                if (Regex.IsMatch(lBasic.Text, @"\t")) break;
            }
            return differences;
        }
        private int GetMaxDifferenceIndex(Dictionary<int, int> differences)
        {
            var maxDifferenceIndex = TextRuns.Count - 1;

            if (differences.Count > 0)
            {
                // When several gaps tie for widest, the first entry enumerated with that value
                // wins. With no gaps, the last index is kept and every run joins the label.
                maxDifferenceIndex = differences.FirstOrDefault(d => d.Value == differences.Values.Max()).Key;
            }
            return maxDifferenceIndex;
        }

        /// <summary>
        /// Returns the leading label part of text, trying numbers first, then bullets, then a short
        /// word. Each branch can only set IsList to true, never clear it, and the result is empty
        /// when nothing matches.
        /// </summary>
        private string ExtractListText(string text)
        {
            var result = string.Empty;
            var match = Regex.Match(text, @"^(\W*[0-9]+\W*)+");
            if (match.Success)
            {
                IsList |= Regex.IsMatch(match.Value.Trim(), @"^(\W[0-9]+\W)+|^([0-9]+\W)");
                result = text.Substring(match.Index, match.Length);
            }
            else
            {
                match = Regex.Match(text, @"^\W+");
                if (match.Success && !Regex.IsMatch(text, @"^(\W\w+\W+)"))
                {
                    IsList |= Regex.IsMatch(match.Value.Trim(), @"^\W+");
                    result = text.Substring(match.Index, match.Length);
                }
                else
                {
                    match = Regex.Match(text, @"^(\W*\w+\W*)");
                    if (match.Success)
                    {
                        var builder = new StringBuilder();
                        // Repeated characters are dropped before the test, so "(aa)" becomes "(a)"
                        // and matches an enclosed marker of one or two characters.
                        match.Value.Trim().Distinct().ToList().ForEach(c => builder.Append(c));
                        IsList |= Regex.IsMatch(builder.ToString(), @"^(\W\w{1,2}\W)+");
                        result = text.Substring(match.Index, match.Length);
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
