/*
 * Keeps the configured user in memory only, starting as UserNone.
 */
using DeepL.Models.OptionsHandling;

namespace DeepL.Models.Account.Example
{
    internal class UserConfigurationInMemory : IUserConfigurationHandling
    {
        #region User

        public IUser User { get; set; } = new UserNone();

        #endregion
    }
}
