/*
 * Describes a permitted range for how many tags of one element type may appear, held as public
 * MaxCount and MinCount properties; validators such as the ruby, table and warichu checks create
 * these and add them to their _tagRestrictions lists.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    public class TagCountRestriction
    {
        public ElementType TagType { get; set; }
        public int MaxCount { get; set; }
        public int MinCount { get; set; }

        /// <summary>
        /// The two-argument form always sets MinCount to 0, so only an upper bound is given.
        /// </summary>
        public TagCountRestriction(ElementType type, int maxCount)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TagCountRestriction", "TagCountRestriction", "Begin");
            TagType = type;
            MaxCount = maxCount;
            MinCount = 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TagCountRestriction", "TagCountRestriction", "Finish");
        }

        /// <summary>
        /// Chains to the two-argument constructor first, which sets MinCount to 0, and then
        /// overwrites it; for (RB, 1, 1) the final values are MaxCount 1 and MinCount 1.
        /// </summary>
        public TagCountRestriction(ElementType type, int maxCount, int minCount) : this(type, maxCount)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TagCountRestriction", "TagCountRestriction", "Begin");
            MinCount = minCount;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TagCountRestriction", "TagCountRestriction", "Finish");
        }
    }
}
