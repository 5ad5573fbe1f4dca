// Stand-in for AndroidX AppCompat and Fragment (Xamarin.AndroidX.AppCompat, Xamarin.AndroidX.Fragment):
// AppCompatActivity with its support action bar (title, up arrow), SwitchCompat, and fragments hosted in a container
// view of a FragmentActivity (transactions run on the UI thread; fragments follow the activity's life cycle).
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        /// <summary>
        /// The bar is made on first use and is never null here. AppCompat returns null when the
        /// theme has no action bar.
        /// </summary>
        ActionBar _actionBar;

        /// <summary>The window's action bar.</summary>
        public ActionBar SupportActionBar => _actionBar ??= new ActionBar { Title = Title };

        internal override void OnTitleChanged(string title) => SupportActionBar.Title = title;
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        /// <summary>Whether the bar shows the up (back) arrow.</summary>
        public bool HomeAsUp { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }

        public View View { get; internal set; }

        internal int ContainerId { get; set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    public class FragmentActivity : Activity
    {
        FragmentManager _fragments;

        public FragmentManager SupportFragmentManager => _fragments ??= new FragmentManager(this);

        internal override void OnLifeState(State state) => _fragments?.Follow(state);
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity _activity;
        readonly List<Fragment> _fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            _activity = activity;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>Puts the fragment in the container view in place of the fragments there.</summary>
        internal void Replace(int containerId, Fragment fragment)
        {
            foreach (var old in _fragments.Where(f => f.ContainerId == containerId).ToList())
            {
                Remove(old);
            }
            fragment.Activity = _activity;
            fragment.ContainerId = containerId;
            _fragments.Add(fragment);
            // Only OnCreate, OnCreateView and OnResume run here. AndroidX also calls OnAttach,
            // OnViewCreated and OnStart, among others.
            fragment.OnCreate(null);
            var container = _activity.FindViewById<ViewGroup>(containerId);
            fragment.View = fragment.OnCreateView(_activity.LayoutInflater, container, null);
            if (fragment.View != null)
            {
                container?.AddView(fragment.View);
            }
            if (_activity.IsResumed)
            {
                fragment.OnResume();
            }
        }

        void Remove(Fragment fragment)
        {
            _fragments.Remove(fragment);
            if (_activity.IsResumed)
            {
                fragment.OnPause();
            }
            fragment.View?.Parent?.RemoveView(fragment.View);
            fragment.OnDestroy();
            fragment.Activity = null;
        }

        internal void Follow(Activity.State state)
        {
            foreach (var fragment in _fragments.ToList())
            {
                switch (state)
                {
                    case Activity.State.Resumed:
                        fragment.OnResume();
                        break;
                    case Activity.State.Paused:
                        fragment.OnPause();
                        break;
                    case Activity.State.Destroyed:
                        Remove(fragment);
                        break;
                }
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        readonly List<System.Action> _operations = new List<System.Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _operations.Add(() => _manager.Replace(containerViewId, fragment));
            return this;
        }

        /// <summary>Runs the transaction after the current UI work, as the system does.</summary>
        public int Commit()
        {
            Looper.Main.Post(() => _operations.ForEach(operation => operation()));
            // Always 0 here. AndroidX returns a negative number when the transaction was not added
            // to the back stack.
            return 0;
        }
    }
}
