/*
 * Base class that raises PropertyChanged with a property name, doing nothing when no handler is
 * subscribed.
 */
using System.ComponentModel;

namespace ControlLib
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
