using System;

namespace Torvevik.Core.Common.Validation
{
    /// <summary>
    /// Marks a command that skips validation, so its handler checks its own input.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IgnoreValidationAttribute : Attribute
    {
    }
}
