namespace CalriNor.Global
{
    public static class Constants
    {
    }
}
