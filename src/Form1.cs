/*
 * Deletes or unlocks files and folders that arrive by drag-and-drop, an open-file dialog,
 * command-line arguments, or request files dropped into two folders under the common
 * application-data path, which a timer polls. Every route runs the same per-item sequence: try a
 * plain delete; if the file survives, optionally kill the processes locking it and queue it in the
 * hidden list lstToDelete, then pass it to FileDeleter (shredding if chosen) and schedule removal
 * at reboot through MoveFileEx, while directories go through PendingDeleteDirectory. timerDelete
 * later retries the queued files once their lockers are gone. The constructors gate use through a
 * marker file and a run counter, and the form adds or removes Explorer context-menu verbs in the
 * registry. State is shared through static fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MK.Tools.ForceDel;
using MK.Tools;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

namespace PowerDelete
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Paths copied from the command line by the argument constructor; timerStart_Tick hands
        /// them to processDelete once the form has loaded.
        /// </summary>
        public static string[] inputFiles;
        /// <summary>
        /// Incremented for every subdirectory and file that PendingDeleteDirectory visits; it is
        /// never reset between runs.
        /// </summary>
        public static int filecount = 0;
        /// <summary>
        /// Set only by the argument constructor; Form1_Load checks it to decide whether to start
        /// timerStart.
        /// </summary>
        public static bool isInput = false;
        /// <summary>
        /// Animation frame selector that timerAni_Tick cycles 1, 2, 3, 1, picking images s1, s2, s3
        /// in turn.
        /// </summary>
        public static int aniCount = 1;
        /// <summary>
        /// Path, position and total count that processIt reads to process one item and build its
        /// progress text, for example pii 2 and ptotal 5 give "(2/5)".
        /// </summary>
        public static string pfile = "";
        public static int pii = 0;
        public static int ptotal = 0;
        /// <summary>
        /// Compared with "cn" in the constructors; both branches of that comparison set the same
        /// title.
        /// </summary>
        public static string curLan = "en";
        /// <summary>
        /// Usage gate: each constructor resets it to false and sets it back to true when the marker
        /// file matches, when the date check passes, or when the run counter still allows a run.
        /// </summary>
        public static bool zhuce = true;
        /// <summary>
        /// Root for the running marker, the first-run marker fdonce.ini and the two request folders
        /// that timerDetector_Tick polls.
        /// </summary>
        public static string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// Set when a directory still exists after processing so the finished label adds the
        /// restart hint; it is cleared at the start and end of each batch.
        /// </summary>
        public static bool bMsg = false;
        /// <summary>
        /// Written by button1_Click just before it looks up the processes locking that path.
        /// </summary>
        public static string folderToDelete = "";

        /// <summary>
        /// Win32 MoveFileEx option bits; only MOVEFILE_DELAY_UNTIL_REBOOT is passed in this class.
        /// </summary>
        [System.Flags]
        private enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001,
            MOVEFILE_COPY_ALLOWED = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
            MOVEFILE_WRITE_THROUGH = 0x00000008,
            MOVEFILE_CREATE_HARDLINK = 0X00000010,
            MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0X00000020
        }

        [DllImport("Kernel32")]
        private extern static Boolean CloseHandle(IntPtr handle);

        /// <summary>
        /// Called with a null new name and MOVEFILE_DELAY_UNTIL_REBOOT, which asks Windows to
        /// delete the path at the next boot; every call here ignores the returned bool.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);


        
        public Form1()
        {
            InitializeComponent();
            // Double buffering limits flicker while timerAni swaps the picture; only this
            // constructor turns it on.
            this.DoubleBuffered = true;
            // Starts locked; each check below may unlock, and the later checks run only while the
            // flag is still false.
            zhuce = false;
            // A first line of fdsound.dll in the roaming AppData folder that trims to the fixed
            // string switches the form to the full title and the homepage link, skipping the
            // counter logic entirely.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\fdsound.dll"))
            {
                StreamReader objReader = File.OpenText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\fdsound.dll");
                string l = objReader.ReadLine();
                objReader.Close();
                if (l.Trim() == "20130303")
                {
                    zhuce = true;
                    this.Text = "ForceDelete PRO";
                    lblWeb.Text = "Homepage";
                    // Right-aligns the link 10 pixels inside chkMenu's right edge; with chkMenu at
                    // Left 541 and Width 114 and a 70-pixel label, Left becomes 541 + 114 - 70 -
                    // 10 = 575.
                    lblWeb.Left = chkMenu.Left + chkMenu.Width  -  lblWeb.Width - 10;
                }
            }

            if (zhuce == false)
            {
                // yyyyMMdd turns today into a number that grows day by day, because year, month
                // and day are zero-padded from most to least significant, so a plain integer
                // comparison against the cutoff orders dates correctly.
                if (Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")) < 20220415)
                {
                    zhuce = true;
                    // Before the cutoff every run is allowed and the counter file fdc.dat is
                    // removed, so counting starts again from 1 on the first run after the cutoff.
                    lblWeb.Text = "toolvendor.example";
                    this.Text = "ForceDelete";
                    if (curLan == "cn")
                    {
                        this.Text = "ForceDelete";
                    }
                    if (System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat"))
                    {
                        System.IO.File.Delete(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat");
                    }
                }
            }

            // Counter path: fdc.dat holds how many runs have already been granted.
            if (zhuce == false)
            {
                if (System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat"))
                {
                    System.IO.StreamReader objReader = System.IO.File.OpenText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat");
                    string limitcount = objReader.ReadLine();
                    objReader.Close();
                    // Counts 0, 1 and 2 are allowed and increased; a file holding "2" lets this
                    // run through and is rewritten as "3", so the next run fails the test and
                    // reaches the upgrade prompt.
                    if (Convert.ToInt16(limitcount) < 3)
                    {
                        zhuce = true;
                        this.Text = "ForceDelete";
                        if (curLan == "cn")
                        {
                            this.Text = "ForceDelete";
                        }
                        // FileMode.Create truncates the existing file, so the new count replaces
                        // the old text instead of being appended.
                        System.IO.FileStream outputFileReg = new System.IO.FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat", System.IO.FileMode.Create);
                        System.IO.StreamWriter objWriterReg = new System.IO.StreamWriter(outputFileReg);
                        string input = (Convert.ToInt16(limitcount) + 1).ToString();
                        objWriterReg.Write(input);
                        objWriterReg.Flush();
                        objWriterReg.Close();
                        outputFileReg.Close();
                    }
                    else
                    {
                        // Disabling picDoor turns off its click handler; the return below also
                        // skips starting timerDetector, so request folders are not polled in this
                        // window.
                        picDoor.Enabled = false;
                        if (MessageBox.Show(this, "The free version can run 3 times per month.\r\nWould you like to upgrade to the Pro version for unlimited use?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            frmReg regForm = new frmReg();
                            regForm.ShowDialog(this);

                        }
                        return;
                    }
                }
                else
                {
                    // No counter file yet: this run is allowed and the file is created holding
                    // "1".
                    zhuce = true;
                    this.Text = "ForceDelete";
                    if (curLan == "cn")
                    {
                        this.Text = "ForceDelete";
                    }
                    System.IO.FileStream outputFileReg = new System.IO.FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat", System.IO.FileMode.Create);
                    System.IO.StreamWriter objWriterReg = new System.IO.StreamWriter(outputFileReg);
                    string input = "1";
                    objWriterReg.Write(input);
                    objWriterReg.Flush();
                    objWriterReg.Close();
                    outputFileReg.Close();
                }
            }
            // Polls the request folders every 500 ms; it is reached only when the usage gate has
            // passed.
            timerDetector.Enabled = true;
        }

        /// <summary>
        /// Command-line entry: runs the same usage gate as the parameterless constructor, without
        /// turning on double buffering, then confirms the deletion and stores the arguments for
        /// timerStart_Tick.
        /// </summary>
        public Form1(string[] args)
        {
            InitializeComponent();
            zhuce = false;
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\fdsound.dll"))
            {
                StreamReader objReader = File.OpenText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\fdsound.dll");
                string l = objReader.ReadLine();
                objReader.Close();
                if (l.Trim() == "20130303")
                {
                    zhuce = true;
                    this.Text = "ForceDelete PRO";
                    lblWeb.Text = "Homepage";
                    lblWeb.Left = chkMenu.Left + chkMenu.Width - lblWeb.Width - 10;
                }
            }
            if (zhuce == false)
            {
                if (Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")) < 20220415)
                {
                    zhuce = true;
                    lblWeb.Text = "toolvendor.example";
                    this.Text = "ForceDelete";
                    if (curLan == "cn")
                    {
                        this.Text = "ForceDelete";
                    }
                    if (System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat"))
                    {
                        System.IO.File.Delete(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat");
                    }
                }
            }

            if (zhuce == false)
            {
                if (System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat"))
                {
                    System.IO.StreamReader objReader = System.IO.File.OpenText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat");
                    string limitcount = objReader.ReadLine();
                    objReader.Close();
                    if (Convert.ToInt16(limitcount) < 3)
                    {
                        zhuce = true;
                        this.Text = "ForceDelete";
                        if (curLan == "cn")
                        {
                            this.Text = "ForceDelete";
                        }
                        System.IO.FileStream outputFileReg = new System.IO.FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat", System.IO.FileMode.Create);
                        System.IO.StreamWriter objWriterReg = new System.IO.StreamWriter(outputFileReg);
                        string input;
                        input = (Convert.ToInt16(limitcount) + 1).ToString();
                        objWriterReg.Write(input);
                        objWriterReg.Flush();
                        objWriterReg.Close();
                        outputFileReg.Close();
                    }
                    else
                    {
                        picDoor.Enabled = false;
                        if (MessageBox.Show(this, "The free version can run 3 times per month.\r\nWould you like to upgrade to the Pro version for unlimited use?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            frmReg regForm = new frmReg();
                            regForm.ShowDialog(this);

                        }
                        // Returning here leaves isInput false, so Form1_Load never starts
                        // timerStart and the arguments are not processed.
                        return;
                    }
                }
                else
                {
                    zhuce = true;
                    this.Text = "ForceDelete";
                    if (curLan == "cn")
                    {
                        this.Text = "ForceDelete";
                    }
                    System.IO.FileStream outputFileReg = new System.IO.FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\fdc.dat", System.IO.FileMode.Create);
                    System.IO.StreamWriter objWriterReg = new System.IO.StreamWriter(outputFileReg);
                    string input = "1";
                    objWriterReg.Write(input);
                    objWriterReg.Flush();
                    objWriterReg.Close();
                    outputFileReg.Close();
                }
            }
            timerDetector.Enabled = true;


            // Asked before the form is shown; answering No disposes the form, runs the closing
            // cleanup directly and exits the application.
            if (MessageBox.Show(this, "Are you sure to delete?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                this.Dispose();
                // Form1_FormClosing never reads its event arguments, so passing null is acceptable
                // here.
                this.Form1_FormClosing(this, null);
                Application.Exit();
                return;
            }
            // Tells Form1_Load to start timerStart, which defers processing until the form has
            // been displayed.
            isInput = true;
            inputFiles = new string[args.Length];
            int n = 0;
            foreach (string param in args)
            {
                inputFiles[n] = param;
                n++;
            }
        }

        /// <summary>
        /// Recursive function 
        /// to delete passed folders files and 
        /// sub folders files
        /// </summary>
        private void PendingDeleteDirectory(string directoryPath)
        {
            // Depth-first: each subdirectory is emptied before this level's files and before the
            // non-recursive Directory.Delete below, which throws if anything is left inside.
            foreach (string subDir in Directory.GetDirectories(directoryPath, "*", SearchOption.TopDirectoryOnly))
            {
                filecount++;
                // Pumps the message loop during long walks so the window repaints and the
                // animation timer can tick; it also lets other UI events run in the middle of the
                // walk.
                Application.DoEvents();
                //recursively calls the same function to delete sub dir files
                PendingDeleteDirectory(subDir);
            }

            //creates an object of Class FileDeleter 
            //which actually deletes the files permanently recoverable.
            FileDeleter objDeleter = new FileDeleter();

            //deletes all the files from current directory
            //using objDeleter object.
            foreach (string file in Directory.GetFiles(directoryPath, "*", SearchOption.TopDirectoryOnly))
            {
                filecount++;
                Application.DoEvents();
                try
                {
                    // With ChkDel unchecked no file is deleted; only the locking-process step
                    // below runs, which is how unlock-only mode works.
                    if (ChkDel.Checked == true)
                    {
                        File.Delete(file);
                    }
                }
                catch { }
                // A file that survives the plain delete is treated as locked or protected and gets
                // the stronger handling.
                if (File.Exists(file))
                {
                    if (chkCloseProcesses.Checked == true)
                    {
                        // Kills the processes that hold the file open and queues it in lstToDelete
                        // for timerDelete_Tick to retry.
                        addDeleteFile(file);
                    }
                    if (ChkDel.Checked == true)
                    {
                        if (chkShred.Checked == true)
                        {
                            // The second argument is true only when shredding is selected; the
                            // single-argument overload is used otherwise.
                            objDeleter.Delete(file, true);
                        }
                        else
                        {
                            objDeleter.Delete(file);
                        }
                        // The reboot schedule is registered whether or not FileDeleter removed the
                        // file.
                        MoveFileEx(file, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                    }
                }
            }
            //deletes current directory itself.
            try
            {
                if (ChkDel.Checked == true)
                {
                    // Throws when the directory is not empty or is locked; the catch swallows it
                    // and the reboot schedule below still applies.
                    Directory.Delete(directoryPath);
                }
            }
            catch { }
            // Clears any progress text from the title after each directory level.
            this.Text = "ForceDelete";
            if (ChkDel.Checked == true)
            {
                // Schedules the directory itself for deletion at reboot, in case files scheduled
                // above are only removed then.
                MoveFileEx(directoryPath, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
            }
            Application.DoEvents();
        }


        /// <summary>
        /// Clears both lists, finds the processes locking the fixed path in folderToDelete, lists
        /// each as window title, name and process text, then closes and kills it. Unlike
        /// addDeleteFile, an exception from Kill is not caught here. The button sits at y 318,
        /// below the 290-pixel client area.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            lstToDelete.Items.Clear();
            lstProcesses.Items.Clear();
            folderToDelete = @"C:\Users\Admin\Desktop\2";
            
            List<Process> lstProcs = Win32Processes.GetProcessesLockingFile(folderToDelete);

            lstProcesses.Items.Clear();
            for (int i = 0; i < lstProcs.Count; i++)
            {
                // list all the processes which are locking the file in the textbox
                lstProcesses.Items.Add(lstProcs[i].MainWindowTitle + "|" + lstProcs[i].ProcessName + "|" + lstProcs[i].ToString());
                Application.DoEvents();
                lstProcs[i].CloseMainWindow();
                lstProcs[i].Kill();
            }
        }

        /// <summary>
        /// Receives every ElevatedDragDrop event, including drops onto lstProcesses; the
        /// confirmation runs first, then only drops whose window handle is picDoor's are processed.
        /// </summary>
        private void picDoor_ElevatedDragDrop(object sender, ElevatedDragDropArgs e)
        {
            if (ChkDel.Checked == true)
            {
                if (MessageBox.Show(this, "Are you sure to delete?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            if (e.HWnd == picDoor.Handle)
            {
                // Starts the progress animation; its ticks are only handled while the loop below
                // pumps messages with DoEvents.
                timerAni.Enabled = true;
                pb.Visible = true;
                if (ChkDel.Checked)
                {
                    lblIntro.Text = "Deleting...";
                }
                else
                {
                    lblIntro.Text = "Processing...";
                }

                lstToDelete.Items.Clear();
                lstProcesses.Items.Clear();
                Application.DoEvents();
                FileDeleter objDeleter = new FileDeleter();
                int ii = 0;
                bMsg = false;
                // e.Files may mix files and folders; each entry goes through the file path and
                // then the directory path, and File.Exists and Directory.Exists decide which one
                // applies.
                foreach (string file in e.Files)
                {
                    Application.DoEvents();
                    ii++;
                    // Progress uses the 1-based position, so the second of five entries shows
                    // "(2/5)".
                    this.Text = "ForceDelete Processing(" + ii.ToString() + "/" + e.Files.Count.ToString() + ")";
                    if (ChkDel.Checked)
                    {
                        lblIntro.Text = "Deleting(" + ii.ToString() + "/" + e.Files.Count.ToString() + ")...";
                    }
                    else
                    {
                        lblIntro.Text = "Processing(" + ii.ToString() + "/" + e.Files.Count.ToString() + ")...";
                    }
                    lstProcesses.Items.Add(file);
                    try
                    {
                        if (ChkDel.Checked == true)
                        {
                            File.Delete(file);
                        }
                    }
                    catch { }
                    if (File.Exists(file))
                    {
                        if (chkCloseProcesses.Checked == true)
                        {
                            addDeleteFile(file);
                        }
                        if (ChkDel.Checked == true)
                        {
                            if (chkShred.Checked == true)
                            {
                                objDeleter.Delete(file, true);
                            }
                            else
                            {
                                objDeleter.Delete(file);
                            }
                            MoveFileEx(file, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                        }
                    }
                    // Folders are emptied recursively first, because the non-recursive
                    // Directory.Delete fails on a folder that still holds anything.
                    if (Directory.Exists(file))
                    {
                        try
                        {
                            PendingDeleteDirectory(file);
                            if (ChkDel.Checked == true)
                            {
                                Directory.Delete(file);
                            }
                        }
                        catch { }
                    }
                    // A folder still present after both attempts is left for the reboot schedule,
                    // so the done label adds the restart hint.
                    if (Directory.Exists(file))
                    {
                        bMsg = true;
                    }
                }
                if (ChkDel.Checked)
                {
                    // One-shot retry a second later for the files whose lockers were killed;
                    // timerDelete_Tick disables itself on its first tick.
                    timerDelete.Enabled = true;
                }
                this.Text = "ForceDelete";
                if (bMsg == true && ChkDel.Checked)
                {
                    lblIntro.Text = "Done.\r\n\r\n(You may need to restart PC to totally clean the files && folders)";
                }
                else
                {
                    lblIntro.Text = "Done.";
                }
                bMsg = false;
            }
            // Runs for every drop event, including ones filtered out by the handle check, so the
            // resting image returns and the animation stops.
            picDoor.Image = PowerDelete.Properties.Resources.s2;
            timerAni.Enabled = false;
            pb.Visible = false;
        }

        /// <summary>
        /// Single-item form of the per-file sequence, driven by the static pfile, pii and ptotal
        /// instead of a loop; unlike the batch routines it builds a new FileDeleter on each call
        /// and does not set bMsg.
        /// </summary>
        private void processIt()
        {
            Application.DoEvents();
            this.Text = "ForceDelete Processing(" + pii.ToString() + "/" + ptotal.ToString() + ")";
            if (ChkDel.Checked)
            {
                lblIntro.Text = "Deleting(" + pii.ToString() + "/" + ptotal.ToString() + ")...";
            }
            else
            {
                lblIntro.Text = "Processing(" + pii.ToString() + "/" + ptotal.ToString() + ")...";
            }
            lstProcesses.Items.Add(pfile);
            try
            {
                if (ChkDel.Checked == true)
                {
                    File.Delete(pfile);
                }
            }
            catch { }
            if (File.Exists(pfile))
            {
                if (chkCloseProcesses.Checked == true)
                {
                    addDeleteFile(pfile);
                }
                if (ChkDel.Checked == true)
                {
                    FileDeleter objDeleter = new FileDeleter();
                    if (chkShred.Checked == true)
                    {
                        objDeleter.Delete(pfile, true);
                    }
                    else
                    {
                        objDeleter.Delete(pfile);
                    }
                    MoveFileEx(pfile, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                }
            }
            if (Directory.Exists(pfile))
            {
                try
                {
                    PendingDeleteDirectory(pfile);
                    if (ChkDel.Checked == true)
                    {
                        Directory.Delete(pfile);
                    }
                }
                catch { }
            }
        }

        private void lstProcesses_ElevatedDragDrop(object sender, ElevatedDragDropArgs e)
        {
            
        }

        /// <summary>
        /// Wires drag-and-drop, writes the running marker, then either installs the context menu on
        /// first run or syncs chkMenu with the registry; any failure inside the try is swallowed so
        /// the form still opens.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                picDoor.Image = PowerDelete.Properties.Resources.s2;
                // Both handles are registered with the same manager; picDoor_ElevatedDragDrop
                // tells the targets apart by comparing the event's window handle with picDoor's.
                ElevatedDragDropManager.Instance.EnableDragDrop(lstProcesses.Handle);
                ElevatedDragDropManager.Instance.ElevatedDragDrop += lstProcesses_ElevatedDragDrop;
                ElevatedDragDropManager.Instance.EnableDragDrop(picDoor.Handle);
                ElevatedDragDropManager.Instance.ElevatedDragDrop += picDoor_ElevatedDragDrop;
                lblIntro.BackColor = System.Drawing.Color.Transparent;
                // A transparent label paints its parent's background, so reparenting it onto
                // picDoor lets the picture show through; picDoor sits at 0,0, so the label's
                // coordinates stay the same.
                lblIntro.Parent = picDoor;

                Application.DoEvents();

                // Writes "run" to a marker in the common data folder; timerDetector_Tick deletes
                // it once a request folder appears, and deleteTmpFiles removes it on close.
                System.IO.FileStream outputFileR = new System.IO.FileStream(programDataPath + "\\forcedeleterunning.tmp", System.IO.FileMode.Create);
                System.IO.StreamWriter objWriterR = new System.IO.StreamWriter(outputFileR);
                objWriterR.Write("run");
                objWriterR.Close();
                outputFileR.Close();

                // fdonce.ini marks that the first-run setup has been done.
                if (System.IO.File.Exists(programDataPath + "\\fdonce.ini") == false)
                {
                    // chkMenu is already checked by the designer, so this raises no CheckedChanged
                    // event; the explicit CreateMenu call is what installs the verbs.
                    chkMenu.Checked = true;
                    this.CreateMenu();

                    System.IO.FileStream outputWizard = new System.IO.FileStream(programDataPath + "\\fdonce.ini", System.IO.FileMode.Create);
                    System.IO.StreamWriter objWriterWizard = new System.IO.StreamWriter(outputWizard);

                    objWriterWizard.Write("run");
                    objWriterWizard.Close();
                    outputWizard.Close();

                }
                else
                {
                    // Later runs read the folder Shell key so the checkbox shows whether the
                    // delete verb is installed; a missing key makes OpenSubKey return null and the
                    // outer catch ends the setup.
                    RegistryKey rk = Registry.ClassesRoot.OpenSubKey("Folder\\Shell\\", false);
                    string[] sSubKeys = rk.GetSubKeyNames();
                    rk.Close();
                    bool b = false;
                    foreach (string s in sSubKeys)
                    {
                        if (string.Equals(s, "Force Delete", StringComparison.OrdinalIgnoreCase))
                        {
                            b = true;
                            break;
                        }
                        else
                        {
                            b = false;
                        }
                    }
                    if (b)
                    {
                        chkMenu.Checked = true;
                    }
                    else
                    {
                        // Moving from checked to unchecked fires chkMenu_CheckedChanged, which
                        // calls DeleteMenu and also removes any file or unlock verbs that remain.
                        chkMenu.Checked = false;
                    }
                }

            }
            catch { }
            // Sits outside the try, so command-line processing still starts when the registry or
            // marker steps failed.
            if (isInput == true)
            {
                timerStart.Enabled = true;
            }

        }

        private void lstProcesses_DragEnter(object sender, DragEventArgs e)
        {
            // Shows the copy cursor while dragging over the process list.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Queues the file in the hidden lstToDelete, then for each locking process asks its main
        /// window to close and immediately kills it. A process that has already exited raises
        /// InvalidOperationException, which is ignored; other exceptions from Kill reach the
        /// caller.
        /// </summary>
        private void addDeleteFile(string file)
        {
            List<Process> lstProcs = Win32Processes.GetProcessesLockingFile(file);
            lstToDelete.Items.Add(file);
            for (int i = 0; i < lstProcs.Count; i++)
            {
                lstProcs[i].CloseMainWindow();
                try
                {
                    lstProcs[i].Kill();
                }
                catch (InvalidOperationException) { }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Retries every queued path once; the timer is switched off first so the DoEvents calls
        /// inside the loop cannot dispatch another tick and start a second pass.
        /// </summary>
        private void timerDelete_Tick(object sender, EventArgs e)
        {
            timerDelete.Enabled = false;
            try
            {
                for (int i = 0; i < lstToDelete.Items.Count; i++)
                {
                    Application.DoEvents();
                    try
                    {
                        // Shredding overwrites the file with zero bytes one byte at a time before
                        // deleting it; a 4,096-byte file takes 4,096 single-byte writes, each
                        // followed by DoEvents.
                        if (chkShred.Checked == true)
                        {
                            try
                            {
                                FileInfo fi = new FileInfo(lstToDelete.Items[i].ToString());
                                // FileMode.Open needs the file to still exist; if it has already
                                // gone, the inner catch skips the overwrite and the delete below
                                // throws into the outer catch.
                                System.IO.FileStream tfile = new System.IO.FileStream(lstToDelete.Items[i].ToString(), System.IO.FileMode.Open);
                                System.IO.BinaryWriter objWriter = new System.IO.BinaryWriter(tfile);
                                objWriter.Seek(0, System.IO.SeekOrigin.Begin);
                                byte x = 0;
                                for (int j = 0; j < fi.Length; j++)
                                {
                                    objWriter.Write(x);
                                    Application.DoEvents();
                                }
                                objWriter.Close();
                                tfile.Close();
                            }
                            catch { }
                        }

                        File.Delete(lstToDelete.Items[i].ToString());
                    }
                    catch (Exception exx) { }
                    try
                    {
                        // A queued entry that is a directory gets a non-recursive delete, which
                        // only succeeds when it is empty.
                        if (Directory.Exists(lstToDelete.Items[i].ToString()))
                        {
                            Directory.Delete(lstToDelete.Items[i].ToString());
                        }
                    }
                    catch { }
                }
            }
            catch { }
            this.Text = "ForceDelete";
        }

        private void picDoor_MouseEnter(object sender, EventArgs e)
        {
        }

        private void picDoor_DragEnter(object sender, DragEventArgs e)
        {
            
        }

        private void ChkDel_CheckedChanged(object sender, EventArgs e)
        {
            // Shredding is only offered while deleting; turning deletion off clears and disables
            // it and forces process closing on, so at least one of the two actions always stays
            // selected.
            if (ChkDel.Checked)
            {
                chkShred.Enabled = true;
            }
            else
            {
                chkShred.Checked = false;
                chkShred.Enabled = false;
                chkCloseProcesses.Checked = true;
            }
        }

        private void chkCloseProcesses_CheckedChanged(object sender, EventArgs e)
        {
            // The mirror rule: unchecking process closing forces deletion back on, so the two
            // boxes can never both be off.
            if (chkCloseProcesses.Checked == false)
            {
                ChkDel.Checked = true;
            }
        }

        private void picDoor_Click(object sender, EventArgs e)
        {
            // Multi-select file picker; it returns only files, so folders can only arrive by
            // drag-and-drop, the command line or request folders.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "All Files (*.*)|*.*";
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (ofd.FileNames.Length > 0)
                {
                    if (ChkDel.Checked == true)
                    {
                        if (MessageBox.Show(this, "Are you sure to delete?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // Confirmation is only asked when deleting; unlock-only mode goes straight to
                    // processing.
                    this.processDelete(ofd.FileNames);
                }
            }
        }

        /// <summary>
        /// Removes the delete and unlock verbs from both the Folder and the all-files Shell keys in
        /// HKEY_CLASSES_ROOT. Each removal sits in its own try, so a missing key or a lack of write
        /// access in one block does not stop the others.
        /// </summary>
        private void DeleteMenu()
        {
            try
            {
                //给文件夹删除注册表项
                RegistryKey rgbKeyFolder = Registry.ClassesRoot.OpenSubKey("Folder\\Shell", true);
                rgbKeyFolder.DeleteSubKeyTree("Force Delete");
                // After DeleteSubKeyTree these calls pass false, so they do not throw when the key
                // or value is already gone.
                rgbKeyFolder.DeleteSubKey("Force Delete", false);
                rgbKeyFolder.DeleteValue("Force Delete", false);
                rgbKeyFolder.Close();
            }
            catch (Exception e)
            {

            }

            try
            {
                //给文件删除注册表项
                RegistryKey rgbKeyAll = Registry.ClassesRoot.OpenSubKey("*\\Shell", true);
                rgbKeyAll.DeleteSubKeyTree("Force Delete");
                rgbKeyAll.DeleteSubKey("Force Delete", false);
                rgbKeyAll.DeleteValue("Force Delete", false);
                rgbKeyAll.Close();
                rgbKeyAll.Close();
            }
            catch { }

            try
            {
                //给文件夹删除注册表项
                RegistryKey rgbKeyFolder = Registry.ClassesRoot.OpenSubKey("Folder\\Shell", true);
                rgbKeyFolder.DeleteSubKeyTree("Unlock by ForceDelete");
                rgbKeyFolder.DeleteSubKey("Unlock by ForceDelete", false);
                rgbKeyFolder.DeleteValue("Unlock by ForceDelete", false);
                rgbKeyFolder.Close();
            }
            catch { }

            try
            {
                //给文件删除注册表项
                RegistryKey rgbKeyAll = Registry.ClassesRoot.OpenSubKey("*\\Shell", true);
                rgbKeyAll.DeleteSubKeyTree("Unlock by ForceDelete");
                rgbKeyAll.DeleteSubKey("Unlock by ForceDelete", false);
                rgbKeyAll.DeleteValue("Unlock by ForceDelete", false);
                rgbKeyAll.Close();
            }
            catch { }
        }

        /// <summary>
        /// Installs four Explorer verbs, delete and unlock for folders and for all files, each with
        /// the executable as its icon and a Command subkey; every block has its own try, so one
        /// failure does not stop the rest.
        /// </summary>
        private void CreateMenu()
        {
            //得到文件夹的注册表子项
            try
            {
                RegistryKey rgbKeyFolder = Registry.ClassesRoot.OpenSubKey("Folder\\Shell", true);
                //创建主菜单
                RegistryKey rgbNewKey = rgbKeyFolder.CreateSubKey("Force Delete");
                rgbNewKey.SetValue("Icon", Application.ExecutablePath);
                //创建command，作为执行程序的执行命令输出参数
                RegistryKey rk = rgbNewKey.CreateSubKey("Command");
                // The default value is the command line Explorer runs; with the program at
                // C:\Tools\app.exe it reads "C:\Tools\app.exe" "%1", and Explorer replaces %1 with
                // the clicked path.
                rk.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
                rk.Close();

                rgbNewKey.Close();
                rgbKeyFolder.Close();
            }
            catch { }

            //得到文件的注册表子项
            try
            {
                RegistryKey rgbKeyAll = Registry.ClassesRoot.OpenSubKey("*\\Shell", true);
                //创建主菜单
                RegistryKey rgbNewKeyAll = rgbKeyAll.CreateSubKey("Force Delete");
                rgbNewKeyAll.SetValue("Icon", Application.ExecutablePath);
                //创建command，作为执行程序的执行命令输出参数
                RegistryKey rkAll = rgbNewKeyAll.CreateSubKey("Command");
                rkAll.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
                rkAll.Close();

                rgbNewKeyAll.Close();
                rgbKeyAll.Close();
            }
            catch { }
            try
            {
                RegistryKey rgbKeyFolder = Registry.ClassesRoot.OpenSubKey("Folder\\Shell", true);
                //创建主菜单
                RegistryKey rgbNewKey = rgbKeyFolder.CreateSubKey("Unlock by ForceDelete");
                rgbNewKey.SetValue("Icon", Application.ExecutablePath);
                //创建command，作为执行程序的执行命令输出参数
                RegistryKey rk = rgbNewKey.CreateSubKey("Command");
                // The unlock verb passes the word unlock before the quoted path, so the program
                // receives two arguments instead of one.
                rk.SetValue("", "\"" + Application.ExecutablePath + "\" unlock \"%1\"");
                rk.Close();

                rgbNewKey.Close();
                rgbKeyFolder.Close();
            }
            catch { }

            //得到文件的注册表子项
            try
            {
                RegistryKey rgbKeyAll = Registry.ClassesRoot.OpenSubKey("*\\Shell", true);
                //创建主菜单
                RegistryKey rgbNewKeyAll = rgbKeyAll.CreateSubKey("Unlock by ForceDelete");
                rgbNewKeyAll.SetValue("Icon", Application.ExecutablePath);
                //创建command，作为执行程序的执行命令输出参数
                RegistryKey rkAll = rgbNewKeyAll.CreateSubKey("Command");
                rkAll.SetValue("", "\"" + Application.ExecutablePath + "\" unlock \"%1\"");
                rkAll.Close();

                rgbNewKeyAll.Close();
                rgbKeyAll.Close();
            }
            catch { }
        }


        /// <summary>
        /// Shared batch routine for the file picker and the command line; it follows the same
        /// sequence as the drop handler but has no window-handle check and counts progress against
        /// deleteFiles.Length.
        /// </summary>
        private void processDelete(string[] deleteFiles)
        {
            timerAni.Enabled = true;
            pb.Visible = true;
            if (ChkDel.Checked)
            {
                lblIntro.Text = "Deleting...";
            }
            else
            {
                lblIntro.Text = "Processing...";
            }

            lstToDelete.Items.Clear();
            lstProcesses.Items.Clear();
            Application.DoEvents();
            FileDeleter objDeleter = new FileDeleter();
            int ii = 0;
            bMsg = false;
            foreach (string file in deleteFiles)
            {
                Application.DoEvents();
                ii++;
                this.Text = "ForceDelete Processing(" + ii.ToString() + "/" + deleteFiles.Length.ToString() + ")";
                if (ChkDel.Checked)
                {
                    lblIntro.Text = "Deleting(" + ii.ToString() + "/" + deleteFiles.Length.ToString() + ")...";
                }
                else
                {
                    lblIntro.Text = "Processing(" + ii.ToString() + "/" + deleteFiles.Length.ToString() + ")...";
                }
                lstProcesses.Items.Add(file);
                try
                {
                    if (ChkDel.Checked == true)
                    {
                        File.Delete(file);
                    }
                }
                catch { }
                // Reached whether or not deletion is on; in unlock-only mode an existing file only
                // has its locking processes closed.
                if (File.Exists(file))
                {
                    if (chkCloseProcesses.Checked == true)
                    {
                        addDeleteFile(file);
                    }
                    if (ChkDel.Checked == true)
                    {
                        if (chkShred.Checked == true)
                        {
                            objDeleter.Delete(file, true);
                        }
                        else
                        {
                            objDeleter.Delete(file);
                        }
                        MoveFileEx(file, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                    }

                }
                if (Directory.Exists(file))
                {
                    try
                    {
                        PendingDeleteDirectory(file);
                        if (ChkDel.Checked == true)
                        {
                            Directory.Delete(file);
                        }
                    }
                    catch { }
                }
                if (Directory.Exists(file))
                {
                    bMsg = true;
                }
            }
            // Starts the delayed retry only in delete mode, since lstToDelete is filled in both
            // modes.
            if (ChkDel.Checked)
            {
                timerDelete.Enabled = true;
            }
            this.Text = "ForceDelete";
            // The restart hint is shown only when at least one folder survived and deletion was
            // requested.
            if (bMsg == true && ChkDel.Checked)
            {
                lblIntro.Text = "Done.\r\n\r\n(You may need to restart PC to totally clean the files && folders)";
            }
            else
            {
                lblIntro.Text = "Done.";
            }
            bMsg = false;
            picDoor.Image = PowerDelete.Properties.Resources.s2;
            timerAni.Enabled = false;
            pb.Visible = false;
        }

        private void timerStart_Tick(object sender, EventArgs e)
        {
            // One-shot: disabling first keeps processDelete from running again while its DoEvents
            // calls pump messages.
            timerStart.Enabled = false;
            this.processDelete(inputFiles);
        }

        private void timerAni_Tick(object sender, EventArgs e)
        {
            // Advances the bar 10 per second and wraps past 80: from 80 it becomes 90, which is
            // above 80, so it resets to 0; this stays within the default maximum of 100.
            pb.Value = pb.Value + 10;
            if (pb.Value > 80)
            {
                pb.Value = 0;
            }
            Application.DoEvents();
            // Cycles the picture through three frames, one per tick.
            if (aniCount == 1)
            {
                picDoor.Image = PowerDelete.Properties.Resources.s1;
                aniCount = 2;
            }
            else if (aniCount == 2)
            {
                picDoor.Image = PowerDelete.Properties.Resources.s2;
                aniCount = 3;
            }
            else
            {
                picDoor.Image = PowerDelete.Properties.Resources.s3;
                aniCount = 1;
            }
        }

        /// <summary>
        /// Polls every 500 ms for request files under two folders in the common data path; the
        /// first line of each file is the target path. The delete folder goes through the usual
        /// sequence, while the unlock folder forces unlock-only settings first. Each request file
        /// is removed after its target is handled.
        /// </summary>
        private void timerDetector_Tick(object sender, EventArgs e)
        {
            // Exits cheaply when neither request folder exists, which is the common case.
            if (Directory.Exists(programDataPath + "\\forcedeletetmp") == false && Directory.Exists(programDataPath + "\\forceunlocktmp") == false)
            {
                return;
            }
            try
            {
                // Deletes the running marker as soon as either request folder exists.
                File.Delete(programDataPath + "\\forcedeleterunning.tmp");
            }
            catch { }
            try
            {
                if (Directory.Exists(programDataPath + "\\forcedeletetmp") && Directory.GetFiles(programDataPath + "\\forcedeletetmp", "*", SearchOption.TopDirectoryOnly).Length != 0)
                {
                    // Polling stops while a batch runs, so the dialog and the DoEvents calls
                    // cannot start a second pass over the same request files.
                    timerDetector.Enabled = false;
                    if (MessageBox.Show(this, "Are you sure to delete?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Declining discards the pending delete requests so they are not offered
                        // again on the next tick.
                        foreach (string file in Directory.GetFiles(programDataPath + "\\forcedeletetmp", "*", SearchOption.TopDirectoryOnly))
                        {
                            File.Delete(file);
                        }
                        timerDetector.Enabled = true;
                        return;
                    }
                    timerAni.Enabled = true;
                    pb.Visible = true;
                    if (ChkDel.Checked)
                    {
                        lblIntro.Text = "Deleting...";
                    }
                    else
                    {
                        lblIntro.Text = "Processing...";
                    }
                    lstToDelete.Items.Clear();
                    lstProcesses.Items.Clear();
                    Application.DoEvents();
                    FileDeleter objDeleter = new FileDeleter();
                    int ii = 1;
                    foreach (string file in Directory.GetFiles(programDataPath + "\\forcedeletetmp", "*", SearchOption.TopDirectoryOnly))
                    {
                        // The request file stays open while its target is processed and is closed
                        // just before File.Delete, because an open stream would block that delete.
                        FileStream inputFile = new FileStream(file, FileMode.Open);
                        StreamReader objReader = new StreamReader(inputFile);
                        Application.DoEvents();
                        string str = objReader.ReadLine();
                        this.Text = "ForceDelete Processing(" + str + ")";
                        if (ChkDel.Checked)
                        {
                            lblIntro.Text = "Deleting(" + ii.ToString() + "/" + Directory.GetFiles(programDataPath + "\\forcedeletetmp").Length.ToString() + ")...";
                        }
                        else
                        {
                            lblIntro.Text = "Processing(" + ii.ToString() + "/" + Directory.GetFiles(programDataPath + "\\forcedeletetmp").Length.ToString() + ")...";
                        }
                        lstProcesses.Items.Add(str);
                        try
                        {
                            if (ChkDel.Checked == true)
                            {
                                File.Delete(str);
                            }
                        }
                        catch { }
                        if (File.Exists(str))
                        {
                            if (chkCloseProcesses.Checked == true)
                            {
                                addDeleteFile(str);
                            }
                            if (ChkDel.Checked == true)
                            {
                                if (chkShred.Checked == true)
                                {
                                    objDeleter.Delete(str, true);
                                }
                                else
                                {
                                    objDeleter.Delete(str);
                                }
                                MoveFileEx(str, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                            }
                        }
                        if (Directory.Exists(str))
                        {
                            try
                            {
                                PendingDeleteDirectory(str);
                                if (ChkDel.Checked == true)
                                {
                                    Directory.Delete(str);
                                }
                            }
                            catch { }
                        }
                        // Closes the reader and stream before the request file is removed.
                        objReader.Close();
                        inputFile.Close();
                        try
                        {
                            File.Delete(file);
                        }
                        catch { }
                        if (ChkDel.Checked)
                        {
                            timerDelete.Enabled = true;
                        }
                        this.Text = "ForceDelete";
                        // The done label is set after each request file, and the restart hint
                        // depends only on whether this file's target folder survived.
                        if (Directory.Exists(str))
                        {
                            lblIntro.Text = "Done.\r\n\r\n(You may need to restart PC to totally clean the files && folders)";
                        }
                        else
                        {
                            lblIntro.Text = "Done.";
                        }
                        picDoor.Image = PowerDelete.Properties.Resources.s2;
                        timerAni.Enabled = false;
                        pb.Visible = false;
                    }
                    timerDetector.Enabled = true;
                }
                if (Directory.Exists(programDataPath + "\\forceunlocktmp") && Directory.GetFiles(programDataPath + "\\forceunlocktmp", "*", SearchOption.TopDirectoryOnly).Length != 0)
                {
                    // Setting these boxes fires their CheckedChanged handlers; unchecking ChkDel
                    // also disables chkShred and keeps process closing on. The plain delete and
                    // timerDelete are skipped, so this pass only closes the locking processes, and
                    // the settings stay changed afterwards.
                    ChkDel.Checked = false;
                    chkCloseProcesses.Checked = true;
                    chkShred.Checked = false;
                    timerDetector.Enabled = false;
                    timerAni.Enabled = true;
                    pb.Visible = true;
                    if (ChkDel.Checked)
                    {
                        lblIntro.Text = "Deleting...";
                    }
                    else
                    {
                        lblIntro.Text = "Processing...";
                    }
                    lstToDelete.Items.Clear();
                    lstProcesses.Items.Clear();
                    Application.DoEvents();
                    FileDeleter objDeleter = new FileDeleter();
                    int ii = 1;
                    // Same per-request handling as the delete folder, but with deletion off only
                    // addDeleteFile has any effect.
                    foreach (string file in Directory.GetFiles(programDataPath + "\\forceunlocktmp", "*", SearchOption.TopDirectoryOnly))
                    {
                        FileStream inputFile = new FileStream(file, FileMode.Open);
                        StreamReader objReader = new StreamReader(inputFile);
                        Application.DoEvents();
                        string str = objReader.ReadLine();
                        this.Text = "ForceDelete Processing(" + str + ")";
                        if (ChkDel.Checked)
                        {
                            lblIntro.Text = "Deleting(" + ii.ToString() + "/" + Directory.GetFiles(programDataPath + "\\forceunlocktmp").Length.ToString() + ")...";
                        }
                        else
                        {
                            lblIntro.Text = "Processing(" + ii.ToString() + "/" + Directory.GetFiles(programDataPath + "\\forceunlocktmp").Length.ToString() + ")...";
                        }
                        lstProcesses.Items.Add(str);
                        try
                        {
                            if (ChkDel.Checked == true)
                            {
                                File.Delete(str);
                            }
                        }
                        catch { }
                        if (File.Exists(str))
                        {
                            if (chkCloseProcesses.Checked == true)
                            {
                                addDeleteFile(str);
                            }
                            if (ChkDel.Checked == true)
                            {
                                if (chkShred.Checked == true)
                                {
                                    objDeleter.Delete(str, true);
                                }
                                else
                                {
                                    objDeleter.Delete(str);
                                }
                                MoveFileEx(str, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                            }
                        }
                        if (Directory.Exists(str))
                        {
                            try
                            {
                                PendingDeleteDirectory(str);
                                if (ChkDel.Checked == true)
                                {
                                    Directory.Delete(str);
                                }
                            }
                            catch { }
                        }
                        objReader.Close();
                        inputFile.Close();
                        try
                        {
                            File.Delete(file);
                        }
                        catch { }
                        if (ChkDel.Checked)
                        {
                            timerDelete.Enabled = true;
                        }
                        this.Text = "ForceDelete";
                        lblIntro.Text = "Done.";
                        picDoor.Image = PowerDelete.Properties.Resources.s2;
                        timerAni.Enabled = false;
                        pb.Visible = false;
                    }
                    // Polling resumes once the unlock batch is done.
                    timerDetector.Enabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Cleanup on close; it is also called directly with null arguments from the argument
        /// constructor, which is fine because the event arguments are never read.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                deleteTmpFiles();
            }
            catch { }
        }

        /// <summary>
        /// Removes the running marker and both request folders, each in its own try;
        /// Directory.Delete is non-recursive, so a folder that still holds request files stays in
        /// place.
        /// </summary>
        public static void deleteTmpFiles()
        {
            try
            {
                File.Delete(programDataPath + "\\forcedeleterunning.tmp");
            }
            catch { }
            try
            {
                Directory.Delete(programDataPath + "\\forcedeletetmp");
            }
            catch { }
            try
            {
                Directory.Delete(programDataPath + "\\forceunlocktmp");
            }
            catch { }
        }

        private void lblWeb_MouseEnter(object sender, EventArgs e)
        {
            // Bolds the link while the mouse is over it; MouseLeave restores underline only.
            lblWeb.Font = new System.Drawing.Font(lblWeb.Font, FontStyle.Bold | FontStyle.Underline);
        }

        private void lblWeb_MouseLeave(object sender, EventArgs e)
        {
            lblWeb.Font = new System.Drawing.Font(lblWeb.Font, FontStyle.Underline);
        }

        private void lblWeb_Click(object sender, EventArgs e)
        {
            string targetURL = "https://www.toolvendor.example/forcedelete.html";
            // The label keeps this text only when the usage checks did not rename it, so only that
            // state opens the registration dialog; any other text opens the homepage through
            // Process.Start.
            if (lblWeb.Text == "Upgrade to PRO")
            {
                frmReg regForm = new frmReg();
                regForm.ShowDialog(this);

            }
            else
            {
                try
                {
                    Process.Start(targetURL);
                }
                catch (System.ComponentModel.Win32Exception noBrowser)
                {
                    // Only this specific error code shows the exception message; any other
                    // Win32Exception from Process.Start is swallowed silently.
                    if (noBrowser.ErrorCode == -2147467259)
                        MessageBox.Show(noBrowser.Message);
                }
            }
        }

        private void chkMenu_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when Form1_Load changes the box to match the registry, so installation
            // and removal follow every change of the checkbox, whether made by the user or by
            // code.
            if (chkMenu.Checked)
            {
                CreateMenu();
            }
            else
            {
                DeleteMenu();
            }
        }
    }
}
