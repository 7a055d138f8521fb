/*
 * Shared helpers for driving the WinForms windows in-process under Mono. Ui reaches private
 * members by reflection, pumps events and answers modal dialogs from a timer. Wrench runs
 * wrench.exe as the device on a serial port, and FakePort puts a pseudo-terminal at
 * /dev/ttyUSB<port> whose replies a test scripts. Test parallelism is off for the assembly because
 * these helpers share the HOME folder, the serial device names and the application's open forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using COMMON;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Uploader.Tests
{
    static class Ui
    {
        // The test settings give the test host a HOME of its own; each run starts it empty.
        public static readonly string Home = Environment.GetEnvironmentVariable("HOME");

        static Ui()
        {
            // The check runs before the recursive delete, so a HOME that does not end in
            // "uploader-tests-home" is never wiped.
            Assert.EndsWith("uploader-tests-home", Home);
            if (Directory.Exists(Home)) Directory.Delete(Home, true);
            Directory.CreateDirectory(Home);
        }

        /// <summary>
        /// Calling this empty method from each test class's constructor makes the static
        /// constructor run first.
        /// </summary>
        public static void Init() { }

        // Lets the forms' events run until cond holds; false when the time runs out.
        public static bool Until(Func<bool> cond, int ms = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!cond())
            {
                if (DateTime.Now > end) return false;
                // DoEvents lets queued UI work and timers run between checks. Checks come about 20
                // ms apart, so the default 8000 ms allows roughly 400 checks before returning
                // false.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        static MemberInfo Member(Type t, string name)
        {
            // Walks up the base types with DeclaredOnly because private members of a base class
            // are not returned when asking the derived type; a name found nowhere throws
            // MissingMemberException.
            for (; t != null; t = t.BaseType)
            {
                MemberInfo m = t.GetMember(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).FirstOrDefault();
                if (m != null) return m;
            }
            throw new MissingMemberException(name);
        }

        public static T Get<T>(object o, string name)
        {
            // Only fields are supported; the name of a property or method fails the cast.
            return (T)((FieldInfo)Member(o.GetType(), name)).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                // A Type argument means a static member, invoked with no target.
                return ((MethodInfo)Member(o is Type ? (Type)o : o.GetType(), name)).Invoke(o is Type ? null : o, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the invoked method's own exception so failures show it rather than the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        public static void Click(object form, string handler)
        {
            // Handlers take (sender, EventArgs), so the form is passed as the sender.
            Call(form, handler, form, EventArgs.Empty);
        }

        // Runs action, answering each message box it shows with answer and each file dialog
        // with file; returns the message boxes' texts.
        public static List<string> Answering(Action action, string file = null, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            // A WinForms timer ticks on the UI thread, so it keeps running while the action sits
            // in a modal dialog's message loop.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Mono's message box and dialog forms are recognised by type name and read
                    // through their private fields.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add(Get<string>(f, "msgbox_text"));
                        // Setting DialogResult closes the modal box with the chosen answer.
                        f.DialogResult = answer;
                    }
                    else if (f.GetType().Name == "DialogForm" && Get<CommonDialog>(f, "owner") is FileDialog)
                    {
                        FileDialog d = (FileDialog)Get<CommonDialog>(f, "owner");
                        // Typing the path into the dialog's file-name box and clicking its
                        // open/save button completes the dialog as a user would.
                        Get<ComboBox>(d, "fileNameComboBox").Text = file;
                        Get<Button>(d, "openSaveButton").PerformClick();
                    }
                }
            };
            t.Start();
            // The timer stops even when the action throws, so it never answers dialogs of a later
            // test.
            try { action(); }
            finally { t.Stop(); }
            return texts;
        }
    }

    // The wrench stand-in on /dev/ttyUSB<port>, with what it prints.
    class Wrench : IDisposable
    {
        readonly Process p;
        readonly List<string> lines = new List<string>();
        public RCVREC Dev;

        public Wrench(int port, int id, int mcu = 0, string ver = "0100", string flash = null)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wrench.exe");
            // mono runs wrench.exe from the test output folder with the port, id, MCU and version;
            // the flash path is added only when given.
            string args = string.Format("\"{0}\" --port {1} --id {2} --mcu {3} --ver {4}", exe, port, id, mcu, ver);
            if (flash != null) args += " --flash \"" + flash + "\"";
            // Runs in the HOME folder, with stdin open for Send and stdout captured line by line.
            p = Process.Start(new ProcessStartInfo("mono", args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Ui.Home
            });
            // Output lines arrive on another thread, so the list is locked here and in Lines.
            p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            p.BeginOutputReadLine();
            // The port is used only after the process prints "ready"; the device record also uses
            // the id as rotKey.
            WaitFor("ready");
            Dev = new RCVREC { portName = "/dev/ttyUSB" + port, baud = 115200, id = id, rotKey = id, pMCU = mcu };
        }

        public string[] Lines { get { lock (lines) return lines.ToArray(); } }

        public void Send(string line)
        {
            // The lines are counted first so the wait below is for output after this input; it
            // waits up to 3 s and does not fail on timeout.
            int n = Lines.Length;
            p.StandardInput.WriteLine(line);
            p.StandardInput.Flush();
            Ui.Until(() => Lines.Length > n, 3000);
        }

        public string WaitFor(string text, int ms = 8000)
        {
            Ui.Until(() => Lines.Any(l => l.Contains(text)), ms);
            string found = Lines.FirstOrDefault(l => l.Contains(text));
            // Fails with every line printed so far when the text never appears.
            Assert.True(found != null, "the stand-in never printed: " + text + "\n" + string.Join("\n", Lines));
            return found;
        }

        public void Dispose()
        {
            // Closes stdin first and kills the process if it has not ended within 5 s.
            p.StandardInput.Close();
            if (!p.WaitForExit(5000)) p.Kill();
        }
    }

    // A bare pseudo-terminal linked as /dev/ttyUSB<port>, for replies no wrench would give:
    // respond gets each chunk the program writes and returns the bytes to answer with.
    class FakePort : IDisposable
    {
        [DllImport("libc")] static extern int kill(int pid, int sig);

        readonly Process socat;
        readonly FileStream end;

        public FakePort(int port, Func<byte[], byte[][]> respond)
        {
            string link = "/dev/ttyUSB" + port, mine = Path.Combine(Ui.Home, "fake" + port);
            // socat joins two raw, non-echoing pseudo-terminals: one linked at the device name the
            // program opens, and one in HOME that this class uses.
            socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,rawer,echo=0,link={0} pty,rawer,echo=0,link={1}", link, mine)) { UseShellExecute = false });
            Ui.Until(() => File.Exists(link) && File.Exists(mine), 5000);
            // A one-byte buffer keeps the stream from holding written bytes back.
            end = new FileStream(mine, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(() =>
            {
                byte[] buf = new byte[512];
                try
                {
                    int n;
                    // Each read hands respond whatever has arrived, so one program write may reach
                    // it as several chunks.
                    while ((n = end.Read(buf, 0, buf.Length)) > 0)
                    {
                        foreach (byte[] r in respond(buf.Take(n).ToArray()))
                        {
                            end.Write(r, 0, r.Length);
                            end.Flush();
                            // The 200 ms pause after each reply piece makes the pieces arrive as
                            // separate reads at the program's end.
                            Thread.Sleep(200);
                        }
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Sends SIGTERM to socat and waits up to 3 s for it to exit.
            kill(socat.Id, 15);
            socat.WaitForExit(3000);
        }
    }
}
