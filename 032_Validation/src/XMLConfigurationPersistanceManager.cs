/*
 * Saves the properties of a set of configurable validators to an XML file and restores them.
 * SetConfigurableObjects must be called first: it stores the objects and takes a snapshot of their
 * properties, grouped by checkpoint ID as CProperties. SaveConfiguration refreshes that snapshot
 * and serializes it. LoadConfiguration checks the file's shape, deserializes the list and writes
 * each stored value back to the object with the matching ID. DataItem is the serializable key and
 * value pair inside each CProperties entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using LoggerLibrary;

namespace Validation
{
    //Used for xml serialization and deserialization
    //Serialized:<DataItem><key>key</key><Value_Type>value</Value_Type></DataItem>
    public class DataItem  //Serializer does not support an interface type in case of property so this need to be class other good would be abstract
    {
        public string Key;
        /// <summary>
        /// XmlSerializer picks the element name from the runtime type of Value, so only int,
        /// string, ValidationResult and bool values have a name. On reading, each element name is
        /// mapped back to its type.
        /// </summary>
        [XmlElement("Value_Int", typeof(int))]
        [XmlElement("Value_String", typeof(string))]
        [XmlElement("Value_VR", typeof(ValidationResult))]
        [XmlElement("Value_Bool", typeof(bool))]
        public object Value;


        /// <summary>
        /// XmlSerializer needs the parameterless constructor to create items while it reads.
        /// </summary>
        public DataItem()
        {
            ActionLogger.GetInstance.Log("Validation", "DataItem", "DataItem", "Begin");
            ActionLogger.GetInstance.Log("Validation", "DataItem", "DataItem", "Finish");
        }

        public DataItem(string key, object value)
        {
            ActionLogger.GetInstance.Log("Validation", "DataItem", "DataItem", "Begin");
            Key = key;
            Value = value;
            ActionLogger.GetInstance.Log("Validation", "DataItem", "DataItem", "Finish");
        }
    }

    public class XMLConfigurationPersistanceManager : IConfigurationPersistanceManager
    {
        /// <summary>
        /// The lock is static, so file reads and writes are serialized across every manager
        /// instance in the process, not only within one.
        /// </summary>
        static object _lock = new object();
        protected List<IConfigurable> _objects;
        private String _defaultConfigFileName;
        protected List<CProperties> _properties;

        public XMLConfigurationPersistanceManager(String defaultConfigFileName)
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "XMLConfigurationPersistanceManager", "Begin");
            _defaultConfigFileName = defaultConfigFileName;
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "XMLConfigurationPersistanceManager", "Finish");
        }

        protected void populateProperties()
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "populateProperties", "Begin");
            _properties = new List<CProperties>();
            foreach (IConfigurable cfg in _objects)
            {
                // Takes a snapshot of current property values; SaveConfiguration refreshes it so
                // the values written are those current when it is called.
                CProperties cProp = new CProperties { checkpointID = cfg.sID};
                foreach (string prop in cfg.GetPropertiesNames())
                {
                    DataItem di = new DataItem(prop, cfg.GetProperty(prop));
                    cProp.properties.Add(di);
                }
                _properties.Add(cProp);
            }
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "populateProperties", "Finish");
        }

        protected void populateObjects()
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "populateObjects", "Begin");
            foreach (CProperties prop in _properties)
            {
                // The entry is matched by checkpoint ID and the first object found is used.
                // Entries whose ID matches no object are ignored, and each stored key is applied
                // through SetProperty in file order.
                IConfigurable cfgObj = _objects.Cast<IConfigurable>().Where(config1 => config1.sID == prop.checkpointID).FirstOrDefault();
                if (cfgObj != null)
                {
                    foreach (DataItem di in prop.properties)
                    {
                        cfgObj.SetProperty(di.Key, di.Value);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "populateObjects", "Finish");
        }
        #region IConfigurationPersistanceManager
        public void SetConfigurableObjects(List<IConfigurable> objects)
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "SetConfigurableObjects", "Begin");
            _objects = objects;
            populateProperties();
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "SetConfigurableObjects", "Finish");
        }

        public void LoadConfiguration()
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "LoadConfiguration", "Begin");
            LoadConfiguration(_defaultConfigFileName);
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "LoadConfiguration", "Finish");
        }

        private bool ValidateConfigurationFile(string fileName)
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "ValidateConfigurationFile", "Begin");
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the file loads.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fileName);
            // The file must contain exactly one ArrayOfCProperties element, which is the root name
            // XmlSerializer gives a List<CProperties>. Otherwise an exception stops the load
            // before _properties is replaced.
            XmlNodeList configurationList = xmlDoc.SelectNodes("//ArrayOfCProperties");
            if (configurationList == null || configurationList.Count != 1)
            {
                throw (new Exception("Invalid configuration file."));
            }
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "ValidateConfigurationFile", "Finish");
            return true;
        }

        public void LoadConfiguration(String fileName)
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "LoadConfiguration", "Begin");
            try
            {
                lock (_lock)
                {
                    // The file is parsed twice, once for the shape check and once for
                    // deserialization, and the lock covers both.
                    ValidateConfigurationFile(fileName);
                    XmlSerializer deserializer = new XmlSerializer(typeof(List<CProperties>));
                    XmlReader reader = XmlReader.Create(fileName);
                    _properties = (List<CProperties>)deserializer.Deserialize(reader);
                    reader.Close();
                }
                // populateObjects runs outside the lock and applies the values that were just
                // read.
                populateObjects();
            }
            catch (Exception)
            {
                throw;
            }
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "LoadConfiguration", "Finish");
        }

        public void SaveConfiguration()
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "SaveConfiguration", "Begin");
            SaveConfiguration(_defaultConfigFileName);
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "SaveConfiguration", "Finish");
        }

        public void SaveConfiguration(String fileName)
        {
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "SaveConfiguration", "Begin");
            // The snapshot is refreshed so that the file receives the objects' current values.
            populateProperties();
            XmlSerializer serializer = new XmlSerializer(typeof(List<CProperties>));
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Encoding = System.Text.Encoding.UTF8;
            lock (_lock)
            {
                // XmlWriter.Create replaces any existing file with this name.
                XmlWriter writer = XmlWriter.Create(fileName, xmlWriterSettings);
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");                                      // To remove the generic "xsd" and "xsi" namespaces from the root xml element.
                try
                {
                    serializer.Serialize(writer, this._properties, ns);
                }
                catch (Exception ex)
                {
                    throw (ex);
                }
                finally
                {
                    // The finally block flushes and closes the writer even when serialization
                    // throws, so the file is released.
                    writer.Flush();
                    writer.Close();
                }
            }
            ActionLogger.GetInstance.Log("Validation", "XMLConfigurationPersistanceManager", "SaveConfiguration", "Finish");
        }
        #endregion
    }
}
