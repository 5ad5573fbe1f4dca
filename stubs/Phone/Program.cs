// The phone: a console stand-in for an Android phone. It starts simulated coffee machines in radio range, runs the
// app (its [Application] class and launcher activity) on the Android stand-in, prints the screen after each step and
// takes one command a line from standard input (see Usage).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using CoffeeMachineSimulator;
using Xamarin.Forms.Platform.Android;
using FormsButton = Xamarin.Forms.Button;
using FormsElement = Xamarin.Forms.Element;

namespace Phone
{
    public static class Program
    {
        const string Usage = @"commands (one a line):
  tap ID|TEXT           tap a view by its id or text (a Forms button by its text)
  row N [ID]            tap row N of a list or grid (LIST:N picks the list), or the view ID inside it
  type ID TEXT          type into a field; a seek bar takes a number, a switch on|off
  button positive|negative|neutral|TEXT   press a button of the open dialog
  item N                choose item N of the open dialog
  back                  the back key (closes an open dialog first)
  menu ID|TEXT          an options menu item; 'menu home' is the up arrow
  wait SECONDS          let the app run for a while
  help                  this text
  quit                  leave (so does the end of input)
a view inside row N is named N.ID; a view without id by its kind (edittext, button, ...).";

        static readonly List<SimulatedCoffeeMachine> Machines = new List<SimulatedCoffeeMachine>();

        public static int Main(string[] args)
        {
            var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".syrorex-phone");
            var serials = new List<string>();
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else if (args[i] == "--help" || args[i] == "-h")
                {
                    Console.WriteLine("usage: dotnet run --project stubs/Phone -- [--data DIR] SERIAL...\n" + Usage);
                    return 0;
                }
                else
                {
                    serials.Add(args[i]);
                }
            }
            data = Path.GetFullPath(data);
            Directory.CreateDirectory(data);
            // the app's storage: ApplicationData and LocalApplicationData (and so Xamarin.Essentials' folders) in DIR
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);

            Looper.PrepareMainLooper();
            Looper.UnhandledException = e =>
            {
                Console.WriteLine("! app error: " + e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
                Console.Error.WriteLine(e);
            };
            Looper.Busy = () => AndHUD.Shared.IsShowing;

            var app = Assembly.Load("SyroRex.Droid");
            var connector = app.GetTypes().First(t => t.Name == "BleCoffeeMachineConnector");
            var customerId = Convert.ToUInt16(connector.GetField("CustomerId").GetValue(null));
            var customerKey = (byte[])connector.GetField("CustomerKey").GetValue(null);
            foreach (var serial in serials)
            {
                var machine = new SimulatedCoffeeMachine(serial, customerId, customerKey, Path.Combine(data, "machine-" + serial + ".json"));
                machine.Start();
                Machines.Add(machine);
            }

            var applicationType = app.GetTypes().First(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            var application = (Application)(applicationType.GetConstructor(new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }) is ConstructorInfo ctor
                ? ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                : Activator.CreateInstance(applicationType));
            Looper.MainLooper.Post(() =>
            {
                Application.Start(application);
                var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                application.StartActivity(new Intent(application, launcher).AddFlags(ActivityFlags.NewTask));
            });

            string line = "";
            do
            {
                line = line.Trim();
                if (line == "quit")
                {
                    break;
                }
                if (line.Length > 0)
                {
                    Console.WriteLine("> " + line);
                    try
                    {
                        Run(line);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("? " + e.Message);
                    }
                }
                Looper.MainLooper.RunUntilIdle(TimeSpan.FromMilliseconds(500), TimeSpan.FromSeconds(30));
                Console.WriteLine(Screen());
            }
            while ((line = Console.In.ReadLine()) != null);

            foreach (var machine in Machines)
            {
                machine.Dispose();
            }
            Environment.Exit(0);
            return 0;
        }

        #region Commands

        static void Run(string line)
        {
            var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            var dialog = TopDialog();
            switch (parts[0])
            {
                case "help":
                    Console.WriteLine(Usage);
                    break;
                case "tap":
                    if (FindFormsButton(rest) is FormsButton formsButton)
                    {
                        ((Xamarin.Forms.IButtonController)formsButton).SendClicked();
                        break;
                    }
                    Tap(Find(rest));
                    break;
                case "row":
                    var words = rest.Split(' ', 2);
                    var (list, row) = FindRow(words[0]);
                    if (words.Length > 1)
                    {
                        Tap(FindIn(row, words[1]) ?? throw new ArgumentException("no view " + words[1] + " in that row"));
                    }
                    else if (list is AdapterView adapterView && adapterView.HasItemClick)
                    {
                        adapterView.PerformItemClick(row, adapterView.Children.ToList().IndexOf(row), 0);
                    }
                    else
                    {
                        Tap(row.HandlesClick ? row : Visible(row).FirstOrDefault(v => v.HandlesClick) ?? row);
                    }
                    break;
                case "type":
                    var arguments = rest.Split(' ', 2);
                    var text = arguments.Length > 1 ? arguments[1] : "";
                    switch (Find(arguments[0]))
                    {
                        case SeekBar seekBar:
                            seekBar.Drag(int.Parse(text));
                            break;
                        case CompoundButton compound:
                            compound.Checked = text == "on" || text == "true" || text == "1";
                            break;
                        case TextView textView:
                            textView.Text = text;
                            break;
                        default:
                            throw new ArgumentException(arguments[0] + " takes no text");
                    }
                    break;
                case "button":
                    var alert = dialog as AlertDialog ?? throw new ArgumentException("no dialog is open");
                    var which = rest switch
                    {
                        "positive" => DialogButtons.Positive,
                        "negative" => DialogButtons.Negative,
                        "neutral" => DialogButtons.Neutral,
                        _ => alert.Buttons.FirstOrDefault(b => string.Equals(b.Text, rest, StringComparison.OrdinalIgnoreCase)).Which,
                    };
                    if (alert.Buttons.All(b => b.Which != which))
                    {
                        throw new ArgumentException("the dialog has no button " + rest);
                    }
                    alert.PressButton(which);
                    break;
                case "item":
                    (dialog as AlertDialog ?? throw new ArgumentException("no dialog is open")).ChooseItem(int.Parse(rest));
                    break;
                case "back":
                    if (dialog != null)
                    {
                        dialog.Cancel();
                    }
                    else
                    {
                        Top.OnBackPressed();
                    }
                    break;
                case "menu":
                    Menu(rest);
                    break;
                case "wait":
                    Looper.MainLooper.RunFor(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
                default:
                    throw new ArgumentException("unknown command (try help)");
            }
        }

        static Activity Top => ActivityStack.Top ?? throw new InvalidOperationException("no activity is running");

        static Dialog TopDialog() => Dialog.Showing.LastOrDefault(d => d.Context == ActivityStack.Top || !(d.Context is Activity));

        static void Tap(View view)
        {
            for (var v = view; v != null; v = v.Parent)
            {
                if (v.Parent is AdapterView list && !v.HandlesClick && list.HasItemClick)
                {
                    list.PerformItemClick(v, list.Children.ToList().IndexOf(v), 0);
                    return;
                }
                if (v.HandlesClick)
                {
                    if (!v.PerformClick())
                    {
                        Console.WriteLine("? " + Name(v) + " is disabled");
                    }
                    return;
                }
            }
            Console.WriteLine("? nothing happens on " + Name(view));
        }

        static void Menu(string name)
        {
            var activity = Top;
            IMenuItem item;
            if (name == "home" || name == "up")
            {
                item = new Menu().Add(0, Android.Resource.Id.Home, 0, "home");
            }
            else
            {
                var menu = activity.CreateOptionsMenu() ?? throw new ArgumentException("the screen has no menu");
                item = Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible)
                    .FirstOrDefault(i => ResourceTable.NameOf(i.ItemId) == name || string.Equals(i.TitleFormatted, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ArgumentException("no menu item " + name);
            }
            if (!activity.OnOptionsItemSelected(item) && item.ItemId == Android.Resource.Id.Home)
            {
                activity.OnBackPressed();
            }
        }

        #endregion

        #region Finding views

        /// <summary>The views that the user sees: the open dialog's, else the top activity's.</summary>
        static IEnumerable<View> Scope()
        {
            if (TopDialog() is AlertDialog dialog)
            {
                return dialog.View == null ? Enumerable.Empty<View>() : Visible(dialog.View);
            }
            return Visible(Top.ContentRoot);
        }

        static IEnumerable<View> Visible(View root) =>
            root.Visibility != ViewStates.Visible ? Enumerable.Empty<View>() : new[] { root }.Concat(root.Children.SelectMany(Visible));

        static View Find(string name)
        {
            var dot = name.IndexOf('.');
            if (dot > 0 && int.TryParse(name.Substring(0, dot), out _))
            {
                return FindIn(FindRow(name.Substring(0, dot)).Row, name.Substring(dot + 1)) ?? throw new ArgumentException("no view " + name);
            }
            return FindIn(null, name) ?? throw new ArgumentException("no view " + name);
        }

        static View FindIn(View root, string name)
        {
            var views = (root == null ? Scope() : Visible(root)).ToList();
            return views.FirstOrDefault(v => v.Id != View.NoId && ResourceTable.NameOf(v.Id) == name)
                ?? views.FirstOrDefault(v => v.Id == View.NoId && v.GetType().Name.ToLowerInvariant() == name)
                ?? views.FirstOrDefault(v => v is TextView t && string.Equals(t.Text, name, StringComparison.OrdinalIgnoreCase));
        }

        static (ViewGroup List, View Row) FindRow(string spec)
        {
            var colon = spec.LastIndexOf(':');
            var index = int.Parse(colon < 0 ? spec : spec.Substring(colon + 1));
            var lists = Scope().Where(v => v is RecyclerView || v is AdapterView).Cast<ViewGroup>()
                .Where(l => colon < 0 || ResourceTable.NameOf(l.Id) == spec.Substring(0, colon));
            var list = lists.FirstOrDefault(l => l.ChildCount > index) ?? throw new ArgumentException("no row " + spec);
            return (list, list.GetChildAt(index));
        }

        static FormsButton FindFormsButton(string text) =>
            Scope().OfType<PageView>().SelectMany(p => Elements(p.Page)).OfType<FormsButton>()
                .FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));

        static IEnumerable<FormsElement> Elements(FormsElement element) =>
            element is Xamarin.Forms.VisualElement visual && !visual.IsVisible
                ? Enumerable.Empty<FormsElement>()
                : new[] { element }.Concat(((Xamarin.Forms.IElementController)element).LogicalChildren.SelectMany(Elements));

        #endregion

        #region Printing

        static string Screen()
        {
            var text = new StringBuilder();
            while (Toast.Shown.TryDequeue(out var toast))
            {
                text.AppendLine("toast: " + Quote(toast));
            }
            var activity = ActivityStack.Top;
            if (activity == null)
            {
                return text.Append("(no activity: the app has ended)").ToString();
            }
            var bar = (activity as AppCompatActivity)?.SupportActionBar;
            text.AppendLine($"=== {activity.GetType().Name}: {Quote(bar?.Title ?? activity.Title)}{(bar?.HomeAsUp == true ? "  (menu home: up)" : "")}");
            Print(activity.ContentRoot, "  ", text);
            if (activity.CreateOptionsMenu() is IMenu menu)
            {
                text.AppendLine("  menu: " + string.Join(", ", Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible)
                    .Select(i => (ResourceTable.NameOf(i.ItemId) ?? "item") + " " + Quote(i.TitleFormatted))));
            }
            if (TopDialog() is AlertDialog dialog)
            {
                text.AppendLine("  dialog: " + Quote(dialog.Title) + (dialog.Message != null ? " " + Quote(dialog.Message) : ""));
                for (var i = 0; dialog.Items != null && i < dialog.Items.Length; i++)
                {
                    text.AppendLine($"    item {i}{(dialog.SingleChoice ? (i == dialog.CheckedItem ? " (x)" : " ( )") : "")} {Quote(dialog.Items[i])}");
                }
                if (dialog.View != null)
                {
                    Print(dialog.View, "    ", text);
                }
                text.AppendLine("    buttons: " + string.Join(", ", dialog.Buttons.Select(b =>
                    (b.Which == DialogButtons.Positive ? "positive" : b.Which == DialogButtons.Negative ? "negative" : "neutral") + " " + Quote(b.Text))));
            }
            if (AndHUD.Shared.IsShowing)
            {
                text.AppendLine("  (busy" + (AndHUD.Shared.Status != null ? ": " + AndHUD.Shared.Status : "") + ")");
            }
            return text.ToString().TrimEnd();
        }

        static void Print(View view, string indent, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            switch (view)
            {
                case PageView page:
                    text.AppendLine(indent + "page " + Quote(page.Page.Title));
                    foreach (var element in Elements(page.Page))
                    {
                        if (element is Xamarin.Forms.Label label && !string.IsNullOrEmpty(label.Text))
                        {
                            text.AppendLine(indent + "  " + Quote(label.Text));
                        }
                        else if (element is FormsButton button)
                        {
                            text.AppendLine(indent + "  [" + button.Text + "]" + (button.IsEnabled ? "" : " (disabled)"));
                        }
                    }
                    return;
                case RecyclerView _:
                case AdapterView _:
                    var rows = ((ViewGroup)view).Children.ToList();
                    text.AppendLine(indent + Name(view) + ": " + rows.Count + " rows");
                    for (var i = 0; i < rows.Count; i++)
                    {
                        var cells = Visible(rows[i]).Where(v => v.GetType() != typeof(TextView) || !string.IsNullOrEmpty(((TextView)v).Text)).Select(Describe).Where(d => d != null).ToList();
                        if (rows[i].Visibility == ViewStates.Visible)
                        {
                            text.AppendLine($"{indent}  row {i}: {string.Join(" | ", cells)}");
                        }
                    }
                    return;
            }
            if (Describe(view) is string description)
            {
                text.AppendLine(indent + description);
            }
            foreach (var child in view.Children)
            {
                Print(child, indent, text);
            }
        }

        /// <summary>One view as a line: its name and its text or state; null for a plain container.</summary>
        static string Describe(View view)
        {
            var state = view switch
            {
                CompoundButton c => (string.IsNullOrEmpty(c.Text) ? "switch" : Quote(c.Text)) + (c.Checked ? " on" : " off"),
                EditText e => "edit " + Quote(e.Text),
                Button b => "[" + b.Text + "]",
                TextView t when t.Id == View.NoId && string.IsNullOrEmpty(t.Text) => null,
                TextView t => Quote(t.Text),
                SeekBar s => $"seekbar {s.Progress}/{s.Max}",
                ImageView i when i.Id != View.NoId || i.HandlesClick => (i.HandlesClick ? "[image " : "image ") + (ResourceTable.NameOf(i.ImageResource) ?? "none") + (i.HandlesClick ? "]" : ""),
                _ when view.Id != View.NoId && view.HandlesClick => "(tap)",
                _ => null,
            };
            if (state == null)
            {
                return null;
            }
            var name = view.Id != View.NoId ? ResourceTable.NameOf(view.Id) + ": " : view is EditText ? "edittext: " : "";
            return name + state + (view.Enabled ? "" : " (disabled)");
        }

        static string Name(View view) => view.Id != View.NoId ? ResourceTable.NameOf(view.Id) : view.GetType().Name.ToLowerInvariant();

        static string Quote(string text) => "\"" + (text ?? "").Replace("\n", "\\n") + "\"";

        #endregion
    }
}
