/*
 * The view model keeps the list of HomeModel pages and the page being shown, and holds state for a
 * progress bar. Assigning Pages also moves CurrentPage to the first entry, or to null if the list
 * is empty. SwitcherPageData resets CurrentPage and returns a copy of the list built on a pool
 * thread. The progress members store values and raise PropertyChanged for bindings, and two lazily
 * created commands change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.ComponentModel;
using Xamarin.Forms;
using CalriNor.Pages;


namespace CalriNor.ViewModel
{
    public class SwitcherPageViewModel : BaseViewModel
    {
       
		#region Custom Methods
		List<HomeModel> _pages;
		public List<HomeModel> Pages
		{
			get { return _pages; }
			set
			{
				SetObservableProperty(ref _pages, value);
				CurrentPage = Pages.FirstOrDefault ();
			}
		}

		HomeModel _currentPage;
		public HomeModel CurrentPage
		{
			get { return _currentPage; }
			set { SetObservableProperty(ref _currentPage, value); }
		}
		#endregion
        public SwitcherPageViewModel()
        {

        }

        /// <summary>
        /// Pages must already be set and non-empty, because First throws on an empty sequence; the
        /// type argument is not read.
        /// </summary>
        public Task<List<HomeModel>> SwitcherPageData(string type)
        {
            CurrentPage = Pages.First ();
			return Task.Run (() => new List<HomeModel> (Pages));

        }

		#region ProgressBar
		bool isIndeterminate;
		public bool IsIndeterminate {
			get {
				return isIndeterminate;
			}
			set {
				isIndeterminate = value;
				OnPropertyChanged("IsIndeterminate");
			}
		}

		float progress;
		public float Progress {
			get {
				return progress;
			}
			set {
				progress = value;
				OnPropertyChanged("Progress");
			}
		}

		double speed = 100;
		public double SpeedF {
			get {
				return speed;
			}
			set {
				// Changes smaller than Double.Epsilon are ignored. A real change raises "Speed"
				// instead of "SpeedF", so bindings on the integer Speed property refresh.
				if (Math.Abs(speed - value) < Double.Epsilon) return;
				speed = value;
				OnPropertyChanged("Speed");
			}
		}

		public int Speed {
			get {
				// The cast truncates toward zero, so a stored speed of 99.7 reads as 99.
				return (int)speed;
			}
		}

		Command toggleIndeterminateCommand;
		public Command ToggleIndeterminateCommand {
			get {
				// The command is created on first access and reused after that.
				return toggleIndeterminateCommand ?? (toggleIndeterminateCommand = new Command(ExecuteToggleIndeterminateCommand));
			}
		}

		void ExecuteToggleIndeterminateCommand()
		{
			IsIndeterminate = !IsIndeterminate;
		}

		Command<string> addProgressCommand;
		public Command AddProgressCommand {
			get {
				return addProgressCommand ?? (addProgressCommand = new Command<string>(ExecuteAddProgressCommand));
			}
		}

		void ExecuteAddProgressCommand(string toAdd)
		{
			var converted = 0f;
			// Text that does not parse is ignored. For example, "0.25" adds 0.25 to Progress.
			if (float.TryParse(toAdd, out converted)) {
				Progress += converted;
			}
		}

		public Color ProgressColor {
			get {
				return Color.FromHex("3498DB");
			}
		}

		public Color ProgressBackgroundColor {
			get {
				return Color.FromHex("B4BCBC");
			}
		}

		#endregion
		public event PropertyChangedEventHandler PropertyChanged;
		public void OnPropertyChanged(string propertyname)
		{
			// Copying the delegate to a local first keeps a handler removed between the null check
			// and the call from causing a null invocation.
			var changed = PropertyChanged;
			if (changed == null)
				return;

			changed.Invoke(this, new PropertyChangedEventArgs(propertyname));
		}

    }
}
