/*
 * Builds a failed command result holding one ValidationError for the named property, with the
 * message and optional custom state; the command itself only selects the extension and is never
 * read.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Mobile.Core.Extensions
{
    public static class CommandExtensions
    {
        public static CommandResultBase HasError<T>(this T command, string propertyName, string errorMessage, object customState = null) where T: ICommandInstance
        {
            return new CommandResultBase
                   {Errors = new List<ValidationError> {{new ValidationError(propertyName, errorMessage, null, customState)}}};
        }
    }
}
