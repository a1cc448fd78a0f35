/*
 * Checks the form of an e-mail address; EmailValidator applies the rule.
 */
namespace Common.Services
{
    public interface IEmailValidator
    {
        bool IsEmailValid(string email);
    }
}
