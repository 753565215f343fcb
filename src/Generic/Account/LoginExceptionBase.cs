/*
 * Base for login failures that carries the Severity to log them with. LoginFacade's catch filter
 * lets any subclass through unchanged and wraps every other exception in LoginException. Without a
 * message argument, the base exception message is empty.
 */
using System;
using DeepL.Utilities.Logging;

namespace DeepL.Models.Account
{
    public abstract class LoginExceptionBase : Exception
    {
        public Severity LogSeverity { get; }

        protected LoginExceptionBase(string message, Severity logSeverity) : base(message)
        {
            LogSeverity = logSeverity;
        }

        protected LoginExceptionBase(string message, Exception inner, Severity logSeverity) : base(message, inner)
        {
            LogSeverity = logSeverity;
        }

        protected LoginExceptionBase(Exception inner, Severity logSeverity) : base(string.Empty, inner)
        {
            LogSeverity = logSeverity;
        }
    }
}
