using System;

namespace Veltelio
{
    /// <summary>
    /// Thrown if there is no assigned Project (Installation)
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class NoAccessToProjectException : Exception
    {
        ///<inheritdoc/>
        public NoAccessToProjectException()
            : base()
        {
        }
        ///<inheritdoc/>
        public NoAccessToProjectException(string message)
            : base(message)
        {
        }
    }
}
