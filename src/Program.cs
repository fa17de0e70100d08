using System;
using System.IO;
using System.Windows.Forms;

namespace PowerDelete
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// No arguments: the window. "unlock path": the path goes to forceunlocktmp,
        /// for the running window or a new one. Paths: handed to the running window
        /// through forcedeletetmp, else deleted by a new window after its question.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool running = File.Exists(Form1.programDataPath + "\\forcedeleterunning.tmp");
            if (args.Length > 1 && args[0] == "unlock")
            {
                for (int i = 1; i < args.Length; i++)
                {
                    handOff(Form1.programDataPath + "\\forceunlocktmp", args[i]);
                }
                if (running == false)
                {
                    Application.Run(new Form1());
                }
            }
            else if (args.Length > 0)
            {
                if (running == true)
                {
                    foreach (string path in args)
                    {
                        handOff(Form1.programDataPath + "\\forcedeletetmp", path);
                    }
                    return;
                }
                Form1 form = new Form1(args);
                if (form.IsDisposed == false)
                {
                    Application.Run(form);
                }
            }
            else
            {
                Application.Run(new Form1());
            }
        }

        /// <summary>
        /// Leaves the path, on the first line of a new file in the folder, for timerDetector_Tick.
        /// </summary>
        private static void handOff(string folder, string path)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "\\" + Guid.NewGuid().ToString("N"), Path.GetFullPath(path));
        }
    }
}
