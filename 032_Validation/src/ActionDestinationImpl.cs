/*
 * Holds one destination, either explicit (a page number, a fit type and up to five coordinates) or
 * named (a single string), and renders it as text. Fields start at sentinel values and are filled
 * through the setters by whoever builds the destination; the getters return them unchanged.
 * GetDestinationAsString chooses its output by destination type first and then by fit type, so the
 * type must be set before the string form means anything. Every accessor logs Begin and Finish
 * through the shared ActionLogger.
 */
using CyviDor.Model;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;

namespace Validation
{
    public class ActionDestinationImpl : IExplicitDestination, IDestination, INamedDestination
    {
        #region private


        /// <summary>
        /// The value -1 marks a page number that was never set.
        /// </summary>
        private int _PageNumber = -1;
        private string _FitType = FitTypes.UNSPECIFIED;
        /// <summary>
        /// int.MinValue marks a coordinate or zoom that was not given. The string form prints it as
        /// is, so an unset value appears as -2147483648.
        /// </summary>
        private int _Left = int.MinValue;
        private int _Right = int.MinValue;
        private int _Top = int.MinValue;
        private int _Bottom = int.MinValue;
        private int _Zoom = int.MinValue;
        /// <summary>
        /// Holds the enum's default value until SetDestinationType is called.
        /// GetDestinationAsString branches on this before anything else.
        /// </summary>
        private DestinationType _DestinationType;
        /// <summary>
        /// Read only for NAMED destinations. It is null until set, so the NAMED case of
        /// GetDestinationAsString can return null.
        /// </summary>
        private string _NamedString;
        /// <summary>
        /// Stays null until SetOwnerAction is called.
        /// </summary>
        private IAction _OwnerAction;

        #endregion	

        #region public

        /// <summary>
        /// Links the destination back to the action that holds it. No check is made, so passing
        /// null clears the link.
        /// </summary>
        public void SetOwnerAction(IAction action)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetOwnerAction", "Begin");
            _OwnerAction = action;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetOwnerAction", "Finish");
        }

        public IAction GetOwnerAction()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetOwnerAction", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetOwnerAction", "Finish");
            return _OwnerAction;
        }

        public void SetDestinationType(DestinationType type)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetDestinationType", "Begin");
            _DestinationType = type;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetDestinationType", "Finish");
        }

        public string GetNamedString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetNamedString", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetNamedString", "Finish");
            return _NamedString;
        }

        public void SetNamedString(string named)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetNamedString", "Begin");
            _NamedString = named;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetNamedString", "Finish");
        }

        public DestinationType GetDestinationType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetDestinationType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetDestinationType", "Finish");
            return this._DestinationType;
        }

        public int GetPageNumber()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetPageNumber", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetPageNumber", "Finish");
            return _PageNumber;
        }

        public string GetFitType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetFitType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetFitType", "Finish");
            return _FitType;
        }

        public int GetLeft()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetLeft", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetLeft", "Finish");
            return _Left;
        }

        public int GetRight()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetRight", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetRight", "Finish");
            return _Right;
        }

        public int GetTop()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetTop", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetTop", "Finish");
            return _Top;
        }

        public int GetBottom()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetBottom", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetBottom", "Finish");
            return _Bottom;
        }

        public int GetZoom()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetZoom", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetZoom", "Finish");
            return _Zoom;
        }

        /// <summary>
        /// The value must equal one of the FitTypes constants for GetDestinationAsString to print
        /// coordinates. Any other string gives an empty result for an explicit destination.
        /// </summary>
        public void SetFitType(string fitType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetFitType", "Begin");
            this._FitType = fitType;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetFitType", "Finish");
        }

        /// <summary>
        /// Stored as given, with no range check; the string form prints it directly.
        /// </summary>
        public void SetPageNumber(int pageNo)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetPageNumber", "Begin");
            this._PageNumber = pageNo;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetPageNumber", "Finish");
        }

        public void SetLeft(int left)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetLeft", "Begin");
            this._Left = left;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetLeft", "Finish");
        }

        public void SetTop(int top)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetTop", "Begin");
            this._Top = top;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetTop", "Finish");
        }

        public void SetRight(int right)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetRight", "Begin");
            this._Right = right;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetRight", "Finish");
        }

        public void SetBottom(int bottom)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetBottom", "Begin");
            this._Bottom = bottom;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetBottom", "Finish");
        }

        public void SetZoom(int zoom)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetZoom", "Begin");
            this._Zoom = zoom;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "SetZoom", "Finish");
        }

        /// <summary>
        /// Builds a space-separated text form. UNKNOWN gives an empty string and NAMED gives the
        /// stored name. Any other type is formatted from the page, the fit type and only the
        /// coordinates that fit type uses.
        /// </summary>
        public string GetDestinationAsString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetDestinationAsString", "Begin");
            string returnValue;
            switch (GetDestinationType())
            {
                // Returns before the fit type is looked at, so a fit type set on an unknown
                // destination is ignored.
                case DestinationType.UNKNOWN:
                    LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetDestinationAsString", "Finish");
                    returnValue = "";
                    return returnValue;
                case DestinationType.NAMED:
                    LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetDestinationAsString", "Finish");
                    returnValue = _NamedString;
                    return returnValue;                
                default:
                    break;
            }

          // Stays empty when the fit type equals none of the constants tested below.
          returnValue = string.Empty;
          // The == comparison on strings is ordinal and case-sensitive, so the fit type must match
          // the constant exactly. Whole-page fits print only the page and the fit type.
          if (this._FitType == FitTypes.FIT || this._FitType == FitTypes.FITB)
            returnValue = string.Format("{0} {1}", GetPageNumber(), GetFitType()); 
          else if (this._FitType == FitTypes.FITH || this._FitType == FitTypes.FITBH)
            returnValue = string.Format("{0} {1} {2}", GetPageNumber(), GetFitType(), GetTop()); 
          else if (this._FitType == FitTypes.FITV || this._FitType == FitTypes.FITBV)
            returnValue = string.Format("{0} {1} {2}", GetPageNumber(), GetFitType(), GetLeft()); 
          else if (this._FitType == FitTypes.FITR)
            returnValue = string.Format("{0} {1} {2} {3} {4} {5}", GetPageNumber(), GetFitType(), GetLeft(), GetBottom(), GetRight(), GetTop()); 
          else if (this._FitType == FitTypes.XYZ)
            returnValue = string.Format("{0} {1} {2} {3} {4}", GetPageNumber(), GetFitType(), GetLeft(), GetTop(), GetZoom());

          LoggerLibrary.ActionLogger.GetInstance.Log(Constants.APP_NAME, "ActionDestinationImpl", "GetDestinationAsString", "Finish");
          return returnValue;
        }
        #endregion
    }
}
