/*
 * Each App writes a settings file and picks a free loopback port. It starts the server there
 * unless told not to, points the program at that port through TWITTER_API_URL, and runs
 * Program.Main on a background STA thread. Reads of controls go through On and Until, which wait
 * on the window thread with Invoke, while actions go through Do and Click, which only post.
 * Message boxes are found and answered from the test thread by CloseMessageBox. Parallel runs are
 * turned off because every App shares the settings file, the process-wide environment variable and
 * Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Hiwitt.Utilities;
using TwitterServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hiwitt.Tests {
    // Runs the program as Program.Main starts it, on a thread of its own, against a fresh stand-in server,
    // and acts on the window as a user would: the test thread posts each action to the window's thread.
    public sealed class App : IDisposable {
        /// <summary>
        /// The tests expect the program to save its settings here, and MenuTests deletes and reads
        /// this file directly.
        /// </summary>
        public static readonly string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OptionData.xml");
        private readonly Server server;
        private readonly Thread thread;

        /// <summary>
        /// With a null id nothing is written, so the program starts from whatever file is already
        /// there, or none. The constructor then does not wait for the main window, because a login
        /// window may come first.
        /// </summary>
        public App(string id = "hiwitt", string password = "hiwitt-pass", bool serverUp = true) {
            if (id != null) {
                SerializeHelper.SaveObjectXML(new OptionData { TwitterID = id, TwitterPassword = password });
            }
            // Listening on port 0 makes the OS choose a free port, and stopping the probe frees it
            // again so the server can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Without a server nothing listens on that port, so every request from the program
            // fails to connect; ErrorTests relies on this.
            if (serverUp) {
                this.server = new Server(port);
                this.server.Start();
            }
            // FluentTwitter reads this variable on every request, so setting it before the program
            // thread starts sends all calls to this port, including the tests' own direct ones.
            Environment.SetEnvironmentVariable("TWITTER_API_URL", "http://127.0.0.1:" + port + "/");
            // STAThreadAttribute only takes effect on the process's entry thread, so a thread that
            // runs Main needs its apartment set explicitly before Start, as Windows Forms requires
            // STA.
            this.thread = new Thread(Program.Main);
            this.thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if a window never closes.
            this.thread.IsBackground = true;
            this.thread.Start();
            if (id != null) {
                this.WaitForMain();
            }
        }

        public MainForm Form { get; private set; }

        /// <summary>
        /// Polls until some MainForm is visible, then keeps the first one in OpenForms as the
        /// target of every later call.
        /// </summary>
        public void WaitForMain() {
            Until(() => Application.OpenForms.OfType<MainForm>().Any(f => f.Visible));
            this.Form = Application.OpenForms.OfType<MainForm>().First();
        }

        public static Form WaitForForm(string typeName) {
            Until(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == typeName && f.Visible));
            return Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == typeName);
        }

        /// <summary>
        /// Reads a private instance field of MainForm by name without switching threads, so callers
        /// use it inside On, Until or Do. A misspelled name makes GetField return null and the call
        /// throw NullReferenceException.
        /// </summary>
        public T Get<T>(string field) {
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.Form);
        }

        // Posts an action to the window's thread without waiting, since it may open a modal box.
        public void Do(Action action) {
            this.Form.BeginInvoke(action);
        }

        /// <summary>
        /// The click runs on the window thread and is not awaited, so callers wait for its effect
        /// with Until or CloseMessageBox.
        /// </summary>
        public void Click(string menuItem) {
            this.Do(() => this.Get<MenuItem>(menuItem).PerformClick());
        }

        /// <summary>
        /// Calls a protected method such as OnClick or OnItemActivate with EventArgs.Empty, raising
        /// the event as if the user acted. It must run on the window thread, so tests pass it
        /// through Do.
        /// </summary>
        public static void Raise(object control, string onEvent) {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// On the window thread, marks the first row whose text matches as selected, then polls
        /// until the list reports a selection. Earlier selections are kept, and a missing row makes
        /// First throw, which Invoke passes back to the test thread.
        /// </summary>
        public void Select(string list, string text) {
            this.Until(f => {
                ListView view = this.Get<ListView>(list);
                view.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
                return view.SelectedIndices.Count > 0;
            });
        }

        /// <summary>
        /// Control.Invoke runs the read on the window thread and blocks the test thread until the
        /// value comes back.
        /// </summary>
        public T On<T>(Func<T> read) {
            return (T)this.Form.Invoke(read);
        }

        /// <summary>
        /// Each poll re-reads the window's state through On, so the condition sees the controls
        /// from their own thread.
        /// </summary>
        public void Until(Func<MainForm, bool> condition) {
            Until(() => this.On(() => condition(this.Form)));
        }

        /// <summary>
        /// Polls up to 200 times, 100 ms apart, which is about 20 seconds, then makes one last
        /// check whose failure reports "timed out". A condition that turns true right after the
        /// last poll still passes.
        /// </summary>
        public static void Until(Func<bool> condition) {
            for (int i = 0; i < 200 && !condition(); i++) {
                Thread.Sleep(100);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>
        /// Answers the box, then returns its caption and its message in that order. The message
        /// comes from the private field msgbox_text of the box's window type MessageBoxForm.
        /// </summary>
        public static string[] CloseMessageBox(DialogResult answer = DialogResult.OK) {
            Form box = WaitForForm("MessageBoxForm");
            string[] texts = (string[])box.Invoke(new Func<string[]>(() => {
                string[] shown = { box.Text, (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) };
                // Setting DialogResult on a form shown with ShowDialog ends that dialog and hands
                // the answer back to the code that opened it.
                box.DialogResult = answer;
                return shown;
            }));
            // The window is closed only from its own loop: closed inside the box's loop, it would leave the program running.
            Until(() => !box.Modal);
            return texts;
        }

        /// <summary>
        /// Passing means the exit command made Application.Run return within 20 seconds, letting
        /// Main end. MenuTests checks the saved settings only after this.
        /// </summary>
        public void Exit() {
            this.Click("menuItemExit");
            Assert.True(this.thread.Join(20000));
        }

        /// <summary>
        /// Closes the main window from its own thread before stopping the server. When Form was
        /// never found, as after an App(null) that never reached the main window, the background
        /// thread is left running.
        /// </summary>
        public void Dispose() {
            if (this.thread.IsAlive && this.Form != null) {
                this.Form.BeginInvoke(new Action(this.Form.Close));
                this.thread.Join(20000);
            }
            if (this.server != null) {
                this.server.Stop();
            }
        }
    }
}
