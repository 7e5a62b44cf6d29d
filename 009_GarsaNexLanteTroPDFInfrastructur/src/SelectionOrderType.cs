namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines a constant that represent type of the selection order.
    /// </summary>
    public enum SelectionOrderType {
        /// <summary>
        /// PhysicalOrder is 0, so an unset value means physical order.
        /// </summary>
        PhysicalOrder = 0,
        LogicalOrder
    }
}
