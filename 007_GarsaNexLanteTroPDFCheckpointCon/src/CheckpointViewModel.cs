using System.Collections.ObjectModel;
using L = LoggerLibrary.ActionLogger;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Validation;
using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    public class CheckpointViewModel : NotificationObject
    {
        #region Overriden

        /// <summary>
        /// Overrides base ToString, return description 
        /// </summary>
        public override string ToString()
        {
            L.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointViewModel", "ToString", "Begin");
            L.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointViewModel", "ToString", "Finish");
            return Description;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Every argument is optional: the root and group nodes have no validator, only test leaves
        /// have one.
        /// </summary>
        public CheckpointViewModel(CheckpointViewModel parent = null, IValidator validator = null, StandardProfile profile = null
)
        {
            L.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointViewModel", "CheckpointViewModel", "Begin");
            Validator = validator;
            // Null when the validator does not implement IConfigurable; the property grid then
            // shows no bag.
            Configurable = validator != null ? validator as IConfigurable : null;
            Profile = profile;
            Parent = parent;
            Children = new ObservableCollection<CheckpointViewModel>();
            L.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointViewModel", "CheckpointViewModel", "Finish");
        }
        #endregion

        /// <summary>
        /// Gets or sets validator
        /// </summary>
        public IValidator Validator { get; private set; }

        /// <summary>
        /// Gets or sets configurable checkpoint
        /// </summary>
        public IConfigurable Configurable { get; private set; }

        /// <summary>
        /// Gets the profile 
        /// </summary>
        public StandardProfile Profile { get; private set; }

        /// <summary>
        /// Gets or set name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returns description if profile is set, name in other way
        /// </summary>
        public string Description { get { return (Profile == null) ? Name : Profile.Description; } }

        /// <summary>
        /// Gets list of children 
        /// </summary>
        public ObservableCollection<CheckpointViewModel> Children { get; private set; }

        /// <summary>
        /// Gets parent
        /// </summary>
        public CheckpointViewModel Parent { get; set; }
    }
}
