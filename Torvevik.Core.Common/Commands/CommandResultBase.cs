using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Common.Validation;

namespace Torvevik.Core.Common.Commands
{
    /// <summary>
    /// The outcome of a command: the validation errors it collected. It also travels as JSON in
    /// API answers, so HasErrors is computed from Errors rather than stored.
    /// </summary>
    public class CommandResultBase
    {
        public CommandResultBase()
        {
            Errors = new List<ValidationError>();
        }

        public List<ValidationError> Errors { get; set; }

        public bool HasErrors
        {
            get { return Errors != null && Errors.Any(); }
        }

        /// <summary>
        /// A typed result carrying this result's errors.
        /// </summary>
        public CommandResultBase<T> ConvertTo<T>()
        {
            return new CommandResultBase<T> { Errors = Errors };
        }
    }

    public class CommandResultBase<TResult> : CommandResultBase
    {
        public TResult Result { get; set; }
    }
}
