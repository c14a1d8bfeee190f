/*
 * MenuItem is a menu entry that is also the collection of its own SubMenuModel children, so one
 * object holds both the entry's text and location fields and its submenu rows. Most properties are
 * plain auto-properties that raise no change notification. Only Expanded and StateIcon notify,
 * through an event this class declares itself, and Expanded does so only when its value actually
 * changes.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using CalriNor.Model;

namespace CalriNor.Menu
{
    /// <summary>
    /// Listing INotifyPropertyChanged again makes the public PropertyChanged below the interface's
    /// event, so subscribers that attach through the interface get only the notifications raised by
    /// OnPropertyChanged here.
    /// </summary>
    public class MenuItem:ObservableCollection<SubMenuModel>,INotifyPropertyChanged
    {
        public string url { get; set; }
        public string Title { get; set; }
        public string location_lattitude { get; set; }
        public string location_longitude { get; set; }
        public string state_id { get; set; }
        public string state_name { get; set; }
        public string state_slug { get; set; }
        public string slug { get; set; }
        public string id { get; set; }
        public string type { get; set; }

        public string IconSource { get; set; }
        public Type TargetType { get; set; }
        public Color color { get; set; }
        public Boolean BoxVisibleProperty { get; set; }
        public Boolean IsVisibleProperty { get; set; }
        public double DropdownWidth { get; set; }
        public string is_visible_on_front { get; set; }
        private bool _showDropDown;
        /// <summary>
        /// Setting this raises no notification, so a bound view will not see changes made after
        /// binding.
        /// </summary>
        public bool ShowDropDown
        {
            get { return _showDropDown; }
            set
            {
                _showDropDown = value;
            }
        }

        private bool _expanded;
        public bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                // The equality check suppresses redundant notifications, so assigning the same
                // value twice raises the event only once.
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged("Expanded");
                }
            }
        }

        private string _stateIcon;
        public string StateIcon
        {
            get
            {
                return _stateIcon;
            }
            set
            {
                // Unlike Expanded, this raises the event on every assignment, even when the value
                // is unchanged.
                _stateIcon = value;
                OnPropertyChanged("StateIcon");
            }
        }

        /// <summary>
        /// The new modifier hides the base collection's event of the same name; handlers attached
        /// to this one do not see the base collection's own property notifications.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public MenuItem(string _url, string title, string _slug, string _id, bool expanded = false)
        {
            this.url = _url;
            this.Title = title;
            this.slug = _slug;
            this.id = _id;
            // Going through the property keeps the change check, but no handler can be attached
            // yet, so no event fires during construction.
            this.Expanded = expanded;
        }
        public MenuItem()
        {
        }
    }
}
