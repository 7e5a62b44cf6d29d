namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Provides enumerator that represent a selection tool type.
    /// </summary>
    public enum SelectionToolType {
        /// <summary>
        /// TextSelection is 0, so an unset value means text selection.
        /// </summary>
        TextSelection,
        CommonLookSelection
    }
}
