/*
 * Annotation operation bit flags; the five named bits sum to 31, and PDAnnotOperationAll, 0xFFFF,
 * covers them plus eleven more bits.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class AnnotationOperations
    {
        public const uint PDAnnotOperationSummarize = 1;
        public const uint PDAnnotOperationFilter = 2;
        public const uint PDAnnotOperationManager = 4;
        public const uint PDAnnotIgnorePerms = 8;
        public const uint PDAnnotOperationFlatten = 16;
        public const uint PDAnnotOperationAll = 0xFFFF;
    }
}
