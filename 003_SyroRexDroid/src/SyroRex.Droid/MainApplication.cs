using System;
using Android.App;
using Android.Runtime;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Adapters.Communication;
using SyroRex.Droid.Services;

namespace SyroRex.Droid
{
    /// <summary>
    /// The app: registers the services and connects the coffee machine chosen at an earlier start.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        private static bool _servicesRegistered;

        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // once per process: the services outlive a restart of the application object
            if (!_servicesRegistered)
            {
                IocManager.Current.Start(false);
                _servicesRegistered = true;
            }

            RegisterActivityLifecycleCallbacks(new AppLifecycleObserver(Ioc.Default.GetRequiredService<ICoffeeMachineConnector>()));
        }
    }
}
