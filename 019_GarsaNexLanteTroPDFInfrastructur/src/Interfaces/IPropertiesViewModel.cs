namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// MEF contract of the properties panel's view model (the DataContext of its view).
    /// </summary>
    public interface IPropertiesViewModel : IFocused
    {
    }
}
