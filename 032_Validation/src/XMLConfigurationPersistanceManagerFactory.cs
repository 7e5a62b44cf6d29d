/*
 * Creates the XML persistence manager for Configuration.xml in the checkpoint configuration
 * folder. The folder path and the file name are joined by plain concatenation, so the path from
 * GetCheckpointConfigurationPath must end with a separator.
 */
using LoggerLibrary;

namespace Validation
{
    public class XMLConfigurationPersistanceManagerFactory : IConfigurationPersistanceManagerFactory
    {

        public IConfigurationPersistanceManager CreateConfigurationPersistanceManager()
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManagerFactory", "CreateConfigurationPersistanceManager", "Begin");
            XMLConfigurationPersistanceManager result = new XMLConfigurationPersistanceManager(ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath() + "Configuration.xml");
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManagerFactory", "CreateConfigurationPersistanceManager", "Finish");
            return result;
        }

    }
}
