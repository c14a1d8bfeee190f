namespace CalriNor.Helpers
{
    public static class WriteCacheData
    {
    }
}
