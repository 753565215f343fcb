/*
 * Checks that the factory sorts link text into three kinds. ?code=X gives a code object with Code
 * X, and #error_disabled gives an error object with Error disabled. Text without the deepl scheme,
 * or with an empty code, gives an invalid URL.
 */
using DeepL.Utilities.Logging;
using Moq;
using Xunit;

namespace DeepL.Models.Account.Tests
{
    public class DeepLSchemeUrlFactoryTests
    {
        [Fact]
        public void CreateTellsCodeErrorAndInvalidLinksApart()
        {
            var factory = new DeepLSchemeUrlFactory(() => new DeepLSchemeUrlInvalid(), code => new DeepLSchemePckeCode(code), error => new DeepLSchemeError(error), Mock.Of<ILogger>());

            Assert.Equal("X", Assert.IsAssignableFrom<IDeepLSchemePckeCode>(factory.Create("deepl://app/?code=X")).Code);
            Assert.Equal("disabled", Assert.IsAssignableFrom<IDeepLSchemeError>(factory.Create("deepl://app/#error_disabled")).Error);
            Assert.IsAssignableFrom<IDeepLSchemeUrlInvalid>(factory.Create("hello?code=X"));
            Assert.IsAssignableFrom<IDeepLSchemeUrlInvalid>(factory.Create("deepl://app/?code="));
        }
    }
}
