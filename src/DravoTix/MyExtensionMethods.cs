/*
 * Text conversions for display. Log-source and severity enums become labels, with severity labels
 * and colours taken from localized resources and hex strings. Strings are checked against an email
 * pattern, and a CLI.Script becomes a one-line argument summary chosen by its script type, mostly
 * from its seconds-based ScheduleDate. Unknown enum values make the label and colour conversions
 * throw ArgumentOutOfRangeException, while unknown script types give empty text.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using DravoTix.Properties;
using CLI;

namespace DravoTix
{
    /// <summary>
    /// The systems that write to the log window.
    /// </summary>
    public enum ESystemLog
    {
        CPlusPLus,
        MainWindow,
        Monitoring,
        FullwaveConfig
    }

    public static class ExtensionSystemLog
    {
        /// <summary>
        /// Allow to convert ESystemLog to string text.
        /// </summary>
        /// <param name="sysLog"></param>
        /// <returns></returns>
        public static string ToString(this ESystemLog sysLog)
        {
            // Enums already have an instance ToString, so sysLog.ToString() resolves to
            // Enum.ToString. This conversion only runs when called as
            // ExtensionSystemLog.ToString(value), and the same holds for
            // ExtensionSeverityLogger.ToString.
            switch (sysLog)
            {
                case ESystemLog.CPlusPLus: return "C++";
                case ESystemLog.MainWindow: return "MainWindow";
                case ESystemLog.Monitoring: return "Monitoring";
                case ESystemLog.FullwaveConfig: return "Fullwave config";
                default:
                    {
                        throw new ArgumentOutOfRangeException("sysLog", "ESystemLog enum value not reconized.");
                    }
            }
        }
    }
	//----------------------------- Logging -----------------------------
    public static class ExtensionSeverityLogger
    {
        /// <summary>
        /// Allow to convert SeverityLogger to string text.
        /// </summary>
        /// <param name="severityLogger"></param>
        /// <returns></returns>
        public static string ToString(this SeverityLogger severityLogger)
        {
            switch (severityLogger)
            {
                // Labels come from Resources, so the text follows the UI culture.
                case SeverityLogger.Success: return Resources.Success;
                case SeverityLogger.Info: return Resources.Information;
                case SeverityLogger.Warning: return Resources.Warning;
                case SeverityLogger.Debug: return Resources.Debug;
                case SeverityLogger.Error: return Resources.Error;
                case SeverityLogger.Event: return Resources.Event;
                case SeverityLogger.Timer: return Resources.Timer;
                case SeverityLogger.File: return Resources.File;
                default:
                    {
                        throw new ArgumentOutOfRangeException("severityLogger", "CLI.SeverityLogger enum value not reconized.");
                    }
            }
        }

        /// <summary>
        /// Returns "#rrggbb" strings. Info and File share black, and unlisted values throw.
        /// </summary>
        public static string GetColor(this SeverityLogger severityLogger)
        {
            switch (severityLogger)
            {
                case SeverityLogger.Success: return "#008000";
                case SeverityLogger.Info: return "#000000";
                case SeverityLogger.Warning: return "#ff8000";
                case SeverityLogger.Debug: return "#1f9ae0";
                case SeverityLogger.Error: return "#ff0000";
                case SeverityLogger.Event: return "#b00093";
                case SeverityLogger.Timer: return "#00fbff";
                case SeverityLogger.File: return "#000000";
                default:
                    {
                        throw new ArgumentOutOfRangeException("severityLogger", "CLI.SeverityLogger enum value not reconized.");
                    }
            }
        }
    }

    public static class ValidatorExtensions
    {
        public static bool IsValidEmailAddress(this string s)
        {
            Regex regex = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}$");
            return regex.IsMatch(s);
        }
    }

    internal static class MyExtensionMethods
    {
        public static string generateArg1(this CLI.Script script)
        {
            switch (script.TypeOfScript)
            {
                case (ETypeOfScript.StartAcq):
                case (ETypeOfScript.StartSequenceAcq):
                case (ETypeOfScript.FullwaveSequence):
                case (ETypeOfScript.GoBackToLine):
                case (ETypeOfScript.SendAnEmail): 
				{
                    return script.Arg1;
                }
                case (ETypeOfScript.WakeUpOnTime):
                case (ETypeOfScript.ExploreFromPcByWifi):
                {
                    // The TimeSpan hh field drops whole days, so 27000 s shows "07:30" and 90000 s
                    // shows "01:00".
                    return TimeSpan.FromSeconds(script.ScheduleDate).ToString(@"hh\:mm");
                }
                case (ETypeOfScript.WakeUpOnDay):
                {
                    // ScheduleDate packs a day index and a time of day in seconds, so 203400 gives
                    // day 2 and 30600 s. The index counts from Monday, so it is shifted to
                    // DayOfWeek numbering where Sunday is 0. Day 2 becomes 3, Wednesday, giving
                    // "Wednesday 08:30" in the resource language, and 6 becomes 0, Sunday. An
                    // index of 7 or more matches no case and leaves only a space and the time.
                    var hourmin = script.ScheduleDate % (3600 * 24);
                    var day = script.ScheduleDate / (3600 * 24);
                    if (day == 6) day = 0;
                    else ++day;
                    var converted_day = (DayOfWeek)day;
                    string day_txt = "";
					switch (converted_day)
					{
					    case DayOfWeek.Monday:
					        day_txt = Resources.Monday;
					        break;
					    case DayOfWeek.Tuesday:
					        day_txt = Resources.Tuesday;
					        break;
					    case DayOfWeek.Wednesday:
					        day_txt = Resources.Wednesday;
					        break;
					    case DayOfWeek.Thursday:
					        day_txt = Resources.Thursday;
					        break;
					    case DayOfWeek.Friday:
					        day_txt = Resources.Friday;
					        break;
					    case DayOfWeek.Saturday:
					        day_txt = Resources.Saturday;
					        break;
					    case DayOfWeek.Sunday:
					        day_txt = Resources.Sunday;
					        break;
					}
                    return day_txt + " " + TimeSpan.FromSeconds(hourmin).ToString(@"hh\:mm");
				}
                case (ETypeOfScript.SleepFor):
                {
                    // Splits a duration into days, hours and minutes, dropping seconds, so 90061 s
                    // gives 1 day, 1 hour, 1 minute. The plural label is used only above 1, so
                    // zero also takes the singular, as in "0 Day 2 Hours 5 Minutes".
                    var hourmin     = script.ScheduleDate % (3600 * 24);
                    var day         = script.ScheduleDate / (3600 * 24);
                    var hour        = hourmin / 3600;
                    var min = (hourmin % 3600) / 60;
					return "" + day + " " + (day > 1 ? Resources.Days : Resources.Day) + " " +
						hour + " " + (hour > 1 ? Resources.Hours : Resources.Hour) + " " +
						min + " " + (min > 1 ? Resources.Minutes : Resources.Minute);
				}
				case (ETypeOfScript.LoadFromFtpServer):
				{
					// The same file name is returned for every LoadFromFtpServer script.
					return "Program.scr";
				}
                case (ETypeOfScript.FullwaveRecord):
				{
                    return "VP(usn)-" + script.FullwaveConfig.FileNumber + "@x_x.hrw , Sampling rate " + script.FullwaveConfig.SamplingRate + "ms";
                }
                // ForceMemoryTransfer and any unlisted type give empty text.
                case (ETypeOfScript.ForceMemoryTransfer):
				default:
				{
                    return "";
				}
            }
        }
    }
}
