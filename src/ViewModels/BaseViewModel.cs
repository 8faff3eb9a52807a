using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ObleVel.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        // Variables to generate boolean on whether UI is busy
        bool isBusy;
        /// <summary>
        /// The setter raises no PropertyChanged, so bindings only see the value that was current
        /// when they first read it.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; }
        }

        // Variable to generate UI title
        string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>Whether the signed-in user's subscription lets the app be configured; App.PaidStatus sets it.</summary>
        public static bool canConfigure;

        bool loadingIndicatorShow;
        public bool LoadingIndicatorShow
        {
            get => loadingIndicatorShow;
            set => SetProperty(ref loadingIndicatorShow, value);
        }

        /// <summary>Loads what the page needs; the page runs it each time it appears.</summary>
        protected virtual Task OnDataLoadAsync() => Task.CompletedTask;

        public Task LoadDataAsync() => OnDataLoadAsync();

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        // Checks whether property inside UI has changed, and changes it as neccessary
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this without
        /// arguments and renaming a property keeps its notifications right.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
           => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
