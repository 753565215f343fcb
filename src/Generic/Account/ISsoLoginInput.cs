/*
 * Login input naming the SSO domain, for example acme.com.
 */
namespace DeepL.Models.Account
{
    public interface ISsoLoginInput : ILoginInput
    {
        string Domain { get; }
    }
}
