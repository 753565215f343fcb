/*
 * Valid link carrying a code; ?code=X gives Code "X".
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemePckeCode : IDeepLSchemeUrlValid
    {
        string Code { get; }
    }
}
