/*
 * Carries a validation result with an optional message and title, and converts implicitly to bool
 * so callers can test it directly.
 */
namespace AufgabenLibrary
{
    public class Validation
    {
        public bool IsValid { get; }
        public string MessageTitle { get; }
        public string Message { get; }

        public Validation(bool isValid)
        {
            IsValid = isValid;
            // Empty strings rather than null are stored here.
            Message = string.Empty;
            MessageTitle = string.Empty;
        }

        public Validation(bool isValid, string message, string messageTitle)
        {
            IsValid = isValid;
            Message = message;
            MessageTitle = messageTitle;
        }

        public static implicit operator bool(Validation validation)
        {
            // A null Validation throws NullReferenceException at this conversion.
            return validation.IsValid;
        }
    }
}
