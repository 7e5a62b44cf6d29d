/*
 * Tree node contract for a standard profile: it pairs a validator and a profile with an editable
 * name, and inherits parent, children and selection members.
 */
using Validation;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    public interface IStandardViewModel : IMultipleSelection<IStandardViewModel>
    {
        IValidator Validator { get; }
        StandardProfile Profile { get; }
        string Name { get; set; }
        MultipleSelection<IStandardViewModel> MultipleSelectionService { get; }
    }
}
