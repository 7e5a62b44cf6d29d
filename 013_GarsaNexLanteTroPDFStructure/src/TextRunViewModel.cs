/*
 * View model for a text-run leaf in the tag tree, wrapping a TextRunElement. Caption shows the
 * run's text on one line, LogicalText gives the raw text, and IsFontContent tells whether the run
 * holds visible characters. SelectedText is a notifying string that this class itself never reads.
 * The StructureElement setter accepts only TextRunElement values, so the text members work from
 * the last run it accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Structure
{
   public class TextRunViewModel : BasicElementViewModel
   {
      TextRunElement _element;

      public override string ToString()
      {
         // An empty caption gives " textrun" with a leading space.
         return string.Format("{0} textrun", string.IsNullOrEmpty(Caption) ? string.Empty : Caption);
      }

      public TextRunViewModel(IStructureElement element, IStructureViewModel parent) : base(element, parent)
      {
         // An element that is not a TextRunElement becomes null here, and the setter ignores null.
         StructureElement = element as TextRunElement;
      }

      public override string Caption
      {
         get
         {
            // Whitespace-only text gives an empty caption. Each tab, CR or LF becomes one space,
            // so "a\tb\r\n" gives "a b  ".
            if (!string.IsNullOrWhiteSpace(_element.Text))
            {
               return Regex.Replace(_element.Text, @"\t|\n|\r", @" ");
            }

            return string.Empty;
         }

         set { }
      }

      string index;

      public string SelectedText
      {
         get => index;

         set
         {
            index = value;
            RaisePropertyChanged(() => SelectedText);
         }
      }

      public override string ToolTip => _element.Type.ToString();

      public override ImageSource Image
      {
         get
         {
            if (_image is null)
            {
               _image = new Dictionary<string, BitmapImage>();
            }

            var path = @"../Images/Textrun.png";
            if (!_image.Keys.Contains(path))
            {
               _image[path] = new BitmapImage(new System.Uri(path, System.UriKind.RelativeOrAbsolute));
            }

            return _image[path];
         }
      }

      public override IStructureElement StructureElement
      {
         get => _element;
         set
         {
            if (_element != value && value is TextRunElement)
            {
               _element = value as TextRunElement;
               RaisePropertyChanged(() => StructureElement);
            }
         }
      }

      public override string LogicalText
      {
         get
         {
            // Null when there is no element; null Text becomes an empty string.
            string text = null;
            if (_element is object)
            {
               text = _element.Text ?? string.Empty;
            }

            return text;
         }
      }

      /// <summary>
      /// Every text run counts as having logical text, even when it is empty.
      /// </summary>
      public override bool HasLogicalText => true;

      public bool IsFontContent()
      {
         bool ok = false;
         if (_element is object)
         {
            // "x" gives true, while " ", "\n" and null give false.
            ok = !string.IsNullOrWhiteSpace(_element.Text) && _element.Text != "\n" && _element.Text != "\r";
         }

         return ok;
      }
   }
}
