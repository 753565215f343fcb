/*
 * Concrete login failure. The constructor that takes only an inner exception leaves the message
 * empty, and LoginFacade uses that constructor to wrap unexpected errors at Error severity.
 */
using System;
using JetBrains.Annotations;
using DeepL.Utilities.Logging;

namespace DeepL.Models.Account
{
    public class LoginException : LoginExceptionBase
    {
        public LoginException(string message, Exception inner, DeepL.Utilities.Logging.Severity logSeverity) : base(message, inner, logSeverity)
        {

        }

        public LoginException(Exception inner, DeepL.Utilities.Logging.Severity logSeverity) : base(inner, logSeverity)
        {

        }
    }
}
