/*
 * Product kinds; AccountInformation takes a sequence of these per account.
 */
namespace DeepL.Models
{
    public enum AccountProduct
    {

    }
}
