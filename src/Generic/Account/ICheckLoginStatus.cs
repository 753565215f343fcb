/*
 * Takes a reported login state and its logout reason, possibly empty.
 */
namespace DeepL.Models.Account
{
    public interface ICheckLoginStatus
    {
        void CheckLoginStatus(bool isLoggedIn, string logoutReason);
    }
}
