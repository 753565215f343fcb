/*
 * Enumeration of account subscription types in the shared DeepL.Models namespace.
 */
namespace DeepL.Models
{
    public enum AccountSubscriptionType
    {

    }
}
