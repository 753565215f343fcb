/*
 * Which login view to show, following the kind of the last login.
 */
namespace DeepL.Models.Account
{
    public enum LoginPage
    {
        UsernamePassword,
        Sso
    }
}
