// Stand-in for Mono.Android's Android.App.Dialog and AlertDialog (with its Builder): a shown dialog is kept in
// Dialog.Showing (on the UI thread) with its title, message, items, custom view and buttons, for the host to print
// and press; a button or a plain item runs its handler and closes the dialog, as on a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        static readonly List<Dialog> Open = new List<Dialog>();

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>The dialogs on screen, the last one on top.</summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (Open)
                {
                    return Open.ToList();
                }
            }
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        public virtual void Show() => Looper.Main.Run(() =>
        {
            lock (Open)
            {
                if (!IsShowing)
                {
                    IsShowing = true;
                    Open.Add(this);
                }
            }
        });

        public void Dismiss() => Looper.Main.Run(() =>
        {
            lock (Open)
            {
                Open.Remove(this);
                IsShowing = false;
            }
        });

        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons =
            new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        EventHandler<DialogClickEventArgs> _itemHandler;

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public string[] Items { get; private set; }

        /// <summary>The checked item of a single-choice list; -1 for a plain list or none.</summary>
        public int CheckedItem { get; private set; } = -1;

        public bool SingleChoice { get; private set; }

        public View View { get; private set; }

        /// <summary>The buttons: DialogButtons.Positive, Negative or Neutral with their texts.</summary>
        public IReadOnlyList<(int Which, string Text)> Buttons => _buttons.OrderBy(b => b.Key).Select(b => (b.Key, b.Value.Text)).Reverse().ToList();

        /// <summary>Presses a button as a user would: its handler runs, then the dialog closes.</summary>
        public void PressButton(int which)
        {
            if (_buttons.TryGetValue(which, out var button))
            {
                button.Handler?.Invoke(this, new DialogClickEventArgs(which));
            }
            Dismiss();
        }

        /// <summary>Chooses an item: a single-choice list checks it and stays open, a plain list closes.</summary>
        public void ChooseItem(int index)
        {
            if (Items == null || index < 0 || index >= Items.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            if (SingleChoice)
            {
                CheckedItem = index;
            }
            _itemHandler?.Invoke(this, new DialogClickEventArgs(index));
            if (!SingleChoice)
            {
                Dismiss();
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            readonly List<Action<AlertDialog>> _steps = new List<Action<AlertDialog>>();

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title) => Step(d => d.Title = title);

            public Builder SetMessage(string message) => Step(d => d.Message = message);

            public Builder SetView(View view) => Step(d => d.View = view);

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => (d.Items, d.SingleChoice, d._itemHandler) = (items, false, handler));

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => (d.Items, d.SingleChoice, d.CheckedItem, d._itemHandler) = (items, true, checkedItem, handler));

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtons.Positive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtons.Negative, text, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtons.Neutral, text, handler);

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                foreach (var step in _steps)
                {
                    step(dialog);
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d._buttons[which] = (text, handler));

            Builder Step(Action<AlertDialog> step)
            {
                _steps.Add(step);
                return this;
            }
        }
    }
}
