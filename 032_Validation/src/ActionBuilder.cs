/*
 * Builds action and destination objects for model elements and documents, handing the COS-level
 * work to an ActionUtilities instance that callers must assign before calling any method. Each
 * public method reads a COS object for its input and checks its shape where needed. It then passes
 * the object to ActionUtilities to build the result and logs Begin and Finish around the work. The
 * document open action becomes a destination either through a GoTo action dictionary or directly
 * from a destination array.
 */
using System.Collections;
using CyviDor.Model;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;

namespace Validation
{
    public class ActionBuilder
    {
        #region public

        /// <summary>
        /// Must be set before any Build method runs, because every method here dereferences it
        /// without a null check.
        /// </summary>
        public ActionUtilities ActionUtilitiesObj { get; set; }

        public IAction BuildActionA(IModelElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildActionA", "Begin");
            OPAQUE_64_BITS caller = ActionUtilitiesObj.GetActionAForElement(element);

            // The object from GetActionAForElement is passed on unchecked and tagged with the
            // trigger atom U.
            IAction action = ActionUtilitiesObj.BuildAction(element,
                                           caller,
                                           ASLayer.ASAtomFromString("U"));            

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildActionA", "Finish");
            return action;
        }

        public Hashtable BuildActionsAA(IModelElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildActionsAA", "Begin");
            OPAQUE_64_BITS caller = ActionUtilitiesObj.GetActionAAForElement(element);
               
            OPAQUE_64_BITS nullObject = CosLayer.CosNewNull();
            // CosObjEqual returns 1 on a match. A null AA object yields an empty Hashtable rather
            // than null, so callers can enumerate the result without checking it first.
            if (CosLayer.CosObjEqual(caller, nullObject) == 1)
            {                
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildActionsAA", "Finish");
                return new Hashtable();
            }
            Hashtable returnValue = ActionUtilitiesObj.BuildActions(element, caller);            
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildActionsAA", "Finish");
            return returnValue;
        }
#region Destination

        public IDestination BuildDestination(IModelElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildDestination", "Begin");
            IDestination destination = ActionUtilitiesObj.GetDestObject(element);
            
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildDestination", "Finish");
            return destination;
        }

        #endregion

        public IDestination BuildOpenAction(IDoc document)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildOpenAction", "Begin");

            OPAQUE_64_BITS caller = ActionUtilitiesObj.GetCosObjDocumentOpenAction(document);           
            // The open action may be a dictionary, which is an action, or an array, which is an
            // explicit destination. Any other COS type falls through to the final return of null.
            if (CosLayer.CosObjGetType(caller) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                IAction action = ActionUtilitiesObj.BuildAction(document,
                                               caller,
                                               ASLayer.ASAtomFromString("OpenAction"));

                // Only a GoTo action yields a destination here. Any other action kind, or a null
                // action, falls through and returns null.
                if (action != null && action is IGoToAction)
                {
                    IDestination returnValue = ((IGoToAction)action).GetDestination();
                    LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildOpenAction", "Finish");
                    return returnValue;
                }
                
            }
            else if (CosLayer.CosObjGetType(caller) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosArray)
            {
                // An array is read as a destination directly, without building an action first.
                IDestination destination = ActionUtilitiesObj.GetDestinationFromArray(caller, null);                
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildOpenAction", "Finish");
                return destination;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionBuilder", "BuildOpenAction", "Finish");
            return null;
        }
        #endregion
    }
}
