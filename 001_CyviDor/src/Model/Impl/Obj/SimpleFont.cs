/*
 * Abstract base that adds first-character, last-character and width values to Font. Each value
 * starts null, meaning unset, and the getters return what the setters last stored.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
namespace CyviDor.Model.Impl.Obj
{
	public abstract class SimpleFont : Font, ISimpleFont, IFont, IModelElement
	{
		protected int? _firstChar = null;

		protected int? _lastChar = null;

		protected int?[] _widths = null;

		protected SimpleFont(IInternalModel model)
			: base(model)
		{
		}

		public int? GetFirstChar()
		{
			return _firstChar;
		}

		public int? GetLastChar()
		{
			return _lastChar;
		}

		public int?[] GetWidths()
		{
			return _widths;
		}

		public void SetFirstChar(int? firstChar)
		{
			_firstChar = firstChar;
		}

		public void SetLastChar(int? lastChar)
		{
			_lastChar = lastChar;
		}

		/// <summary>
		/// Stores the array reference itself, so later changes the caller makes to that array show
		/// through GetWidths.
		/// </summary>
		public void SetWidths(int?[] widths)
		{
			_widths = widths;
		}
	}
}
