namespace Torvevik.Core.Common.Validation
{
    /// <summary>
    /// One failed rule on a command property. The parameterless constructor lets it be read back
    /// from JSON.
    /// </summary>
    public class ValidationError
    {
        public ValidationError()
        {
        }

        public ValidationError(string propertyName, string errorMessage, object attemptedValue, object customState)
        {
            PropertyName = propertyName;
            ErrorMessage = errorMessage;
            AttemptedValue = attemptedValue;
            CustomState = customState;
        }

        public string PropertyName { get; set; }
        public string ErrorMessage { get; set; }
        public object AttemptedValue { get; set; }
        public object CustomState { get; set; }
    }
}
