/*
 * Bindable tree node holding a title and a selection flag. Each setter stores the value and then
 * raises PropertyChanged through the NotificationObject base, so bound views refresh. The
 * notification fires even when the new value equals the old one, so assigning the same title twice
 * still triggers two updates. The constructor assigns Title through its setter rather than the
 * field, so the constructor raises one change notification too.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Control
{

    public class Node : NotificationObject

    {
        #region Private members

        private string _title;
        private bool _isSelected;

        #endregion

        #region Public Properties

        /// <summary>
        /// Title of Tree Node
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// A bool value inficating if node is selected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        #endregion


        #region ConstructorSection

        /// <summary>
        /// constructor
        /// </summary>
        public Node(string title)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"Node", @"Node", @"Begin");
            Title = title;
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"Node", @"Node", @"Finish");
        } 
        #endregion
    }
}
