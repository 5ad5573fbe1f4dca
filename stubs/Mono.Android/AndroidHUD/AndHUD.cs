// Stand-in for AndHUD (the progress overlay of Android apps): keeps whether the overlay shows and its status text,
// for the host to print.
using System;
using Android.Content;

namespace AndroidHUD
{
    public enum MaskType
    {
        None = 1,
        Clear = 2,
        Black = 3,
    }

    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        public bool IsShowing { get; private set; }

        public string Status { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black,
            TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            (Status, IsShowing) = (status, true);
        }

        public void Dismiss(Context context = null)
        {
            IsShowing = false;
        }
    }
}
