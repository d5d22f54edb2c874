using System;

namespace Util.Exceptions
{
    /// <summary>
    /// Regra quebrada pelo usuário: a mensagem é mostrada como está.
    /// </summary>
    public class ExceptionFP : Exception
    {
        /// <summary>
        /// Throw this when the message is meant for the user unchanged.
        /// </summary>
        public ExceptionFP(string message) : base(message) { }
    }
}
