namespace Remediation
{
    /// <summary>The logger name and messages some fix objects log under.</summary>
    internal static class LoggerNames
    {
        public const string RemediationService = "Remediation";
    }

    internal static class LoggerMessages
    {
        public const string Begin = "Begin";
        public const string Finish = "Finish";
    }
}
