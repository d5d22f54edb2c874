/*
 * ExceptionFP messages pass as they are; any other exception shows "Erro: " and its innermost
 * exception's message.
 */
using System;
using Util.Exceptions;

namespace Util.Extensions
{
    public static class ExceptionExtensions
    {
        public static string getExceptionMessage(this Exception ex) =>
            ex is ExceptionFP ? ex.Message : "Erro: " + ex.GetBaseException().Message;
    }
}
