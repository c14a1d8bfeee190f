namespace CalriNor.Common.DeviceOrientation
{
    /// <summary>
    /// Screen orientation and status bar control for the full-screen video and photo pages.
    /// </summary>
    public interface IDeviceOrientation
    {
        void GetOrientation();
        void SetPortraitOrientation();
        void SetLandscapeOrientation();
        void HideStatusBar();
        void ShowStatusBar();
    }
}
