/*
 * Shared account values: the five-minute login renewal interval, the SSO domain suffix and the
 * session cookie name.
 */
using System;

namespace DeepL.Models.Account
{
    public class Constants
    {
        public static TimeSpan LoginRenewInterval { get; } = TimeSpan.FromMinutes(5);

        public const string SsoDomainSuffix = ".sso.deepl.com";

        public const string SessionCookieName = "dl_session";
    }
}
