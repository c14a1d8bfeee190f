namespace CalriNor.Helpers
{
    public static class CommonAllStoryViewMethod
    {
    }
}
