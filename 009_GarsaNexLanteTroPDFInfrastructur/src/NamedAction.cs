namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the named action.
    /// </summary>
    public enum NamedAction {
        /// <summary>
        /// NextPage is 0, so an unset NamedAction reads as NextPage.
        /// </summary>
        NextPage,
        PrevPage,
        FirstPage,
        LastPage,
    }
}
