/*
 * Represents a Movie action and reads its title and operation from the action dictionary. The
 * constructor calls the readers only when the stored action object is a Cos dictionary; otherwise
 * the title and operation stay empty strings. SetTitle accepts the T entry only when it is a Cos
 * string, and SetOperation accepts the Operation entry only when it is a name. The action type is
 * set to Movie in every case.
 */
using System.Text;

using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;

namespace Validation
{
	/// <summary>
	/// plays a movie in some fashion
	/// </summary>
	internal class MovieActionImpl:ActionImpl,IMovieAction
	{
		private string _Title=string.Empty;
		private string _Annotation=string.Empty;
		private string _Operation=string.Empty;
		private OPAQUE_64_BITS _AnnotationCos=CosLayer.CosNewNull();

		public MovieActionImpl(IModelElement owner, OPAQUE_64_BITS action, ushort trigger,ActionUtilities actionUtilities):base(owner,action,trigger,actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "MovieActionImpl","Begin");
			// The base constructor has stored _Action, so its Cos type can be checked here.
			if (CosLayer.CosObjGetType(_Action) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
			{
				SetTitle(actionUtilities);
				SetAnnotation();
				SetOperation(actionUtilities);
			}
			_ActionType=ASLayer.ASAtomFromString("Movie");
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "MovieActionImpl","Finish");
		}

		private void SetTitle(ActionUtilities actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "SetTitle","Begin");
			// Any T value that is not a Cos string, including an absent one, leaves _Title empty.
			OPAQUE_64_BITS titleObj=CosLayer.CosDictGet(_Action,ASLayer.ASAtomFromString("T"));
			if (CosLayer.CosObjGetType(titleObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
				_Title=actionUtilities.GetString(titleObj);
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "SetTitle","Finish");
		}

		private void SetAnnotation()
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "SetAnnotation","Begin");
			OPAQUE_64_BITS anotObj=CosLayer.CosDictGet(_Action,ASLayer.ASAtomFromString("Annotation"));
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "SetAnnotation","Finish");
		}

		private void SetOperation(ActionUtilities actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "SetOperation","Begin");
			OPAQUE_64_BITS operObj=CosLayer.CosDictGet(_Action,ASLayer.ASAtomFromString("Operation"));
			if ( CosLayer.CosObjGetType(operObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosName)
				_Operation=actionUtilities.GetString(CosLayer.CosNameValue(operObj));
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "SetOperation","Finish");
		}

		public string GetAnnotation()
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "GetAnnotation","Begin");
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "GetAnnotation","Finish");
			return "";
		}

		public string GetTitle()
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "GetTitle","Begin");
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "GetTitle","Finish");
			return _Title;
		}

		public string GetOperation()
		{
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "GetOperation","Begin");
			ActionLogger.GetInstance.Log("Validation","MovieActionImpl", "GetOperation","Finish");
			return _Operation;
		}

		
	}
}
