using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Teacher.module.viewModels
{
    /// <summary>
    /// Base of the list items and models shown on a page; contentPage is the page they belong to,
    /// so templates can bind page-wide settings such as contentPage.mainFontSize.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public BaseContentPage contentPage { get; set; }

        public BaseViewModel(BaseContentPage content)
        {
            contentPage = content;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }
    }

    /// <summary>
    /// The same for items of a view (the side menu and other BaseContentView parts).
    /// </summary>
    public class BaseViewModel2 : BaseViewModel
    {
        public BaseContentView contentView { get; set; }

        public BaseViewModel2(BaseContentView content) : base(null)
        {
            contentView = content;
        }
    }

    /// <summary>
    /// The same for items of a popup.
    /// </summary>
    public class BasePopupViewModel : BaseViewModel
    {
        public BasePopup contentPopup { get; set; }

        public BasePopupViewModel(BasePopup content) : base(null)
        {
            contentPopup = content;
        }
    }
}
