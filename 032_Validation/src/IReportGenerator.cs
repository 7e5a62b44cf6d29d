namespace Validation
{
    /// <summary>
    /// Interface for report generator.
    /// </summary>
    public interface IReportGenerator
    {
        /// <summary>
        /// Generates a report.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>True if success, false otherwise.</returns>
        bool GenerateReport(string fileName);

        /// <summary>
        /// Generates a report.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>True if success, false otherwise.</returns>
        bool GenerateReportAI(string fileName);


        /// <summary>
        /// Generates AI report for testing.
        /// </summary>
        bool GenerateReportTest(string fileName);
    }
}
