using System.Collections;

namespace Validation
{
    /// <summary>
    /// A CMap stream, read into a table of its settings.
    /// </summary>
    public interface ICMap
    {
    }

    /// <summary>
    /// Base of the CMap readers: the encoded stream text and the settings read from it.
    /// </summary>
    internal abstract class CMap : ICMap
    {
        protected string _cmapString;
        protected Hashtable _hash = new Hashtable();
    }
}
