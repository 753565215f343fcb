/*
 * Login failure for SSO, built from an SSO error code and an optional backend error code. Both
 * feed one text, which follows "SSO error: " in the message and is exposed as ErrorCodeText, and
 * IsIdentityProviderDisabled checks for the disabled-provider code.
 */
using System;
using DeepL.Utilities.Extensions;
using JetBrains.Annotations;
using EnumsNET;

namespace DeepL.Models.Account
{
    public class SsoException : LoginExceptionBase
    {
        /// <summary>
        /// Kept private; callers reach it only through ErrorCodeText and
        /// IsIdentityProviderDisabled.
        /// </summary>
        private SsoErrorCodes ErrorCode { get; }

        public string ErrorCodeText => ErrorCodeAsString(ErrorCode, backendErrorCode);

        public bool IsIdentityProviderDisabled => this.ErrorCode == SsoErrorCodes.DisabledIdentityProvider;

        private readonly string? backendErrorCode;

        /// <summary>
        /// Joins the code's enum-member text with the backend code: both present gives "a&amp;b",
        /// only one present gives that one alone, and neither gives an empty string.
        /// </summary>
        private static string ErrorCodeAsString(SsoErrorCodes ssoErrorCodes, string? maybeBackendErrorCode) => (ssoErrorCodes.AsString(EnumFormat.EnumMemberValue), maybeBackendErrorCode) switch
        {
            (null, null) => string.Empty,
            (null, var backendErrorCode) => backendErrorCode,
            (var ssoErrorCodeText, null) => ssoErrorCodeText,
            (var ssoErrorCodeText, var backendErrorCode) => ssoErrorCodeText + "&" + backendErrorCode
        };

        public SsoException(SsoErrorCodes errorCode, string? backendErrorCode, DeepL.Utilities.Logging.Severity logSeverity)
            : base($"SSO error: {ErrorCodeAsString(errorCode, backendErrorCode)}", logSeverity)
        {
            this.backendErrorCode = backendErrorCode;
            this.ErrorCode = errorCode;
        }

        public SsoException(SsoErrorCodes errorCode, string? backendErrorCode, Exception ex, DeepL.Utilities.Logging.Severity logSeverity)
            : base($"SSO error: {ErrorCodeAsString(errorCode, backendErrorCode)}", ex, logSeverity)
        {
            this.backendErrorCode = backendErrorCode;
            this.ErrorCode = errorCode;
        }
    }
}
