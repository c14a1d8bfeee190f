namespace CalriNor.Interface
{
    /// <summary>
    /// Getting the implementation from DependencyService loads and shows an interstitial ad.
    /// </summary>
    public interface IAdInterstitial
    {
    }
}
