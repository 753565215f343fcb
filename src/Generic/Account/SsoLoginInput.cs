/*
 * Immutable SSO login input holding only the domain, for example new SsoLoginInput("acme.com").
 */
namespace DeepL.Models.Account
{
    public class SsoLoginInput : ISsoLoginInput
    {
        #region Constructors

        public SsoLoginInput(string domain)
        {
            Domain = domain;
        }

        #endregion

        #region Domain

        public string Domain { get; }

        #endregion
    }
}
