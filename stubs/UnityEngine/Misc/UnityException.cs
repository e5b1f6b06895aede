// Stands in for the engine's UnityException, the exception the engine throws for misuse (e.g. a missing child).
using System;

namespace UnityEngine
{
    public class UnityException : SystemException
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
