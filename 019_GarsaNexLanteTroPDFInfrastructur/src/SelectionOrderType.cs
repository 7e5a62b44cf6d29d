namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// This enum describes selection order type (Physical or Logical)
    /// </summary>
    public enum SelectionOrderType
    {
        /// <summary>
        /// PhysicalOrder is the default value.
        /// </summary>
        PhysicalOrder,
        LogicalOrder,
        BounDingBoxOrder,
        STREAMOrder,
        Text,
        None,
        Document
    }
}
