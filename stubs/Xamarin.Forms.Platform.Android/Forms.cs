// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init sets Forms' Device.PlatformServices to PlatformServices
// below (the UI thread is the Android stand-in's looper; nothing is rendered), and CreateSupportFragment hosts a
// ContentPage in an AndroidX fragment whose view (PageView) holds the page for the host to read and tap.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            if (IsInitialized)
            {
                return;
            }
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            IsInitialized = true;
        }

        /// <summary>
        /// Screen sizes and the scaling factor are fixed here, while Xamarin.Forms on Android takes
        /// them from the device's display.
        /// </summary>
        sealed class PhoneDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class PageExtensions
    {
        public static AndroidX.Fragment.App.Fragment CreateSupportFragment(this ContentPage view, Context context)
        {
            Forms.Init(context, null);
            return new PageFragment(view);
        }
    }

    /// <summary>The view of a hosted Forms page.</summary>
    public class PageView : ViewGroup
    {
        public PageView(Context context, Page page) : base(context)
        {
            Page = page;
        }

        public Page Page { get; }
    }

    sealed class PageFragment : AndroidX.Fragment.App.Fragment
    {
        readonly Page _page;

        public PageFragment(Page page)
        {
            _page = page;
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            new PageView(inflater.Context, _page);

        public override void OnResume() => _page.SendAppearing();

        public override void OnPause() => _page.SendDisappearing();
    }

    sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The theme is always light in this stub, whereas Xamarin.Forms on Android reads it from
        /// the device's night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

        public Ticker CreateTicker() => new LooperTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// Throws in this stub, whereas Xamarin.Forms on Android returns the app's isolated
        /// storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Does nothing in this stub, unlike Xamarin.Forms on Android, which starts an activity to
        /// view the URI.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
        }

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Looper.MainLooper.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        sealed class LooperTicker : Ticker
        {
            Timer _timer;

            protected override void EnableTimer() => _timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }
    }
}
