using System.Collections.Generic;

namespace Validation
{
    /// <summary>
    /// The saved properties of one checkpoint, as XMLConfigurationPersistanceManager writes them.
    /// </summary>
    public class CProperties
    {
        public string checkpointID;
        public List<DataItem> properties = new List<DataItem>();
    }
}
