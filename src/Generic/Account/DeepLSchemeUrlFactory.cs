/*
 * Turns a URL string in the application's custom scheme into one of three results: an error
 * carrying the text after an "#error_" fragment, a code taken from a single "code=" query, or an
 * invalid marker. The error check runs first, on a parsed Uri. The code check then works on raw
 * string splits, so the two paths can read the same text differently.
 */
using System;
using JetBrains.Annotations;
using DeepL.Utilities.Extensions;

namespace DeepL.Models.Account
{
    internal class DeepLSchemeUrlFactory : IDeepLSchemeUrlFactory
    {
        #region Constructors

        public DeepLSchemeUrlFactory(
            Func<IDeepLSchemeUrlInvalid> deepLSchemeUrlInvalidFactory,
            Func<string, IDeepLSchemePckeCode> deepLSchemePckeCodeFactory,
            Func<string, IDeepLSchemeError> deepLSchemeErrorFactory,
            Utilities.Logging.ILogger logger)
        {
            this.deepLSchemeUrlInvalidFactory = deepLSchemeUrlInvalidFactory;
            this.deepLSchemePckeCodeFactory = deepLSchemePckeCodeFactory;
            this.deepLSchemeErrorFactory = deepLSchemeErrorFactory;
            this.logger = logger;
        }

        #endregion

        #region Create
        public IDeepLSchemeUrlBase Create(string urlText)
        {
            // Text that Uri cannot parse throws here; the exception is only logged, and parsing
            // falls through to the query check.
            try
            {
                var uri = new Uri(urlText);
                if (uri.Fragment.StartsWith("#error_"))
                {
                    // For a fragment "#error_x" the prefix is removed, which gives the error text
                    // "x".
                    return deepLSchemeErrorFactory(uri.Fragment.Remove(0, "#error_".Length));
                }
            }
            catch (Exception)
            {
                logger.Warning($"[DeepLSchemeUrlFactory] Something went wrong during the parsing of the error fragment.");
            }

            // Example: "<scheme>?code=abc" splits into the scheme prefix and "code=abc". The
            // prefix must equal deepLScheme exactly, and any text after a second '?' is ignored.
            var parts = urlText.Split('?');
            if (!(parts.Length >= 2 && parts[0] == deepLScheme))
            {
                logger.Info($"[DeepLSchemeUrlFactory] Message is not a valid DeepL application scheme URL.");
                return deepLSchemeUrlInvalidFactory();
            }
            var queryParts = parts[1].Split('=');
            // Exactly one '=' is required. "code=abc" gives the code "abc", while "code=a&state=b"
            // splits into three pieces and is invalid, as are a blank value and a name other than
            // "code".
            if (queryParts.Length == 2 && queryParts[0] == codePartName && string.IsNullOrWhiteSpace(queryParts[1]).Not())
            {
                logger.Info($"[DeepLSchemeUrlFactory] Message is a valid DeepL application scheme PCKE code.");
                return deepLSchemePckeCodeFactory(queryParts[1]);
            }
            logger.Info($"[DeepLSchemeUrlFactory] Message is not a valid DeepL application scheme PCKE code.");
            return deepLSchemeUrlInvalidFactory();
        }

        #endregion

        #region Fields

        private const string codePartName = "code";

        private const string deepLScheme = "deepl://app/";

        private readonly Func<IDeepLSchemeUrlInvalid> deepLSchemeUrlInvalidFactory;
        private readonly Func<string, IDeepLSchemePckeCode> deepLSchemePckeCodeFactory;
        private readonly Func<string, IDeepLSchemeError> deepLSchemeErrorFactory;
        private readonly Utilities.Logging.ILogger logger;

        #endregion
    }
}
