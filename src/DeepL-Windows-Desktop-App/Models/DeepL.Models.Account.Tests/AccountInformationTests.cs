/*
 * Checks that AccountInformation needs SSO migration when an identity provider is named and not
 * when it is whitespace only; the other arguments do not affect this.
 */
using Xunit;

namespace DeepL.Models.Account.Tests
{
    public class AccountInformationTests
    {
        [Theory]
        [InlineData("acme.com", true)]
        [InlineData(" ", false)]
        public void NeedsSsoMigrationWhenAnIdentityProviderIsNamed(string ssoIdentityProvider, bool needsSsoMigration)
        {
            var accountInformation = new AccountInformation("a", "a@acme.com", default, default, default, ssoIdentityProvider, new AccountProduct[0]);

            Assert.Equal(needsSsoMigration, accountInformation.NeedsSsoMigration);
        }
    }
}
