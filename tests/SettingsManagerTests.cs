/*
 * Writes the two switches and a list of process actions through SettingsManager, then reads them
 * back into a fresh list. It also deletes the settings file from every user store and checks the
 * defaults.
 */
using System.Collections;
using System.IO.IsolatedStorage;
using Navigation_NFC_Tray;
using Xunit;

public class SettingsManagerTests
{
    [Fact]
    public void WritesTheSettingsAndReadsThemBack()
    {
        ArrayList written = new ArrayList();
        written.Add(new ProcessAction { Name = "Editor", Enabled = true, MatchString = "edit" });
        // A ProcessAction with no name is expected to read back with ToString giving "unnamed".
        written.Add(new ProcessAction());
        SettingsManager.WriteSettings(false, true, written);

        bool enabled, toast;
        ArrayList read = new ArrayList();
        // This stale entry must not survive ReadSettings, since read[0] is expected to be
        // "Editor".
        read.Add(new ProcessAction { Name = "Stale" });
        SettingsManager.ReadSettings(out enabled, out toast, read);
        Assert.False(enabled);
        Assert.True(toast);
        Assert.Equal(new[] { "Editor", "unnamed" }, new[] { read[0].ToString(), read[1].ToString() });
        Assert.Equal("edit", ((ProcessAction)read[0]).MatchString);
        Assert.True(((ProcessAction)read[0]).Enabled);
    }

    [Fact]
    public void WithNothingSavedBothSwitchesAreOn()
    {
        // The program's store is not the test's own: look in every store of this user.
        IEnumerator stores = IsolatedStorageFile.GetEnumerator(IsolatedStorageScope.User);
        while (stores.MoveNext())
        {
            IsolatedStorageFile store = (IsolatedStorageFile)stores.Current;
            if (store.FileExists("PriorityManagerSettings.xml"))
            {
                store.DeleteFile("PriorityManagerSettings.xml");
            }
        }
        bool enabled, toast;
        SettingsManager.ReadSettings(out enabled, out toast, new ArrayList());
        // With no file in any store, both switches default to true.
        Assert.True(enabled);
        Assert.True(toast);
    }
}
