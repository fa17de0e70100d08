using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PowerDelete;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PowerDelete.Tests
{
    /// <summary>
    /// Starts PowerDelete as its users do, through its entry point, on a UI thread of its own,
    /// and plays the user: timers answer each message box and step the test on the window.
    /// </summary>
    public class Gui
    {
        public string AppData;
        public string Temp;
        public List<string> Asked = new List<string>();
        public List<string> Dialogs = new List<string>();
        public string Pick;
        public DialogResult Answer;

        /// <summary>
        /// A fresh profile, as a new user has it: new ApplicationData and program data folders,
        /// Windows' shell keys without PowerDelete's entries, and none of a former run's state.
        /// </summary>
        public Gui()
        {
            Temp = Path.Combine(Path.GetTempPath(), "powerdelete-test-" + Guid.NewGuid().ToString("N"));
            AppData = Path.Combine(Temp, "appdata");
            Directory.CreateDirectory(AppData);
            Directory.CreateDirectory(Path.Combine(Temp, "programdata"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            Form1.programDataPath = Path.Combine(Temp, "programdata");
            Form1.isInput = false;
            typeof(ElevatedDragDropManager).GetField("ElevatedDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ElevatedDragDropManager.Instance, null);
            foreach (string shell in new string[] { "Folder\\Shell", "*\\Shell" })
            {
                RegistryKey key = Registry.ClassesRoot.CreateSubKey(shell);
                key.DeleteSubKeyTree("Force Delete", false);
                key.DeleteSubKeyTree("Unlock by ForceDelete", false);
                key.Close();
            }
        }

        static Gui()
        {
            string registry = Path.Combine(Path.GetTempPath(), "powerdelete-test-registry");
            Directory.CreateDirectory(registry);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        /// <summary>
        /// Runs PowerDelete with the arguments; each message box is answered with Answer (answer, until a step changes it), the open-file dialog
        /// given Pick, each frmReg closed, and step is called on the visible window until it returns true, which closes it.
        /// </summary>
        public void Run(string[] args, DialogResult answer, Func<Form1, bool> step)
        {
            Exception error = null;
            Answer = answer;
            Thread thread = new Thread(() =>
            {
                Stopwatch clock = Stopwatch.StartNew();
                bool stepping = false;
                Form1 seen = null;
                // Two timers: the user's answers go on while a step waits in a modal dialog.
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
                System.Windows.Forms.Timer stepper = new System.Windows.Forms.Timer();
                user.Interval = 100;
                stepper.Interval = 100;
                user.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            Asked.Add(form.Text);
                            form.DialogResult = Answer;
                        }
                        else if (form.Text == "Open" && Pick != null)
                        {
                            form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Pick;
                            form.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                        }
                        else if (form is frmReg)
                        {
                            Dialogs.Add(form.Text);
                            form.Close();
                        }
                        else if (clock.Elapsed.TotalSeconds > 60)
                        {
                            error = new TimeoutException("PowerDelete's window did not finish in time.");
                            form.Close();
                        }
                    }
                };
                stepper.Tick += (sender, e) =>
                {
                    // A window first seen may still be in Form1_Load's DoEvents: it is stepped from the next tick on.
                    Form1 window = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible);
                    if (window != null && window == seen && stepping == false && error == null)
                    {
                        stepping = true;
                        try
                        {
                            if (step(window))
                            {
                                window.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                            window.Close();
                        }
                        stepping = false;
                    }
                    seen = window;
                };
                user.Start();
                stepper.Start();
                try
                {
                    typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args });
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                user.Dispose();
                stepper.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception("PowerDelete failed", error);
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Raises a control's event as Windows Forms does, through its protected On... method.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public static bool Done(Form1 window)
        {
            return Find<Label>(window, "lblIntro").Text.StartsWith("Done.");
        }

        /// <summary>
        /// A file and a folder with nested files and subfolders, to delete.
        /// </summary>
        public string[] MakeTargets()
        {
            string file = Path.Combine(Temp, "file.txt");
            string folder = Path.Combine(Temp, "folder");
            Directory.CreateDirectory(Path.Combine(folder, "sub", "deeper"));
            File.WriteAllText(file, "file");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(folder, "sub", "deeper", "c.txt"), "c");
            return new string[] { file, folder };
        }

        /// <summary>
        /// A process that holds the file open, as a program the user runs: the child of a shell
        /// that reaps it when it ends and then ends too. Returns that shell.
        /// </summary>
        public static Process Hold(string file, out int holder)
        {
            Process shell = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"sleep 600 3<'" + file + "' >/dev/null & echo $!; wait\"") { UseShellExecute = false, RedirectStandardOutput = true });
            holder = int.Parse(shell.StandardOutput.ReadLine());
            // the shell's child opens the file, then becomes sleep
            while (File.ReadAllText("/proc/" + holder + "/comm").Trim() != "sleep")
            {
                Thread.Sleep(50);
            }
            return shell;
        }

        /// <summary>
        /// Takes from the calling thread root's rights to pass over file permissions (CAP_DAC_OVERRIDE,
        /// CAP_DAC_READ_SEARCH), so that a folder of mode 000 is denied to it as to a user.
        /// </summary>
        public static void DropFileRights()
        {
            int[] header = { 0x20080522, 0 };
            int[] sets = new int[6];
            capget(header, sets);
            sets[0] &= ~6;
            capset(header, sets);
        }

        [DllImport("libc")]
        private static extern int capget(int[] header, int[] sets);

        [DllImport("libc")]
        private static extern int capset(int[] header, int[] sets);

        /// <summary>
        /// Runs chattr on the file, to make it immutable (+i) or mutable again (-i).
        /// </summary>
        public static void Chattr(string flag, string file)
        {
            Process.Start(new ProcessStartInfo("chattr", flag + " " + file) { UseShellExecute = false }).WaitForExit();
        }
    }
}
