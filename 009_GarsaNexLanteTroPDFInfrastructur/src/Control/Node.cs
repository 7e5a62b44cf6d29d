using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Control {

    /// <summary>
    /// Provides logical node representation of an appropriate structure element.
    /// </summary>
    public class Node : NotificationObject {

        #region Private Members

        private string _title;
        private bool _isSelected;

        #endregion

        /// <summary>
        /// Initializes a new instance of the Node class.
        /// </summary>
        /// <param name="title">The title for Node.</param>
        public Node(string title) {

            // Setting Title through the property raises PropertyChanged during construction too.
            Title = title;
        }

        /// <summary>
        /// Gets or sets the node element title.
        /// </summary>
        public string Title {
            get {
                return _title;
            }
            set {

                _title = value;
                // This is raised on every assignment, even when the title is unchanged.
                RaisePropertyChanged( () => Title );
            }
        }

        /// <summary>
        /// Gets or sets a value that represents the IsSelected state of the node.
        /// </summary>
        public bool IsSelected {
            get {
                return _isSelected;
            }
            set {

                _isSelected = value;
                // This is raised on every assignment, even when the state is unchanged.
                RaisePropertyChanged( () => IsSelected );
            }
        }

        /// <summary>
        /// Overrides the ToString method and returns a new value.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Title is not used here, so every node renders as the same fixed text through
            // ToString.
            return "FilterBy";
        }
    }
}
