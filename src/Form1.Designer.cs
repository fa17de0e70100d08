namespace PowerDelete
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListBox lstProcesses;
        private System.Windows.Forms.Timer timerDelete;
        private System.Windows.Forms.ListBox lstToDelete;
        private System.Windows.Forms.CheckBox chkShred;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkCloseProcesses;
        private System.Windows.Forms.CheckBox ChkDel;
        private System.Windows.Forms.PictureBox picDoor;
        private System.Windows.Forms.Label lblWeb;
        private System.Windows.Forms.Label lblIntro;
        private System.Windows.Forms.Timer timerStart;
        private System.Windows.Forms.Timer timerAni;
        private System.Windows.Forms.Timer timerDetector;
        private System.Windows.Forms.ProgressBar pb;
        private System.Windows.Forms.CheckBox chkMenu;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.button1 = new System.Windows.Forms.Button();
            this.lstProcesses = new System.Windows.Forms.ListBox();
            this.timerDelete = new System.Windows.Forms.Timer(this.components);
            this.lstToDelete = new System.Windows.Forms.ListBox();
            this.chkShred = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkCloseProcesses = new System.Windows.Forms.CheckBox();
            this.ChkDel = new System.Windows.Forms.CheckBox();
            this.picDoor = new System.Windows.Forms.PictureBox();
            this.lblWeb = new System.Windows.Forms.Label();
            this.lblIntro = new System.Windows.Forms.Label();
            this.timerStart = new System.Windows.Forms.Timer(this.components);
            this.timerAni = new System.Windows.Forms.Timer(this.components);
            this.timerDetector = new System.Windows.Forms.Timer(this.components);
            this.pb = new System.Windows.Forms.ProgressBar();
            this.chkMenu = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picDoor)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 318);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(641, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "Kill";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lstProcesses
            // 
            this.lstProcesses.BackColor = System.Drawing.Color.White;
            this.lstProcesses.FormattingEnabled = true;
            this.lstProcesses.ItemHeight = 14;
            this.lstProcesses.Location = new System.Drawing.Point(0, 0);
            this.lstProcesses.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lstProcesses.Name = "lstProcesses";
            this.lstProcesses.Size = new System.Drawing.Size(663, 228);
            this.lstProcesses.TabIndex = 1;
            this.lstProcesses.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstProcesses_DragEnter);
            // 
            // timerDelete
            // 
            this.timerDelete.Interval = 1000;
            this.timerDelete.Tick += new System.EventHandler(this.timerDelete_Tick);
            // 
            // lstToDelete
            // 
            this.lstToDelete.FormattingEnabled = true;
            this.lstToDelete.ItemHeight = 14;
            this.lstToDelete.Location = new System.Drawing.Point(322, 44);
            this.lstToDelete.Name = "lstToDelete";
            this.lstToDelete.Size = new System.Drawing.Size(275, 102);
            this.lstToDelete.TabIndex = 2;
            this.lstToDelete.Visible = false;
            // 
            // chkShred
            // 
            this.chkShred.AutoSize = true;
            this.chkShred.Location = new System.Drawing.Point(252, 238);
            this.chkShred.Name = "chkShred";
            this.chkShred.Size = new System.Drawing.Size(283, 18);
            this.chkShred.TabIndex = 3;
            this.chkShred.Text = "Permanently Shred Files (Unrecoverable)";
            this.chkShred.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(12, 294);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(172, 18);
            this.checkBox3.TabIndex = 5;
            this.checkBox3.Text = "Delete Files Older Than";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(181, 292);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(35, 22);
            this.textBox1.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(222, 295);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "Days";
            // 
            // chkCloseProcesses
            // 
            this.chkCloseProcesses.AutoSize = true;
            this.chkCloseProcesses.Checked = true;
            this.chkCloseProcesses.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCloseProcesses.Location = new System.Drawing.Point(117, 238);
            this.chkCloseProcesses.Name = "chkCloseProcesses";
            this.chkCloseProcesses.Size = new System.Drawing.Size(129, 18);
            this.chkCloseProcesses.TabIndex = 8;
            this.chkCloseProcesses.Text = "Close Processes";
            this.chkCloseProcesses.UseVisualStyleBackColor = true;
            this.chkCloseProcesses.CheckedChanged += new System.EventHandler(this.chkCloseProcesses_CheckedChanged);
            // 
            // ChkDel
            // 
            this.ChkDel.AutoSize = true;
            this.ChkDel.Checked = true;
            this.ChkDel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkDel.Location = new System.Drawing.Point(12, 238);
            this.ChkDel.Name = "ChkDel";
            this.ChkDel.Size = new System.Drawing.Size(99, 18);
            this.ChkDel.TabIndex = 4;
            this.ChkDel.Text = "Delete Files";
            this.ChkDel.UseVisualStyleBackColor = true;
            this.ChkDel.CheckedChanged += new System.EventHandler(this.ChkDel_CheckedChanged);
            // 
            // picDoor
            // 
            this.picDoor.BackColor = System.Drawing.Color.White;
            this.picDoor.Location = new System.Drawing.Point(0, 0);
            this.picDoor.Name = "picDoor";
            this.picDoor.Size = new System.Drawing.Size(663, 228);
            this.picDoor.TabIndex = 9;
            this.picDoor.TabStop = false;
            this.picDoor.Click += new System.EventHandler(this.picDoor_Click);
            this.picDoor.DragEnter += new System.Windows.Forms.DragEventHandler(this.picDoor_DragEnter);
            this.picDoor.MouseEnter += new System.EventHandler(this.picDoor_MouseEnter);
            // 
            // lblWeb
            // 
            this.lblWeb.AutoSize = true;
            this.lblWeb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblWeb.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWeb.Location = new System.Drawing.Point(556, 268);
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.Size = new System.Drawing.Size(95, 12);
            this.lblWeb.TabIndex = 10;
            this.lblWeb.Text = "Upgrade to PRO";
            this.lblWeb.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblWeb.Click += new System.EventHandler(this.lblWeb_Click);
            this.lblWeb.MouseEnter += new System.EventHandler(this.lblWeb_MouseEnter);
            this.lblWeb.MouseLeave += new System.EventHandler(this.lblWeb_MouseLeave);
            // 
            // lblIntro
            // 
            this.lblIntro.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIntro.Location = new System.Drawing.Point(12, 166);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(639, 50);
            this.lblIntro.TabIndex = 11;
            this.lblIntro.Text = "Drop Files Here";
            this.lblIntro.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerStart
            // 
            this.timerStart.Interval = 500;
            this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
            // 
            // timerAni
            // 
            this.timerAni.Interval = 1000;
            this.timerAni.Tick += new System.EventHandler(this.timerAni_Tick);
            // 
            // timerDetector
            // 
            this.timerDetector.Interval = 500;
            this.timerDetector.Tick += new System.EventHandler(this.timerDetector_Tick);
            // 
            // pb
            // 
            this.pb.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pb.Location = new System.Drawing.Point(0, 283);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(663, 7);
            this.pb.TabIndex = 12;
            // 
            // chkMenu
            // 
            this.chkMenu.AutoSize = true;
            this.chkMenu.Checked = true;
            this.chkMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMenu.Location = new System.Drawing.Point(541, 238);
            this.chkMenu.Name = "chkMenu";
            this.chkMenu.Size = new System.Drawing.Size(114, 18);
            this.chkMenu.TabIndex = 13;
            this.chkMenu.Text = "Context Menu";
            this.chkMenu.UseVisualStyleBackColor = true;
            this.chkMenu.CheckedChanged += new System.EventHandler(this.chkMenu_CheckedChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 290);
            this.Controls.Add(this.chkMenu);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.lblWeb);
            this.Controls.Add(this.picDoor);
            this.Controls.Add(this.chkCloseProcesses);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.ChkDel);
            this.Controls.Add(this.chkShred);
            this.Controls.Add(this.lstToDelete);
            this.Controls.Add(this.lstProcesses);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ForceDelete";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picDoor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
