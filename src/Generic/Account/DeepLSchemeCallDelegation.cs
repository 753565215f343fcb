/*
 * Hands URLs parsed from the application's custom scheme on to the SSO login.
 */
namespace DeepL.Models.Account
{
    internal class DeepLSchemeCallDelegation : IDeepLSchemeCallDelegation
    {
        #region Constructors

        public DeepLSchemeCallDelegation(ISsoLogin ssoLogin)
        {
            this.ssoLogin = ssoLogin;
        }

        #endregion

        #region Call
        public void Delegate(IDeepLSchemeUrlBase deepLSchemeUrlBase)
        {
            // Only the valid kind reaches the SSO callback; invalid URLs and any other kind are
            // dropped without a log line.
            if (deepLSchemeUrlBase is IDeepLSchemeUrlValid deepLSchemeUrlValid)
            {
                ssoLogin.DeepLSchemeCallback(deepLSchemeUrlValid);
            }
        }

        #endregion

        #region Fields

        private readonly ISsoLogin ssoLogin;

        #endregion
    }
}
