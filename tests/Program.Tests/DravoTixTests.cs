/*
 * Checks a script saved and reloaded through ScriptMonitoringCLI for each command's displayed
 * argument. Also checks email validation, the text and colour of each log severity and system, and
 * the files the sequence selection model lists. It also checks that every resource key named in
 * the sources has English and French text. Joining the NativeLogger collection keeps these tests
 * from running alongside the ones that count logger entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using CLI;
using DravoTix;
using DravoTix.Properties;
using Xunit;

namespace Program.Tests
{
    [Collection("NativeLogger")]
    public class DravoTixTests
    {
        /// <summary>
        /// CallerFilePath fills in this source file's path at build time; two levels up from its
        /// folder is the repository root, so the test needs the source tree present when it runs.
        /// </summary>
        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", "..", "src", "DravoTix"));
        }

        [Fact]
        public void LoadedScriptShowsEachArgumentAsThePageDoes()
        {
            // Fixes the UI culture so that the generated texts and Resources.Wednesday both come
            // from the English resources.
            CultureInfo.CurrentUICulture = new CultureInfo("en");
            List<Script> scripts = new List<Script>
            {
                new Script { TypeOfScript = ETypeOfScript.WakeUpOnTime, ScheduleDate = 30600 },
                new Script { TypeOfScript = ETypeOfScript.WakeUpOnDay, ScheduleDate = 205200 },
                new Script { TypeOfScript = ETypeOfScript.SleepFor, ScheduleDate = 93784 },
                new Script { TypeOfScript = ETypeOfScript.LoadFromFtpServer, Arg1 = "Program.scr" },
                new Script { TypeOfScript = ETypeOfScript.FullwaveRecord, FullwaveConfig = new TFullwaveConfig { FileNumber = 7, SamplingRate = 10 } },
                new Script { TypeOfScript = ETypeOfScript.StartSequenceAcq, Arg1 = "SEQ/a.sqt" },
                new Script { TypeOfScript = ETypeOfScript.StartAcq, Arg1 = "data" },
                new Script { TypeOfScript = ETypeOfScript.FullwaveSequence, Arg1 = "SEQ/b.sqt  >>  VP(usn)-2@x_x.hrw , Sampling rate 10ms" },
                new Script { TypeOfScript = ETypeOfScript.GoBackToLine, Arg1 = "2" },
                new Script { TypeOfScript = ETypeOfScript.SendAnEmail, Arg1 = "me@example.com" },
                new Script { TypeOfScript = ETypeOfScript.ForceMemoryTransfer, Arg1 = "x" },
                new Script { TypeOfScript = ETypeOfScript.StopMonitoring, Arg1 = "x" },
            };
            // A unique name in the temp folder, deleted in finally even when saving or loading
            // throws.
            string filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".scr");
            List<Script> loaded;
            try
            {
                using (ScriptMonitoringCLI saver = new ScriptMonitoringCLI())
                {
                    saver.updateAndSave(scripts, filename);
                }
                // A second instance loads from the file, so the texts come from what was written,
                // not from memory.
                using (ScriptMonitoringCLI loader = new ScriptMonitoringCLI())
                {
                    loader.load(filename);
                    loaded = loader.getScript();
                }
            }
            finally
            {
                File.Delete(filename);
            }

            // 30600 s is 8 h 30 min; 205200 s is two days plus 32400 s, shown as Wednesday 09:00;
            // 93784 s is 1 day 2 h 3 min 4 s, with the seconds dropped; the fullwave record shows
            // its FileNumber 7 and SamplingRate 10; the last two commands show empty text whatever
            // their Arg1.
            string[] expected =
            {
                "08:30", Resources.Wednesday + " 09:00", "1 Day 2 Hours 3 Minutes", "Program.scr",
                "VP(usn)-7@x_x.hrw , Sampling rate 10ms", "SEQ/a.sqt", "data",
                "SEQ/b.sqt  >>  VP(usn)-2@x_x.hrw , Sampling rate 10ms", "2", "me@example.com", "", ""
            };
            Assert.Equal(expected, loaded.Select(s => s.generateArg1()));
        }

        [Fact]
        public void EmailAddressIsValidated()
        {
            Assert.True("me.you@example.com".IsValidEmailAddress());
            Assert.False("me@example".IsValidEmailAddress());
        }

        [Fact]
        public void EveryLogLevelAndSystemHasItsText()
        {
            foreach (SeverityLogger severity in Enum.GetValues<SeverityLogger>())
            {
                Assert.False(string.IsNullOrEmpty(ExtensionSeverityLogger.ToString(severity)));
                Assert.Matches("^#[0-9a-f]{6}$", ExtensionSeverityLogger.GetColor(severity));
            }
            foreach (ESystemLog system in Enum.GetValues<ESystemLog>())
            {
                Assert.False(string.IsNullOrEmpty(ExtensionSystemLog.ToString(system)));
            }
        }

        [Fact]
        public void StartSeqAcqListsTheCheckedEnabledSequences()
        {
            ModelViewStartSeqAcq model = new ModelViewStartSeqAcq();
            model.m_sequence_filename.Add(new ModelViewStartSeqAcq.CheckedSequenceItem { Filename = "a.sqt", Checked = true });
            model.m_sequence_filename.Add(new ModelViewStartSeqAcq.CheckedSequenceItem { Filename = "b.sqt" });
            // b.sqt is unchecked, so only a.sqt is listed, with the SEQ/ prefix added.
            Assert.Equal(new[] { "SEQ/a.sqt" }, model.Arg1);

            model.m_sequence_filename.Add(new ModelViewStartSeqAcq.CheckedSequenceItem { Filename = "c.sqt", Checked = true, Enabled = false });
            model.CheckAll();
            // CheckAll checks b.sqt, which counts as enabled without Enabled set, while c.sqt
            // stays out because it is disabled even though checked.
            Assert.Equal(new[] { "SEQ/a.sqt", "SEQ/b.sqt" }, model.Arg1);
        }

        [Theory]
        [InlineData("en")]
        [InlineData("fr")]
        public void EveryResourceReadHasItsText(string culture)
        {
            List<string> keys = Directory.GetFiles(SourceFolder(), "*.cs", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith("Resources.Designer.cs"))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"Resources\.([A-Za-z0-9_]+)").Select(m => m.Groups[1].Value))
                .Where(k => k != "ResourceManager" && k != "Tools")
                .Distinct().ToList();
            // Read from the culture's own resources, not those it falls back on.
            ResourceSet resources = Resources.ResourceManager.GetResourceSet(culture == "en" ? CultureInfo.InvariantCulture : new CultureInfo(culture), true, false);

            // Guards against the scan finding nearly nothing, which would let Assert.All pass on
            // too few keys.
            Assert.True(keys.Count > 80);
            // The key is the failure message, naming the missing text.
            Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(resources.GetString(key)), key));
        }
    }
}
