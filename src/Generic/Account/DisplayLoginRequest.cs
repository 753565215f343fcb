/*
 * Immutable request naming which login page to show, with an optional message, e-mail and domain
 * that default to empty strings.
 */
namespace DeepL.Models.Account
{
    public sealed class DisplayLoginRequest
    {
        public LoginPage LoginPage { get; }
        public string Message { get; }
        public string EMail { get; }
        public string Domain { get; }

        public DisplayLoginRequest(LoginPage loginPage, string message = "", string eMail = "", string domain = "")
        {
            LoginPage = loginPage;
            Message = message;
            EMail = eMail;
            Domain = domain;
        }

        /// <summary>
        /// Shared instance for the plain username and password page, with nothing prefilled.
        /// </summary>
        public static readonly DisplayLoginRequest UsernameAndPassword = new DisplayLoginRequest(LoginPage.UsernamePassword);
    }
}
