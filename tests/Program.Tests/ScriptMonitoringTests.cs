/*
 * Round-trips scripts through .scr files and checks load failures and the release of the native
 * check, all through ScriptMonitoringCLI and the shared native log queue. Each test gets its own
 * temporary folder, deleted in Dispose. Tests that count log entries first drain the queue,
 * finalizing instances that earlier tests left undisposed, so only their own entries remain. The
 * collection definition runs these tests one at a time for the same reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CLI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The tests that read the native logger, which all ScriptMonitoringCLI share.
    /// </summary>
    [CollectionDefinition("NativeLogger", DisableParallelization = true)]
    public class NativeLoggerCollection
    {
    }

    [Collection("NativeLogger")]
    public class ScriptMonitoringTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets a fresh folder.
        /// </summary>
        private readonly string m_folder = Directory.CreateTempSubdirectory("scr").FullName;

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// Finalizes what earlier tests left, then empties the logger.
        /// </summary>
        internal static void DrainLogger()
        {
            // Finalizers of instances left undisposed add Debug entries; forcing them now keeps
            // those out of the next test's count.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            PopAll();
        }

        internal static List<Tuple<DateTime, Tuple<SeverityLogger, string>>> PopAll()
        {
            Logger logger = new Logger();
            List<Tuple<DateTime, Tuple<SeverityLogger, string>>> logs = new List<Tuple<DateTime, Tuple<SeverityLogger, string>>>();
            // Stops at the first empty check, so the list holds every entry present, oldest first.
            while (logger.has_log())
            {
                logs.Add(logger.pop_log());
            }
            return logs;
        }

        private static Script NewScript(ETypeOfScript type, string arg1)
        {
            return new Script { TypeOfScript = type, Cmd = type.ToString(), Arg1 = arg1 };
        }

        private static void AssertSameProperties(object expected, object actual)
        {
            // Only writable properties are compared; FullwaveConfig is a separate object, so the
            // caller compares it by its own properties rather than by Equals here.
            foreach (PropertyInfo property in expected.GetType().GetProperties().Where(p => p.CanWrite && p.Name != "FullwaveConfig"))
            {
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
            }
        }

        [Fact]
        public void SavedScriptIsLoadedBackFieldForField()
        {
            // One command per script type, in enum order, so the indexing by (int)type below finds
            // the command of that type as long as the enum values run 0, 1, 2 and so on.
            List<Script> scripts = Enum.GetValues<ETypeOfScript>().Select((type, i) => NewScript(type, "arg " + i)).ToList();
            scripts[(int)ETypeOfScript.FullwaveSequence].Arg1 = "SEQ/a.sqt  >>  VP(usn)-2@x_x.hrw , Sampling rate 10ms";
            scripts[(int)ETypeOfScript.WakeUpOnTime].ScheduleDate = 30600;
            scripts[(int)ETypeOfScript.ForceMemoryTransfer].SendToFtpOption = ESendToFtpOption.LastFullwaveFile;
            scripts[(int)ETypeOfScript.FullwaveRecord].FullwaveConfig = new TFullwaveConfig
            {
                InjectionTimeMs = 250, RecordingTimeS = 12, FileNumber = 7, VabMax = 12.5f, NbrStackRecord = 3, Iab = 0.125f,
                TypeOfFullwaveStart = ETypeOfFullwaveStart.TxRx50, TypeReg = ETypeReg.ExternalDc, InputSignalLevel = EInputSignalLevel.IpLevel,
                VabV = EVabV.vMax, NoiseRejection = ENoiseRejection.Off, Notch = ENotch.Reject60Hz, SamplingRate = 10
            };
            string filename = Path.Combine(m_folder, "Program.scr");
            using (ScriptMonitoringCLI saver = new ScriptMonitoringCLI())
            {
                saver.updateAndSave(scripts, filename);
            }

            List<Script> loaded;
            using (ScriptMonitoringCLI loader = new ScriptMonitoringCLI())
            {
                loader.load(filename);
                loaded = loader.getScript();
            }

            Assert.Equal(scripts.Count, loaded.Count);
            for (int i = 0; i < scripts.Count; i++)
            {
                Assert.Equal(i, loaded[i].Index);
                // Index is writable and so compared; the expected command gets the number that
                // getScript assigned.
                scripts[i].Index = i;
                AssertSameProperties(scripts[i], loaded[i]);
                AssertSameProperties(scripts[i].FullwaveConfig, loaded[i].FullwaveConfig);
            }
        }

        [Fact]
        public void ListSequenceFilenameHoldsEachSequenceOnce()
        {
            List<Script> scripts = new List<Script>
            {
                NewScript(ETypeOfScript.StartSequenceAcq, "SEQ/a.sqt"),
                NewScript(ETypeOfScript.StartAcq, "data.bin"),
                NewScript(ETypeOfScript.FullwaveSequence, "SEQ/b.sqt  >>  VP(usn)-1@x_x.hrw , Sampling rate 10ms"),
                NewScript(ETypeOfScript.SendAnEmail, "me@example.com"),
                NewScript(ETypeOfScript.FullwaveSequence, "SEQ/a.sqt  >>  VP(usn)-2@x_x.hrw , Sampling rate 10ms"),
            };
            using (ScriptMonitoringCLI script_monitoring = new ScriptMonitoringCLI())
            {
                script_monitoring.updateAndSave(scripts, Path.Combine(m_folder, "Program.scr"));

                // SEQ/a.sqt is started twice and listed once, StartAcq's argument is left out, and
                // the names lose their SEQ/ prefix and fullwave suffix.
                Assert.Equal(new[] { "a.sqt", "b.sqt" }, script_monitoring.getListSequenceFilename());
            }
        }

        [Fact]
        public void LoadOfMissingOrForeignFileThrowsAndLogsErrorsOldestFirst()
        {
            string missing = Path.Combine(m_folder, "missing.scr");
            string foreign = Path.Combine(m_folder, "foreign.scr");
            File.WriteAllText(foreign, "not a script");
            // Drained just before acting, so earlier tests' entries are not counted.
            DrainLogger();

            using (ScriptMonitoringCLI script_monitoring = new ScriptMonitoringCLI())
            {
                // OpenRead fails on the missing file and Deserialize on the non-XML one; each load
                // logs an error and rethrows.
                Assert.ThrowsAny<Exception>(() => script_monitoring.load(missing));
                Assert.ThrowsAny<Exception>(() => script_monitoring.load(foreign));
            }

            // Only errors are kept, since disposing the instance also logs.
            List<Tuple<DateTime, Tuple<SeverityLogger, string>>> errors = PopAll().Where(l => l.Item2.Item1 == SeverityLogger.Error).ToList();
            Assert.Equal(2, errors.Count);
            Assert.Contains(missing, errors[0].Item2.Item2);
            Assert.Contains(foreign, errors[1].Item2.Item2);
            // Non-decreasing timestamps confirm that the queue returns entries oldest first.
            Assert.True(errors[0].Item1 <= errors[1].Item1);
            Assert.False(new Logger().has_log());
        }

        /// <summary>
        /// Not inlined, so the instance is unreachable once this returns and the collection below
        /// can finalize it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateUndisposed()
        {
            new ScriptMonitoringCLI();
        }

        [Fact]
        public void DisposeOrFinalizerDisablesTheCheck()
        {
            DrainLogger();
            new ScriptMonitoringCLI().Dispose();
            // Exactly one Debug entry, the disable message, comes from Dispose.
            Assert.Single(PopAll(), l => l.Item2.Item1 == SeverityLogger.Debug);

            CreateUndisposed();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Exactly one Debug entry again, the finalized instance's, with nothing more from the
            // instance disposed above.
            Assert.Single(PopAll(), l => l.Item2.Item1 == SeverityLogger.Debug);
        }

        [Fact]
        public void SequenceFilenameComesFromSequenceCommandsOnly()
        {
            Assert.Equal("a.sqt", NewScript(ETypeOfScript.StartSequenceAcq, "SEQ/a.sqt").SequenceFilename);
            Assert.Equal("b.sqt", NewScript(ETypeOfScript.FullwaveSequence, "SEQ/b.sqt  >>  VP(usn)-1@x_x.hrw").SequenceFilename);
            // Other command types give an empty name even when their argument is a SEQ path.
            Assert.Equal("", NewScript(ETypeOfScript.StartAcq, "SEQ/c.sqt").SequenceFilename);
        }
    }
}
