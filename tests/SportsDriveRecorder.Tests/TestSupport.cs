using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DataLibrary;
using DataLibrary.Setting.Types;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// The sample card (tests/SampleCard), written once per run; Copy() gives a test its own card to change.
    /// </summary>
    public static class TestCard
    {
        /// <summary>
        /// An opened card's thumbnail thread makes a Control (CardData.GetPathProtectThumbnail).
        /// Under mono the first Control of the process picks the thread that gets every
        /// BackgroundWorker's events, so the UI thread makes it first, as frmMain does in the
        /// program before any card opens.
        /// </summary>
        static TestCard()
        {
            Ui.Run(() => { });
        }

        private static readonly Lazy<string> master = new Lazy<string>(() => Copy(null));

        /// <summary>The shared card's root (open its MOVE folder); tests must not change it.</summary>
        public static string Root { get { return master.Value; } }

        public static string Move { get { return Path.Combine(Root, "MOVE"); } }

        private static readonly System.Collections.Generic.List<string> folders = MakeFolderList();

        /// <summary>A fresh folder under the temp folder, removed when the run ends.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sdr-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            lock (folders)
            {
                folders.Add(dir);
            }
            return dir;
        }

        private static System.Collections.Generic.List<string> MakeFolderList()
        {
            var list = new System.Collections.Generic.List<string>();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                foreach (string dir in list.Where(Directory.Exists))
                {
                    try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                }
            };
            return list;
        }

        /// <summary>A card of the test's own, copied from the shared one (or written anew).</summary>
        public static string Copy(string from = "")
        {
            string dir = NewFolder();
            if (from == null)
            {
                SampleCard.CardWriter.Write(dir);
                return dir;
            }
            string src = from == "" ? Root : from;
            foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                string dst = dir + file.Substring(src.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(dst));
                File.Copy(file, dst);
            }
            return dir;
        }

        /// <summary>Opens a card folder as the program does once it knows the card's model.</summary>
        public static CardData Open(string move = null)
        {
            VersionInfo.dalvadexModel = CommonConst.DALVADEXModel.DALVADEX22;
            return new CardData(move ?? Move);
        }
    }

    /// <summary>
    /// One UI thread for all tests, with its own message loop; tests run UI work on it and answer the
    /// modal windows it opens from the test thread.
    /// </summary>
    public static class Ui
    {
        private static readonly Lazy<Control> loop = new Lazy<Control>(StartLoop);

        private static Control marshal { get { return loop.Value; } }

        // The loop's thread must not touch this class's statics before they are set (a static
        // constructor would dead-lock with it), so it hands its control back through a local.
        private static Control StartLoop()
        {
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                IntPtr handle = control.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return control;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            marshal.Invoke((MethodInvoker)(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null)
            {
                throw new Exception("On the UI thread: " + error.Message, error);
            }
        }

        public static T Get<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => result = func());
            return result;
        }

        /// <summary>Starts an action on the UI thread without waiting (for one that opens a modal window).</summary>
        public static void Post(Action action)
        {
            marshal.BeginInvoke(action);
        }

        /// <summary>Lets the UI thread handle its pending messages and timers for a while.</summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Run(Application.DoEvents);
                Thread.Sleep(20);
            }
        }

        /// <summary>Waits until an open form of type T (a MessageBox's form where T is Form) is shown, and returns it.</summary>
        public static T WaitForm<T>(Func<T, bool> match = null, int timeoutMs = 20000) where T : Form
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                T form = Get(() => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (match == null || match(f))));
                if (form != null)
                {
                    return form;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No " + typeof(T).Name + " opened");
        }

        /// <summary>Answers the message box that is open now with the given button text (e.g. "OK", "Cancel"), and returns its text.</summary>
        public static string AnswerMessageBox(string button, int timeoutMs = 20000)
        {
            Form box = WaitForm<Form>(f => f.GetType().Name == "MessageBoxForm", timeoutMs);
            string text = null;
            Run(() =>
            {
                // mono's message box draws its text itself and keeps it in this field
                text = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                Button target = Descendants(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button);
                target.PerformClick();
            });
            return text;
        }

        /// <summary>The named control within a form.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return Descendants(root).OfType<T>().First(c => c.Name == name);
        }

        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control grandchild in Descendants(child))
                {
                    yield return grandchild;
                }
            }
        }
    }
}
