/*
 * Immutable e-mail, password and keep-login flag for one password login attempt; unlike the user
 * classes, it is not an IUser.
 */
namespace DeepL.Models.Account
{
    public class UserLogin : ILoginInput
    {
        #region Constructors

        public UserLogin(string eMail, string password, bool keepLogin)
        {
            EMail = eMail;
            Password = password;
            KeepLogin = keepLogin;
        }

        #endregion

        #region Credentials

        public string EMail { get; }

        public string Password { get; }

        public bool KeepLogin { get; }

        #endregion
    }
}
