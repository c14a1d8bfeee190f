/*
 * Named boolean and numeric constants for shared use, from zero up through 250.
 */
namespace CalriNor.Common
{
    public static class RPConstants
    {
        public const bool _BooleanTrue = true, _BooleanFalse = false;
        public const int _IntThree = 3;
        public const double _doubleZeroDoubleNumber = 0, _doubleFive = 5, _doubleTen = 10, _doubleTwenty = 20, _doubleFiftyFive = 55,
            _doubleNinetyFiveDoubleNumber = 95, _doubleOneFiftyDoubleNumber = 150, _doubleTwoFiftyDoubleNumber = 250;
    }
}
