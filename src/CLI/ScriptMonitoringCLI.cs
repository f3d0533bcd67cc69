/*
 * Keeps a script's command list in memory and replaces it from a file or writes it to one through
 * a shared XmlSerializer for List<Script>. Each load or save is logged to NativeModule's queue
 * with its command count. Each instance first allocates its native monitoring block, enables a
 * fresh check whose id is stored there, and hands that pointer to the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace CLI
{
    /// <summary>
    /// A monitoring script: its commands, read from and written to a .scr file (the list of
    /// commands as XML).
    /// </summary>
    public class ScriptMonitoringCLI : MonitoringHandle
    {
        /// <summary>
        /// Created once for all instances, since building an XmlSerializer for a type is costly.
        /// </summary>
        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(List<Script>));

        private List<Script> m_scripts = new List<Script>();

        public unsafe ScriptMonitoringCLI()
            : base(create())
        {
        }

        private static unsafe ScriptMonitoring* create()
        {
            ScriptMonitoring* instance = (ScriptMonitoring*)NativeModule.allocate((uint)sizeof(ScriptMonitoring));
            instance->m_check = NativeModule.enable_check();
            return instance;
        }

        public void load(string filename)
        {
            try
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    // Assigned only after Deserialize returns, so a failed load leaves the
                    // previous commands in place.
                    m_scripts = (List<Script>)s_serializer.Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                NativeModule.log(SeverityLogger.Error, "Cannot load " + filename + " : " + e.Message);
                // Rethrown as is after logging, so callers still see the original exception.
                throw;
            }
            NativeModule.log(SeverityLogger.Info, filename + " loaded : " + m_scripts.Count + " commands");
        }

        public List<Script> getScript()
        {
            // The list is new but its Script objects are shared, so numbering them here also sets
            // Index on the stored commands; three commands get 0, 1 and 2.
            List<Script> scripts = new List<Script>(m_scripts);
            for (int i = 0; i < scripts.Count; i++)
            {
                scripts[i].Index = i;
            }
            return scripts;
        }

        public void updateAndSave(List<Script> scripts, string filename)
        {
            // Replaced before writing, so the new list is kept even when the save then throws.
            m_scripts = scripts;
            try
            {
                using (FileStream stream = File.Create(filename))
                {
                    s_serializer.Serialize(stream, m_scripts);
                }
            }
            catch (Exception e)
            {
                NativeModule.log(SeverityLogger.Error, "Cannot save " + filename + " : " + e.Message);
                throw;
            }
            NativeModule.log(SeverityLogger.Info, filename + " saved : " + m_scripts.Count + " commands");
        }

        /// <summary>
        /// The sequence files that the script starts, each once, in order.
        /// </summary>
        public List<string> getListSequenceFilename()
        {
            // Distinct keeps each name at its first occurrence: commands starting a.sqt, b.sqt and
            // a.sqt give a.sqt, b.sqt.
            return m_scripts
                .Where(s => s.TypeOfScript == ETypeOfScript.StartSequenceAcq || s.TypeOfScript == ETypeOfScript.FullwaveSequence)
                .Select(s => s.SequenceFilename)
                .Distinct()
                .ToList();
        }
    }
}
