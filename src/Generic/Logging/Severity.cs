/*
 * Severity given to SsoException; Error is its only level here.
 */
namespace DeepL.Utilities.Logging
{
    public enum Severity
    {
        Error
    }
}
