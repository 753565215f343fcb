/*
 * Logged-in user with a session token, also usable as login input.
 */
namespace DeepL.Models.Account
{
    public interface IUserWithIdentity : IUser, ILoginInput
    {
        bool KeepLogin { get; }

        string Token { get; }
    }
}
