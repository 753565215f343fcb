/*
 * State with no signed-in user, so IsLoggedIn is false.
 */
namespace DeepL.Models.Account
{
    public class UserNone : UserBase
    {

    }
}
