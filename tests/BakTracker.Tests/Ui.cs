/*
 * Hosts the UI tests by posting each Run body to one background STA thread, fed through a blocking
 * queue, while a 50 ms WinForms timer calls HandleDialogs. Expect and ExpectMessage queue pairs of
 * matcher and handler. HandleDialogs gives the first visible, not yet handled form that matches
 * the head of the queue to its handler, so dialogs must open in the queued order. A message box
 * the head doesn't match, or an exception in a handler, goes to Fail, which keeps the first error
 * and closes the forms so the body can return. The constructor points the process environment at a
 * fresh folder, the update server and the programs under stubs/, hence no parallel tests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BakTracker.Tests
{
    /// <summary>
    /// Runs a test's forms on an STA thread with the application data folder in a temporary folder,
    /// the stand-ins of stubs/ on PATH, and handles the modal dialogs that open, in order.
    /// </summary>
    public class Ui : IDisposable
    {
        /// <summary>
        /// Only the head is ever matched; Expect calls made inside a handler join the tail, after
        /// the dialogs already queued.
        /// </summary>
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> m_expected = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        /// <summary>
        /// Forms already dispatched, so one that stays visible while its handler runs, or while it
        /// closes, is not handled again on a later tick.
        /// </summary>
        private readonly HashSet<Form> m_handled = new HashSet<Form>();
        /// <summary>
        /// Written on the UI thread and read by Run only after the body has finished.
        /// </summary>
        private Exception m_failure;

        public static readonly string RepoRoot = FindRepoRoot();

        public Ui()
        {
            // Fails early with a clear message when no X display is set.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                throw new InvalidOperationException("The UI tests need an X display: set DISPLAY (Xvfb).");
            DataFolder = Path.Combine(Path.GetTempPath(), "bt-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            // Mono takes the application data folder from XDG_CONFIG_HOME, so TasksFolder and
            // saved settings land under this per-test folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataFolder);
            UpdateServer.EnsureStarted();
            // UpdateInfo is static; resetting it makes update checks answer 404 unless a test sets
            // it.
            UpdateServer.UpdateInfo = null;
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", OpenLog);
            string path = Environment.GetEnvironmentVariable("PATH");
            string stubs = Path.Combine(RepoRoot, "stubs", "schtasks") + ":" + Path.Combine(RepoRoot, "stubs", "xdg-open");
            // PATH outlives each Ui in the process; the prefix check adds the stubs folders only
            // once and keeps them first, so their schtasks and xdg-open come before any installed
            // ones.
            if (!path.StartsWith(stubs)) Environment.SetEnvironmentVariable("PATH", stubs + ":" + path);
        }

        public string DataFolder { get; private set; }

        public string OpenLog { get { return Path.Combine(DataFolder, "xdg-open.log"); } }

        public string TasksFolder { get { return Path.Combine(DataFolder, "RalnoVel", "BakTracker", "BackupTasks"); } }

        public string SchtasksFolder { get { return Path.Combine(DataFolder, "schtasks"); } }

        private static string FindRepoRoot()
        {
            // Walks up from the test binaries to the first folder holding stubs; if none has it,
            // GetDirectoryName yields null at the root and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Runs the body on the one UI thread of the tests, with a timer that handles the expected
        /// dialogs. (Mono's WindowsFormsSynchronizationContext posts to the first thread that used it.)
        /// </summary>
        public void Run(Action body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            // The work item keeps the timer, the body and the completion signal on the UI thread;
            // the calling test thread only waits.
            s_work.Add(() =>
            {
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) => HandleDialogs();
                    timer.Start();
                    // Errors are captured rather than thrown, so the timer is still stopped and
                    // done is still set.
                    try { body(); }
                    catch (Exception ex) { error = ex; }
                    timer.Stop();
                }
                done.Set();
            });
            // A body stuck for 120 s fails the test, and because the UI thread stays busy, later
            // Runs queue behind it.
            if (!done.Wait(TimeSpan.FromSeconds(120))) throw new TimeoutException("The UI test hung.");
            // A failure found by HandleDialogs wins over the body's error, since closing the forms
            // may itself make the body fail.
            if (m_failure != null) error = m_failure;
            if (error != null) throw new Exception(error.Message, error);
            // Checked only after a run without errors: any expected dialogs that never opened.
            Assert.True(m_expected.Count == 0, m_expected.Count + " expected dialog(s) did not open.");
        }

        private static readonly BlockingCollection<Action> s_work = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            var work = new BlockingCollection<Action>();
            // Runs the posted actions one by one, forever, on a background thread so it does not
            // keep the test process alive.
            var thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        /// <summary>Handles the next form of type T that opens.</summary>
        public void Expect<T>(Action<T> handle) where T : Form
        {
            m_expected.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => handle((T)f)));
        }

        /// <summary>Answers the next message box; the text it shows goes to the handler.</summary>
        public void ExpectMessage(DialogResult answer, Action<string> check = null)
        {
            // Message boxes are matched by the type name of their form rather than by a type the
            // tests reference.
            m_expected.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                if (check != null) check(MessageText(f));
                // Setting DialogResult on the modal box closes it and returns this answer to the
                // code that showed it.
                f.DialogResult = answer;
            }));
        }

        private static string MessageText(Form form)
        {
            // Gathers every non-null private string field of the box, joined by newlines, so the
            // check sees the message text wherever the form keeps it.
            return string.Join("\n", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form)).Where(v => v != null));
        }

        private void HandleDialogs()
        {
            // A visible message box counts as unexpected when nothing is queued or when the head
            // of the queue expects a different form.
            Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !m_handled.Contains(f)
                && f.GetType().Name == "MessageBoxForm" && (m_expected.Count == 0 || !m_expected.Peek().Key(f)));
            if (message != null)
            {
                m_handled.Add(message);
                Fail(new Exception("Unexpected message: " + MessageText(message)));
                return;
            }
            if (m_expected.Count == 0) return;
            var expected = m_expected.Peek();
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !m_handled.Contains(f) && expected.Key(f));
            if (form == null) return;
            m_handled.Add(form);
            // Dequeued before the handler runs, so the next expectation can match a dialog that
            // this handler opens.
            m_expected.Dequeue();
            // Run outside the timer's tick, so that the dialogs this handler opens are handled too.
            form.BeginInvoke((Action)(() =>
            {
                try { expected.Value(form); }
                catch (Exception ex) { Fail(ex); }
            }));
        }

        /// <summary>Keeps the first failure and closes the open forms, so that the test ends.</summary>
        private void Fail(Exception ex)
        {
            if (m_failure == null) m_failure = ex;
            // Clearing the queue stops further handlers from running against forms that are being
            // closed.
            m_expected.Clear();
            // Closes the newest forms first, working from an array because closing changes
            // OpenForms; a modal form gets Cancel so that its ShowDialog returns.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
            {
                if (form.Modal) form.DialogResult = DialogResult.Cancel;
                else form.Close();
            }
        }

        /// <summary>Processes events until every expected dialog has been handled.</summary>
        public void WaitForDialogs()
        {
            WaitFor(() => m_expected.Count == 0);
        }

        /// <summary>Processes events until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 30000)
        {
            // Pumps events because it runs on the UI thread, where a plain sleep would stop the
            // forms from updating.
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("The condition did not hold in time.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches the whole control tree; Single throws when the name is missing or appears
            // more than once.
            return (T)root.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            // Reads a field by name, public or not, such as a menu item that Controls does not
            // hold; a missing name throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public void Dispose()
        {
            // A folder that cannot be removed does not fail the test.
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }
}
