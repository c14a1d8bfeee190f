// Stand-in for the Xamarin.FFImageLoading.Forms package, which NuGet does not serve here. It holds only
// the members that CalriNor calls: an image view whose sources are kept in a cache keyed by their address,
// from which InvalidateCache drops entries.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using Xamarin.Forms;

namespace FFImageLoading.Cache
{
    /// <summary>
    /// Keeps each Uri or file source set on a CachedImage in one static dictionary, keyed by
    /// address or file name, which InvalidateCache prunes by exact key or by prefix; nothing is
    /// drawn.
    /// </summary>
    public enum CacheType { Memory, Disk, All }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        static readonly ConcurrentDictionary<string, ImageSource> cache = new ConcurrentDictionary<string, ImageSource>();

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null,
            propertyChanged: (b, o, n) => { var key = Key(n as ImageSource); if (key != null) cache[key] = (ImageSource)n; });
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);
        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty IsOpaqueProperty = BindableProperty.Create(nameof(IsOpaque), typeof(bool), typeof(CachedImage), false);

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource LoadingPlaceholder { get => (ImageSource)GetValue(LoadingPlaceholderProperty); set => SetValue(LoadingPlaceholderProperty, value); }
        public bool IsOpaque { get => (bool)GetValue(IsOpaqueProperty); set => SetValue(IsOpaqueProperty, value); }
        public TimeSpan? CacheDuration { get; set; }
        public bool DownsampleToViewSize { get; set; }
        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }
        public bool? TransparencyEnabled { get; set; }

        static string Key(ImageSource source) =>
            source is UriImageSource u ? u.Uri?.ToString() : source is FileImageSource f ? f.File : null;

        /// <summary>Drops the entry cached under key; with removeSimilar, every entry whose key starts with it.</summary>
        public static Task InvalidateCache(string key, CacheType cacheType, bool removeSimilar = false)
        {
            // cacheType is ignored here, unlike the library, which clears the memory or disk cache
            // it names.
            if (key != null)
                foreach (var k in cache.Keys.Where(k => k == key || (removeSimilar && k.StartsWith(key, StringComparison.Ordinal))).ToList())
                    cache.TryRemove(k, out _);
            return Task.CompletedTask;
        }

    }
}
