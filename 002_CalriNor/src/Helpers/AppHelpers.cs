namespace CalriNor.Helpers
{
    public static class AppHelpers
    {
    }
}
