/*
 * Holds the error text that the URL factory cuts from an "#error_" fragment.
 */
namespace DeepL.Models.Account
{
    internal class DeepLSchemeError : IDeepLSchemeError
    {
        public DeepLSchemeError(string error)
        {
            Error = error;
        }

        #region Error

        public string Error { get; }

        #endregion
    }
}
