/*
 * Marker for login inputs: credentials, an SSO domain or a stored user.
 */
namespace DeepL.Models.Account
{
    public interface ILoginInput
    {

    }
}
