// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The native view of a flyout (master-detail) page: the drawer and the detail. Back closes an open drawer.
    /// </summary>
    internal class FlyoutPageRenderer : VisualElementRenderer<FlyoutPage>
    {
        public FlyoutPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<FlyoutPage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
                ((IFlyoutPageController)e.OldElement).BackButtonPressed -= OnBackButtonPressed;
            if (e.NewElement != null)
                ((IFlyoutPageController)e.NewElement).BackButtonPressed += OnBackButtonPressed;
        }

        void OnBackButtonPressed(object sender, BackButtonPressedEventArgs e)
        {
            if (!Element.IsPresented)
                return;
            ((IElementController)Element).SetValueFromRenderer(FlyoutPage.IsPresentedProperty, false);
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
                ((IFlyoutPageController)Element).BackButtonPressed -= OnBackButtonPressed;
            base.Dispose(disposing);
        }
    }
}
