/*
 * Represents one action attached to a model element, together with the chain of actions that
 * follow it. The element constructor resolves the action object, falling back to the owner's own
 * action when it is given a null object. It then reads the subtype, collects the following actions
 * through ActionUtilities and records the trigger; enumerating the instance yields those following
 * actions. The bookmark constructor sets only a type and a trigger, leaving the COS object null
 * and the chain empty. IsValidAction and GetActionType both work from the resolved subtype atom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CyviDor.Model;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;

namespace Validation
{
    public class ActionImpl : IAction, IEnumerable
    {
        #region protected

        protected IModelElement _Owner = null;
        /// <summary>
        /// Set only by the element constructor; the bookmark constructor leaves it null.
        /// </summary>
        private ActionUtilities _actionUtilities = null;

        /// <summary>
        /// The following actions, in the order ActionUtilities returns them. GetEnumerator walks
        /// this list.
        /// </summary>
        protected List<IAction> _Next = new List<IAction>();
        /// <summary>
        /// The unknown-subtype atom is the sentinel that IsValidAction and GetActionName test
        /// against. It stays unless resolveActionType or the bookmark constructor replaces it.
        /// </summary>
        protected ushort _ActionType = ASLayer.ASAtomFromString(Constants.UNKNOWN_SUBTYPE);
        protected OPAQUE_64_BITS _Action = CosLayer.CosNewNull();

        /// <summary>
        /// Returned by reference from GetErrors, so callers see and can change the same list.
        /// </summary>
        protected List<string> _Errors = new List<string>();        

        protected ushort _Trigger = ASLayer.ASAtomFromString(Constants.UNKNOWN_SUBTYPE);
        #endregion

        #region public

        public ActionImpl(IModelElement owner,
                          OPAQUE_64_BITS action,
                          ushort trigger,
                          ActionUtilities actionUtilities)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "ActionImpl", "Begin");
            _actionUtilities = actionUtilities; 

            this._Owner = owner;
            // A null action object is replaced with the owner's action before anything reads it,
            // so resolveActionType and populateNext both work on the same object.
            if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), action) == 1)
            {                
                action = _actionUtilities.GetActionAForElement(owner);
            }                       
            _Action = action;                         
            
            // Both calls read _Action, so it must be assigned before them.
            resolveActionType();
            populateNext();            
            _Trigger = trigger;                  
    
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "ActionImpl", "Finish");
        }

        public ActionImpl(IBookmark owner, ushort trigger)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "ActionImpl", "Begin");
            this._Owner = owner;
            // The type comes from the bookmark's type string converted to an atom. No COS object
            // is kept, so the chain of following actions stays empty.
            _ActionType = ASLayer.ASAtomFromString(owner.GetBookmarkType());

            this._Trigger = trigger;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "ActionImpl", "Finish");            
        }

        public void populateNext()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "populateNext", "Begin");            
            // AddRange appends, so calling this more than once duplicates the chain.
            _Next.AddRange(_actionUtilities.GetNextActions(_Owner, _Action));                                    
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "populateNext", "Finish");            
        }

        protected void resolveActionType()        
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "resolveActionType", "Begin");
            
            // The subtype is read from _Action's S entry; the owner is only consulted when there
            // is no action dictionary.
            if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), _Action) == 1)
            {
                _ActionType = _actionUtilities.GetActionSubtype(_Owner);
            }
            else
            {
                OPAQUE_64_BITS subtype = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("S"));
                // When S is missing, the type stays at the unknown atom, and IsValidAction then
                // returns false.
                if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), subtype) != 1)
                {
                    _ActionType = CosLayer.CosNameValue(subtype);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "resolveActionType", "Finish");
        }

        public string GetActionType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetActionType", "Begin");
            // Any atom that ActionTypes does not list is named "Unknown action", the same as the
            // unknown sentinel.
            String returnValue = ActionTypes.GetActionName(_ActionType);

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetActionType", "Finish");

            return returnValue;
        }

        public IModelElement GetOwner()
        {            
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetOwner", "Begin");            
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetOwner", "Finish");            
            return this._Owner;
        }        

        /// <summary>
        /// Determines if the action is valid, i.e. it has a known action type.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValidAction()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "IsValidAction", "Begin");            

            // If there is no Action type, the action is not valid
            bool returnValue = (_ActionType != ASLayer.ASAtomFromString(Constants.UNKNOWN_SUBTYPE));

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "IsValidAction", "Finish");
            return returnValue;
        }
        
        public IEnumerator GetEnumerator()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetEnumerator", "Begin");    
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetEnumerator", "Finish");    

            // Yields only the following actions, not this action itself.
            return _Next.GetEnumerator();
        }

        public List<string> GetErrors()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetErrors", "Begin");                
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetErrors", "Finish");            
            return this._Errors;
        }

        public string GetTrigger()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetTrigger", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "GetTrigger", "Finish");
            return TriggerTypes.GetTriggerName(this._Trigger);
        }

        /// <summary>
        /// Stores the raw atom; GetTrigger turns it into a name only when the trigger is read.
        /// </summary>
        public void SetTrigger(ushort trigger)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "SetTrigger", "Begin");            
            this._Trigger = trigger;            
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionImpl", "SetTrigger", "Finish");
        }
        #endregion
    }
}
