using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConnectionMgr;
using Microsoft.Win32;
using ModemSim;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectionMgr.Tests
{
    /// <summary>
    /// Starts the program the way the README does: installer stand-in, modem simulator, then
    /// MainForm as Program.Main creates and runs it. One program per collection.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public readonly int DevicePort = FreePort();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "cmgr-tests-" + Guid.NewGuid().ToString("N"));
        public ModemSimulator Sim;
        public MainForm Form;
        /// <summary>
        /// One UI thread for every program of the run: Mono posts BackgroundWorker completions to
        /// the thread that first created a form, so a later program on a new thread never gets them.
        /// </summary>
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> s_uiWork = new System.Collections.Concurrent.BlockingCollection<Action>();
        private static Thread s_uiThread;

        public AppFixture()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Pelrolia Semiconductor\ALT3100", false);
            Installer.Program.Main(new[] { "--ip", "127.0.0.1", "--port", DevicePort.ToString(),
                                           "--relay-port", FreePort().ToString(), "--dir", Folder });
            StartSim();
            ManualResetEvent created = new ManualResetEvent(false);
            if (s_uiThread == null)
            {
                s_uiThread = new Thread(() =>
                {
                    foreach (Action work in s_uiWork.GetConsumingEnumerable())
                        work();
                });
                s_uiThread.SetApartmentState(ApartmentState.STA);
                s_uiThread.IsBackground = true;
                s_uiThread.Start();
            }
            s_uiWork.Add(() =>
            {
                Form = new MainForm();
                created.Set();
                Application.Run(Form);
            });
            created.WaitOne();
            WaitFor(() => Text("lcregStatus") == "Registered", 60000);
            // The second card check after the start (AutoOnce 1) shows "Disconnect" for about a
            // second; a test that clicks the button then would disconnect instead of connect
            WaitFor(() => Ui(() => Form.AutoOnce < 1 || Form.AutoOnce > 3) && Text("bConnect") == "Connect", 60000);
        }

        public void StartSim(params string[] options)
        {
            string[] args = new[] { "--port", DevicePort.ToString() };
            Array.Resize(ref args, args.Length + options.Length);
            options.CopyTo(args, 2);
            Sim = new ModemSimulator(args);
            Sim.Start();
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>Starts an action on the UI thread without waiting (it may open a modal dialog)</summary>
        public void UiAsync(Action action)
        {
            Form.BeginInvoke(action);
        }

        public T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public string Text(string control)
        {
            return Ui(() => Field<Control>(control).Text);
        }

        public void Click(string item)
        {
            object target = Ui(() => Field<object>(item));
            UiAsync(() =>
            {
                if (target is ToolStripItem)
                    ((ToolStripItem)target).PerformClick();
                else
                    ((Button)target).PerformClick();
            });
        }

        public static void WaitFor(Func<bool> condition, int timeout = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "condition not met in time");
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits for an open form (dialog or message box) whose caption or type matches</summary>
        public Form WaitForDialog(Func<Form, bool> match, int timeout = 30000)
        {
            Form found = null;
            WaitFor(() => (found = Ui(() =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open.Visible && open != Form && match(open))
                        return open;
                return null;
            })) != null, timeout);
            return found;
        }

        /// <summary>Answers a message box or dialog with the button showing the given text</summary>
        public void Answer(Form dialog, string buttonText)
        {
            UiAsync(() => FindButton(dialog, buttonText).PerformClick());
        }

        public string AllText(Control control)
        {
            return Ui(() =>
            {
                string all = control.Text;
                foreach (Control child in control.Controls)
                    all += "\n" + AllText(child);
                return all;
            });
        }

        private static Button FindButton(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                Button button = child as Button ?? FindButton(child, text);
                if (button != null && button.Text.Replace("&", "") == text)
                    return button;
            }
            return null;
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                // A dialog a test left open keeps its modal loop, and so this program, running
                WaitFor(() => Ui(() =>
                {
                    foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        if (open != Form && open.Visible && open.Modal)
                        {
                            open.Close();
                            return false;
                        }
                    }
                    return true;
                }), 60000);
                Ui(() => { MainForm.m_quitApplication = true; Form.Close(); });
            }
            Sim.Stop();
            // The card watchdog thread sees m_quitApplication within its 5 s sleep; the next
            // program's constructor clears that static flag again
            Thread.Sleep(6000);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
