// Stand-in for Mono.Android's Android.App.Activity and Application (with their attributes and Result): activities
// keep a content view tree and their life cycle, which ActivityStack (the stand-in's own activity manager) runs on the
// UI thread: start with intents and request codes, a back stack, results, finish, ClearTop and NoHistory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    /// <summary>The platform's action bar (the app uses AndroidX's); kept for the type name.</summary>
    public class ActionBar : Java.Lang.Object
    {
    }

    public class Application : Context
    {
        /// <summary>
        /// Both arguments are ignored and no Java object is bound, unlike Mono.Android, whose
        /// constructor hands the reference and its ownership to the Java.Lang.Object base.
        /// </summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        /// <summary>The running application (its context).</summary>
        public static Context Context { get; private set; }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityStarted(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityStopped(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityDestroyed(Activity activity);
        }

        /// <summary>
        /// One static list holds the callbacks registered through every Application instance,
        /// whereas on Android each application object keeps its own registered callbacks.
        /// </summary>
        internal static readonly List<IActivityLifecycleCallbacks> Callbacks = new List<IActivityLifecycleCallbacks>();

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => Callbacks.Add(callback);

        public virtual void OnCreate()
        {
        }

        /// <summary>Starts the application as the system does: it becomes the context, then OnCreate runs.</summary>
        public static void Start(Application application)
        {
            Context = application;
            application.OnCreate();
        }
    }

    public class Activity : Context
    {
        internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        string _title;
        ViewGroup _content;

        internal State LifeState { get; set; }

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        public Intent Intent { get; set; }

        public bool IsDestroyed => LifeState == State.Destroyed;

        /// <summary>Whether the activity is in the foreground (resumed).</summary>
        public bool IsResumed => LifeState == State.Resumed;

        /// <summary>The label of the activity's attribute, else the application's (the manifest's android:label).</summary>
        public string Label => ResourceTable.Resolve(GetType().GetCustomAttribute<ActivityAttribute>()?.Label) ?? ResourceTable.ApplicationLabel;

        public virtual string Title
        {
            get => _title ?? Label;
            set
            {
                _title = value;
                OnTitleChanged(value);
            }
        }

        /// <summary>The root of the content views (the window's content frame).</summary>
        public ViewGroup ContentRoot => _content ??= new FrameLayout(this);

        public LayoutInflater LayoutInflater => LayoutInflater.FromContext(this);

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        internal virtual void OnTitleChanged(string title)
        {
        }

        public virtual void SetContentView(int layoutResID)
        {
            ContentRoot.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, ContentRoot, true);
        }

        public T FindViewById<T>(int id) where T : View => ContentRoot.FindViewById<T>(id);

        /// <summary>
        /// These base hooks do nothing, so an override works whether or not it calls its base; on
        /// Android, an override of OnCreate, OnResume, OnPause or OnDestroy that skips the base
        /// call makes the activity fail with SuperNotCalledException.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>Builds the options menu as the system does before it shows it; null when the activity has none.</summary>
        public IMenu CreateOptionsMenu()
        {
            var menu = new Menu();
            return OnCreateOptionsMenu(menu) && menu.Size() > 0 ? menu : null;
        }

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish() => ActivityStack.Finish(this);

        public void RunOnUiThread(Action action) => Looper.Main.Run(action);

        public override void StartActivity(Intent intent) => ActivityStack.Start(intent, this, -1);

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityStack.Start(intent, this, requestCode);

        /// <summary>Hook for the activity's parts (fragments) on each step of the life cycle.</summary>
        internal virtual void OnLifeState(State state)
        {
        }

        internal void Move(State state, Bundle bundle = null)
        {
            LifeState = state;
            switch (state)
            {
                case State.Created:
                    OnCreate(bundle);
                    break;
                case State.Resumed:
                    OnResume();
                    break;
                case State.Paused:
                    OnPause();
                    break;
                case State.Destroyed:
                    OnDestroy();
                    break;
            }
            OnLifeState(state);
            // The application callbacks run only after the activity's override has returned. On
            // Android they are sent from the base Activity.onCreate, onResume and so on, so they
            // run at the point where the override calls its base. No step here ever calls
            // OnActivitySaveInstanceState, which Android calls whenever it saves an activity's
            // state.
            foreach (var callback in Application.Callbacks.ToList())
            {
                switch (state)
                {
                    case State.Created:
                        callback.OnActivityCreated(this, bundle);
                        break;
                    case State.Started:
                        callback.OnActivityStarted(this);
                        break;
                    case State.Resumed:
                        callback.OnActivityResumed(this);
                        break;
                    case State.Paused:
                        callback.OnActivityPaused(this);
                        break;
                    case State.Stopped:
                        callback.OnActivityStopped(this);
                        break;
                    case State.Destroyed:
                        callback.OnActivityDestroyed(this);
                        break;
                }
            }
        }

        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    /// <summary>The stand-in's activity manager: the back stack of one task, run on the UI thread.</summary>
    public static class ActivityStack
    {
        sealed class Record
        {
            public Activity Activity;
            public Activity Caller;
            public int RequestCode;
        }

        static readonly List<Record> Stack = new List<Record>();

        public static IReadOnlyList<Activity> Activities => Stack.Select(r => r.Activity).ToList();

        public static Activity Top => Stack.LastOrDefault()?.Activity;

        /// <summary>Starts the activity that the intent names; like the system, after the current UI work.</summary>
        public static void Start(Intent intent, Activity caller, int requestCode) =>
            Looper.Main.Post(() => Launch(intent, caller, requestCode));

        public static void Finish(Activity activity) => Looper.Main.Post(() => Remove(activity));

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var type = intent.ActivityType ?? throw new InvalidOperationException("the intent names no activity");
            // cleared activities stop only once the new one has started, as on a device
            var cleared = intent.Flags.HasFlag(ActivityFlags.ClearTop) && Stack.FindLastIndex(r => r.Activity.GetType() == type) is var index && index >= 0
                ? Stack.Skip(index).Select(r => r.Activity).Reverse().ToList()
                : new List<Activity>();
            var below = Top;
            if (below?.LifeState == Activity.State.Resumed)
            {
                below.Move(Activity.State.Paused);
            }
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            Stack.Add(new Record { Activity = activity, Caller = caller, RequestCode = requestCode });
            activity.Move(Activity.State.Created);
            activity.Move(Activity.State.Started);
            activity.Move(Activity.State.Resumed);
            cleared.ForEach(a => Remove(a, false));
            if (below != null && !below.IsDestroyed)
            {
                if (below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    Remove(below, false);
                }
                else if (below.LifeState != Activity.State.Stopped)
                {
                    below.Move(Activity.State.Stopped);
                }
            }
        }

        static void Remove(Activity activity, bool resumeNext = true)
        {
            var index = Stack.FindIndex(r => r.Activity == activity);
            if (index < 0)
            {
                return;
            }
            var record = Stack[index];
            if (activity.LifeState == Activity.State.Resumed)
            {
                activity.Move(Activity.State.Paused);
            }
            Stack.RemoveAt(index);
            if (record.RequestCode >= 0 && record.Caller != null && !record.Caller.IsDestroyed)
            {
                record.Caller.DeliverResult(record.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (resumeNext && index == Stack.Count && Top != null)
            {
                Resume(Top);
            }
            if (activity.LifeState != Activity.State.Stopped)
            {
                activity.Move(Activity.State.Stopped);
            }
            activity.Move(Activity.State.Destroyed);
            foreach (var dialog in Dialog.Showing.Where(d => d.Context == activity).ToList())
            {
                dialog.Dismiss();
            }
        }

        static void Resume(Activity activity)
        {
            if (activity.LifeState == Activity.State.Stopped)
            {
                activity.Move(Activity.State.Started);
            }
            if (activity.LifeState != Activity.State.Resumed)
            {
                activity.Move(Activity.State.Resumed);
            }
        }
    }
}

namespace Android
{
    /// <summary>Stand-in for Mono.Android's Android.Manifest: the permission names.</summary>
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
        }
    }

    /// <summary>Stand-in for Mono.Android's Android.Resource: the platform's own ids.</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}
