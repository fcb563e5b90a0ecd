using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Ink;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iScribe.Tests
{
    /// <summary>
    /// Runs a test on a UI thread of its own and answers the modal forms that it opens: message
    /// boxes are read and closed, other dialogs go to the answers queued for them.
    /// </summary>
    class Ui
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public readonly List<string> Messages = new List<string>();
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        readonly HashSet<Form> seen = new HashSet<Form>();

        /// <summary>
        /// One UI thread serves every test, as one serves the program: WinForms hands work back
        /// to the thread that it first met.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action<Ui> body)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                Ui ui = new Ui();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) => ui.AnswerOpenForms();
                timer.Start();
                try
                {
                    body(ui);
                }
                catch (Exception e)
                {
                    error = e;
                }
                timer.Dispose();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.Close();
                done.Set();
            });
            if (!done.Wait(TimeSpan.FromMinutes(1)))
                throw new TimeoutException("The test did not end.");
            if (error != null)
                throw new Exception(error.ToString());
        }

        /// <summary>Queues an answer for the next dialog that opens.</summary>
        public void Answer(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        /// <summary>Shows the main window, as Application.Run does.</summary>
        public frmMaster Start()
        {
            frmMaster master = new frmMaster();
            master.Show();
            Application.DoEvents();
            return master;
        }

        /// <summary>An ink overlay on a label of a shown form.</summary>
        public static InkOverlay Overlay(out Label label)
        {
            Form form = new Form();
            label = new Label();
            form.Controls.Add(label);
            form.Show();
            return new InkOverlay(label);
        }

        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!until())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Private).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Private).Invoke(target, args);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>Presses a dialog's OK button.</summary>
        public static void PressOk(Control dialog)
        {
            foreach (Control control in dialog.Controls)
            {
                if (control is Button && control.Text == "OK")
                    ((Button)control).PerformClick();
                else
                    PressOk(control);
            }
        }

        /// <summary>Clicks the content of a notes grid cell, as the grid does for a mouse click.</summary>
        public static void ClickCell(frmMaster master, int row, int column)
        {
            Call(Get<DataGridView>(master, "NestedDG"), "OnCellContentClick", new DataGridViewCellEventArgs(column, row));
        }

        void AnswerOpenForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || seen.Contains(form) || form.GetType().Name.EndsWith("BGWorker"))
                    continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    seen.Add(form);
                    Messages.Add(Get<string>(form, "msgbox_text"));
                    form.Close();
                }
                else if (answers.Count > 0)
                {
                    // Answered outside this tick, so that what the answer opens is answered too.
                    seen.Add(form);
                    Action<Form> answer = answers.Dequeue();
                    form.BeginInvoke(answer, form);
                }
            }
        }
    }
}
