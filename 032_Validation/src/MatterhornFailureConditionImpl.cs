/*
 * Holds one failure condition record and serializes it to XML. The record is made of index,
 * checkpoint, failure condition text, section, type and how, plus an element path. It can be built
 * from six strings, copied from an IMatterhornFailureCondition, or copied from an
 * ICLMatterhornFailureCondition, which also carries over the path. Only the path has a setter, so
 * the other six fields keep their constructor values unless a subclass changes them. ToXML writes
 * them in its own fixed order, which differs from the field order.
 */
using System;
using System.Linq;
using System.Text;
using LoggerLibrary;
using System.Security;

using System.IO;




namespace Validation
{
	internal class MatterhornFailureConditionImpl:ICLMatterhornFailureCondition
	{

		#region Member Variables
		/// <summary>
		/// Being protected, these fields can be reached from subclasses, including any that
		/// override ToXML.
		/// </summary>
		protected string _index;
		protected string _checkpoint;
		protected string _failureCondition;
		protected string _section;
		protected string _type;
		protected string _how;
		protected string _path;
		#endregion Member Variables
		
		#region Public Methods

		/// <summary>
		/// The path is not a parameter here, so it stays null until SetElementPath is called.
		/// </summary>
		public MatterhornFailureConditionImpl(string index, string checkpoint, string failureCondition, string section, string type, string how)
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "MatterhornFailureConditionImpl","Begin");
			_index=index;
			_checkpoint=checkpoint;
			_failureCondition=failureCondition;
			_type=type;
			_section=section;
			_how=how;
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "MatterhornFailureConditionImpl","Finish");
		}
		
		public MatterhornFailureConditionImpl(IMatterhornFailureCondition condition)
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "MatterhornFailureConditionImpl","Begin");
			// A null condition throws NullReferenceException on this first call; the path is not
			// copied and stays null.
			_index=condition.GetIndex();
			_checkpoint=condition.GetCheckpoint();
			_failureCondition=condition.GetFailureCondition();
			_section=condition.GetSection();
			// This calls the interface's GetType, which returns the type string, not
			// object.GetType.
			_type=condition.GetType();
			_how=condition.GetHow();
	
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "MatterhornFailureConditionImpl","Finish");
		}

		/// <summary>
		/// The explicit cast makes this call the IMatterhornFailureCondition constructor instead of
		/// this one. That constructor copies the six shared fields, and the body then adds the
		/// path.
		/// </summary>
		public MatterhornFailureConditionImpl(ICLMatterhornFailureCondition condition):this((IMatterhornFailureCondition)condition)
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "MatterhornFailureConditionImpl","Begin");
			_path = condition.GetElementPath();
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "MatterhornFailureConditionImpl","Finish");
		}
		
		public void SetElementPath(string path)
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "SetElementPath","Begin");
			_path = path;
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "SetElementPath","Finish");
		}
		
		public string GetElementPath()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetElementPath","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetElementPath","Finish");
			return _path;
		}
		
		public string GetIndex()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetIndex","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetIndex","Finish");
			return _index;
		}

		public string GetCheckpoint()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetCheckpoint","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetCheckpoint","Finish");
			return _checkpoint;
		}

		public string GetFailureCondition()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetFailureCondition","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetFailureCondition","Finish");
			return _failureCondition;
		}

		public string GetSection()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetSection","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetSection","Finish");
			return _section;
		}

		/// <summary>
		/// This method hides object.GetType. Called through this class or the interface, it gives
		/// the type string; called through an object reference, it still gives the System.Type.
		/// </summary>
		public string GetType()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetType","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetType","Finish");
			return _type;
		}

		public string GetHow()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetHow","Begin");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "GetHow","Finish");
			return _how;
		}

		/// <summary>
		/// Produces the XML string output for a failure condition so it can be saved
		/// </summary>
		public virtual string ToXML()
		{
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "ToXML","Begin");
			// The output is an XML fragment rooted at MatterhornFailureCondition, with no XML
			// declaration, and its elements go Index, Section, Checkpoint, FailureCondition, Type,
			// How, Path.
			StringBuilder rets=new StringBuilder();
			
			rets.Append("<MatterhornFailureCondition>");

			rets.Append("<Index>");
			// As with the path, any null field yields an empty element, since Escape returns null
			// for null and appending a null string adds nothing.
			rets.Append(SecurityElement.Escape(_index));
			rets.Append("</Index>");
			
			rets.Append("<Section>");
			rets.Append(SecurityElement.Escape(_section));
			rets.Append("</Section>");

			rets.Append("<Checkpoint>");
			rets.Append(SecurityElement.Escape(_checkpoint));
			rets.Append("</Checkpoint>");

			rets.Append("<FailureCondition>");
			rets.Append(SecurityElement.Escape(_failureCondition));
			rets.Append("</FailureCondition>");

			rets.Append("<Type>");
			rets.Append(SecurityElement.Escape(_type));
			rets.Append("</Type>");

			rets.Append("<How>");
			rets.Append(SecurityElement.Escape(_how));
			rets.Append("</How>");

			rets.Append("<Path>");
			// Every field goes through SecurityElement.Escape, turning characters such as < and
			// & into entities. A null path gives an empty
			// Path element.
			rets.Append(SecurityElement.Escape(_path));
			rets.Append("</Path>");

			rets.Append("</MatterhornFailureCondition>");
			ActionLogger.GetInstance.Log("Validation","MatterhornFailureConditionImpl", "ToXML","Finish");
			return rets.ToString();
		}
		#endregion Public Methods
	}
}
