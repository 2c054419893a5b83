/*
 * Exception that carries only a message, with no inner exception.
 */
using System;

namespace LorraVex.HOBO
{
    public class ParseFailedException : Exception
    {
        public ParseFailedException(string message) : base(message) { }
    }
}
