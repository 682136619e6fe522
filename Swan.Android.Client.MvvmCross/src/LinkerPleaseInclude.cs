/*
 * Touches properties and events of common widgets and interfaces so that static references to them
 * exist. MvvmCross binding reaches these members by reflection, which the Xamarin linker cannot
 * see, and a linked build may strip members nothing references. The toggles, self-assignments and
 * empty handlers only serve to reference each member.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Keeps Button.Click and both accessors of Text.
            button.Click += (s, e) => { button.Text = button.Text ?? ""; };
        }

        public void Include(View view)
        {
            view.Enabled = !view.Enabled;
            view.Clickable = !view.Clickable;
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) =>
            {
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) => { text.Text = text.Text ?? ""; };
            // Keeps both accessors of Hint.
            text.Hint = text.Hint + text.Hint;
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => { cb.Checked = !cb.Checked; };
        }

        public void Include(RadioButton rb)
        {
            rb.Text = "";
            rb.Click += (sender, args) =>
            {
            };
        }

        public void Include(RadioGroup rb)
        {
            // Keeps RadioGroup.Check.
            rb.Check(0);
        }

        public void Include(ImageButton ib)
        {
            ib.Click += (sender, args) =>
            {
            };
        }

        public void Include(SeekBar sb)
        {
            // Keeps the ProgressChanged event and both accessors of Progress.
            sb.ProgressChanged += (sender, args) => { sb.Progress = sb.Progress + 1; };
        }

        public void Include(ToggleButton tb)
        {
            tb.Click += (sender, args) => { tb.Text = tb.Text ?? ""; };
            // The TextOn and TextOff accessors kept here are the ones
            // DirectionalToggleButton.Label writes.
            tb.CheckedChange += (sender, args) => { tb.Checked = !tb.Checked; };
            tb.TextOff = tb.TextOff ?? "";
            tb.TextOn = tb.TextOn ?? "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // The string is never used; building it keeps each event-args property that
                // collection bindings read.
                var text = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems,
                                         e.OldStartingIndex);
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {
                // Keeps CanExecuteChanged, CanExecute and Execute, which command bindings call.
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(ViewBase vb)
        {
            // Keeps both accessors of ViewBase.Title.
            vb.Title = vb.Title + vb.Title;
        }
    }
}
