/*
 * Holds the fixed strings the view model's log calls pass: one module name, one class name, a pair
 * of start and end markers, and one entry per logged method.
 */
namespace GarsaNex.LanteTro.PDF.NamedDestination.Resources
{
    /// <summary>
    /// The module, class and method names and the Begin/Finish markers that the view model's log
    /// calls give.
    /// </summary>
    internal static class Constants
    {
        public const string NamedDestinationModuleName = "NamedDestination";
        public const string NamedDestinationViewModelClassName = "NamedDestinationViewModel";
        /// <summary>
        /// BeginLog and EndLog form a pair, and EndLog's text is Finish rather than End, so a
        /// search through the log has to use Finish.
        /// </summary>
        public const string BeginLog = "Begin";
        public const string EndLog = "Finish";
        /// <summary>
        /// A C# constructor carries its class's name, so this value is the same text as
        /// NamedDestinationViewModelClassName.
        /// </summary>
        public const string NamedDestinationViewModelConstructorMethodName = "NamedDestinationViewModel";
        public const string OnPropertyChangedMethodName = "OnPropertyChanged";
        public const string FocusOnTextControlMethodName = "FocusOnTextControl";
        public const string OnNamedDestinationsChangedMethodName = "OnNamedDestinationsChanged";
        /// <summary>
        /// Each of these values is plain text set at compile time. Renaming a method does not
        /// change its entry here, so the two have to be kept matching by hand.
        /// </summary>
        public const string UserSelectedMethodName = "UserSelected";
        public const string ValidateNamedDestinationMethodName = "ValidateNamedDestination";
        public const string CanAddNamedDestinationMethodName = "CanAddNamedDestination";
        public const string CreateNamedDestinationMethodName = "CreateNamedDestination";
        public const string CanDeleteNamedDestinationMethodName = "CanDeleteNamedDestination";
        public const string DeleteNamedDestinationMethodName = "DeleteNamedDestination";
        public const string CheckIfDestinationUsedMethodName = "CheckIfDestinationUsed";
        public const string RenameNamedDestinationMethodName = "RenameNamedDestination";
        public const string RefreshSelectedItemMethodName = "RefreshSelectedItem";
        public const string CanRenameNamedDestinationMethodName = "CanRenameNamedDestination";
        public const string GotoNamedDestinationMethodName = "GotoNamedDestination";
        public const string CanGotoNamedDestinationMethodName = "CanGotoNamedDestination";
        public const string GetUndoRootMethodName = "GetUndoRoot";
    }
}
