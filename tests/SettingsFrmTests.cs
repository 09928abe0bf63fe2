using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Navigation_NFC_Tray;
using Xunit;

// The forms and the registry are shared by every test: run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Needs pcscd with Debian's vsmartcard-vpcd, whose readers are "Virtual PCD 00 00" and "Virtual PCD 00 01".
public class SettingsFrmTests
{
    const string SettingsKey = "SOFTWARE\\SpringCard\\NavigationNFC";
    // Spelt as SettingsFrm spells it: Mono keeps a key opened under another spelling apart until it is saved.
    const string RunKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";

    static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls[name];
    }

    static void SaveReader(string reader)
    {
        RegistryKey rk = Registry.LocalMachine.CreateSubKey(SettingsKey);
        if (reader == null)
        {
            rk.DeleteValue("Reader", false);
        }
        else
        {
            rk.SetValue("Reader", reader);
        }
    }

    [Fact]
    public void ListsTheReadersAndSelectsTheSavedOneElseTheFirst()
    {
        SaveReader(null);
        SettingsFrm settings = new SettingsFrm(new NavigationFrm());
        ComboBox readers = Find<ComboBox>(settings, "ReadercomboBox");
        Assert.Equal(new[] { "Virtual PCD 00 00", "Virtual PCD 00 01" }, readers.Items.Cast<string>());
        Assert.Equal("Virtual PCD 00 00", readers.SelectedItem);
        Assert.Equal("Virtual PCD 00 00", settings.ReaderName);

        SaveReader("Virtual PCD 00 01");
        settings = new SettingsFrm(new NavigationFrm());
        Assert.Equal("Virtual PCD 00 01", Find<ComboBox>(settings, "ReadercomboBox").SelectedItem);
        Assert.Equal("Virtual PCD 00 01", settings.ReaderName);

        // A saved reader that is not connected leaves the first one selected.
        SaveReader("Gone");
        settings = new SettingsFrm(new NavigationFrm());
        Assert.Equal("Virtual PCD 00 00", settings.ReaderName);
    }

    [Fact]
    public void OkSavesTheReaderAndTheAutostartAndHandsTheReaderToTheTray()
    {
        foreach (bool auto in new[] { true, false })
        {
            SaveReader(null);
            NavigationFrm tray = new NavigationFrm();
            SettingsFrm settings = new SettingsFrm(tray);
            settings.Show();
            Find<ComboBox>(settings, "ReadercomboBox").SelectedIndex = 1;
            Find<CheckBox>(settings, "checkBoxAuto").Checked = auto;
            Find<Button>(settings, "buttonOk").PerformClick();

            Assert.Equal("Virtual PCD 00 01", Registry.LocalMachine.OpenSubKey(SettingsKey).GetValue("Reader"));
            Assert.Equal("Virtual PCD 00 01", tray.ReaderName);
            Assert.Equal(auto, Registry.LocalMachine.OpenSubKey(RunKey).GetValue("NavigationNFC") != null);
            Assert.True(settings.IsDisposed);
            // Opened again, the checkbox shows the entry, so an OK without touching it keeps it.
            Assert.Equal(auto, Find<CheckBox>(new SettingsFrm(tray), "checkBoxAuto").Checked);
        }
    }

    [Fact]
    public void ReloadFillsTheListAgainFromTheReaders()
    {
        SettingsFrm settings = new SettingsFrm(new NavigationFrm());
        settings.Show();
        ComboBox readers = Find<ComboBox>(settings, "ReadercomboBox");
        readers.Items.Add("Gone");
        Find<Button>(settings, "buttonReload").PerformClick();
        Assert.Equal(new[] { "Virtual PCD 00 00", "Virtual PCD 00 01" }, readers.Items.Cast<string>());
        settings.Dispose();
    }
}
