using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Workshop.Tests
{
    /// <summary>
    /// Shows a form on the tests' UI thread, closes the message boxes it shows (their texts are kept in Messages) and hands any other dialog to
    /// Dialogs.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        private static readonly Type MessageBoxForm = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        private static readonly FieldInfo MessageText = MessageBoxForm.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);

        public Form Form;
        public readonly List<string> Messages = new List<string>();
        public Func<Form, bool> Dialogs = form => false;
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private volatile bool stop;

        public Ui(Func<Form> create)
        {
            // A finalized card reader of an earlier test disconnects the stand-in's one card: let
            // that happen now rather than in the middle of this test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            var shown = new ManualResetEventSlim();
            UiThread.Invoke(() =>
            {
                Form = create();
                Form.Shown += (s, e) => shown.Set();
                Form.Show();
                return Form;
            });
            if (!shown.Wait(30000))
                throw new TimeoutException("The form did not open");
            new Thread(Watch) { IsBackground = true }.Start();
        }

        private void Watch()
        {
            while (!stop)
            {
                Thread.Sleep(100);
                Form[] open;
                try { open = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form form in open.Where(x => x != Form && x.Visible && x.IsHandleCreated && !handled.Contains(x)))
                {
                    try
                    {
                        if (form.GetType() == MessageBoxForm)
                        {
                            handled.Add(form);
                            lock (Messages) Messages.Add((string)MessageText.GetValue(form));
                            form.BeginInvoke((Action)form.Close);
                        }
                        else if ((bool)form.Invoke(Dialogs, form))
                        {
                            handled.Add(form);
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        public T Find<T>() where T : Form
        {
            return UiThread.Invoke(() => Application.OpenForms.OfType<T>().FirstOrDefault());
        }

        /// <summary>
        /// The named control of a form (of the main form when none is given).
        /// </summary>
        public T Get<T>(string name, Form form = null) where T : Control
        {
            form = form ?? Form;
            return (T)form.Invoke((Func<Control>)(() => form.Controls.Find(name, true).First()));
        }

        public void Do(Control control, Action action)
        {
            control.Invoke(action);
        }

        /// <summary>
        /// Clicks without waiting, since the click may open a modal dialog.
        /// </summary>
        public void Click(string name, Form form = null)
        {
            Button button = Get<Button>(name, form);
            button.BeginInvoke((Action)button.PerformClick);
        }

        public string Text(string name, Form form = null)
        {
            Control control = Get<Control>(name, form);
            return (string)control.Invoke((Func<string>)(() => control.Text));
        }

        public bool HasMessage(string text)
        {
            lock (Messages) return Messages.Any(x => x.Contains(text));
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 30000, Ui ui = null)
        {
            for (int waited = 0; !condition(); waited += 100)
            {
                if (waited > milliseconds)
                    throw new TimeoutException("Condition not met in time" + (ui == null ? "" : "; messages: " + string.Join(" | ", ui.Messages)));
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Types the PIN into the PIN dialog and confirms it, or cancels it when pin is null.
        /// </summary>
        public static bool AnswerPin(Form form, string pin)
        {
            if (!(form is FormInputPIN))
                return false;
            if (pin == null)
            {
                ((Button)form.Controls.Find("button_Cancel", true)[0]).PerformClick();
                return true;
            }
            form.Controls.Find("textBox_PIN", true)[0].Text = pin;
            ((Button)form.Controls.Find("button_OK", true)[0]).PerformClick();
            return true;
        }

        public void Dispose()
        {
            try
            {
                UiThread.Invoke(() =>
                {
                    if (!Form.IsDisposed)
                        Form.Close();
                    return Form;
                });
                WaitFor(() => Form.IsDisposed);
            }
            finally
            {
                stop = true;
            }
        }
    }

    /// <summary>
    /// The one UI thread of the tests, as the program has one: every form is made and shown on it.
    /// </summary>
    public static class UiThread
    {
        private static Control marshal;

        public static T Invoke<T>(Func<T> action)
        {
            lock (typeof(UiThread))
            {
                if (marshal == null)
                {
                    var ready = new ManualResetEventSlim();
                    var thread = new Thread(() =>
                    {
                        marshal = new Control();
                        marshal.CreateControl();
                        ready.Set();
                        Application.Run();
                    }) { IsBackground = true };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.Wait();
                }
            }
            return (T)marshal.Invoke(action);
        }
    }
}
