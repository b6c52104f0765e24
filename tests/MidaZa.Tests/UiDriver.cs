using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace MidaZa.Tests
{
    /// <summary>
    /// Runs window code on one long-lived UI thread and answers the modal dialogs that it opens.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the action on the UI thread and rethrows what it throws; fails after two minutes.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() => { try { action(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
                if (!done.Wait(TimeSpan.FromMinutes(2)))
                    throw new TimeoutException("UI action did not finish");
            }
            if (error != null)
                throw new Exception("UI action failed", error);
        }

        /// <summary>The plug-in's resource text with that name.</summary>
        public static string Text(string resource)
        {
            return new System.Resources.ResourceManager("MidaZa.Properties.Resources", typeof(BrariDor.MidaZa).Assembly).GetString(resource);
        }

        /// <summary>A private field of a form or control, such as one of its child controls.</summary>
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }

    /// <summary>
    /// Answers, in order, the modal dialogs that open while it lives (create and use it on the UI
    /// thread). A MessageBox is matched with ExpectMessage.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Dialogs()
        {
            timer.Tick += (sender, e) =>
            {
                if (answers.Count == 0)
                    return;
                var next = answers.Peek();
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && next.Key(f));
                if (form == null)
                    return;
                answers.Dequeue();
                next.Value(form);
            };
            timer.Start();
        }

        public List<string> Messages { get; } = new List<string>();

        public Dialogs Expect<T>(Action<T> answer) where T : Form
        {
            answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => answer((T)f)));
            return this;
        }

        /// <summary>Answers the next message box with the result, keeping its text in Messages.</summary>
        public Dialogs ExpectMessage(DialogResult result)
        {
            answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm",
                f => { Messages.Add(string.Join(" ", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)))); f.DialogResult = result; }));
            return this;
        }

        public int Pending
        {
            get { return answers.Count; }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
