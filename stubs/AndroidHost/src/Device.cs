// Stand-in for the Android device and its user: launches the app's MainLauncher activity (001's
// SplashScreen) through the Android and MvvmCross.Droid stand-ins, so the real Setup and App run,
// prints each screen the app shows and does what a finger would, one typed line at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using Android.App;
using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Swan.Android.Client.MvvmCross;

namespace AndroidHost
{
    /// <summary>
    /// The device with a user at it. Made on the thread that is to be the app's main thread and
    /// called on that thread only. Do runs one typed line:
    ///   show [Property]               the screen again (and the dialogs showing), or one property in full;
    ///                                 Property.Inner (Collection.n.Inner) shows a nested value
    ///   set Property value            types the value into the property (converted to its type);
    ///                                 Property.Inner reaches a property of a nested object
    ///   tap Command [Collection n]    executes an ICommand property, with the n-th (from 1) item of a
    ///   tap Command [text]            collection property, or the text (converted when the command
    ///                                 takes a simple type) as its parameter
    ///   type text                     types the text into the screen's box with a drop-down list
    ///   pick n                        taps the n-th (from 1) entry of the drop-down list showing
    ///   answer Button [yyyy-MM-dd]    taps that button of the dialog showing; a date is first set
    ///                                 in the date picker showing
    ///   back                          the Back key
    ///   wait ms                       lets the app run for that long
    ///   quit                          sets Quit
    /// The main-thread queue runs before and after each line and during wait; each new screen is
    /// printed as it comes to the front (view, view model, its properties with collection items
    /// numbered, its commands); typed text prints the drop-down list it shows, its entries numbered.
    /// Dialogs, toasts and progress print themselves.
    /// </summary>
    public class Device
    {
        private static CapturingWriter capture;
        private Activity shown;

        /// <param name="filesFolder">The app's storage folder (MvvmCross File plugin); null keeps
        /// "files" beside the app.</param>
        public Device(string filesFolder = null)
        {
            Looper.PrepareMainLooper();
            if (filesFolder != null)
            {
                Cirrious.MvvmCross.Plugins.File.PluginLoader.RootFolder = filesFolder;
            }

            if (capture == null)
            {
                capture = new CapturingWriter(Console.Out);
                Console.SetOut(capture);
            }
        }

        /// <summary>The screen in front; null before Launch and once the app has closed.</summary>
        public Activity Activity
        {
            get { return ActivityStack.Top; }
        }

        public IMvxViewModel ViewModel
        {
            get
            {
                var activity = Activity as MvxActivity;
                return activity == null ? null : activity.ViewModel;
            }
        }

        /// <summary>The frontmost dialog showing, or null.</summary>
        public Dialog Dialog
        {
            get { return Dialog.Showing.LastOrDefault(); }
        }

        public bool Quit { get; private set; }

        /// <summary>
        /// Closes any screen left from an earlier launch, then taps the app's icon. Returns what was
        /// printed.
        /// </summary>
        public string Launch()
        {
            return Capture(() =>
            {
                foreach (var activity in ActivityStack.Activities)
                {
                    activity.Finish();
                }

                shown = null;
                ActivityStack.Launch(typeof(Setup).Assembly);
                Pump(0);
            });
        }

        /// <summary>Runs one typed line; returns what was printed meanwhile.</summary>
        public string Do(string line)
        {
            return Capture(() =>
            {
                Pump(0);
                Run(line.Trim());
                Pump(0);
            });
        }

        /// <summary>
        /// Runs the main-thread queue until the predicate (asked on the main thread) holds or the
        /// timeout has passed; false on timeout.
        /// </summary>
        public bool WaitUntil(Func<bool> predicate, int timeoutMilliseconds)
        {
            var deadline = Environment.TickCount64 + timeoutMilliseconds;
            while (true)
            {
                Pump(0);
                if (predicate())
                {
                    return true;
                }

                var left = deadline - Environment.TickCount64;
                if (left <= 0)
                {
                    return false;
                }

                Looper.MainLooper.RunPending((int)Math.Min(left, 20));
            }
        }

        private void Run(string line)
        {
            var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }

            var viewModel = ViewModel;
            var property = words.Length > 1 && viewModel != null ? Property(viewModel, words[1]) : null;
            var rest = words.Length > 2 ? words[2] : null;
            switch (words[0].ToLowerInvariant())
            {
                case "show":
                    if (words.Length == 1)
                    {
                        PrintScreen();
                        Console.Write(DropDownList());

                        foreach (var dialog in Dialog.Showing)
                        {
                            Console.WriteLine(dialog);
                        }
                    }
                    else
                    {
                        var holder = Nested(viewModel, words[1], out property);
                        if (property != null)
                        {
                            PrintProperty(holder, property, true);
                        }
                        else
                        {
                            Console.WriteLine("[?] no property " + words[1]);
                        }
                    }

                    break;
                case "set":
                    var owner = words.Length > 1 ? Nested(viewModel, words[1], out property) : null;
                    if (property == null || !property.CanWrite)
                    {
                        Console.WriteLine("[?] no property to set named " + (words.Length > 1 ? words[1] : ""));
                        break;
                    }

                    var value = ConvertText(rest ?? "", property.PropertyType);
                    OnMain(() => property.SetValue(owner, value));
                    break;
                case "tap":
                    var command = property == null ? null : property.GetValue(viewModel) as ICommand;
                    if (command == null)
                    {
                        Console.WriteLine("[?] no command " + (words.Length > 1 ? words[1] : ""));
                        break;
                    }

                    var parameter = Parameter(viewModel, command, rest);
                    OnMain(() =>
                    {
                        if (command.CanExecute(parameter))
                        {
                            command.Execute(parameter);
                        }
                        else
                        {
                            Console.WriteLine("[disabled] " + property.Name);
                        }
                    });
                    break;
                case "type":
                    var box = DropDown();
                    if (box == null)
                    {
                        Console.WriteLine("[?] no box with a drop-down list on this screen");
                        break;
                    }

                    box.Text = line.Substring(words[0].Length).Trim();
                    Console.Write(DropDownList());
                    break;
                case "pick":
                    var dropDown = DropDown();
                    var positions = dropDown == null ? new int[0] : dropDown.DropDownPositions;
                    int entry;
                    if (words.Length < 2 || !int.TryParse(words[1], out entry) || entry < 1 || entry > positions.Count)
                    {
                        Console.WriteLine("[?] no drop-down list shows an entry " + (words.Length > 1 ? words[1] : ""));
                        break;
                    }

                    dropDown.ListSelection = positions[entry - 1];
                    dropDown.PerformCompletion();
                    break;
                case "answer":
                    var button = line.Substring(words[0].Length).Trim();
                    var picker = Dialog as DatePickerDialog;
                    DateTime date;
                    if (picker != null && DateTime.TryParseExact(button.Substring(button.LastIndexOf(' ') + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        button = button.Substring(0, Math.Max(button.LastIndexOf(' '), 0)).Trim();
                        picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    }

                    if (!Dialog.Answer(button))
                    {
                        Console.WriteLine("[?] no dialog shows a button " + button);
                    }

                    break;
                case "back":
                    ActivityStack.Back();
                    break;
                case "wait":
                    Pump(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    Quit = true;
                    break;
                default:
                    Console.WriteLine("[?] commands: show [Property], set Property value, tap Command [Collection index | text], type text, pick n, answer Button [yyyy-MM-dd], back, wait ms, quit");
                    break;
            }
        }

        /// <summary>
        /// "Collection n" gives the n-th item of that collection property; other text is converted
        /// to the command's parameter type when that is a simple type, else passed as it is.
        /// </summary>
        private static object Parameter(object viewModel, ICommand command, string text)
        {
            if (text == null)
            {
                return null;
            }

            var words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int index;
            var collection = words.Length == 2 && int.TryParse(words[1], out index) ? Property(viewModel, words[0]) : null;
            if (collection != null && IsCollection(collection.PropertyType))
            {
                var items = ((IEnumerable)collection.GetValue(viewModel)).Cast<object>().ToList();
                return items[int.Parse(words[1], CultureInfo.InvariantCulture) - 1];
            }

            var type = ParameterType(command, 0);
            return type != null && IsSimple(type) ? ConvertText(text, type) : text;
        }

        /// <summary>
        /// T of the first generic ICommand found: the command itself or one it wraps (held in a
        /// field, a few levels deep).
        /// </summary>
        private static Type ParameterType(object command, int depth)
        {
            if (command == null || depth > 3)
            {
                return null;
            }

            for (var type = command.GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && typeof(ICommand).IsAssignableFrom(type))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            for (var type = command.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var inner = typeof(ICommand).IsAssignableFrom(field.FieldType) ? ParameterType(field.GetValue(command), depth + 1) : null;
                    if (inner != null)
                    {
                        return inner;
                    }
                }
            }

            return null;
        }

        private void OnMain(Action action)
        {
            new Handler(Looper.MainLooper).Post(action);
            Looper.MainLooper.RunPending(0);
        }

        /// <summary>Runs the main-thread queue for that long, printing each new screen.</summary>
        private void Pump(int milliseconds)
        {
            var deadline = Environment.TickCount64 + milliseconds;
            do
            {
                Looper.MainLooper.RunPending((int)Math.Clamp(deadline - Environment.TickCount64, 0, 50));
                var top = ActivityStack.Top;
                if (top != shown)
                {
                    shown = top;
                    PrintScreen();
                }
            }
            while (Environment.TickCount64 < deadline);
        }

        private void PrintScreen()
        {
            var activity = Activity;
            if (activity == null)
            {
                Console.WriteLine("[screen] none: the app has closed");
                return;
            }

            var viewModel = ViewModel;
            Console.WriteLine("[screen] " + activity.GetType().Name + (viewModel == null ? "" : " (" + viewModel.GetType().Name + ")"));
            if (viewModel == null)
            {
                return;
            }

            var commands = new List<string>();
            foreach (var property in Properties(viewModel))
            {
                if (typeof(ICommand).IsAssignableFrom(property.PropertyType))
                {
                    commands.Add(property.Name);
                }
                else
                {
                    PrintProperty(viewModel, property, false);
                }
            }

            if (commands.Count > 0)
            {
                Console.WriteLine("  commands: " + string.Join(", ", commands));
            }
        }

        /// <summary>The auto-complete box of the screen in front that has a list, or null.</summary>
        private AutoCompleteTextView DropDown()
        {
            var activity = Activity;
            return activity == null ? null : activity.Widgets.OfType<AutoCompleteTextView>().FirstOrDefault(w => w.Adapter != null);
        }

        /// <summary>The entries the drop-down list shows, numbered from 1; empty while none shows.</summary>
        private string DropDownList()
        {
            var dropDown = DropDown();
            var positions = dropDown == null ? new int[0] : dropDown.DropDownPositions;
            return positions.Count == 0 ? "" : "[drop-down]" + Environment.NewLine +
                string.Concat(positions.Select((p, i) => string.Format("    {0}. {1}{2}", i + 1, dropDown.Adapter.GetItem(p), Environment.NewLine)));
        }

        /// <summary>
        /// "  Name: value"; a collection with its items numbered from 1; in full, an object with
        /// each of its properties.
        /// </summary>
        private static void PrintProperty(object owner, PropertyInfo property, bool full)
        {
            object value;
            try
            {
                value = property.GetValue(owner);
            }
            catch (TargetInvocationException exception)
            {
                Console.WriteLine("  {0}: !{1}", property.Name, exception.InnerException.Message);
                return;
            }

            if (value is IEnumerable && !(value is string))
            {
                var items = ((IEnumerable)value).Cast<object>().ToList();
                Console.WriteLine("  {0}: {1} item(s)", property.Name, items.Count);
                for (var i = 0; i < items.Count; i++)
                {
                    Console.WriteLine("    {0}. {1}", i + 1, Describe(items[i], true));
                }
            }
            else if (full && value != null && !IsSimple(value.GetType()))
            {
                Console.WriteLine("  {0}: {1}", property.Name, value.GetType().Name);
                foreach (var inner in Properties(value))
                {
                    Console.WriteLine("    {0}: {1}", inner.Name, Describe(Get(value, inner), false));
                }
            }
            else
            {
                Console.WriteLine("  {0}: {1}", property.Name, Describe(value, false));
            }
        }

        /// <summary>
        /// One line: a simple value as it is; an object with its own ToString by that; else, as an
        /// item, its simple properties, otherwise its type name.
        /// </summary>
        private static string Describe(object value, bool item)
        {
            if (value == null)
            {
                return "(null)";
            }

            var type = value.GetType();
            if (IsSimple(type) || type.GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            if (value is IEnumerable)
            {
                return ((IEnumerable)value).Cast<object>().Count() + " item(s)";
            }

            var simple = Properties(value).Where(p => IsSimple(p.PropertyType)).Select(p => p.Name + "=" + Describe(Get(value, p), false));
            return item ? "{ " + string.Join(", ", simple) + " }" : type.Name;
        }

        private static object Get(object owner, PropertyInfo property)
        {
            try
            {
                return property.GetValue(owner);
            }
            catch (TargetInvocationException exception)
            {
                return "!" + exception.InnerException.Message;
            }
        }

        private static IEnumerable<PropertyInfo> Properties(object owner)
        {
            return owner.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetIndexParameters().Length == 0 && p.GetMethod != null && p.GetMethod.IsPublic)
                .GroupBy(p => p.Name).Select(g => g.First());
        }

        /// <summary>
        /// Follows a dotted name from the view model, as a layout binding to "MarketViewModel.Price.Bid"
        /// or "EditableOrder.Level" does; a number takes that item (from 1) of a collection
        /// (Entities.1.Price.Bid). Returns the object that holds the last property, which is null
        /// when the path leads nowhere.
        /// </summary>
        private static object Nested(object owner, string path, out PropertyInfo property)
        {
            var names = path.Split('.');
            for (var i = 0; i < names.Length - 1 && owner != null; i++)
            {
                int index;
                var step = int.TryParse(names[i], out index) ? null : Property(owner, names[i]);
                owner = step != null ? step.GetValue(owner) : owner is IEnumerable && index > 0 ? ((IEnumerable)owner).Cast<object>().ElementAtOrDefault(index - 1) : null;
            }

            property = owner == null ? null : Property(owner, names[names.Length - 1]);
            return owner;
        }

        private static PropertyInfo Property(object owner, string name)
        {
            return Properties(owner).FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsCollection(Type type)
        {
            return typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string);
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                   type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        /// <summary>Text typed for a value of the type: empty is null for a nullable type.</summary>
        private static object ConvertText(string text, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target != type && text.Length == 0)
            {
                return null;
            }

            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }

            return target == typeof(object) ? text : Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        private static string Capture(Action action)
        {
            capture.Begin();
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Console.WriteLine("[error] " + exception.GetBaseException().GetType().Name + ": " + exception.GetBaseException().Message);
            }

            return capture.End();
        }

        /// <summary>Console output, passed on and, between Begin and End, kept.</summary>
        private sealed class CapturingWriter : TextWriter
        {
            private readonly TextWriter inner;
            private StringBuilder kept;

            public CapturingWriter(TextWriter inner)
            {
                this.inner = inner;
            }

            public override Encoding Encoding
            {
                get { return inner.Encoding; }
            }

            public void Begin()
            {
                lock (this)
                {
                    kept = new StringBuilder();
                }
            }

            public string End()
            {
                lock (this)
                {
                    var text = kept.ToString();
                    kept = null;
                    return text;
                }
            }

            public override void Write(char value)
            {
                lock (this)
                {
                    inner.Write(value);
                    if (kept != null)
                    {
                        kept.Append(value);
                    }
                }
            }

            public override void Write(string value)
            {
                lock (this)
                {
                    inner.Write(value);
                    if (kept != null)
                    {
                        kept.Append(value);
                    }
                }
            }

            public override void Flush()
            {
                inner.Flush();
            }
        }
    }
}
