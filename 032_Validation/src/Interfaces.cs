using System; 
using System.Collections;
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation
{
    #region Action Interfaces

    /// <summary>
    /// Enumerating an action is expected to give its chained actions, so callers can walk the whole
    /// chain.
    /// </summary>
    public interface IAction : IEnumerable
    {
        string GetActionType();
        IModelElement GetOwner();
        bool IsValidAction();

        List<string> GetErrors();

        //OnMouseUp, OnMouseDown, OnFocus, OnBlur
        string GetTrigger();
    }

    /// <summary>
    /// Action that navigates to a destination.
    /// </summary>
    public interface INavigationAction : IAction
    {
        string GetNavigationDestinationAsString();
    }

    /// <summary>
    /// Represents GoTo action.
    /// </summary>
    public interface IGoToAction : INavigationAction
    {
        IDestination GetDestination();
    }

    /// <summary>
    /// Represents remote GoTo action.
    /// </summary>
    public interface IGoToRAction : IGoToAction
    {
        /// <summary>
        /// A three-state result separates an absent new-window flag from an explicit false.
        /// </summary>
        TriState IsNewWindow();
        string GetFileSpecification();
    }

    /// <summary>
    /// Represents embedded GoTo action.
    /// </summary>
    public interface IGoToEAction : IGoToAction
    {
    }

    /// <summary>
    /// Represents Named action.
    /// </summary>
    public interface INamedAction : INavigationAction
    {
        string GetActionName();
    }

    interface IJavaScriptAction : IAction
    {
        string GetJavaScript();
    }

    /// <summary>
    /// Launch action information.
    /// </summary>
    interface ILaunchAction : IAction
    {
        /// <summary>
        /// Gets value indicating if a new window should be open.
        /// </summary>
        TriState IsNewWindow();

        /// <summary>
        /// Gets file specification.
        /// </summary>
        string GetFileSpecification();
    }

    /// <summary>
    /// Represents Movie action.
    /// </summary>
    interface IMovieAction : IAction
    {
        string GetAnnotation();
        string GetTitle();
        string GetOperation();
    }


    /// <summary>
    /// Represents URI action.
    /// </summary>
    public interface IURIAction : INavigationAction
    {
        string GetURI();
        bool IsMap();
    }


    /// <summary>
    /// Represents Sound action.
    /// </summary>
    interface ISoundAction : IAction
    {
        string GetSound();
        decimal GetVolume();
        bool IsSynchronous();
        bool IsRepeat();
        bool IsMix();
    }


    #endregion

    #region Destination Interfaces

    /// <summary>
    /// Destination.
    /// </summary>
    public interface IDestination
    {
        /// <summary>
        /// Gets the destination type.
        /// </summary>
        DestinationType GetDestinationType();

        /// <summary>
        /// Links the destination back to the action that holds it, so a report can name the owning
        /// action.
        /// </summary>
        IAction GetOwnerAction();

        string GetDestinationAsString();
    }

    /// <summary>
    /// Explicit destination.
    /// </summary>
    public interface IExplicitDestination : IDestination
    {
        /// <summary>
        /// Destination coordinates are whole numbers, so fractional positions are lost.
        /// </summary>
        int GetPageNumber();

        string GetFitType();

        int GetTop();

        int GetLeft();

        int GetRight();

        int GetBottom();

        int GetZoom();
    }

    /// <summary>
    /// Named destination.
    /// </summary>
    public interface INamedDestination : IDestination
    {
        string GetNamedString();
    }

    #endregion

    #region CMAP Interfaces

    public interface IEncodingCMap : ICMap
    {
        int GetStreamWMode();
    }

    #endregion

    #region Configuration Interfaces

    /// <summary>
    /// Object whose properties can be configured by name.
    /// </summary>
    public interface IConfigurable
    {
        /// <summary>
        /// The identifier is used to match stored configuration to its object, so it must stay the
        /// same between runs.
        /// </summary>
        string sID { get; }

        object GetProperty(string propName);

        void SetProperty(string propName, object propValue);

        List<string> GetPropertiesNames();
    }

    /// <summary>
    /// Loads and saves the configuration of configurable objects.
    /// </summary>
    public interface IConfigurationPersistanceManager
    {
        /// <summary>
        /// The objects must be registered here before loading or saving, because those methods work
        /// only on this set.
        /// </summary>
        void SetConfigurableObjects(List<IConfigurable> objects);

        void LoadConfiguration();

        void LoadConfiguration(string fileName);

        void SaveConfiguration();

        void SaveConfiguration(string fileName);
    }

    interface IConfigurationPersistanceManagerFactory
    {
        IConfigurationPersistanceManager CreateConfigurationPersistanceManager();
    }

    #endregion

    #region Matterhorn Interfaces

    /// <summary>
    /// Matterhorn failure condition.
    /// </summary>
    public interface IMatterhornFailureCondition
    {
        /// <summary>
        /// All values are returned as strings, including the index, so callers compare them as
        /// text.
        /// </summary>
        string GetIndex();

        string GetCheckpoint();

        string GetFailureCondition();

        string GetSection();

        /// <summary>
        /// This hides object.GetType(), so a call through this interface returns a string and not a
        /// System.Type.
        /// </summary>
        string GetType();

        string GetHow();

        string ToXML();
    }

    interface ICLMatterhornFailureCondition : IMatterhornFailureCondition
    {
        void SetElementPath(string Path);

        string GetElementPath();
    }

    interface IMatterhornFailureConditionFactory
    {
        IMatterhornFailureCondition CreateFailureCondition(string index);
    }

    #endregion
}
