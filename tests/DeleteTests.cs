/*
 * Drive PowerDelete through Gui as a user would: from the command line, by dropping onto or
 * clicking the window, and by a second start while a window runs. Each test makes a fresh Gui and
 * its targets. It runs the program with a step callback, then checks the message-box titles in
 * Asked, the label text and the disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PowerDelete.Tests
{
    public class DeleteTests
    {
        /// <summary>
        /// True only when no path exists as either a file or a folder; for an empty array All gives
        /// true.
        /// </summary>
        private static bool Gone(string[] targets)
        {
            return targets.All(t => File.Exists(t) == false && Directory.Exists(t) == false);
        }

        [Fact]
        public void CommandLineDeletesAFileAndAFolderTreeAfterYes()
        {
            Gui gui = new Gui();
            string[] targets = gui.MakeTargets();
            string shown = null;
            // The step keeps the window open until the label starts with "Done."; shown keeps the
            // last text seen, which must equal "Done." exactly.
            gui.Run(targets, DialogResult.Yes, window =>
            {
                shown = Gui.Find<Label>(window, "lblIntro").Text;
                return Gui.Done(window);
            });
            Assert.Equal("Done.", shown);
            Assert.Equal(new string[] { "Delete" }, gui.Asked);
            Assert.True(Gone(targets));
        }

        [Fact]
        public void CommandLineAnsweredNoDeletesNothingAndEnds()
        {
            Gui gui = new Gui();
            string[] targets = gui.MakeTargets();
            bool opened = false;
            // The step never runs, so after the No answer the form must have ended before it was
            // ever shown.
            gui.Run(targets, DialogResult.No, window => opened = true);
            Assert.False(opened);
            Assert.Equal(new string[] { "Delete" }, gui.Asked);
            Assert.True(File.Exists(targets[0]));
            // MakeTargets put three files in the folder tree: a.txt, sub/b.txt and
            // sub/deeper/c.txt.
            Assert.Equal(3, Directory.GetFiles(targets[1], "*", SearchOption.AllDirectories).Length);
        }

        [Theory]
        [InlineData(DialogResult.Yes)]
        [InlineData(DialogResult.No)]
        public void DroppingOnTheWindowDeletesAfterYesOnly(DialogResult answer)
        {
            Gui gui = new Gui();
            string[] targets = gui.MakeTargets();
            DragEventArgs enter = null;
            gui.Run(new string[0], answer, window =>
            {
                PictureBox door = Gui.Find<PictureBox>(window, "picDoor");
                DataObject data = new DataObject(DataFormats.FileDrop, targets);
                // The enter event arrives with every effect allowed and None set, so the assert on
                // its Effect shows that the handler chose Copy.
                enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                // Raise calls the protected OnDragEnter, which raises the DragEnter event just as
                // a real drag would.
                Gui.Raise(door, "OnDragEnter", enter);
                Gui.Raise(door, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
                // Returning true closes the window after this single step; the asserts then check
                // the disk.
                return true;
            });
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            Assert.Equal(new string[] { "Delete" }, gui.Asked);
            Assert.Equal(answer == DialogResult.Yes, Gone(targets));
            Assert.True(answer == DialogResult.Yes || File.Exists(targets[0]));
        }

        [Fact]
        public void ClickingTheWindowDeletesTheChosenFiles()
        {
            Gui gui = new Gui();
            string[] files = { Path.Combine(gui.Temp, "one.txt"), Path.Combine(gui.Temp, "two.txt") };
            File.WriteAllText(files[0], "1");
            File.WriteAllText(files[1], "2");
            // Two quoted names separated by a space, typed into the open dialog's file-name box as
            // a multiple selection.
            gui.Pick = "\"" + files[0] + "\" \"" + files[1] + "\"";
            string shown = null;
            gui.Run(new string[0], DialogResult.Yes, window =>
            {
                Gui.Raise(Gui.Find<PictureBox>(window, "picDoor"), "OnClick", EventArgs.Empty);
                shown = Gui.Find<Label>(window, "lblIntro").Text;
                return true;
            });
            Assert.Equal("Done.", shown);
            Assert.True(Gone(files));
        }

        [Fact]
        public void AStartWhileAWindowRunsHandsItsPathsToThatWindow()
        {
            Gui gui = new Gui();
            string[] targets = gui.MakeTargets();
            bool handedOff = false;
            gui.Run(new string[0], DialogResult.Yes, window =>
            {
                if (handedOff == false)
                {
                    // Runs Main again on the same thread while the window is up. Program finds the
                    // running marker, leaves one hand-off file per path in forcedeletetmp and
                    // returns without opening a second form.
                    typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { targets });
                    Assert.Single(Application.OpenForms.OfType<Form1>());
                    handedOff = true;
                }
                // The step waits until the work is done and the window has consumed every hand-off
                // file.
                return Gui.Done(window) && Directory.GetFiles(gui.Temp + "/programdata/forcedeletetmp").Length == 0;
            });
            Assert.Equal(new string[] { "Delete" }, gui.Asked);
            Assert.True(Gone(targets));
            // Only this one entry may remain, so the running marker and the hand-off folder must
            // be gone after the window closes.
            Assert.Equal(new string[] { "fdonce.ini" }, Directory.GetFileSystemEntries(gui.Temp + "/programdata").Select(Path.GetFileName));
        }

        [Fact]
        public void AHandOffAnsweredNoIsDroppedAndLaterOnesGoOnPastAFolderThatCannotBeRead()
        {
            Gui gui = new Gui();
            string[] targets = gui.MakeTargets();
            string locked = Path.Combine(targets[1], "sub", "locked");
            Directory.CreateDirectory(locked);
            // Mode 000 makes the folder unreadable to every user except one holding root's
            // override rights.
            Process.Start(new ProcessStartInfo("chmod", "000 " + locked) { UseShellExecute = false }).WaitForExit();
            string requests = gui.Temp + "/programdata/forcedeletetmp";
            bool declined = false;
            gui.Run(new string[0], DialogResult.No, window =>
            {
                // On the first step the requests folder does not exist yet. The step drops this
                // thread's rights so that the locked folder is denied to it, then hands off the
                // targets.
                if (Directory.Exists(requests) == false)
                {
                    Gui.DropFileRights();
                    typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { targets });
                    return false;
                }
                // Waits until the window has consumed every hand-off file.
                if (Directory.GetFiles(requests).Length != 0)
                {
                    return false;
                }
                if (declined)
                {
                    return true;
                }
                // The first batch was answered No, so the file must still be there.
                Assert.True(File.Exists(targets[0]));
                declined = true;
                // The user timer reads Answer on each tick, so the next question is answered Yes.
                gui.Answer = DialogResult.Yes;
                // later starts' hand-offs, as Program leaves them
                foreach (string target in targets)
                {
                    File.WriteAllText(requests + "/" + Guid.NewGuid().ToString("N"), target);
                }
                return false;
            });
            // Exactly two questions: one for the declined batch and one for the later batch.
            Assert.Equal(new string[] { "Delete", "Delete" }, gui.Asked);
            Assert.False(File.Exists(targets[0]));
            // The unreadable folder survives, while the file in the same batch is deleted, so the
            // run went on past the failure.
            Assert.True(Directory.Exists(locked));
        }

        [Fact]
        public void AFileThatCannotBeDeletedIsLeftForReboot()
        {
            Gui gui = new Gui();
            string file = Path.Combine(gui.Temp, "immutable.txt");
            File.WriteAllText(file, "stays");
            // An immutable file cannot be deleted even by root; the finally block clears the flag
            // so the file can be removed afterwards.
            Gui.Chattr("+i", file);
            string shown = null;
            try
            {
                gui.Run(new string[] { file }, DialogResult.Yes, window =>
                {
                    shown = Gui.Find<Label>(window, "lblIntro").Text;
                    return Gui.Done(window);
                });
            }
            finally
            {
                Gui.Chattr("-i", file);
            }
            Assert.Equal("Done.", shown);
            Assert.True(File.Exists(file));
            Assert.Contains(file, File.ReadAllLines("/var/tmp/powerdelete-pending-reboot.txt"));
        }
    }
}
