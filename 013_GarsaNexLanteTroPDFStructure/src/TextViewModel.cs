/*
 * View model for a text element in the tag tree, wrapping a TextElement and following its changes.
 * The StructureElement setter moves the PropertyChanged subscription from the old element to the
 * new one. ModelElementPropertyChanged then turns Text and Children changes into a Caption
 * notification and Type changes into a ToolTip notification, and always forwards the original
 * name. Caption builds a one-line preview cut to about 50 characters; setting it throws.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Structure
{
   public class TextViewModel : StructureElementAbstractViewModel
   {
      TextElement _modelElement;

      public override string ToString()
      {
         // "collapse" appears only when the node is not expanded and the text is not blank.
         return string.Format("{0} TextView {1}", string.IsNullOrEmpty(Caption) ? string.Empty : Caption,
            IsExpanded || string.IsNullOrWhiteSpace(_modelElement.Text) ? string.Empty : "collapse");
      }

      /// <summary>
      /// The base receives no event aggregator for text nodes.
      /// </summary>
      public TextViewModel(IStructureElement modelElement, IStructureViewModel parent) : base(
         modelElement, parent, null)
      {
         StructureElement = modelElement as TextElement;
         // Links the model back to this view model; this needs the setter to have accepted a
         // TextElement.
         _modelElement.ViewModel = this;
      }

      public override string Caption
      {
         get
         {
            // Blank text shows "..."; tabs, line breaks and the paragraph separator U+2029 each
            // become a space.
            var caption = string.IsNullOrWhiteSpace(_modelElement.Text)
               ? "..."
               : Regex.Replace(_modelElement.Text, @"\t|\n|\r|\u2029", @" ");
            // Long captions are cut back to the last space within the first 50 characters, and "
            // ..." is added. If that space is at index 44, the result has 48 characters; with no
            // space, it has 54.
            if (caption.Length > 50)
            {
               caption = caption.Substring(0, 50);
               var index = caption.LastIndexOf(" ");
               if (index > -1)
                  caption = caption.Substring(0, index);
               caption = caption + " ...";
            }

            return caption;
         }
         set
         {
            throw new System.InvalidOperationException();
         }
      }

      public override string ToolTip => _modelElement.Type;


      public override ImageSource Image
      {
         get
         {
            if (_image is null)
            {
               _image = new Dictionary<string, BitmapImage>();
            }

            var path = @"../Images/Textelement.png";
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
            if (_modelElement != value && value is TextElement)
            {
               // Stops listening to the previous element so it no longer raises notifications
               // here.
               if (_modelElement is object)
                  _modelElement.PropertyChanged -= ModelElementPropertyChanged;

               _modelElement = value as TextElement;

               // Removing the handler before adding it keeps a single subscription, even if this
               // element was already hooked.
               _modelElement.PropertyChanged -= ModelElementPropertyChanged;
               _modelElement.PropertyChanged += ModelElementPropertyChanged;

               RaisePropertyChanged(() => StructureElement);
            }
         }
      }

      void ModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "Text" || e.PropertyName == "Children")
         {
            RaisePropertyChanged(() => Caption);
         }
         else if (e.PropertyName == "Type")
         {
            RaisePropertyChanged(() => ToolTip);
         }

         // The raw name is always forwarded too, so a Text change raises both Caption and Text.
         RaisePropertyChanged(e.PropertyName);
      }
   }
}
