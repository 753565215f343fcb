using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DeepL.Models.Account.Tests")]
[assembly: InternalsVisibleTo("DeepL.Models.Account.Example")]
[assembly: InternalsVisibleTo("DynamicProxyGenAssembly2")]

namespace DeepL.Models.Account
{
    internal class AssemblyInfo
    {

    }
}
