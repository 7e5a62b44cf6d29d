// Replaces the SandDock.Serialization namespace (imported by the shell): the layout string format.
namespace Divelements.SandDock.Serialization
{
    public static class LayoutFormat
    {
        /// <summary>Root element name of a layout string from DockSite.GetLayout.</summary>
        public const string RootElement = "SandDockLayout";
    }
}
