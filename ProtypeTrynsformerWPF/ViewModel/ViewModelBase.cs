using System.ComponentModel;

namespace ProtypeTrynsformerWPF.ViewModel
{
    /// <summary>
    /// Base of the view models: stores a property's new value and tells the bound view it changed.
    /// </summary>
    class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, string propertyName)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
