/*
 * Lets the user pick a default PC/SC reader and turn autostart at Windows logon on or off, with
 * both choices kept under HKEY_LOCAL_MACHINE. The constructor fills the reader list and then calls
 * ReadRegister, so a stored reader can replace the first-entry default. OK writes the settings
 * back, passes ReaderName to the parent window, then closes and disposes the form. Registry errors
 * are caught and ignored, so the dialog still works when those keys are absent or cannot be
 * opened.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Navigation_NFC_Tray
{
    public class SettingsFrm : Form
    {
        private System.ComponentModel.IContainer components;
        public String ReaderName = "";
        public NavigationFrm parentWnd = null;
        bool Initialised = false;
        /// <summary>
        /// Filled by SettingsManager.ReadSettings when the form loads.
        /// </summary>
        ArrayList ProcessActions = new ArrayList();

        public SettingsFrm(NavigationFrm window)
        {
            InitializeComponent();
            // A button with a DialogResult also closes a form that was shown modally, after its
            // Click handler has run.
            this.buttonOk.DialogResult = DialogResult.OK;
            for (int i = 0; i < SpringCardPCSC.SCARD.Readers.Length; i++)
            {
                ReadercomboBox.Items.Add(SpringCardPCSC.SCARD.Readers[i]);
            }
            if (SpringCardPCSC.SCARD.Readers.Length != 0)
            {
                // This selection fires SelectedIndexChanged, so ReaderName starts as the first
                // reader, for example "A" when the readers are "A" and "B".
                ReadercomboBox.SelectedIndex = 0;
            }
            this.ReadRegister();
            this.parentWnd = window;
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            bool enabled =false;
            bool toast = false;
            // The enabled and toast outputs are discarded; only ProcessActions is kept.
            SettingsManager.ReadSettings(out enabled, out toast, this.ProcessActions);
            this.Initialised = true;
            this.Activate();
        }

        private void ReaderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReaderName = ReadercomboBox.SelectedItem.ToString();
        }

        public void ReadRegister()
        {
            // The checkbox shows whether the autostart entry is there, so OK keeps it as it is.
            using (RegistryKey run = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\"))
            {
                checkBoxAuto.Checked = run != null && run.GetValue("NavigationNFC") != null;
            }
            try
            {
                // If this key is missing, rk is null and the next line throws; the empty catch
                // absorbs it and the first-reader default stays.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SpringCard\\NavigationNFC");

                string[] names = rk.GetValueNames();
                foreach (string name in names)
                {
                    // Any value name that contains "Reader" matches. A stored value is used only
                    // if it is still in the list: with readers "A" and "B", a stored "B" selects
                    // B, while a stored "C" leaves A selected.
                    if (name.Contains("Reader"))
                    {
                        if (ReadercomboBox.Items.Contains(rk.GetValue(name)))
                        {
                            ReadercomboBox.SelectedItem = rk.GetValue(name);
                            this.ReaderName = rk.GetValue(name).ToString();
                        }
                    }
                }
                rk.Close();
            }
            catch (Exception)
            {

            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            this.RegisterConfig();
            // This runs even if RegisterConfig failed silently, so the parent still gets the
            // chosen reader.
            this.parentWnd.SetReader(this.ReaderName);
            this.Close();
            this.Dispose();
        }

        private void RegisterConfig()
        {

            try
            {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SpringCard\\NavigationNFC");
                rk.SetValue("Reader", this.ReaderName);
                rk.Close();
                if (checkBoxAuto.Checked)
                {
                    // The autostart entry always points to this fixed install path, not to where
                    // the running program is located.
                    AddAutoStartProgram("NavigationNFC", "C:\\Program Files\\SpringCard\\NavigationNFC\\Navigation_NFC_Tray.exe");
                }
                else
                {
                    RemoveAutoStartProgram("NavigationNFC");
                }
            }
            catch (Exception)
            {

            }
        }

        public static void AddAutoStartProgram(string name, string programPath)
        {
            // The path to the key where Windows looks for startup applications
            string rk = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";
            RegistryKey key = Registry.LocalMachine.CreateSubKey(rk);
            // Add the value in the registry so that the application runs at startup
            key.SetValue(name, programPath);
            key.Close ();
        }

        public static void RemoveAutoStartProgram(string name)
        {
            // The path to the key where Windows looks for startup applications
            string rk = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";
            // CreateSubKey opens the key, or creates it if it is missing, so key is not null here.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(rk);
            // Remove the value from the registry so that the application doesn't start
            key.DeleteValue(name, false);
            key.Close();
        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        private void buttonReload_Click(object sender, EventArgs e)
        {
            // The selection is not restored after reloading, so ReaderName keeps its last value
            // until the user picks a reader again.
            ReadercomboBox.Items.Clear();
            for (int i = 0; i < SpringCardPCSC.SCARD.Readers.Length; i++)
            {
                ReadercomboBox.Items.Add(SpringCardPCSC.SCARD.Readers[i]);
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsFrm));
            this.buttonOk = new System.Windows.Forms.Button();
            this.ReadercomboBox = new System.Windows.Forms.ComboBox();
            this.checkBoxAuto = new System.Windows.Forms.CheckBox();
            this.labelReaders = new System.Windows.Forms.Label();
            this.buttonReload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(165, 126);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(60, 21);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // ReadercomboBox
            // 
            this.ReadercomboBox.FormattingEnabled = true;
            this.ReadercomboBox.Location = new System.Drawing.Point(13, 61);
            this.ReadercomboBox.Name = "ReadercomboBox";
            this.ReadercomboBox.Size = new System.Drawing.Size(365, 21);
            this.ReadercomboBox.TabIndex = 1;
            this.ReadercomboBox.SelectedIndexChanged += new System.EventHandler(this.ReaderComboBox_SelectedIndexChanged);
            // 
            // checkBoxAuto
            // 
            this.checkBoxAuto.AutoSize = true;
            this.checkBoxAuto.Location = new System.Drawing.Point(13, 100);
            this.checkBoxAuto.Name = "checkBoxAuto";
            this.checkBoxAuto.Size = new System.Drawing.Size(178, 17);
            this.checkBoxAuto.TabIndex = 2;
            this.checkBoxAuto.Text = "Always start on windows Startup";
            this.checkBoxAuto.UseVisualStyleBackColor = true;
            // 
            // labelReaders
            // 
            this.labelReaders.AutoSize = true;
            this.labelReaders.Location = new System.Drawing.Point(13, 42);
            this.labelReaders.Name = "labelReaders";
            this.labelReaders.Size = new System.Drawing.Size(85, 13);
            this.labelReaders.TabIndex = 3;
            this.labelReaders.Text = "Default Reader :";
            // 
            // buttonReload
            // 
            this.buttonReload.Image = global::Navigation_NFC_Tray.Properties.Resources.Reload;
            this.buttonReload.Location = new System.Drawing.Point(381, 60);
            this.buttonReload.Name = "buttonReload";
            this.buttonReload.Size = new System.Drawing.Size(25, 23);
            this.buttonReload.TabIndex = 4;
            this.buttonReload.UseVisualStyleBackColor = true;
            this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
            // 
            // SettingsFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 185);
            this.Controls.Add(this.buttonReload);
            this.Controls.Add(this.labelReaders);
            this.Controls.Add(this.checkBoxAuto);
            this.Controls.Add(this.ReadercomboBox);
            this.Controls.Add(this.buttonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsFrm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ComboBox ReadercomboBox;
        private System.Windows.Forms.CheckBox checkBoxAuto;
        private System.Windows.Forms.Label labelReaders;
        private System.Windows.Forms.Button buttonReload;
    }
}
