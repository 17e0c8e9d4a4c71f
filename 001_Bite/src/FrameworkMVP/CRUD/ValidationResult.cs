/*
 * Holds one validation outcome: message, suggested value, popup flag, result type and the affected
 * property.
 */
namespace Bite.FrameworkMVP.CRUD
{
    public class ValidationResult
    {
        public string Message { get; set; }

        public string CorectValue { get; set; }

        public bool ShowPopup { get; set; }

        public ResultType ResultType { get; set; }

        public string PropertyName { get; set; }
    }
}
