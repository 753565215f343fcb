/*
 * Password-login result for an account that must move to SSO: not logged in, it carries the e-mail
 * and domain for the migration request.
 */
namespace DeepL.Models.Account
{
    public class UserToMigrateToSso : UserBase
    {
        #region Constructors

        public UserToMigrateToSso(string eMail, string domain)
        {
            EMail = eMail;
            Domain = domain;
        }

        #endregion

        #region Migration

        public string EMail { get; }

        public string Domain { get; }

        #endregion
    }
}
