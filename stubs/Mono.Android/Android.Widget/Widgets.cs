// Stand-in for Mono.Android's Android.Widget: the standard widgets as plain view objects holding their text and
// state, with their events, and Toast (shown toasts are kept for the host to print).
using System;
using System.Collections.Concurrent;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Text { get; set; } = "";

        public int MaxLines { get; set; } = int.MaxValue;

        /// <summary>
        /// Only the maximum is kept here. Android's setLines also fixes the minimum, so the view is
        /// exactly that many lines tall.
        /// </summary>
        public void SetLines(int lines) => MaxLines = lines;

        protected internal override void ApplyAttributes(XElement element)
        {
            base.ApplyAttributes(element);
            Text = ResourceTable.Resolve(element.Android("text")) ?? "";
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The drawable's resource id that the view shows (0 for none).</summary>
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;

        protected internal override void ApplyAttributes(XElement element)
        {
            base.ApplyAttributes(element);
            var src = element.Android("src");
            // Only @drawable/ references give an image here. Other src values, such as @mipmap/
            // references or colors, leave 0, though Android shows them.
            ImageResource = src != null && src.StartsWith("@drawable/") ? ResourceTable.IdOfReference(src) : 0;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        bool _checked;

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public override bool HandlesClick => true;

        /// <summary>A tap toggles the button, then runs its click handlers.</summary>
        public override bool PerformClick()
        {
            if (!Enabled)
            {
                return false;
            }
            Checked = !Checked;
            base.PerformClick();
            return true;
        }
    }

    public class SeekBar : View
    {
        int _progress;

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Setting Max leaves Progress as it is here. Android lowers a progress that is above the
        /// new maximum.
        /// </summary>
        public int Max { get; set; } = 100;

        public int Progress
        {
            get => _progress;
            set => SetProgress(value, false);
        }

        /// <summary>Moves the thumb as a user would (the change comes from the user).</summary>
        public void Drag(int progress) => SetProgress(progress, true);

        void SetProgress(int value, bool fromUser)
        {
            value = Math.Clamp(value, 0, Max);
            if (_progress != value)
            {
                _progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        /// <summary>Texts of shown toasts that the host has not yet printed.</summary>
        public static readonly ConcurrentQueue<string> Shown = new ConcurrentQueue<string>();

        readonly string _text;

        Toast(string text)
        {
            _text = text;
        }

        /// <summary>
        /// The context and duration are ignored. Show only queues the text, where Android displays
        /// the toast.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Shown.Enqueue(_text);
    }
}
