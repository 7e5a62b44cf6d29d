using System;
using System.Windows;
using Divelements.SandDock;

namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    /// What ShellViewModel asks of the running shell: the editor's Shell2, or the checker's Shell2,
    /// which reuses this view model. Either shell puts itself in Shell2.GetInstance when built.
    /// </summary>
    public interface IShell
    {
        bool IsEnabled { get; set; }
        void Close();
        void LoadLayout();
        void CloseAllMenus();
        DockableWindow LoadWindow(Tuple<string, Visibility, bool> obj);
        void ToggleButtonChecked(object sender);
        /// <summary>The Sticky button is checked.</summary>
        bool IsStickyChecked { get; }
        /// <summary>Either Individual Parents button is checked.</summary>
        bool IsIndividualParentsChecked { get; }
    }
}
