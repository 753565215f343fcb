/*
 * Logging interface; the template overload also receives structured property values.
 */
namespace DeepL.Utilities.Logging
{
    public interface ILogger
    {
        void Info(string message);

        void Warning(string message);

        void Warning(string messageTemplate, params object[] propertyValues);
    }
}
