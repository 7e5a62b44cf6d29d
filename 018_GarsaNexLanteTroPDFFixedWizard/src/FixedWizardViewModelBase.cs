using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// One step of the fix wizard. Every step fills the FixElement the wizard shares between its
    /// steps; the wizard moves on only while the current step is valid.
    /// </summary>
    public abstract class FixedWizardViewModelBase : NotificationObject
    {
        protected FixedWizardViewModelBase(FixElement element)
        {
            FixElement = element;
        }

        public FixElement FixElement { get; private set; }

        /// <summary>The step's title shown above it.</summary>
        public virtual string DisplayName
        {
            get { return string.Empty; }
        }

        internal abstract bool IsValid();
    }
}
