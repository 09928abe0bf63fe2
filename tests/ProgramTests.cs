/*
 * Starts the program twice for the same user. The check passes when the second copy exits with
 * code 0 within 30 seconds while the first keeps running. Any copy still alive is killed at the
 * end.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Navigation_NFC_Tray;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void ASecondCopyForTheSameUserExitsAtOnce()
    {
        // Started as the README starts it: through a copy of the Mono runtime named after the program.
        string exe = typeof(NavigationFrm).Assembly.Location;
        string runtime = Path.Combine(Path.GetDirectoryName(exe), "Navigation_NFC_Tray");
        // readlink -f follows symlinks, so the real mono binary is copied under the program's
        // name.
        Process.Start("bash", "-c 'cp \"$(readlink -f \"$(command -v mono)\")\" \"" + runtime + "\"'").WaitForExit();

        ProcessStartInfo start = new ProcessStartInfo(runtime, "\"" + exe + "\"") { UseShellExecute = false };
        Process first = Process.Start(start);
        // This gives the first copy time to start before the second one looks for it.
        Thread.Sleep(3000);
        Process second = Process.Start(start);
        try
        {
            Assert.True(second.WaitForExit(30000));
            Assert.Equal(0, second.ExitCode);
            Assert.False(first.HasExited);
        }
        finally
        {
            // Survivors are killed even when an assertion fails, so no process outlives the test.
            foreach (Process copy in new[] { first, second })
            {
                if (!copy.HasExited)
                {
                    copy.Kill();
                }
            }
        }
    }
}
