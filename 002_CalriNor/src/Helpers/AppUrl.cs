namespace CalriNor.Helpers
{
    public static class AppUrl
    {
    }
}
