/*
 * Root user state, logged in exactly when the instance also implements IUserWithIdentity.
 */
namespace DeepL.Models.Account
{
    public abstract class UserBase : IUser
    {
        #region IsLoggedIn

        public bool IsLoggedIn => this is IUserWithIdentity;

        #endregion
    }
}
