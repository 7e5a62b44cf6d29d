using System;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model
{
  /// <summary>
  /// The entry object a loader creates in its own application domain and calls from the host.
  /// </summary>
  public interface IService
  {
    void Load(IntPtr pluginExtension);
    void LogError(Exception ex, bool showErrorMessage);
    int SelectionChanged(IntPtr avPageView, int selectionPageNum, ASFixedRect asFixedRect);
    int PageViewChanged(int changeFlags);
  }
}
