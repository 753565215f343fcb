/*
 * Valid link reporting an error; #error_disabled gives Error "disabled".
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemeError : IDeepLSchemeUrlValid
    {
        string Error { get; }
    }
}
