/*
 * Describes one script step: its kind, position, command, argument, schedule, FTP option and
 * fullwave settings, each as a plain property. SequenceFilename derives a file name from Arg1, but
 * only for the two sequence kinds; every other kind gets an empty string.
 */
using System.IO;

namespace CLI
{
    public class Script
    {
        private ETypeOfScript typeOfScript;

        private int index;

        private string cmd;

        private string arg1;

        private uint scheduleDate;

        private ESendToFtpOption sendToFtpOption;

        private TFullwaveConfig fullwaveConfig;

        /// <summary>
        /// These are fixed limits, and nothing in this class enforces them on Cmd or Arg1.
        /// </summary>
        public static int MaxLenghtEmail
        {
            get
            {
                return 64;
            }
        }

        public static int MaxLenghtSequenceFileName
        {
            get
            {
                return 32;
            }
        }

        public ETypeOfScript TypeOfScript
        {
            get
            {
                return typeOfScript;
            }
            set
            {
                typeOfScript = value;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public string Cmd
        {
            get
            {
                return cmd;
            }
            set
            {
                cmd = value;
            }
        }

        public string Arg1
        {
            get
            {
                return arg1;
            }
            set
            {
                arg1 = value;
            }
        }

        public uint ScheduleDate
        {
            get
            {
                return scheduleDate;
            }
            set
            {
                scheduleDate = value;
            }
        }

        public ESendToFtpOption SendToFtpOption
        {
            get
            {
                return sendToFtpOption;
            }
            set
            {
                sendToFtpOption = value;
            }
        }

        public TFullwaveConfig FullwaveConfig
        {
            get
            {
                return fullwaveConfig;
            }
            set
            {
                fullwaveConfig = value;
            }
        }

        public string SequenceFilename
        {
            get
            {
                // Any kind other than StartSequenceAcq or FullwaveSequence returns an empty
                // string, whatever Arg1 holds.
                if (typeOfScript != ETypeOfScript.StartSequenceAcq && typeOfScript != ETypeOfScript.FullwaveSequence)
                {
                    return "";
                }
                string filename = "";
                if (ETypeOfScript.StartSequenceAcq == typeOfScript)
                {
                    // For StartSequenceAcq, the whole of Arg1 is treated as a path; for example,
                    // "data/a.seq" gives "a.seq".
                    return Path.GetFileName(arg1);
                }
                if (ETypeOfScript.FullwaveSequence == typeOfScript)
                {
                    // For FullwaveSequence, the text before the first two-space "  >>" separator
                    // is taken as the path; for example, "data/b.seq  >> x" gives "b.seq". If Arg1
                    // is null, this call throws.
                    string[] parts = arg1.Split(new string[] { "  >>" }, System.StringSplitOptions.None);
                    // Split always returns at least one element, so this test always passes.
                    if (parts.Length != 0)
                    {
                        filename = Path.GetFileName(parts[0]);
                    }
                }
                return filename;
            }
        }

        public Script()
        {
            // A default config is created so that FullwaveConfig is non-null until a caller
            // assigns null.
            fullwaveConfig = new TFullwaveConfig();
        }
    }
}
