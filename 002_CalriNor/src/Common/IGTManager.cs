namespace CalriNor.Common
{
    /// <summary>
    /// Analytics: each page shown and each user event is tracked through the platform's tag manager.
    /// </summary>
    public interface IGTManager
    {
        void Track_App_Event(string category, string action);
        void Track_App_Page(string pageName);
    }
}
