using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.RoleMap
{
    using RoleMap = GarsaNex.LanteTro.PDF.Infrastructure.RoleMap;

    /// <summary>
    /// RoleMap View model
    /// </summary>
    [Export(typeof(IRoleMapViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RoleMapViewModel : NotificationObject, IRoleMapViewModel, IDisposable
    {
        /// <summary>
        /// PDF Document
        /// </summary>
        private PDFDocument document;

        /// <summary>
        /// List of role map tags
        /// </summary>
        private List<IStructureViewModel> roleMapTags;

        /// <summary>
        /// List of element types
        /// </summary>
        private List<string> types;

        /// <summary>
        /// Default constructor
        /// </summary>
        public RoleMapViewModel()
        {
            // The document is read once here. The grid binds to the document's own collection, so
            // grid edits change the entries the view's checks read. Without a document the grid
            // stays empty.
            document = DocumentFactory.GetDocument();

            if (document != null)
                GetRoleMaps = document.RoleMaps;

            // The event also carries other panels' region names, so the handler filters on the
            // name.
            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);
        }

        /// <summary>
        /// Get role maps
        /// </summary>
        public ObservableCollection<RoleMap> GetRoleMaps { get; private set; }

        /// <summary>
        /// object for selected items
        /// </summary>
        private ObservableCollection<RoleMap> selectedItems = new ObservableCollection<RoleMap>();

        /// <summary>
        /// Get the selected items
        /// </summary>
        public ObservableCollection<RoleMap> SelectedItems
        {
            get { return this.selectedItems; }
        }

        /// <summary>
        /// STore ddl element type list
        /// </summary>
        public ObservableCollection<string> DDLElementType
        {
            get
            {
                // The list is rebuilt on every read, but no change notification is raised, so it
                // refreshes only when a binding reads it again.
                return GetElementsType();
            }
        }

        /// <summary>
        /// Get all the standard role map tags
        /// </summary>
        /// <returns></returns>
        private static List<IStructureViewModel> GetRoleMapsTags(IStructureViewModel tags, List<string> elementTypes)
        {
            var retList = new List<IStructureViewModel>();

            // Recursion descends only through RoleMappedElement nodes. Any other node ends its
            // branch, children included, and tags match by exact caption.
            if (tags.StructureElement is RoleMappedElement)
            {
                if (elementTypes.Contains(tags.Caption))
                    retList.Add(tags);

                if (tags.Children != null)
                    tags.Children.ToList().ForEach(tag =>
                    {
                        retList.AddRange(GetRoleMapsTags(tag, elementTypes));
                    });
            }

            return retList;
        }

        /// <summary>
        /// Focus on the role map grid when its region is requested
        /// </summary>
        /// <param name="regionName"></param>
        public void FocusOnTextControl(string regionName)
        {
            if (regionName == "RoleMapRegion")
                RoleMapView.GetInstance.FocusOnControl();
        }


        /// <summary>
        /// Gets the standard element types and the custom types mentioned in the Role Map
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<string> GetElementsType()
        {
            var _elementTypes = new List<string>();

            foreach (var _markupType in RoleMappedElement.GetStandardTypeNames())
            {
                _elementTypes.Add(_markupType);
            }
            // Each From name is appended as is, whether blank, repeated or equal to a standard
            // name, so custom names can also be chosen as targets.
            if (DocumentFactory.GetDocument() !=null && DocumentFactory.GetDocument().RoleMaps != null && DocumentFactory.GetDocument().RoleMaps.Count>0)
                foreach (var item in DocumentFactory.GetDocument().RoleMaps)
                {
                    _elementTypes.Add(item.From);
                }
            // The sort uses the default culture-sensitive string comparison.
            _elementTypes.Sort();
           
            return new ObservableCollection<string>(_elementTypes);
        }

        public void Dispose()
        {
           
        }
    }
}
