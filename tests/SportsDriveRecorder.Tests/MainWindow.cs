using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using Settings = SportsDriveRecorder.Properties.Settings;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// What the tests of the main window share: a real frmMain started as Program.Main starts it,
    /// driven from its buttons and menus on the UI thread, and closed with every window it opened.
    /// </summary>
    public abstract class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Where the version check at start asks (src/Util/VersionCheck.cs); the tests keep it on
        /// this machine, where it gets no answer unless a test answers it.
        /// </summary>
        protected const string VER_CHECK = "SDR_URL_VER_CHECK";
        protected const string NO_ANSWER = "file:///dev/null";

        protected frmMain form;
        protected readonly List<string> folders = new List<string>();

        protected MainWindowTests()
        {
            Environment.SetEnvironmentVariable(VER_CHECK, NO_ANSWER);
        }

        public void Dispose()
        {
            Form open;
            for (int i = 0; i < 20 && (open = Ui.Get(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal))) != null; i++)
            {
                Ui.Run(open.Close);
                Ui.Pump(100);
            }
            if (form != null && !Ui.Get(() => form.IsDisposed))
            {
                CloseMain("OK");
            }
            // The window saves the speed unit it started with; later windows start in km/h.
            Settings.Default.iniSpeedMeter = 0;
            Settings.Default.Save();
            foreach (string folder in folders.Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Starts the main window as Program.Main does (without the first-start settings dialog),
        /// all three cameras on their own screens.
        /// </summary>
        protected void Start(int speedMeter = 0)
        {
            Settings.Default.dispViewerSettings = false;
            Settings.Default.iniSpeedMeter = speedMeter;
            // All three cameras on their own screens, whatever an earlier test left.
            Settings.Default.frontCamera = Settings.Default.rearCamera = Settings.Default.invehicleCamera = true;
            Settings.Default.whoIsMain = "Front";
            Settings.Default.whoIsLeft = "Rear";
            Settings.Default.whoIsRight = "InVehicle";
            StartShown();
        }

        /// <summary>
        /// Starts the main window as Program.Main does, with the settings as they are.
        /// </summary>
        protected void StartShown()
        {
            // Shown without waiting: its load may open the modal first-start settings dialog.
            form = Ui.Get(() => new frmMain());
            Ui.Post(form.Show);
            Assert.True(Until(() => form.Visible));
        }

        /// <summary>
        /// Starts the main window and opens the sample card (or the card at root) through its open
        /// button and the source dialog; the card plays from its first trip.
        /// </summary>
        protected void StartWithCard(string root = null, int speedMeter = 0)
        {
            Start(speedMeter);
            Settings.Default.pathDirCard = root ?? TestCard.Root;
            Open("btnOpenFile", d => Ui.Find<RadioButton>(d, "rdoCard").Checked = true);
        }

        /// <summary>
        /// Opens a source through the open button or menu item and the source dialog, set up by setup.
        /// </summary>
        protected void Open(string entry, Action<MovieTypeSelectDialog> setup)
        {
            Click(entry);
            MovieTypeSelectDialog dialog = Ui.WaitForm<MovieTypeSelectDialog>();
            Ui.Run(() =>
            {
                setup(dialog);
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.True(Until(() => !dialog.Visible && form.PlayMov.PlayStatus != CommonConst.PlayStatus.NotReady));
        }

        /// <summary>
        /// Closes the main window as its close box does, answering the exit question (if it is
        /// asked) with the given button, and returns whether the window is gone.
        /// </summary>
        protected bool CloseMain(string answer)
        {
            Ui.Post(form.Close);
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end && !Ui.Get(() => form.IsDisposed))
            {
                if (Ui.Get(() => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == "MessageBoxForm")))
                {
                    Ui.AnswerMessageBox(answer);
                    if (answer != "OK")
                    {
                        break;
                    }
                }
                System.Threading.Thread.Sleep(50);
            }
            return Ui.Get(() => form.IsDisposed);
        }

        /// <summary>
        /// Selects a row of a list on its tab, as a click on it does.
        /// </summary>
        protected void SelectRow(string tab, string grid, int row, CommonConst.PlayType playType)
        {
            Ui.Post(() =>
            {
                Ui.Find<Controls.TabControl>(form, "tabControl").SelectedTab = Ui.Find<TabPage>(form, tab);
                System.Windows.Forms.DataGridView dgv = Ui.Find<System.Windows.Forms.DataGridView>(form, grid);
                dgv.CurrentCell = dgv.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            });
            Assert.True(Until(() => form.PlayMov.PlayType == playType));
        }

        /// <summary>
        /// Clicks a menu item or a button of the main window without waiting (it may open a modal window).
        /// </summary>
        protected void Click(string name)
        {
            Ui.Post(() =>
            {
                ToolStripMenuItem item = Ui.Find<MenuStrip>(form, "menuStrip").Items.OfType<ToolStripMenuItem>()
                    .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).FirstOrDefault(m => m.Name == name);
                if (item != null)
                {
                    item.PerformClick();
                }
                else
                {
                    Ui.Descendants(form).OfType<PictureButtonBase>().First(b => b.Name == name).PerformClick();
                }
            });
        }

        protected string NewFolder()
        {
            string dir = TestCard.NewFolder();
            folders.Add(dir);
            return dir;
        }

        protected static bool Until(Func<bool> condition, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                if (Ui.Get(condition))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(50);
            }
            return false;
        }
    }
}
