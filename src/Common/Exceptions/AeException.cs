using System;

namespace CapstoneProjectAEReader.Common.Exceptions
{
    /// <summary>
    /// An error of the program, with a code and a message to show the user.
    /// </summary>
    public class AeException : Exception
    {
        public AeException(int code, string message) : base(message)
        {
            HResult = code;
        }
    }
}
