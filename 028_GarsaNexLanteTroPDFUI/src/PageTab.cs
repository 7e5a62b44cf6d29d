namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    /// The page-view buttons of the shell: each command gets the member name as its parameter
    /// (navigation, zoom, rotation, view history and page layout).
    /// </summary>
    public enum PageTab
    {
        None,
        NextPage,
        PreviousPage,
        ZoomIn,
        ZoomOut,
        Clockwise,
        Counterclockwise,
        PreviousView,
        NextView,
        SinglePageView,
        SinglePageScrolling,
        TwoPageView,
        TwoPageScrolling
    }
}
