/*
 * Holds the settings of one fullwave recording as plain get and set properties over private
 * fields, with no checks. Any value is stored exactly as given, including negative times or enum
 * values outside the defined members. A new instance starts with every numeric field at zero, and
 * every enum field at its first member.
 */
namespace CLI
{
    public class TFullwaveConfig
    {
        /// <summary>
        /// Signed, so nothing here stops a negative value.
        /// </summary>
        private int injectionTimeMs;

        /// <summary>
        /// Also signed and unchecked, like the injection time.
        /// </summary>
        private int recordingTimeS;

        /// <summary>
        /// Starts at 0, and no property or method here increments it.
        /// </summary>
        private int fileNumber;

        private float vabMax;

        /// <summary>
        /// This is a uint, so it cannot be negative, and a new instance has it at 0; the
        /// NbrStackRecord property exposes it under a shorter name.
        /// </summary>
        private uint numberStackRecord;

        private float iab;

        /// <summary>
        /// It defaults to Rx100, which is the first member of ETypeOfFullwaveStart.
        /// </summary>
        private ETypeOfFullwaveStart typeOfFullwaveStart;

        /// <summary>
        /// It defaults to VabRegulated.
        /// </summary>
        private ETypeReg typeReg;

        /// <summary>
        /// It defaults to RhoLevel.
        /// </summary>
        private EInputSignalLevel inputSignalLevel;

        /// <summary>
        /// It defaults to Volt12; VabMax is stored separately and is not linked to this value.
        /// </summary>
        private EVabV vabV;

        /// <summary>
        /// It defaults to Standard.
        /// </summary>
        private ENoiseRejection noiseRejection;

        /// <summary>
        /// It defaults to Reject50Hz.
        /// </summary>
        private ENotch notch;

        /// <summary>
        /// Starts at 0, so a caller must set it before using it.
        /// </summary>
        private int samplingRate;

        public int InjectionTimeMs
        {
            get
            {
                return injectionTimeMs;
            }
            set
            {
                injectionTimeMs = value;
            }
        }

        public int RecordingTimeS
        {
            get
            {
                return recordingTimeS;
            }
            set
            {
                recordingTimeS = value;
            }
        }

        public int FileNumber
        {
            get
            {
                return fileNumber;
            }
            set
            {
                fileNumber = value;
            }
        }

        public float VabMax
        {
            get
            {
                return vabMax;
            }
            set
            {
                vabMax = value;
            }
        }

        public uint NbrStackRecord
        {
            get
            {
                return numberStackRecord;
            }
            set
            {
                numberStackRecord = value;
            }
        }

        public float Iab
        {
            get
            {
                return iab;
            }
            set
            {
                iab = value;
            }
        }

        public ETypeOfFullwaveStart TypeOfFullwaveStart
        {
            get
            {
                return typeOfFullwaveStart;
            }
            set
            {
                typeOfFullwaveStart = value;
            }
        }

        public ETypeReg TypeReg
        {
            get
            {
                return typeReg;
            }
            set
            {
                typeReg = value;
            }
        }

        public EInputSignalLevel InputSignalLevel
        {
            get
            {
                return inputSignalLevel;
            }
            set
            {
                inputSignalLevel = value;
            }
        }

        public EVabV VabV
        {
            get
            {
                return vabV;
            }
            set
            {
                vabV = value;
            }
        }

        public ENoiseRejection NoiseRejection
        {
            get
            {
                return noiseRejection;
            }
            set
            {
                noiseRejection = value;
            }
        }

        public ENotch Notch
        {
            get
            {
                return notch;
            }
            set
            {
                notch = value;
            }
        }

        public int SamplingRate
        {
            get
            {
                return samplingRate;
            }
            set
            {
                samplingRate = value;
            }
        }
    }
}
