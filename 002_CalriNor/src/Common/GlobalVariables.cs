/*
 * Named numeric constants for shared use: one, two, ten and zero.
 */
namespace CalriNor.Common
{
    public static class GlobalVariables
    {
        public const int _IntOne = 1;
        public const double _doubleOne = 1, _doubleTwo = 2, _doubleTen = 10;
        public const decimal _decimalZero = 0, _decimalOne = 1;
    }
}
