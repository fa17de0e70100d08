/*
 * Drives the start-up window through the Gui helper: each Run call is one program start, given its
 * arguments and a callback that inspects or changes the window. The tests cover the free-start
 * limit, the rules linking the delete, close and shred options, the upgrade link, and the Explorer
 * context-menu registry entries. Runs on one Gui instance share its counter file, its Asked and
 * Dialogs lists and the registry, so the order of runs within a test matters.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PowerDelete.Tests
{
    public class StartTests
    {
        [Fact]
        public void ThreeFreeStartsRunThenTheFourthAsksToUpgrade()
        {
            // One instance serves all four starts, so the counter file and the Asked list carry
            // over from one start to the next.
            Gui gui = new Gui();
            string counter = Path.Combine(gui.AppData, "fdc.dat");
            for (int start = 1; start <= 4; start++)
            {
                bool enabled = false;
                gui.Run(new string[0], DialogResult.No, window =>
                {
                    enabled = Gui.Find<PictureBox>(window, "picDoor").Enabled;
                    return true;
                });
                // Starts one to three enable picDoor and write their own number to the counter.
                // The fourth is disabled and leaves the counter alone, so start 4 still expects
                // "3", not "4".
                Assert.Equal(start < 4, enabled);
                Assert.Equal(start < 4 ? start.ToString() : "3", File.ReadAllText(counter));
                // Asked keeps growing across starts: it is empty after starts one to three and
                // holds one entry after the fourth.
                Assert.Equal(start < 4 ? 0 : 1, gui.Asked.Count);
            }
            Assert.Equal("Upgrade", gui.Asked[0]);
            // The limit prompt is recorded only in Asked, never in Dialogs.
            Assert.Empty(gui.Dialogs);
        }

        [Fact]
        public void OptionsKeepDeleteOrCloseTicked()
        {
            new Gui().Run(new string[0], DialogResult.No, window =>
            {
                CheckBox delete = Gui.Find<CheckBox>(window, "ChkDel");
                CheckBox close = Gui.Find<CheckBox>(window, "chkCloseProcesses");
                CheckBox shred = Gui.Find<CheckBox>(window, "chkShred");
                shred.Checked = true;
                close.Checked = false;
                delete.Checked = false;
                // Both delete and close cannot be left unticked. Clearing delete clears and
                // disables shred and re-ticks close.
                Assert.False(shred.Checked);
                Assert.False(shred.Enabled);
                Assert.True(close.Checked);
                // Clearing close afterwards re-ticks delete, which makes shred available again.
                close.Checked = false;
                Assert.True(delete.Checked);
                Assert.True(shred.Enabled);
                return true;
            });
        }

        [Fact]
        public void UpgradeLinkOpensTheUpgradeDialogAndTurnsBoldUnderTheMouse()
        {
            Gui gui = new Gui();
            gui.Run(new string[0], DialogResult.No, window =>
            {
                Label link = Gui.Find<Label>(window, "lblWeb");
                // Hovering turns the link bold and leaving restores the normal font.
                Gui.Raise(link, "OnMouseEnter", EventArgs.Empty);
                Assert.True(link.Font.Bold);
                Gui.Raise(link, "OnMouseLeave", EventArgs.Empty);
                Assert.False(link.Font.Bold);
                Gui.Raise(link, "OnClick", EventArgs.Empty);
                return true;
            });
            // The click lands in Dialogs, unlike the limit prompt, which goes to Asked.
            Assert.Equal(new string[] { "Upgrade" }, gui.Dialogs);
        }

        [Fact]
        public void ContextMenuIsAddedAtFirstStartRemovedWhenUntickedAndKeptLater()
        {
            Gui gui = new Gui();
            string[] names = { "Force Delete", "Unlock by ForceDelete" };
            // Expected Command values are the quoted executable path followed by a quoted %1. The
            // second verb inserts unlock between them.
            string[] commands = { "\"" + Application.ExecutablePath + "\" \"%1\"", "\"" + Application.ExecutablePath + "\" unlock \"%1\"" };
            // A first start with default settings must register both verbs under the folder shell
            // and the all-files shell.
            gui.Run(new string[0], DialogResult.No, window => true);
            for (int i = 0; i < 2; i++)
            {
                foreach (string shell in new string[] { "Folder\\Shell\\", "*\\Shell\\" })
                {
                    Assert.Equal(commands[i], Registry.ClassesRoot.OpenSubKey(shell + names[i] + "\\Command").GetValue(""));
                }
            }
            bool ticked = false;
            // A later start shows the menu option ticked and leaves the keys in place.
            gui.Run(new string[0], DialogResult.No, window =>
            {
                ticked = Gui.Find<CheckBox>(window, "chkMenu").Checked;
                return true;
            });
            Assert.True(ticked);
            Assert.NotNull(Registry.ClassesRoot.OpenSubKey("*\\Shell\\Force Delete"));
            // Unticking the option during a run removes both verbs from both shells.
            gui.Run(new string[0], DialogResult.No, window =>
            {
                Gui.Find<CheckBox>(window, "chkMenu").Checked = false;
                return true;
            });
            foreach (string name in names)
            {
                Assert.Null(Registry.ClassesRoot.OpenSubKey("Folder\\Shell\\" + name));
                Assert.Null(Registry.ClassesRoot.OpenSubKey("*\\Shell\\" + name));
            }
        }
    }
}
