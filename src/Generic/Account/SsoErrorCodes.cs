/*
 * SSO error codes; the EnumMember value is the text used in ErrorCodeText.
 */
using System.Runtime.Serialization;

namespace DeepL.Models.Account
{
    public enum SsoErrorCodes
    {
        Unknown,

        [EnumMember(Value = "disabled_identity_provider")]
        DisabledIdentityProvider
    }
}
