/*
 * Turns a window handle into a drop target for file lists. EnableDragDrop finds the Windows Forms
 * control behind the handle, sets AllowDrop and hooks two handlers. DragEnter accepts only
 * file-list data, and DragDrop copies the paths and raises the event with the sender's handle. All
 * enabled controls report through the one shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PowerDelete
{
    /// <summary>
    /// Lets a control take files dropped on it and raises ElevatedDragDrop
    /// with the control's handle and the dropped paths.
    /// </summary>
    public class ElevatedDragDropManager
    {
        public static readonly ElevatedDragDropManager Instance = new ElevatedDragDropManager();

        public event EventHandler<ElevatedDragDropArgs> ElevatedDragDrop;

        public void EnableDragDrop(IntPtr hWnd)
        {
            // FromHandle gives null for a handle that no Windows Forms control in this process
            // owns; such a call changes nothing.
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return;
            }
            control.AllowDrop = true;
            // Enabling the same handle twice subscribes each handler twice, so a single drop would
            // raise ElevatedDragDrop twice.
            control.DragEnter += control_DragEnter;
            control.DragDrop += control_DragDrop;
        }

        private void control_DragEnter(object sender, DragEventArgs e)
        {
            // While Effect stays None, Windows Forms refuses the drop, so DragDrop never fires for
            // data that is not a file list.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void control_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // A drop without a file list, or with no subscriber, is ignored.
            if (files == null || ElevatedDragDrop == null)
            {
                return;
            }
            ElevatedDragDropArgs args = new ElevatedDragDropArgs();
            args.HWnd = ((Control)sender).Handle;
            args.Files = new List<string>(files);
            ElevatedDragDrop(this, args);
        }
    }

    public class ElevatedDragDropArgs : EventArgs
    {
        public IntPtr HWnd { get; set; }
        public List<string> Files { get; set; }
    }
}
