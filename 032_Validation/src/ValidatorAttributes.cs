using System;

namespace Validation
{
    /// <summary>
    /// Marks a class as a validator, for the validator discovery in ValidationManager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ValidatorAttribute : Attribute
    {
    }

    /// <summary>
    /// The version of a validator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class VersionAttribute : Attribute
    {
        public string version;
    }

    /// <summary>
    /// The standards a validator is written for, for the validator discovery in ValidationManager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StandardsAttribute : Attribute
    {
        public Standards[] platform;
    }
}
