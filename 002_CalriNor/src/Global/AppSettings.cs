namespace CalriNor.Global
{
    public static class AppSettings
    {
    }
}
