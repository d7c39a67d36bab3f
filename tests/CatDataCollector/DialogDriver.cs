using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Tests.CatDataCollector
{
    /// <summary>
    /// Plays the user's part in a modal dialog: once the dialog shows, finds its controls by name
    /// and works them, as the main window's ShowDialog call would have the user do. Needs an X
    /// display under Mono (run under xvfb-run).
    /// </summary>
    public static class DialogDriver
    {
        /// <summary>
        /// Shows the dialog modally and runs the action in it; the action ends by pressing a
        /// button that closes it. A failure inside, or a dialog left open, closes it and fails
        /// the test.
        /// </summary>
        public static DialogResult Run(Form dialog, Action action)
        {
            Exception failure = null;
            // A timer's tick comes from the message loop, as a click does (BeginInvoke would run
            // the action in a captured execution context, which undoes culture changes).
            Timer timer = new Timer();
            timer.Interval = 10;
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                try
                {
                    action();
                    if (dialog.DialogResult == DialogResult.None)
                    {
                        throw new InvalidOperationException(dialog.Text + " stayed open");
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                    dialog.DialogResult = DialogResult.Abort;
                }
            };
            EventHandler shown = null;
            shown = (sender, e) =>
            {
                if (dialog.Visible)
                {
                    dialog.VisibleChanged -= shown;
                    timer.Start();
                }
            };
            dialog.VisibleChanged += shown;
            DialogResult result = dialog.ShowDialog();
            timer.Dispose();
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return result;
        }

        /// <summary>
        /// Reloads the grid's records on a thread of its own, as the main window's reload does.
        /// </summary>
        public static void Reload(global::CatDataCollector.CatDataForm form)
        {
            Thread thread = new Thread(form.PopulateDataGrid);
            thread.Start();
            thread.Join();
        }

        public static T Find<T>(Form dialog, string name) where T : Control
        {
            Control[] found = dialog.Controls.Find(name, true);
            if (found.Length != 1 || !(found[0] is T))
            {
                throw new InvalidOperationException(dialog.Text + " has no " + typeof(T).Name + " named " + name);
            }
            return (T)found[0];
        }

        public static void Click(Form dialog, string buttonName)
        {
            Find<Button>(dialog, buttonName).PerformClick();
        }
    }
}
