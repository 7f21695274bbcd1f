/*
 * Base type for bindable objects: RaisePropertyChanged notifies PropertyChanged subscribers and
 * fills in the calling member's name when no name is passed.
 */
using System.ComponentModel;

namespace BraroNex.View
{
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
