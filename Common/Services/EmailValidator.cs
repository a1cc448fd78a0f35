namespace Common.Services
{
    /// <summary>
    /// A plain address rule: no spaces, one @ with text before it, and a domain after it with a
    /// dot that has text on both sides.
    /// </summary>
    public class EmailValidator : IEmailValidator
    {
        public bool IsEmailValid(string email)
        {
            if (string.IsNullOrEmpty(email) || email.Contains(" "))
                return false;
            var parts = email.Split('@');
            if (parts.Length != 2 || parts[0].Length == 0)
                return false;
            var dot = parts[1].LastIndexOf('.');
            return dot > 0 && dot < parts[1].Length - 1;
        }
    }
}
