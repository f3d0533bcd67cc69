namespace DravoTix.Properties
{
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DravoTix.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string AddScript
        {
            get
            {
                return ResourceManager.GetString("AddScript", resourceCulture);
            }
        }

        public static string Arg1
        {
            get
            {
                return ResourceManager.GetString("Arg1", resourceCulture);
            }
        }

        public static string Cancel
        {
            get
            {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string CannotOpenFile
        {
            get
            {
                return ResourceManager.GetString("CannotOpenFile", resourceCulture);
            }
        }

        public static string CaptionConfirmDeleteFileOrDirectory
        {
            get
            {
                return ResourceManager.GetString("CaptionConfirmDeleteFileOrDirectory", resourceCulture);
            }
        }

        public static string CaptionEmailToLong
        {
            get
            {
                return ResourceManager.GetString("CaptionEmailToLong", resourceCulture);
            }
        }

        public static string CheckFtpClientSetup
        {
            get
            {
                return ResourceManager.GetString("CheckFtpClientSetup", resourceCulture);
            }
        }

        public static string Cmd
        {
            get
            {
                return ResourceManager.GetString("Cmd", resourceCulture);
            }
        }

        public static string Day
        {
            get
            {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }

        public static string Days
        {
            get
            {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }

        public static string Debug
        {
            get
            {
                return ResourceManager.GetString("Debug", resourceCulture);
            }
        }

        public static string DeleteScript
        {
            get
            {
                return ResourceManager.GetString("DeleteScript", resourceCulture);
            }
        }

        public static string DownloadFile
        {
            get
            {
                return ResourceManager.GetString("DownloadFile", resourceCulture);
            }
        }

        public static string EditScript
        {
            get
            {
                return ResourceManager.GetString("EditScript", resourceCulture);
            }
        }

        public static string Email
        {
            get
            {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        public static string English
        {
            get
            {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }

        public static string Error
        {
            get
            {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string Event
        {
            get
            {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }

        public static string ex
        {
            get
            {
                return ResourceManager.GetString("ex", resourceCulture);
            }
        }

        public static string Example
        {
            get
            {
                return ResourceManager.GetString("Example", resourceCulture);
            }
        }

        public static string Expected
        {
            get
            {
                return ResourceManager.GetString("Expected", resourceCulture);
            }
        }

        public static string ExploreFromPcByWifi
        {
            get
            {
                return ResourceManager.GetString("ExploreFromPcByWifi", resourceCulture);
            }
        }

        public static string ExternalDc
        {
            get
            {
                return ResourceManager.GetString("ExternalDc", resourceCulture);
            }
        }

        public static string Fax
        {
            get
            {
                return ResourceManager.GetString("Fax", resourceCulture);
            }
        }

        public static string File
        {
            get
            {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }

        public static string FilenameIsTooLong
        {
            get
            {
                return ResourceManager.GetString("FilenameIsTooLong", resourceCulture);
            }
        }

        public static string FileNotExist
        {
            get
            {
                return ResourceManager.GetString("FileNotExist", resourceCulture);
            }
        }

        public static string FileNotSave
        {
            get
            {
                return ResourceManager.GetString("FileNotSave", resourceCulture);
            }
        }

        public static string FileNumber
        {
            get
            {
                return ResourceManager.GetString("FileNumber", resourceCulture);
            }
        }

        public static string ForceMemoryTransfer
        {
            get
            {
                return ResourceManager.GetString("ForceMemoryTransfer", resourceCulture);
            }
        }

        public static string French
        {
            get
            {
                return ResourceManager.GetString("French", resourceCulture);
            }
        }

        public static string Friday
        {
            get
            {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }

        public static string FullWaveConfig
        {
            get
            {
                return ResourceManager.GetString("FullWaveConfig", resourceCulture);
            }
        }

        public static string FullWaveRecord
        {
            get
            {
                return ResourceManager.GetString("FullWaveRecord", resourceCulture);
            }
        }

        public static string FullwaveRecordOnly
        {
            get
            {
                return ResourceManager.GetString("FullwaveRecordOnly", resourceCulture);
            }
        }

        public static string FullWaveSequence
        {
            get
            {
                return ResourceManager.GetString("FullWaveSequence", resourceCulture);
            }
        }

        public static string GoBackToLine
        {
            get
            {
                return ResourceManager.GetString("GoBackToLine", resourceCulture);
            }
        }

        public static string Hour
        {
            get
            {
                return ResourceManager.GetString("Hour", resourceCulture);
            }
        }

        public static string Hours
        {
            get
            {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }

        public static string IabmA
        {
            get
            {
                return ResourceManager.GetString("IabmA", resourceCulture);
            }
        }

        public static string IabRegulated
        {
            get
            {
                return ResourceManager.GetString("IabRegulated", resourceCulture);
            }
        }

        public static string Index
        {
            get
            {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }

        public static string Information
        {
            get
            {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }

        public static string InjectionTimeMs
        {
            get
            {
                return ResourceManager.GetString("InjectionTimeMs", resourceCulture);
            }
        }

        public static string InputSignalLvl
        {
            get
            {
                return ResourceManager.GetString("InputSignalLvl", resourceCulture);
            }
        }

        public static string IpLevel
        {
            get
            {
                return ResourceManager.GetString("IpLevel", resourceCulture);
            }
        }

        public static string ItemCheckUpdate
        {
            get
            {
                return ResourceManager.GetString("ItemCheckUpdate", resourceCulture);
            }
        }

        public static string ItemMenuAbout
        {
            get
            {
                return ResourceManager.GetString("ItemMenuAbout", resourceCulture);
            }
        }

        public static string ItemMenuChangeWorkspace
        {
            get
            {
                return ResourceManager.GetString("ItemMenuChangeWorkspace", resourceCulture);
            }
        }

        public static string ItemMenuCopyScriptToUsb
        {
            get
            {
                return ResourceManager.GetString("ItemMenuCopyScriptToUsb", resourceCulture);
            }
        }

        public static string ItemMenuDeleteScript
        {
            get
            {
                return ResourceManager.GetString("ItemMenuDeleteScript", resourceCulture);
            }
        }

        public static string ItemMenuDeleteSequence
        {
            get
            {
                return ResourceManager.GetString("ItemMenuDeleteSequence", resourceCulture);
            }
        }

        public static string ItemMenuFile
        {
            get
            {
                return ResourceManager.GetString("ItemMenuFile", resourceCulture);
            }
        }

        public static string ItemMenuHelp
        {
            get
            {
                return ResourceManager.GetString("ItemMenuHelp", resourceCulture);
            }
        }

        public static string ItemMenuLogger
        {
            get
            {
                return ResourceManager.GetString("ItemMenuLogger", resourceCulture);
            }
        }

        public static string ItemMenuNewScript
        {
            get
            {
                return ResourceManager.GetString("ItemMenuNewScript", resourceCulture);
            }
        }

        public static string ItemMenuNewScriptFile
        {
            get
            {
                return ResourceManager.GetString("ItemMenuNewScriptFile", resourceCulture);
            }
        }

        public static string ItemMenuOpenScript
        {
            get
            {
                return ResourceManager.GetString("ItemMenuOpenScript", resourceCulture);
            }
        }

        public static string ItemMenuOpenScriptFile
        {
            get
            {
                return ResourceManager.GetString("ItemMenuOpenScriptFile", resourceCulture);
            }
        }

        public static string ItemMenuSaveAsScriptFile
        {
            get
            {
                return ResourceManager.GetString("ItemMenuSaveAsScriptFile", resourceCulture);
            }
        }

        public static string ItemMenuSaveScript
        {
            get
            {
                return ResourceManager.GetString("ItemMenuSaveScript", resourceCulture);
            }
        }

        public static string ItemMenuSaveScriptFile
        {
            get
            {
                return ResourceManager.GetString("ItemMenuSaveScriptFile", resourceCulture);
            }
        }

        public static string LoadFromFtpServer
        {
            get
            {
                return ResourceManager.GetString("LoadFromFtpServer", resourceCulture);
            }
        }

        public static string Lowpass256Hz
        {
            get
            {
                return ResourceManager.GetString("Lowpass256Hz", resourceCulture);
            }
        }

        public static string Lowpass40Hz
        {
            get
            {
                return ResourceManager.GetString("Lowpass40Hz", resourceCulture);
            }
        }

        public static string MailTo
        {
            get
            {
                return ResourceManager.GetString("MailTo", resourceCulture);
            }
        }

        public static string MaxLenghtIs
        {
            get
            {
                return ResourceManager.GetString("MaxLenghtIs", resourceCulture);
            }
        }

        public static string Measure
        {
            get
            {
                return ResourceManager.GetString("Measure", resourceCulture);
            }
        }

        public static string Menu
        {
            get
            {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }

        public static string MenuLanguage
        {
            get
            {
                return ResourceManager.GetString("MenuLanguage", resourceCulture);
            }
        }

        public static string MenuSettings
        {
            get
            {
                return ResourceManager.GetString("MenuSettings", resourceCulture);
            }
        }

        public static string MessageBadExtension
        {
            get
            {
                return ResourceManager.GetString("MessageBadExtension", resourceCulture);
            }
        }

        public static string MessageConfirmDeleteDirectory
        {
            get
            {
                return ResourceManager.GetString("MessageConfirmDeleteDirectory", resourceCulture);
            }
        }

        public static string MessageConfirmDeleteFile
        {
            get
            {
                return ResourceManager.GetString("MessageConfirmDeleteFile", resourceCulture);
            }
        }

        public static string MessageEmailToLongSizeMaxIs
        {
            get
            {
                return ResourceManager.GetString("MessageEmailToLongSizeMaxIs", resourceCulture);
            }
        }

        public static string MessageErrorCheckUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageErrorCheckUpdate", resourceCulture);
            }
        }

        public static string MessageNewVersion
        {
            get
            {
                return ResourceManager.GetString("MessageNewVersion", resourceCulture);
            }
        }

        public static string MessageNumberLineTooBig
        {
            get
            {
                return ResourceManager.GetString("MessageNumberLineTooBig", resourceCulture);
            }
        }

        public static string MessagePopupExploreFromPcByWifi
        {
            get
            {
                return ResourceManager.GetString("MessagePopupExploreFromPcByWifi", resourceCulture);
            }
        }

        public static string MessagePopupForceMemoryTransfer
        {
            get
            {
                return ResourceManager.GetString("MessagePopupForceMemoryTransfer", resourceCulture);
            }
        }

        public static string MessagePopupLoadFromFtpServer
        {
            get
            {
                return ResourceManager.GetString("MessagePopupLoadFromFtpServer", resourceCulture);
            }
        }

        public static string MessagePopupRepeatFrom
        {
            get
            {
                return ResourceManager.GetString("MessagePopupRepeatFrom", resourceCulture);
            }
        }

        public static string MessagePopupSendAnEmail
        {
            get
            {
                return ResourceManager.GetString("MessagePopupSendAnEmail", resourceCulture);
            }
        }

        public static string MessagePopupSleepFor
        {
            get
            {
                return ResourceManager.GetString("MessagePopupSleepFor", resourceCulture);
            }
        }

        public static string MessagePopupStartAcq
        {
            get
            {
                return ResourceManager.GetString("MessagePopupStartAcq", resourceCulture);
            }
        }

        public static string MessagePopupStartSequenceAcq
        {
            get
            {
                return ResourceManager.GetString("MessagePopupStartSequenceAcq", resourceCulture);
            }
        }

        public static string MessagePopupWakeUpOnDay
        {
            get
            {
                return ResourceManager.GetString("MessagePopupWakeUpOnDay", resourceCulture);
            }
        }

        public static string MessagePopupWakeUpOnTime
        {
            get
            {
                return ResourceManager.GetString("MessagePopupWakeUpOnTime", resourceCulture);
            }
        }

        public static string MessageRestartForChangeLanguage
        {
            get
            {
                return ResourceManager.GetString("MessageRestartForChangeLanguage", resourceCulture);
            }
        }

        public static string MessageTooltipFullwaveRecordOnly
        {
            get
            {
                return ResourceManager.GetString("MessageTooltipFullwaveRecordOnly", resourceCulture);
            }
        }

        public static string MessageTooltipFullwaveSequence
        {
            get
            {
                return ResourceManager.GetString("MessageTooltipFullwaveSequence", resourceCulture);
            }
        }

        public static string MessageUpdateAvailable
        {
            get
            {
                return ResourceManager.GetString("MessageUpdateAvailable", resourceCulture);
            }
        }

        public static string MessageUpToDate
        {
            get
            {
                return ResourceManager.GetString("MessageUpToDate", resourceCulture);
            }
        }

        public static string MessageWarningAllEmailWillBeReplace
        {
            get
            {
                return ResourceManager.GetString("MessageWarningAllEmailWillBeReplace", resourceCulture);
            }
        }

        public static string MessageWarningNeedSelectSequence
        {
            get
            {
                return ResourceManager.GetString("MessageWarningNeedSelectSequence", resourceCulture);
            }
        }

        public static string Minute
        {
            get
            {
                return ResourceManager.GetString("Minute", resourceCulture);
            }
        }

        public static string Minutes
        {
            get
            {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }

        public static string Monday
        {
            get
            {
                return ResourceManager.GetString("Monday", resourceCulture);
            }
        }

        public static string Monitoring
        {
            get
            {
                return ResourceManager.GetString("Monitoring", resourceCulture);
            }
        }

        public static string MoveDownScript
        {
            get
            {
                return ResourceManager.GetString("MoveDownScript", resourceCulture);
            }
        }

        public static string MoveUpScript
        {
            get
            {
                return ResourceManager.GetString("MoveUpScript", resourceCulture);
            }
        }

        public static string MultipleOf10Ms
        {
            get
            {
                return ResourceManager.GetString("MultipleOf10Ms", resourceCulture);
            }
        }

        public static string MultiSystemSynchroByGps
        {
            get
            {
                return ResourceManager.GetString("MultiSystemSynchroByGps", resourceCulture);
            }
        }

        public static string NbChannelMax
        {
            get
            {
                return ResourceManager.GetString("NbChannelMax", resourceCulture);
            }
        }

        public static string NoiseRejection
        {
            get
            {
                return ResourceManager.GetString("NoiseRejection", resourceCulture);
            }
        }

        public static string Notch
        {
            get
            {
                return ResourceManager.GetString("Notch", resourceCulture);
            }
        }

        public static string NotValidEmail
        {
            get
            {
                return ResourceManager.GetString("NotValidEmail", resourceCulture);
            }
        }

        public static string Off
        {
            get
            {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        public static string OffLowpass512Hz
        {
            get
            {
                return ResourceManager.GetString("OffLowpass512Hz", resourceCulture);
            }
        }

        public static string Ok
        {
            get
            {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }

        public static string On
        {
            get
            {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        public static string PathUsbKey
        {
            get
            {
                return ResourceManager.GetString("PathUsbKey", resourceCulture);
            }
        }

        public static string Phone
        {
            get
            {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }

        public static string Receiver100Only
        {
            get
            {
                return ResourceManager.GetString("Receiver100Only", resourceCulture);
            }
        }

        public static string Receiver50Only
        {
            get
            {
                return ResourceManager.GetString("Receiver50Only", resourceCulture);
            }
        }

        public static string ReceiverOnly
        {
            get
            {
                return ResourceManager.GetString("ReceiverOnly", resourceCulture);
            }
        }

        public static string RecordingTime
        {
            get
            {
                return ResourceManager.GetString("RecordingTime", resourceCulture);
            }
        }

        public static string RecordingTimeS
        {
            get
            {
                return ResourceManager.GetString("RecordingTimeS", resourceCulture);
            }
        }

        public static string Refresh
        {
            get
            {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }

        public static string Reject
        {
            get
            {
                return ResourceManager.GetString("Reject", resourceCulture);
            }
        }

        public static string Repeat
        {
            get
            {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }

        public static string RhoLevel
        {
            get
            {
                return ResourceManager.GetString("RhoLevel", resourceCulture);
            }
        }

        public static string SamplingRateMs
        {
            get
            {
                return ResourceManager.GetString("SamplingRateMs", resourceCulture);
            }
        }

        public static string Saturday
        {
            get
            {
                return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }

        public static string ScriptFile
        {
            get
            {
                return ResourceManager.GetString("ScriptFile", resourceCulture);
            }
        }

        public static string Second
        {
            get
            {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }

        public static string Seconds
        {
            get
            {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }

        public static string SelectAll
        {
            get
            {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }

        public static string SelectFileUploadToFtp
        {
            get
            {
                return ResourceManager.GetString("SelectFileUploadToFtp", resourceCulture);
            }
        }

        public static string SelectSqtDirectory
        {
            get
            {
                return ResourceManager.GetString("SelectSqtDirectory", resourceCulture);
            }
        }

        public static string SendAnEmail
        {
            get
            {
                return ResourceManager.GetString("SendAnEmail", resourceCulture);
            }
        }

        public static string SetFixedIab
        {
            get
            {
                return ResourceManager.GetString("SetFixedIab", resourceCulture);
            }
        }

        public static string SetFixedVab
        {
            get
            {
                return ResourceManager.GetString("SetFixedVab", resourceCulture);
            }
        }

        public static string Sleep
        {
            get
            {
                return ResourceManager.GetString("Sleep", resourceCulture);
            }
        }

        public static string SleepFor
        {
            get
            {
                return ResourceManager.GetString("SleepFor", resourceCulture);
            }
        }

        public static string SleepForExample1
        {
            get
            {
                return ResourceManager.GetString("SleepForExample1", resourceCulture);
            }
        }

        public static string SleepForExample2
        {
            get
            {
                return ResourceManager.GetString("SleepForExample2", resourceCulture);
            }
        }

        public static string StackNbr
        {
            get
            {
                return ResourceManager.GetString("StackNbr", resourceCulture);
            }
        }

        public static string StandardLowpass10Hz
        {
            get
            {
                return ResourceManager.GetString("StandardLowpass10Hz", resourceCulture);
            }
        }

        public static string StartAcq
        {
            get
            {
                return ResourceManager.GetString("StartAcq", resourceCulture);
            }
        }

        public static string StartSequenceAcq
        {
            get
            {
                return ResourceManager.GetString("StartSequenceAcq", resourceCulture);
            }
        }

        public static string StopMonitoring
        {
            get
            {
                return ResourceManager.GetString("StopMonitoring", resourceCulture);
            }
        }

        public static string Success
        {
            get
            {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }

        public static string Sunday
        {
            get
            {
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }

        public static string SynchroGps
        {
            get
            {
                return ResourceManager.GetString("SynchroGps", resourceCulture);
            }
        }

        public static string ThreeD
        {
            get
            {
                return ResourceManager.GetString("ThreeD", resourceCulture);
            }
        }

        public static string Thursday
        {
            get
            {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }

        public static string Timer
        {
            get
            {
                return ResourceManager.GetString("Timer", resourceCulture);
            }
        }

        public static string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        public static string TitleAbout
        {
            get
            {
                return ResourceManager.GetString("TitleAbout", resourceCulture);
            }
        }

        public static string TitleLog
        {
            get
            {
                return ResourceManager.GetString("TitleLog", resourceCulture);
            }
        }

        public static string To
        {
            get
            {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }

        public static string Tuesday
        {
            get
            {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }

        public static string TwoD
        {
            get
            {
                return ResourceManager.GetString("TwoD", resourceCulture);
            }
        }

        public static string TxPara
        {
            get
            {
                return ResourceManager.GetString("TxPara", resourceCulture);
            }
        }

        public static string TxRx100DutyCycle
        {
            get
            {
                return ResourceManager.GetString("TxRx100DutyCycle", resourceCulture);
            }
        }

        public static string TxRx50DutyCycle
        {
            get
            {
                return ResourceManager.GetString("TxRx50DutyCycle", resourceCulture);
            }
        }

        public static string TypeOfFullwaveStart
        {
            get
            {
                return ResourceManager.GetString("TypeOfFullwaveStart", resourceCulture);
            }
        }

        public static string UnselectAll
        {
            get
            {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }

        public static string UsbKey
        {
            get
            {
                return ResourceManager.GetString("UsbKey", resourceCulture);
            }
        }

        public static string VabMaximum
        {
            get
            {
                return ResourceManager.GetString("VabMaximum", resourceCulture);
            }
        }

        public static string VabMaxV
        {
            get
            {
                return ResourceManager.GetString("VabMaxV", resourceCulture);
            }
        }

        public static string VabRegulated
        {
            get
            {
                return ResourceManager.GetString("VabRegulated", resourceCulture);
            }
        }

        public static string WakeUpAt
        {
            get
            {
                return ResourceManager.GetString("WakeUpAt", resourceCulture);
            }
        }

        public static string WakeUpOnDay
        {
            get
            {
                return ResourceManager.GetString("WakeUpOnDay", resourceCulture);
            }
        }

        public static string WakeUpOnTime
        {
            get
            {
                return ResourceManager.GetString("WakeUpOnTime", resourceCulture);
            }
        }

        public static string Warning
        {
            get
            {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        public static string Web
        {
            get
            {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }

        public static string Wednesday
        {
            get
            {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }
    }
}
