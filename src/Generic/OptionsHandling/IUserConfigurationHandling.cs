/*
 * User setting that the facade reads at start and writes on login and logout.
 */
using DeepL.Models.Account;

namespace DeepL.Models.OptionsHandling
{
    public interface IUserConfigurationHandling
    {
        IUser User { get; set; }
    }
}
