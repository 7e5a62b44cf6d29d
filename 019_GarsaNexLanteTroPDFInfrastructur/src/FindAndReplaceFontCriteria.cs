/*
 * Holds five independent flags for font attributes (style, color, size, name and subtype).
 * FindAndReplaceCriteria creates one in its constructor and exposes it as its Font property.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class FindAndReplaceFontCriteria : NotificationObject
    {
        /// <summary>
        /// Backing fields default to false, so a new instance has every flag off.
        /// </summary>
        private bool _style;
        private bool _color;
        private bool _size;
        private bool _name;
        private bool _subtype;

        /// <summary>
        /// Each setter raises PropertyChanged only when the flag actually flips, so assigning the
        /// same value twice notifies once.
        /// </summary>
        public bool Style
        {
            get
            {
                return _style;
            }
            set
            {
                if (value != _style)
                {
                    _style = value;
                    this.RaisePropertyChanged(() => Style);
                }
            }
        }
        public bool Color
        {
            get
            {
                return _color;
            }
            set
            {
                if (value != _color)
                {
                    _color = value;
                    this.RaisePropertyChanged(() => Color);
                }
            }
        }
        public bool Size
        {
            get
            {
                return _size;
            }
            set
            {
                if (value != _size)
                {
                    _size = value;
                    this.RaisePropertyChanged(() => Size);
                }
            }
        }
        public bool Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    this.RaisePropertyChanged(() => Name);
                }
            }
        }
        public bool Subtype
        {
            get
            {
                return _subtype;
            }
            set
            {
                if (value != _subtype)
                {
                    _subtype = value;
                    this.RaisePropertyChanged(() => Subtype);
                }
            }
        }
    }
}
