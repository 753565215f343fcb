/*
 * Immutable snapshot of a signed-in account: name, e-mail, subscription type, product,
 * subscription status, SSO identity provider and the products it can be upgraded to. The
 * constructor sets every value once, getter-only properties expose them, and one flag for SSO
 * migration is derived from the provider name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using DeepL.Models;
using System.Linq;

namespace DeepL.Models.Account
{
    public class AccountInformation
    {
        #region Constructors

        public AccountInformation(string name, string eMail, AccountSubscriptionType type, AccountProduct product, SubscriptionStatus subscriptionStatus, string ssoIdentityProvider, IEnumerable<AccountProduct> availableUpgrades)
        {
            this.Name = name;
            this.Email = eMail;
            this.AccountSubscriptionType = type;
            this.AccountProduct = product;
            this.SubscriptionStatus = subscriptionStatus;
            this.SsoIdentityProvider = ssoIdentityProvider;
            // ToList copies the upgrades, so later changes to the caller's sequence do not show
            // here; a null sequence makes ToList throw.
            this.AvailableUpgrades = new ReadOnlyCollection<AccountProduct>(availableUpgrades.ToList());
        }
        #endregion

        #region name

        public string Name { get; }

        #endregion

        #region Email

        public string Email { get; }

        #endregion

        #region AccountSubscriptionType

        public AccountSubscriptionType AccountSubscriptionType { get; }

        #endregion

        #region AccountProduct

        public AccountProduct AccountProduct { get; }

        #endregion

        #region AvailableUpgrades

        public IReadOnlyCollection<AccountProduct> AvailableUpgrades { get; }

        #endregion

        #region NeedsSsoMigration

        /// <summary>
        /// True only when the provider name has some non-whitespace text; null, "" and "  " all
        /// give false.
        /// </summary>
        public bool NeedsSsoMigration => string.IsNullOrWhiteSpace(SsoIdentityProvider) == false;

        #endregion

        #region IdentityProvider

        public string SsoIdentityProvider { get; }

        #endregion

        #region SubscriptionStatus

        public SubscriptionStatus SubscriptionStatus { get; }

        #endregion
    }
}
