namespace SyroRex.Services.NavigationService
{
    /// <summary>
    /// Navigation between the app's views, each registered under a key; the platform implements it.
    /// </summary>
    public interface INavigationService
    {
        void NavigateTo(string pageKey, object parameter = null);

        void NavigateToForResult(string pageKey, int requestCode, object parameter);

        /// <summary>Opens the view and closes the ones above it (e.g. back to home).</summary>
        void NavigateAndDelete(string pageKey, object parameter);

        void GoBack();

        void GoBackWithResult(ResultCode resultCode, object result);

        /// <summary>Takes the parameter handed to the view that <paramref name="view"/> (its platform intent) opened.</summary>
        T GetAndRemoveParameter<T>(object view);
    }

    public enum ResultCode
    {
        Canceled,
        Ok
    }
}
