/*
 * True for any Guid except Guid.Empty.
 */
using System;

namespace Util.Extensions
{
    public static class GuidExtensions
    {
        public static bool isNotEmpty(this Guid valor) => valor != Guid.Empty;
    }
}
