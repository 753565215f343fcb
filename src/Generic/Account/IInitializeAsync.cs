/*
 * Asynchronous initialization a caller awaits, as the example does at start.
 */
using System.Threading.Tasks;

namespace DeepL.Models.Account
{
    public interface IInitializeAsync
    {
        Task Initialize();
    }
}
