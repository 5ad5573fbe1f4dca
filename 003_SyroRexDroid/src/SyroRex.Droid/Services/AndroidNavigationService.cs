/*
 * Opens activities by string key. Configure maps each key to an activity type, and every
 * navigation call looks the type up in CreateIntent and starts the intent from CurrentActivity, so
 * CurrentActivity has to be set before any navigation. A non-null parameter or result is stored in
 * the static Parameters dictionary under a fresh GUID, and that GUID travels in the intent extra.
 * The receiving activity passes its Intent to GetAndRemoveParameter, which takes the value out
 * once.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using SyroRex.Services.NavigationService;

namespace SyroRex.Droid
{
    /// <summary>
    /// Navigation between the activities registered under the keys of <see cref="NavigationViews"/>. Parameters stay in
    /// memory; the intent carries the key under which the opened activity finds its parameter.
    /// </summary>
    public class AndroidNavigationService : INavigationService
    {
        private const string ParameterExtra = "NavigationParameter";

        /// <summary>
        /// Static, so a value stored through one instance can be read through any other. The keys
        /// are the GUID strings made by StoreParameter, and each entry leaves the dictionary when
        /// GetAndRemoveParameter reads it.
        /// </summary>
        private static readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        private readonly Dictionary<string, Type> _activities = new Dictionary<string, Type>();

        /// <summary>
        /// The activity in front, from which the next activity is opened.
        /// </summary>
        public static Activity CurrentActivity { get; set; }

        #region Configuration

        public void Configure(string pageKey, Type activityType)
        {
            lock (_activities)
            {
                // Assigning through the indexer lets a key configured again replace the earlier
                // activity type instead of throwing.
                _activities[pageKey] = activityType;
            }
        }

        public bool IsConfigured(string pageKey)
        {
            lock (_activities)
            {
                // The null check makes a null key give false instead of the ArgumentNullException
                // that ContainsKey would throw.
                return pageKey != null && _activities.ContainsKey(pageKey);
            }
        }

        #endregion

        #region INavigationService

        public void NavigateTo(string pageKey, object parameter = null)
        {
            CurrentActivity.StartActivity(CreateIntent(pageKey, parameter));
        }

        public void NavigateToForResult(string pageKey, int requestCode, object parameter)
        {
            CurrentActivity.StartActivityForResult(CreateIntent(pageKey, parameter), requestCode);
        }

        public void NavigateAndDelete(string pageKey, object parameter)
        {
            Intent intent = CreateIntent(pageKey, parameter);
            // ClearTop finishes any activities above an existing instance of the target activity
            // in the task, so that instance comes to the front.
            intent.AddFlags(ActivityFlags.ClearTop);
            CurrentActivity.StartActivity(intent);
        }

        public void GoBack()
        {
            CurrentActivity.Finish();
        }

        public void GoBackWithResult(ResultCode resultCode, object result)
        {
            Intent data = new Intent();
            // The result uses the same in-memory store, and the caller reads it with
            // GetAndRemoveParameter on the data intent of its activity result. A null result
            // leaves the extra out, so that read gives default.
            StoreParameter(data, result);
            // Every ResultCode other than Ok is reported as Canceled.
            CurrentActivity.SetResult(resultCode == ResultCode.Ok ? Result.Ok : Result.Canceled, data);
            CurrentActivity.Finish();
        }

        public T GetAndRemoveParameter<T>(object view)
        {
            // Anything that is not an Intent, and any Intent without the extra, gives a null key
            // and so default(T).
            string key = (view as Intent)?.GetStringExtra(ParameterExtra);
            if (key == null)
            {
                return default;
            }

            lock (Parameters)
            {
                // The entry is removed before the type test. For example, a stored string read as
                // GetAndRemoveParameter<int> returns 0, and the string is gone for any later read.
                if (Parameters.Remove(key, out object parameter) && parameter is T value)
                {
                    return value;
                }
            }

            return default;
        }

        #endregion

        private Intent CreateIntent(string pageKey, object parameter)
        {
            Type activityType;
            lock (_activities)
            {
                // An unknown key throws ArgumentException, while a null pageKey makes TryGetValue
                // throw ArgumentNullException.
                if (!_activities.TryGetValue(pageKey, out activityType))
                {
                    throw new ArgumentException($"No activity is configured for {pageKey}", nameof(pageKey));
                }
            }

            // Application.Context only serves as the intent's context when no activity is in
            // front; the start calls themselves still go through CurrentActivity.
            Intent intent = new Intent(CurrentActivity ?? Application.Context, activityType);
            StoreParameter(intent, parameter);
            return intent;
        }

        private static void StoreParameter(Intent intent, object parameter)
        {
            if (parameter == null)
            {
                return;
            }

            string key = Guid.NewGuid().ToString();
            lock (Parameters)
            {
                Parameters[key] = parameter;
            }

            intent.PutExtra(ParameterExtra, key);
        }
    }
}
