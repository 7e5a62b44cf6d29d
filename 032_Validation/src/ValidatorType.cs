/*
 * Numbers the three validator kinds from 1, leaving the default 0 unnamed.
 */
using System.Xml.Serialization;

namespace Validation
{
    /// <summary>
    /// Validator type.
    /// </summary>
    public enum ValidatorType
    {
        STRUCTURAL = 1,

        ACCESSIBILITY = 2,

        SHARED = 3
    }
}
