/*
 * Shows one photo full screen from a PhotoDetailsModel. The card is built by
 * CardsLibrary.PhotoFullDetail_Multiple, which receives this page's navigation, action and gesture
 * handlers. The one-based current index moves through photoList, and each move rebuilds the card
 * with the Prev or Next handler set to null at the list ends. Pinch and pan scale and translate
 * the page Content, and the offsets are saved when each gesture completes so the next gesture
 * continues from there. The orientation flag is set on the first appearance and cleared on
 * leaving.
 */
#pragma warning disable 0168
#pragma warning disable CS1998
#pragma warning disable 0219
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FFImageLoading;
using CalriNor.Common.DeviceOrientation;
using CalriNor.Interface;
using CalriNor.Common;
using CalriNor.Model;

namespace CalriNor.Pages
{
    public partial class PhotoDetailsFull : ContentPage
    {
        /// <summary>
        /// Gesture state: startScale is Content.Scale when a pinch starts, currentScale accumulates
        /// the pinch, xOffset and yOffset hold the translation after a pinch, and x and y hold it
        /// after a pan. All start at 0.
        /// </summary>
        double startScale, currentScale, xOffset, yOffset, x, y = 0;
        public event EventHandler ReturnBackToParent;
        /// <summary>
        /// OnDisappearing sets this to false, so later appearances skip base.OnAppearing, the
        /// orientation call and the card rebuild.
        /// </summary>
        bool _OnAppearing = true;
        PhotoDetailsModel photoDetail;
        CardsLibrary objCardsLibrary = new CardsLibrary();
        /// <summary>
        /// One-based position in photoList; the list index is always current - 1.
        /// </summary>
        int current = 1;
        List<PhotoDetailsModel> photoList = new List<PhotoDetailsModel>();
        /// <summary>
        /// The card is not built here but on the first OnAppearing.
        /// </summary>
        public PhotoDetailsFull(PhotoDetailsModel photoDetail)
        {

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            this.Title = "PhotoDetailsFull";
            this.photoDetail = photoDetail;
        }
        public void ReturnBack()
        {
            if (ReturnBackToParent != null)
            {
                ReturnBackToParent(this, null);
            }
        }
        void _PhotoDetailFullService_CommentCallBack(object sender, EventArgs e)
        {
        }
        protected override void OnAppearing()
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Page("fullScreen_Photo");
            }
            catch { }
            try
            {
                if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                {
                    var ad = DependencyService.Get<IAdInterstitial>();
                }
            }
            catch { }
            // A second appearance leaves the existing card in place.
            if (_OnAppearing == true)
            {
                base.OnAppearing();
                // The flag is set here and cleared in OnDisappearing, with GetOrientation called
                // after each change.
                App.DeviceScreenOrientation = true;
                DependencyService.Get<IDeviceOrientation>().GetOrientation();
                CardBinding(photoDetail);
            }
        }
        protected override void OnDisappearing()
        {
            try
            {
                App.DeviceScreenOrientation = false;
                _OnAppearing = false;
                DependencyService.Get<IDeviceOrientation>().GetOrientation();
                // If an earlier line throws, the catch skips the rest, including
                // base.OnDisappearing.
                this.BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch
            { }
        }
        /// <summary>
        /// The progress indicator is hidden and the stack shown even when building the card fails.
        /// </summary>
        void CardBinding(PhotoDetailsModel photoDetail)
        {
            this.stkContents.Children.Clear();
            try
            {
                this.stkContents.Children.Add(objCardsLibrary.PhotoFullDetail_Multiple(photoDetail, current, BackNavClick, PrevItemClick, NextItemClick, StkLike_Click, StkComment_Click, Share_Click, pinch_PinchUpdated, pan_PanUpdated));
                prgHomeSlider.IsVisible = false;
                stkContents.IsVisible = true;
            }
            catch
            {
                prgHomeSlider.IsVisible = false;
                stkContents.IsVisible = true;
            }
        }
        void pan_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // TranslationX stays between 0 and -|Content.Width * Content.Scale - screen width|. With
                    // content 1080 wide at scale 1 and a 720 screen, it stays between 0 and -360.
                    Content.TranslationX = Math.Max(Math.Min(0, x + e.TotalX), -Math.Abs(Content.Width * Content.Scale - App.ScreenSize.Width));
                    // The vertical clamp mirrors the horizontal one. With content 1920 high at
                    // scale 1 and a 1280 screen, it stays between 0 and -640.
                    Content.TranslationY = Math.Max(Math.Min(0, y + e.TotalY), -Math.Abs(Content.Height * Content.Scale - App.ScreenSize.Height));
                    break;
                // Saving the translation lets the next pan's TotalX and TotalY add to where the
                // last pan ended, instead of starting again from 0.
                case GestureStatus.Completed:
                    x = Content.TranslationX;
                    y = Content.TranslationY;
                    break;
            }
        }
        void pinch_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Anchoring at the top-left makes the scale grow from the corner, and the translation
            // below then places the pinch point.
            if (e.Status == GestureStatus.Started)
            {
                startScale = Content.Scale;
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // e.Scale is the change since the last update, so the step is weighted by
                // startScale. Because currentScale starts at 0, a first update with e.Scale 1.1
                // gives 0.1, which the clamp raises to 1.
                currentScale += (e.Scale - 1) * startScale;
                currentScale = Math.Max(1, currentScale);

                // These lines turn ScaleOrigin, a fraction of the page, into a fraction of the
                // content, allowing for the content's offset and its size at startScale.
                var renderedX = Content.X + xOffset;
                var deltaX = renderedX / Width;
                var deltaWidth = Width / (Content.Width * startScale);
                var originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                var renderedY = Content.Y + yOffset;
                var deltaY = renderedY / Height;
                var deltaHeight = Height / (Content.Height * startScale);
                var originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // The target moves back by the origin point times the growth in scale, so the area
                // under the pinch stays roughly in place.
                var targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                var targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Unlike the pan clamp, these bounds use the unscaled Content size.
                Content.TranslationX = Math.Max(Math.Min(0, targetX + e.ScaleOrigin.X), -Math.Abs(Content.Width - App.ScreenSize.Width));
                Content.TranslationY = Math.Max(Math.Min(0, targetY + e.ScaleOrigin.Y), -Math.Abs(Content.Height - App.ScreenSize.Height));

                Content.Scale = currentScale;
            }
            if (e.Status == GestureStatus.Completed)
            {
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }
        void Share_Click(object sender, EventArgs e)
        {
            try
            {
                // With an empty photoList the index throws and the catch returns.
                var ItemSelected = photoList[current - 1];
            }
            catch { return; }
        }
        void StkComment_Click(object sender, EventArgs e)
        {
        }
        public void CommentNavigate()
        {
            try
            {

            }
            catch { return; }
        }
        void StkLike_Click(object sender, EventArgs e)
        {
        }
  
        void NextItemClick(object sender, EventArgs e)
        {
            // With 3 photos and current at 2, current becomes 3, which equals Count, so the card
            // gets null for the Next handler.
            if (current < photoList.Count)
            {
                current = current + 1;
                var ItemSeleceted = photoList[current - 1];
                this.stkContents.Children.Clear();
                if (photoList.Count == current)
                    this.stkContents.Children.Add(objCardsLibrary.PhotoFullDetail_Multiple(ItemSeleceted, current, BackNavClick, PrevItemClick, null, StkLike_Click, StkComment_Click, Share_Click, pinch_PinchUpdated, pan_PanUpdated));
                else
                    this.stkContents.Children.Add(objCardsLibrary.PhotoFullDetail_Multiple(ItemSeleceted, current, BackNavClick, PrevItemClick, NextItemClick, StkLike_Click, StkComment_Click, Share_Click, pinch_PinchUpdated, pan_PanUpdated));
            }
        }
        void PrevItemClick(object sender, EventArgs e)
        {
            // When the step lands on 1, the card gets null for the Prev handler.
            if (current > 1)
            {
                current = current - 1;
                var ItemSeleceted = photoList[current - 1];
                this.stkContents.Children.Clear();
                if (current == 1)
                    this.stkContents.Children.Add(objCardsLibrary.PhotoFullDetail_Multiple(ItemSeleceted, current, BackNavClick, null, NextItemClick, StkLike_Click, StkComment_Click, Share_Click, pinch_PinchUpdated, pan_PanUpdated));
                else
                    this.stkContents.Children.Add(objCardsLibrary.PhotoFullDetail_Multiple(ItemSeleceted, current, BackNavClick, PrevItemClick, NextItemClick, StkLike_Click, StkComment_Click, Share_Click, pinch_PinchUpdated, pan_PanUpdated));
            }
        }
        void BackNavClick(object sender, EventArgs e)
        {
            // The pop is not awaited.
            Navigation.PopModalAsync();
        }
        void LeftMenu_Click(object sender, EventArgs e)
        {
            // If MainPage is not a MasterDetailPage, the cast throws and the exception is ignored.
            try
            {
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = true;
            }
            catch (Exception ex)
            {
            }
        }
        void Search_Click(object sender, EventArgs e)
        {
            try
            {
                // Search is pushed onto the navigation stack, not shown modally, and the push is
                // not awaited.
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception ex)
            {
            }
        }
    }
}
