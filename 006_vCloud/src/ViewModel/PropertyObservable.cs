/*
 * Base for objects that raise PropertyChanged for a given name; Notify copies the handler locally
 * so an unsubscribe after the null check cannot make the call fail.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace vCloud.ViewModel
{
    public class PropertyObservable: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void Notify(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
