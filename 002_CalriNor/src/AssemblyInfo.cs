using Xamarin.Forms.Xaml;

// Every XAML page is compiled at build time (XamlC), not parsed at run time.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
