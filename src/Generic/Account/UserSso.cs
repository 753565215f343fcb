/*
 * Signed-in SSO user with a token and keep-login flag but no e-mail, so its login-page requests in
 * the tests carry no e-mail.
 */
namespace DeepL.Models.Account
{
    public class UserSso : UserBase, IUserWithIdentity
    {
        #region Constructors

        public UserSso(string token, bool keepLogin)
        {
            Token = token;
            KeepLogin = keepLogin;
        }

        #endregion

        #region Identity

        public string Token { get; }

        public bool KeepLogin { get; }

        #endregion
    }
}
