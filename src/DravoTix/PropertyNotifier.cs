/*
 * Shared change-notification base: derived classes call OnPropertyChanged with a property name to
 * notify bound views.
 */
using System.ComponentModel;
using System;
namespace DravoTix
{
    [Serializable]
    public abstract class PropertyNotifier : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// NonSerialized on the backing field keeps subscribers out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
