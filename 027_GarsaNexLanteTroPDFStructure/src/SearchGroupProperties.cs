/*
 * Node of a search condition tree. Each group holds its own property conditions and nested groups,
 * combined by a logical operation that starts as AND, and keeps a link to its parent group.
 * IsEmpty looks only at named conditions to decide whether a group contributes anything.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class SearchGroupProperties : NotificationObject
    {
        public SearchGroupProperties(SearchGroupProperties parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "SearchGroupProperties", "Begin");
            Properties = new ObservableCollection<SearchProperties>();
            Groups = new ObservableCollection<SearchGroupProperties>();

            Parent = parent;
            LogicalOperation = LogicalOperationType.AND;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "SearchGroupProperties", "Finish");
        }

        private LogicalOperationType logicalOperation;

        public LogicalOperationType LogicalOperation
        {
            get
            {
                return logicalOperation;
            }
            set
            {
                logicalOperation = value;
                RaisePropertyChanged(()=>LogicalOperation);
            }
        }

        public SearchGroupProperties Parent { get; private set; }

        public ObservableCollection<SearchProperties> Properties { get; set; }

        public ObservableCollection<SearchGroupProperties> Groups { get; set; }

        /// <summary>
        /// Rows whose PropertyName is null, empty or whitespace are ignored, so a freshly added
        /// blank row does not make the group non-empty.
        /// </summary>
        private int PropertiesCount()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "PropertiesCount", "Begin");
            var temp = Properties.Count(p => !string.IsNullOrWhiteSpace(p.PropertyName));
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "PropertiesCount", "Finish");
            return temp;
        }

        private int GroupsCount()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "GroupsCount", "Begin");
            // Counts child groups that have at least one named property. The check goes one level
            // down only, so a child that holds only further nested groups counts as zero.
            var temp = Groups.Count(g => g.PropertiesCount() > 0);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "GroupsCount", "Finish");
            return temp;
        }

        public bool IsEmpty
        {
            get
            {
                return PropertiesCount() == 0 && GroupsCount() == 0;
            }
        }

        /// <summary>
        /// Empties the existing collections instead of replacing them, so bound views see the
        /// removals; Parent and LogicalOperation stay as they are.
        /// </summary>
        internal void Clear()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "Clear", "Begin");
            Properties.Clear();
            Groups.Clear();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchGroupProperties", "Clear", "Finish");
        }

        /// <summary>
        /// After this, Properties and Groups are null, so IsEmpty and Clear throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            Groups = null;
            Properties = null;
            Parent = null;
        }
    }
}
