/*
 * Version of the started program, or an empty string when none can be read.
 */
using System.Reflection;

namespace Util
{
    public static class VersionETrade
    {
        public static string version() => Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? string.Empty;
    }
}
