using System;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Functions;

namespace Validation
{
    /// <summary>
    /// Maps action subtype atoms to readable names used in reports.
    /// </summary>
    public class ActionTypes
    {
        #region SDK Defines & Constants

        /*
                    ** ACTION
                    ** PDFL SDK Help
         
                    Below is a listing of the different types of actions, and some
                    description of what they are

                    GoTo:        Go To Destination - Go to an anchored location in the PDF: "I" have a destination that I want to go to
                    GoToR:        Go To Remote Destination - Go to a Named or Explicit destination: "I" have a destination that is in a different PDF
                    GoToE:        Go To Embedded file - Go to a destination containing a path with paths off the embedded file: "I" have a destination in an Embedded PDF
                    Launch:        Launch an Application - Launch an external application (can be an embedded PDF as well)
                    Thread:        Read an Article Thread - Specifies a bead in an article thread to navigate to
                    URI:        Navigate to a URI - Causes a URI to be resolved
                    Sound:        Play a Sound - Plays a an audible sound
                    Movie:        Play a Movie - Plays a specified movie annotation
                    Hide:        Show/Hide Annotations - Hides/Shows an annotation
                    Named:        Execute a named Action - Performs one of Next-Page, Prev-Page, First-Page, Last-Page, Print, GoBack, GoForward, GoToPage, Search, SearchRepeat, Fullscreen, Zoom
                    SubmitForm:    Submit a form - Send an FDF, populate data
                    ResetForm:    Reset a form - Reset form data
                    ImportData:    Import Data - Sends in data fro an FDF
                    JavaScript:    Run a JavaScript - Executes a custom ECMAScript
                    SetOCGState:    Set Optional Part of OCG State - Toggles Optional Content Groups On/Off
                    Rendition:    Rendition - Plays an associated rendition, such as a SWF
                    Trans:        Transition - Specifies a "Presentation Mode" Transition 
                    GoTo3DView:    Go To 3D View - Specifies a 3D artwork Object
        */

        public static string GetActionName(ushort action)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Begin");

            // Atoms are compared by value, so each name string is turned into an atom before the
            // test.
            if (action == ASLayer.ASAtomFromString(Constants.UNKNOWN_SUBTYPE))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Unknown action";
            }
            else if (action == ASLayer.ASAtomFromString("GoTo"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Go To Destination";
            }
            else if (action == ASLayer.ASAtomFromString("GoToR"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Go To Remote Destination";
            }
            else if (action == ASLayer.ASAtomFromString("GoToE"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Go To Embedded file";
            }
            else if (action == ASLayer.ASAtomFromString("Launch"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Launch an Application";
            }
            else if (action == ASLayer.ASAtomFromString("Thread"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Read an Article Thread";
            }
            else if (action == ASLayer.ASAtomFromString("URI"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Navigate to a URI";
            }
            else if (action == ASLayer.ASAtomFromString("Sound"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Play a Sound";
            }
            else if (action == ASLayer.ASAtomFromString("Movie"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Play a Movie";
            }
            else if (action == ASLayer.ASAtomFromString("Hide"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Show/Hide Annotations";
            }
            else if (action == ASLayer.ASAtomFromString("Named"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Execute a named Action";
            }
            else if (action == ASLayer.ASAtomFromString("SubmitForm"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Submit a form";
            }
            else if (action == ASLayer.ASAtomFromString("ResetForm"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Reset a form";
            }
            else if (action == ASLayer.ASAtomFromString("ImportData"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Import Data";
            }
            else if (action == ASLayer.ASAtomFromString("JavaScript"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Run a JavaScript";
            }
            else if (action == ASLayer.ASAtomFromString("SetOCGState"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Set Optional Content Group State";
            }
            else if (action == ASLayer.ASAtomFromString("Rendition"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Play multimedia content";
            }
            else if (action == ASLayer.ASAtomFromString("Trans"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Transition Action";
            }
            else if (action == ASLayer.ASAtomFromString("GoTo3DView"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
                return "Go To a 3D View";
            }

            // Any atom not listed here is named as an unknown action.
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionTypes", "GetActionName", "Finish");
            return "Unknown action";
        }
        #endregion
    }
}
