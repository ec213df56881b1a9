/*
 * Sealed, internal exception that carries a message and, optionally, the exception that caused it.
 */
using System;

namespace belmeTec
{
    internal sealed class WalletQueryException : Exception
    {
        public WalletQueryException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException so its type and stack trace stay available.
        /// </summary>
        public WalletQueryException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
