/*
 * Signed-in password account with e-mail, session token and keep-login flag. It is immutable, so a
 * renewal yields a new instance with a new token.
 */
namespace DeepL.Models.Account
{
    public class UserOrdinary : UserBase, IUserWithIdentity
    {
        #region Constructors

        public UserOrdinary(string eMail, string token, bool keepLogin)
        {
            EMail = eMail;
            Token = token;
            KeepLogin = keepLogin;
        }

        #endregion

        #region Identity

        public string EMail { get; }

        public string Token { get; }

        public bool KeepLogin { get; }

        #endregion
    }
}
