using Validation;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Provides an interface for the StandardViewModel class.
    /// </summary>
    public interface IStandardViewModel : IMultipleSelection<IStandardViewModel> {
        
        /// <summary>
        /// Gets the IValidator instance.
        /// </summary>
        IValidator Validator { get; }

        /// <summary>
        /// Gets the StandardProfile instance.
        /// </summary>
        StandardProfile Profile { get; }

        /// <summary>
        /// Name is settable, unlike Validator and Profile. Parent and Children are typed as
        /// IStandardViewModel through IMultipleSelection.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the instance of MultipleSelection class.
        /// </summary>
        MultipleSelection<IStandardViewModel> MultipleSelectionService { get; }
    }
}
