/*
 * Plain data types holding the priority manager settings: per-process rules with a name, match
 * text and target priority class, plus global enabled and toast flags.
 */
using System.Diagnostics;

namespace Navigation_NFC_Tray
{
    public class ProcessAction
    {
        public string Name;
        public bool Enabled;
        public string MatchString;
        public ProcessPriorityClass PriorityClass = ProcessPriorityClass.Normal;

        public override string ToString()
        {
            return (Name == null) ? "unnamed" : Name;
        }
    }

    public class PriorityManagerSettings
    {
        public bool Enabled;
        public bool ToastEnabled;
        public ProcessAction[] ProcessActions; 
    }
}
