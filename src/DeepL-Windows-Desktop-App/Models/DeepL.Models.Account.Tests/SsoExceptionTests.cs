/*
 * Checks how SsoException reports its error codes.
 */
using DeepL.Utilities.Logging;
using Xunit;

namespace DeepL.Models.Account.Tests
{
    public class SsoExceptionTests
    {
        /// <summary>
        /// ErrorCodeText joins the known code's EnumMember text and the backend code with '&amp;',
        /// leaving out Unknown and null: Unknown with "x" gives "x", and DisabledIdentityProvider
        /// with "x" gives "disabled_identity_provider&amp;x".
        /// </summary>
        [Fact]
        public void ErrorCodeTextJoinsTheKnownCodeAndTheBackendCode()
        {
            Assert.Equal("", new SsoException(SsoErrorCodes.Unknown, null, Severity.Error).ErrorCodeText);
            Assert.Equal("x", new SsoException(SsoErrorCodes.Unknown, "x", Severity.Error).ErrorCodeText);
            Assert.Equal("disabled_identity_provider", new SsoException(SsoErrorCodes.DisabledIdentityProvider, null, Severity.Error).ErrorCodeText);
            Assert.Equal("disabled_identity_provider&x", new SsoException(SsoErrorCodes.DisabledIdentityProvider, "x", Severity.Error).ErrorCodeText);
        }

        /// <summary>
        /// Only the enum code counts: the same text given as backend code with Unknown yields
        /// false.
        /// </summary>
        [Fact]
        public void IsIdentityProviderDisabledOnlyForItsCode()
        {
            Assert.True(new SsoException(SsoErrorCodes.DisabledIdentityProvider, null, Severity.Error).IsIdentityProviderDisabled);
            Assert.False(new SsoException(SsoErrorCodes.Unknown, "disabled_identity_provider", Severity.Error).IsIdentityProviderDisabled);
        }
    }
}
