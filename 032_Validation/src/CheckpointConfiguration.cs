/*
 * Stores a checkpoint's settings as an untyped bag of values keyed by property name, with a string
 * identifier in sID.
 */
using System;

using System.Collections;
using System.Collections.Generic;


using NHunspell;

using LoggerLibrary;

namespace Validation
{
	public class CheckpointConfiguration:IConfigurable
		{
			protected Hashtable _checkpointProperties=new Hashtable();

		public CheckpointConfiguration()
		{
		}

		public string sID
		{
			get; set;
		}

		public object GetProperty(string propName)
		{
			ActionLogger.GetInstance.Log("Validation","CheckpointConfiguration", "GetProperty","Begin");
			ActionLogger.GetInstance.Log("Validation","CheckpointConfiguration", "GetProperty","Finish");
			// The Hashtable indexer gives null for an unknown name, so a missing property and one
			// set to null look the same; a null name throws ArgumentNullException.
			return _checkpointProperties[propName];
		}

		public void SetProperty(string propName, object propValue)
		{
			ActionLogger.GetInstance.Log("Validation","CheckpointConfiguration", "SetProperty","Begin");
			// Assigning through the indexer adds or overwrites, so setting the same name twice
			// keeps only the last value.
			_checkpointProperties[propName]=propValue;
			ActionLogger.GetInstance.Log("Validation","CheckpointConfiguration", "SetProperty","Finish");
		}

		public List<String> GetPropertiesNames()
		{
			ActionLogger.GetInstance.Log("Validation","CheckpointConfiguration", "GetPropertiesNames","Begin");
			List<string> propertyList=new List<string>();
			// Names come out in the Hashtable's own order, not in the order they were set.
			foreach(string propertyName in _checkpointProperties.Keys)
				propertyList.Add(propertyName);
			ActionLogger.GetInstance.Log("Validation","CheckpointConfiguration", "GetPropertiesNames","Finish");
			return propertyList;
		}
	}
}
