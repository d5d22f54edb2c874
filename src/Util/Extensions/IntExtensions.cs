/*
 * Zero and sign checks on int; isGreaterThanEqualToZero and isLessThanZero split every value, with
 * 0 in the first.
 */
namespace Util.Extensions
{
    public static class IntExtensions
    {
        public static bool isZero(this int valor) => valor == 0;
        public static bool isNotZero(this int valor) => valor != 0;
        public static bool isGreaterThanEqualToZero(this int valor) => valor >= 0;
        public static bool isLessThanZero(this int valor) => valor < 0;
        public static string toString(this int valor) => valor.ToString();
    }
}
