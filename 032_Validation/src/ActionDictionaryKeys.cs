
/*
 * Declares a public class in the Validation namespace with no members.
 */
namespace Validation
{
    public class ActionDictionaryKeys
    {
    }
}
