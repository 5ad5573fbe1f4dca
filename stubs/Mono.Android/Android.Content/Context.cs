// Stand-in for Mono.Android's Android.Content: Context, Intent with extras and flags, dialog click arguments,
// and Android.Content.PM's screen orientation.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        static readonly Resources SharedResources = new Resources();
        static readonly AssetManager SharedAssets = new AssetManager();

        public virtual Resources Resources => SharedResources;

        public virtual Resources.Theme Theme { get; } = new Resources.Theme();

        public virtual AssetManager Assets => SharedAssets;

        public virtual void StartActivity(Intent intent) => ActivityStack.Start(intent, null, -1);
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }

        /// <summary>The activity class that the intent starts (the component).</summary>
        public Type ActivityType { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value : null;
    }

    /// <summary>Arguments of a dialog's button or item click: <see cref="Which"/> is the item index or a button constant.</summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public static class DialogButtons
    {
        public const int Positive = -1;
        public const int Negative = -2;
        public const int Neutral = -3;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
        SensorLandscape = 6,
    }
}
