/*
 * Declares an empty static class with no members to call.
 */
namespace CalriNor.Common
{
    public static class Util
    {
    }
}
