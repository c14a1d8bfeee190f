// Stands in for the Android device/OS (Mono.Android): the ids of the system's own resources. It is not the real
// thing.
namespace Android
{
    /// <summary>
    /// The system's resource ids.
    /// </summary>
    public sealed class Resource
    {
        Resource()
        {
        }

        public sealed class Color
        {
            Color()
            {
            }

            public const int Transparent = 0x0106000d;
        }
    }
}
