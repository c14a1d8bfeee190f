// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.Res;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// An activity that shows a Xamarin.Forms application: its MainPage, and whatever page replaces it.
    /// </summary>
    public class FormsApplicationActivity : Activity
    {
        Xamarin.Forms.Application _application;
        Platform _platform;

        /// <summary>
        /// Makes the application current, starts it and shows its MainPage.
        /// </summary>
        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            if (_application != null)
                _application.PropertyChanged -= AppOnPropertyChanged;
            Xamarin.Forms.Application.SetCurrentApplication(application);
            _application = application;
            _platform = new Platform(this);
            application.PropertyChanged += AppOnPropertyChanged;
            application.SendStart();
            _platform.SetPage(application.MainPage);
        }

        /// <summary>
        /// Back goes to the Forms pages first (a navigation page pops, a modal page closes); only when none of
        /// them takes it does the activity handle it.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_platform != null && _platform.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        /// <summary>
        /// The screen turned: the pages are laid out again on its new size.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            _platform?.UpdateLayout();
        }

        void AppOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "MainPage")
                _platform.SetPage(_application.MainPage);
        }
    }
}
