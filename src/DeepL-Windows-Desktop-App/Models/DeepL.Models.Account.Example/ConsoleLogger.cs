/*
 * Writes each log call to the console with an info: or warning: prefix.
 */
using DeepL.Utilities.Logging;

namespace DeepL.Models.Account.Example
{
    internal class ConsoleLogger : ILogger
    {
        #region Logging

        public void Info(string message) => Console.WriteLine($"info: {message}");

        public void Warning(string message) => Console.WriteLine($"warning: {message}");

        /// <summary>
        /// Placeholders stay unfilled: ("a {b}", 1, 2) prints "warning: a {b} 1, 2".
        /// </summary>
        public void Warning(string messageTemplate, params object[] propertyValues) =>
            Warning($"{messageTemplate} {string.Join(", ", propertyValues)}");

        #endregion
    }
}
