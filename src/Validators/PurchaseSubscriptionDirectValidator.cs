namespace ObleVel.Validators
{
    public class ValidationResult
    {
        public bool success;
    }

    /// <summary>
    /// Checks card details before they are sent: the number is 13 to 19 digits, the month 1 to 12,
    /// the expiry not past, and the CVC 3 or 4 digits.
    /// </summary>
    public class PurchaseSubscriptionDirectValidator
    {
        bool valid;

        public void Validate(string number, string month, string year, string cvc)
        {
            number = number?.Replace(" ", "") ?? "";
            bool digits(string text, int min, int max) => text != null && text.Length >= min && text.Length <= max && text.All(char.IsAsciiDigit);

            valid = digits(number, 13, 19)
                && digits(month, 1, 2) && int.Parse(month) is >= 1 and <= 12
                && digits(year, 2, 4) && (year.Length == 2 ? 2000 + int.Parse(year) : int.Parse(year)) is int fullYear
                && (fullYear > DateTime.Now.Year || (fullYear == DateTime.Now.Year && int.Parse(month) >= DateTime.Now.Month))
                && digits(cvc, 3, 4);
        }

        public ValidationResult ValidateErrorInfo() => new ValidationResult { success = valid };
    }
}
