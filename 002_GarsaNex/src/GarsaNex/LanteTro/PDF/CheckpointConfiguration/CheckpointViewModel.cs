/*
 * Represents one node of a checkpoint tree for display. Each node may wrap a validator and a
 * standard profile, and it keeps its parent and an observable list of children. When a profile is
 * present, the node shows the profile's description; otherwise it shows its Name.
 */
using System.Collections.ObjectModel;
using Validation;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    public class CheckpointViewModel : Microsoft.Practices.Prism.ViewModel.NotificationObject
    {
        public override string ToString()
        {
            ActionLogger.GetInstance.Log("CheckpointConfiguration", "CheckpointViewModel", "ToString", "Begin");
            ActionLogger.GetInstance.Log("CheckpointConfiguration", "CheckpointViewModel", "ToString", "Finish");
            return Description;
        }

        /// <summary>
        /// Every argument may be null. Children starts empty, and the constructor does not add this
        /// node to the parent's Children, so callers must link both directions themselves.
        /// </summary>
        public CheckpointViewModel(CheckpointViewModel parent = null, IValidator validator = null, StandardProfile profile = null)
        {
            ActionLogger.GetInstance.Log("CheckpointConfiguration", "CheckpointViewModel", "CheckpointViewModel", "Begin");
            Validator = validator;
            // The as cast leaves Configurable null when the validator is null or does not
            // implement IConfigurable.
            Configurable = validator as IConfigurable;
            Profile = profile;
            Parent = parent;
            Children = new ObservableCollection<CheckpointViewModel>();
            ActionLogger.GetInstance.Log("CheckpointConfiguration", "CheckpointViewModel", "CheckpointViewModel", "Finish");
        }

        public IValidator		Validator { get; private set; }
		public IConfigurable	Configurable { get; private set; }
		public StandardProfile	Profile { get; private set; }

		public string Name { get; set; }
		public string Description
		{
			get
			{
				// With no profile and Name "X", the result is "X"; with a profile, the profile's
				// Description is used even if Name is set.
				if (Profile == null)
					return Name;
				return Profile.Description;
			}
		}

		public ObservableCollection<CheckpointViewModel> Children { get; private set; }

		public CheckpointViewModel Parent { get; set; }
	}
}
