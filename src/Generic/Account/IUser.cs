/*
 * Any user state; IsLoggedIn tells identities apart from all other states.
 */
namespace DeepL.Models.Account
{
    public interface IUser
    {
        bool IsLoggedIn { get; }
    }
}
