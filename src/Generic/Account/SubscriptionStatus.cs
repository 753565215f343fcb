/*
 * Enumeration of account subscription states in DeepL.Models.
 */
namespace DeepL.Models
{
    public enum SubscriptionStatus
    {

    }
}
