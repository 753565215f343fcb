/*
 * Asks for the login view to be shown with the given request.
 */
namespace DeepL.Models.Account
{
    public interface IRequestDisplayLogin
    {
        void ShowLogin(DisplayLoginRequest request);
    }
}
