/*
 * Keeps the form itself hidden and shows only a tray icon, whose context menu opens a modal
 * settings dialog or ends the program. SetReader stores the chosen reader name and shows it as the
 * icon's tooltip text. The settings dialog is handed this form when it is built.
 */
using System;
using System.Windows.Forms;

namespace Navigation_NFC_Tray
{
    /// <summary>
    /// Main window of the tray program. It stays hidden: its tray icon's menu opens the settings
    /// dialog and ends the program.
    /// </summary>
    public class NavigationFrm : Form
    {
        private System.ComponentModel.IContainer components;
        public String ReaderName = "";

        public NavigationFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The requested value is ignored, so neither Show nor Application.Run can make the window
        /// appear.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // Only the tray icon shows, never the window.
            base.SetVisibleCore(false);
        }

        public void SetReader(String readerName)
        {
            this.ReaderName = readerName;
            this.notifyIcon.Text = readerName;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the dialog closes, and a new dialog is built on each click.
            new SettingsFrm(this).ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hiding the icon first keeps it from lingering in the tray after the program exits.
            this.notifyIcon.Visible = false;
            Application.Exit();
        }

        /// <summary>
        /// The components container owns the tray icon and its menu, so disposing it removes both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
            this.notifyIcon.Icon = this.Icon;
            this.notifyIcon.Text = "Navigation NFC";
            this.notifyIcon.Visible = true;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(117, 48);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // NavigationFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 61);
            this.Name = "NavigationFrm";
            this.ShowInTaskbar = false;
            this.Text = "Navigation NFC";
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    }
}
