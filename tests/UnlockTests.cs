/*
 * Checks unlocking a file that another process holds open, both through the Gui helper and
 * directly through Win32Processes.GetProcessesLockingFile. Gui.Hold returns a process to watch and
 * puts the id of the process holding the file in its out parameter. Each test kills that holder in
 * finally, so a failed assertion leaves no process running.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MK.Tools;
using Xunit;

namespace PowerDelete.Tests
{
    public class UnlockTests
    {
        [Fact]
        public void UnlockClosesTheHolderAndKeepsTheFile()
        {
            Gui gui = new Gui();
            string file = Path.Combine(gui.Temp, "held.txt");
            File.WriteAllText(file, "held");
            int holder;
            Process shell = Gui.Hold(file, out holder);
            string shown = null;
            try
            {
                gui.Run(new string[] { "unlock", file }, DialogResult.No, window =>
                {
                    shown = Gui.Find<Label>(window, "lblIntro").Text;
                    return Gui.Done(window);
                });
                // Unlocking should close the holder, so shell is expected to exit within five
                // seconds. The file itself must survive, and no prompt may be recorded.
                Assert.True(shell.WaitForExit(5000));
            }
            finally
            {
                if (shell.HasExited == false)
                {
                    // Kill the holder only if the unlock did not already end it.
                    Process.GetProcessById(holder).Kill();
                }
            }
            Assert.Equal("Done.", shown);
            Assert.Empty(gui.Asked);
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void GetProcessesLockingFileListsTheHolderOnly()
        {
            string held = Path.GetTempFileName();
            string free = Path.GetTempFileName();
            int holder;
            Process shell = Gui.Hold(held, out holder);
            try
            {
                // The held file reports exactly one locker, the holder. The untouched temp file
                // reports none.
                Assert.Equal(new int[] { holder }, Win32Processes.GetProcessesLockingFile(held).Select(p => p.Id));
                Assert.Empty(Win32Processes.GetProcessesLockingFile(free));
            }
            finally
            {
                // The holder is killed before the held file is deleted.
                Process.GetProcessById(holder).Kill();
                File.Delete(held);
                File.Delete(free);
            }
        }
    }
}
