/*
 * Keeps the coffee machine connection tied to the visibility of the app by counting activities
 * between their start and stop callbacks. The first start (0 to 1) resumes the connector and the
 * last stop (1 to 0) suspends it. On Android the next activity starts before the previous one
 * stops, so moving between screens passes through 2 and never reaches 0. Only a
 * BleCoffeeMachineConnector is resumed or suspended; any other connector is left as it is.
 */
using Android.App;
using Android.OS;
using SyroRex.Adapters.Communication;
using SyroRex.Droid.CoffeeMachineConnector;

namespace SyroRex.Droid.Services
{
    /// <summary>
    /// Suspends the connection to the coffee machine while no activity of the app is visible and resumes it after.
    /// </summary>
    public class AppLifecycleObserver : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        private readonly ICoffeeMachineConnector _connector;
        /// <summary>
        /// Starts at 0 because MainApplication registers this observer in OnCreate, before any
        /// activity starts. The lifecycle callbacks arrive on the main thread, so the counter is
        /// not locked.
        /// </summary>
        private int _startedActivities;

        public AppLifecycleObserver(ICoffeeMachineConnector connector)
        {
            _connector = connector;
        }

        public void OnActivityStarted(Activity activity)
        {
            if (++_startedActivities == 1)
            {
                (_connector as BleCoffeeMachineConnector)?.Resume();
            }
        }

        public void OnActivityStopped(Activity activity)
        {
            if (--_startedActivities == 0)
            {
                (_connector as BleCoffeeMachineConnector)?.Suspend();
            }
        }

        #region Not used

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        #endregion
    }
}
