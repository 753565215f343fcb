/*
 * Holds the value that the URL factory reads from a "code=" query.
 */
namespace DeepL.Models.Account
{
    internal class DeepLSchemePckeCode : IDeepLSchemePckeCode
    {
        public DeepLSchemePckeCode(string code)
        {
            Code = code;
        }

        #region PCKE-Code

        public string Code { get; }

        #endregion
    }
}
