using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Base for bindable models: a property set through SetProperty raises PropertyChanged when its
    /// value changes.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores value and raises PropertyChanged; returns false, raising nothing, when the value
        /// is equal to the one stored.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
