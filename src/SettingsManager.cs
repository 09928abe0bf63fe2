/*
 * Saves and loads the priority manager settings as XML in isolated storage, wrapping the two flags
 * and an ArrayList of ProcessAction entries in a PriorityManagerSettings object. The list is
 * copied or refilled under its SyncRoot lock, so code sharing that list sees it whole.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.IO;
using System.Collections;

namespace Navigation_NFC_Tray
{
    public class SettingsManager
    {
        private const string SettingsFileName = "PriorityManagerSettings.xml";
        public static void WriteSettings(Boolean enabled, Boolean toast, ArrayList processActions)
        {
            PriorityManagerSettings pm = new PriorityManagerSettings();
            pm.Enabled = enabled;
            pm.ToastEnabled = toast;
            lock (processActions.SyncRoot)
            {
                // ToArray throws if any element is not a ProcessAction.
                pm.ProcessActions = (ProcessAction[])processActions.ToArray(typeof(ProcessAction));
            }
            XmlSerializer serializer = new XmlSerializer(typeof(PriorityManagerSettings));
            // FileMode.Create truncates an existing settings file, so each write replaces it
            // entirely.
            IsolatedStorageFileStream fs = new IsolatedStorageFileStream(SettingsFileName, FileMode.Create, FileAccess.Write, FileShare.None);
            StreamWriter writer = new StreamWriter(fs);
            serializer.Serialize(writer, pm);
            writer.Close();
        }

        public static void ReadSettings(out Boolean enabled, out Boolean toast, ArrayList processActions)
        {
            StreamReader reader = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PriorityManagerSettings));
                IsolatedStorageFileStream fs = new IsolatedStorageFileStream(SettingsFileName, FileMode.Open, FileAccess.Read, FileShare.None);
                reader = new StreamReader(fs);
                PriorityManagerSettings pm = (PriorityManagerSettings)serializer.Deserialize(reader);
                enabled = pm.Enabled;
                toast = pm.ToastEnabled;
                lock (processActions.SyncRoot)
                {
                    processActions.Clear();
                    // If the XML held no actions, ProcessActions is null and AddRange throws,
                    // reaching the catch after Clear has emptied the list.
                    processActions.AddRange(pm.ProcessActions);
                }
                reader.Close();
            }
            catch
            {
                if (reader != null)
                {
                    reader.Close();
                }
                // Any failure, such as a missing file or unreadable XML, turns both flags on.
                toast = true;
                enabled = true;
                processActions = new ArrayList();
            }
        }
    }
}
