/*
 * Builds one ReportGeneratorImpl from a model, a validation manager and a list of result objects
 * when the factory is constructed. It then hands that same object out as an IReportGenerator.
 */
using System.Collections.Generic;
using LoggerLibrary;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;

namespace Validation
{
    public class ReportGeneratorFactory
    {
        private ReportGeneratorImpl _reportManager;

        /// <summary>
        /// Instantiates the ReportgeneratorImpl associated with this factory.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="manager"></param>
        /// <param name="resObjs"></param>
        public ReportGeneratorFactory(IModel model, ValidationManager manager, List<ValidationResultObject> resObjs)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(ReportGeneratorFactory), nameof(ReportGeneratorFactory), "Begin");
            // The generator is created eagerly here, so any failure in ReportGeneratorImpl's
            // constructor surfaces when the factory is built, not when getReportGenerator is
            // called.
            _reportManager = new ReportGeneratorImpl(model, manager, resObjs);
            ActionLogger.GetInstance.Log("Validation", nameof(ReportGeneratorFactory), nameof(ReportGeneratorFactory), "Finish");
        }

        /// <summary>
        /// Returns the instance of ReportGeneratorImpl().
        /// </summary>
        /// <returns></returns>
        public IReportGenerator getReportGenerator()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(ReportGeneratorFactory), nameof(getReportGenerator), "Begin");
            ActionLogger.GetInstance.Log("Validation", nameof(ReportGeneratorFactory), nameof(getReportGenerator), "Finish");
            // Every call returns the same instance, so callers share its state rather than getting
            // a fresh generator.
            return _reportManager;
        }
    }
}
