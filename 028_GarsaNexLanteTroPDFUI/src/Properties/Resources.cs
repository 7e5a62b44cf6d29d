namespace GarsaNex.LanteTro.PDF.UI.Properties
{
    /// <summary>
    /// Strongly typed access to the shell's resources (Resources.resx); the checker's shell reads
    /// them too.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GarsaNex.LanteTro.PDF.UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>The default highlight colour, a name ColorConverter reads.</summary>
        public static string SkyBlue
        {
            get { return ResourceManager.GetString("SkyBlue"); }
        }
    }
}
