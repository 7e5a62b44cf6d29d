/*
 * Root node of the tag tree view model, wrapping a StructureRoot, plus a static factory that picks
 * a view model class for a structure element. The root has a fixed caption, tooltip and cached
 * icon, reports no parent, and exposes the root's children as StructureElements. _modelElement is
 * set only through the StructureElement setter, which accepts only a StructureRoot. The
 * constructor therefore registers this node as CurrentTagRoot and on the document only if that
 * setter already ran. CreateViewModel maps element types to view models and returns null for
 * anything it does not match.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Structure
{
   public class TagsRootViewModel : StructureElementAbstractViewModel
   {
      StructureRoot _modelElement;

      /// <summary>
      /// "collapse" appears only when the node is not expanded and Children is non-null with at
      /// least one item.
      /// </summary>
      public override string ToString()
      {
         return string.Format("Tags root {0}",
            IsExpanded || Children is null || Children != null && Children.Count == 0 ? string.Empty : "collapse");
      }

      public static TagsRootViewModel CurrentTagRoot { get; set; }

      public TagsRootViewModel(IStructureElement modelElement, IEventAggregator eventAggregator) : base(modelElement,
         null, eventAggregator)
      {
         // This is true only if the StructureElement setter already accepted a StructureRoot
         // before this body runs.
         if (_modelElement is object)
         {
            _modelElement.ViewModel = this;
            CurrentTagRoot = this;
            PDFDocument document = DocumentFactory.GetDocument();
            if (document is object)
            {
               document.CurrentTagRootViewModel = this;
            }
         }
      }

      /// <summary>
      /// The root never has a parent; assignments are ignored.
      /// </summary>
      public override IStructureViewModel Parent
      {
         get => null;
         set
         {
         }
      }

      /// <summary>
      /// Returns the model's own Children collection when there is a model, otherwise a new empty
      /// collection; the setter discards values.
      /// </summary>
      public ObservableCollection<IStructureElement> StructureElements
      {
         get
         {
            var list = new ObservableCollection<IStructureElement>();
            if (StructureElement is object)
            {
               list = StructureElement.Children;
            }

            return list;
         }
         set
         {
         }
      }

      public override string Caption
      {
         get => PDF.SataLiteResources.UI.Tags;
         set
         {
         }
      }

      public override string ToolTip => PDF.SataLiteResources.UI.Tags;

      public override ImageSource Image
      {
         get
         {
            // The dictionary is created on first use, and each path's bitmap is loaded once and
            // reused.
            if (_image is null)
            {
               _image = new Dictionary<string, BitmapImage>();
            }

            var path = @"../images/Tag.png";
            if (!_image.Keys.Contains(path))
            {
               _image[path] = new BitmapImage(new System.Uri(path, System.UriKind.RelativeOrAbsolute));
            }

            return _image[path];
         }
      }

      public override IStructureElement StructureElement
      {
         get => _modelElement;
         set
         {
            // Values that are not a StructureRoot are ignored silently, and setting the same root
            // raises no notification.
            if (_modelElement != value && value is StructureRoot root)
            {
               _modelElement = root;
               RaisePropertyChanged(() => StructureElement);
            }
         }
      }

      /// <summary>
      /// The order of checks matters. TableHeaderElement is tested inside RoleMappedElement, and
      /// TextRunElement before the general BasicElement case. A StructureElement that is neither
      /// role-mapped nor text gets null, as does an element of neither base type.
      /// </summary>
      internal static IStructureViewModel CreateViewModel(IStructureElement element, IStructureViewModel parent)
      {
         IStructureViewModel model = null;
         if (model is null)
         {
            if (element is StructureElement)
            {
               if (element is RoleMappedElement)
               {
                  if (element is TableHeaderElement)
                     model = new TableHeaderCellViewModel(element, parent);
                  else
                     model = new StructureElementViewModel(element, parent);
               }
               else if (element is TextElement)
               {
                  model = new TextViewModel(element, parent);
               }
            }
            else if (element is BasicElement)
            {
               if (element is TextRunElement)
                  model = new TextRunViewModel(element, parent);
               else
                  model = new BasicElementViewModel(element, parent);
            }

            if (model is object)
            {
               // The element is assigned again through the new model's setter after construction.
               model.StructureElement = element;
            }
         }

         return model;
      }
   }
}
