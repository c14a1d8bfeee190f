using Xamarin.Forms;
using CalriNor.Template;

namespace CalriNor.Common
{
    /// <summary>
    /// Builds the carousels of the cards and their pager dots. Each binds to the Pages and
    /// CurrentPage of the SwitcherPageViewModel in its binding context.
    /// </summary>
    public class CarouselMethod
    {
        /// <summary>The lead stories carousel (EOD cards).</summary>
        public CarouselLayout CreatePagesCarousel()
        {
            return Create(typeof(HomeView));
        }

        /// <summary>The breaking news ticker.</summary>
        public CarouselLayout CreateBreakingNewsCarousel()
        {
            return Create(typeof(BreakingNewsView));
        }

        /// <summary>The photo slider of a gallery story.</summary>
        public CarouselLayout CreatePagesCarouselPhotoSlider()
        {
            return Create(typeof(PhotoSliderView));
        }

        public View CreatePagerIndicatorContainer()
        {
            return CreatePager(Color.White, Color.Gray);
        }

        public View CreateBreakingPagerIndicatorContainer()
        {
            return CreatePager(Color.FromHex("b71709"), Color.White);
        }

        CarouselLayout Create(System.Type template)
        {
            var carousel = new CarouselLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(template)
            };
            carousel.SetBinding(CarouselLayout.ItemsSourceProperty, "Pages");
            carousel.SetBinding(CarouselLayout.SelectedItemProperty, "CurrentPage", BindingMode.TwoWay);
            return carousel;
        }

        View CreatePager(Color selected, Color other)
        {
            var pager = new PagerIndicatorDots { DotColor = other, SelectedDotColor = selected, HorizontalOptions = LayoutOptions.Center };
            pager.SetBinding(PagerIndicatorDots.ItemsSourceProperty, "Pages");
            pager.SetBinding(PagerIndicatorDots.SelectedItemProperty, "CurrentPage");
            return pager;
        }
    }
}
