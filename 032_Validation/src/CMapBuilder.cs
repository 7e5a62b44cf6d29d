/*
 * Factory for IEncodingCMap: it hands the Base64 CMap string to EncodingCMap, whose constructor
 * decodes and parses it straight away.
 */
using LoggerLibrary;
namespace Validation
{
	internal class CMapBuilder
	{
		public static IEncodingCMap Build(string cmapString)
		{
			ActionLogger.GetInstance.Log("Validation","CMapBuilder", "Build","Begin");
			EncodingCMap cmap=new EncodingCMap(cmapString);
			ActionLogger.GetInstance.Log("Validation","CMapBuilder", "Build","Finish");
			return cmap;
		}
	}
}
