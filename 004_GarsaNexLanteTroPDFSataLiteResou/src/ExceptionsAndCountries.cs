using System.Resources;

// Resource classes that Infrastructure reads and that had no Designer file; their .resx files sit
// beside this file and are embedded under these base names.
namespace GarsaNex.LanteTro.PDF.SataLiteResources
{
    public class Exceptions
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("GarsaNex.LanteTro.PDF.SataLiteResources.Exceptions", typeof(Exceptions).Assembly));

        public static string NOTCONVERTBACK => ResourceManager.GetString("NOTCONVERTBACK");

        public static string SelectionTypeConvertException => ResourceManager.GetString("SelectionTypeConvertException");

        public static string EmptyTypeException => ResourceManager.GetString("EmptyTypeException");
    }

    /// <summary>
    /// Country codes offered for a document; read only as a whole resource set.
    /// </summary>
    public class Countries
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("GarsaNex.LanteTro.PDF.SataLiteResources.Countries", typeof(Countries).Assembly));
    }
}
