/*
 * Simple font that adds four string entries to SimpleFont's data: character procedures, bounding
 * box, matrix and resources. All four start null, and the setters store their arguments unchanged.
 */
using CyviDor.Model.Impl.Common;
namespace CyviDor.Model.Impl.Obj
{
	internal class Type3Font : SimpleFont, IType3Font, ISimpleFont, IFont, IModelElement
	{
		/// <summary>
		/// Kept as raw strings, so any structure inside them is left to the code that reads them.
		/// </summary>
		private string _charProcs = null;

		private string _fontBBox = null;

		private string _fontMatrix = null;

		private string _resources = null;

		public Type3Font(IInternalModel model)
			: base(model)
		{
		}

		public string GetCharProcs()
		{
			return _charProcs;
		}

		public string GetFontBBox()
		{
			return _fontBBox;
		}

		public string GetFontMatrix()
		{
			return _fontMatrix;
		}

		public string GetResources()
		{
			return _resources;
		}

		public void SetCharProcs(string charProcs)
		{
			_charProcs = charProcs;
		}

		public void SetFontBBox(string fontBBox)
		{
			_fontBBox = fontBBox;
		}

		public void SetFontMatrix(string fontMatrix)
		{
			_fontMatrix = fontMatrix;
		}

		public void SetResources(string resources)
		{
			_resources = resources;
		}
	}
}
