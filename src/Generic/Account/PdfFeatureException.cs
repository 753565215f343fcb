/*
 * Exception subclass that adds no data of its own and offers the four usual constructors,
 * including the serialization one. Callers can tell it apart from other failures only by its type.
 */
using System;
using System.Runtime.Serialization;

namespace DeepL.Models.Account
{
    public class PdfFeatureException : Exception
    {
        public PdfFeatureException()
        {
        }

        protected PdfFeatureException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public PdfFeatureException(string message) : base(message)
        {
        }

        public PdfFeatureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
