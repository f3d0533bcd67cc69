/*
 * Checks a remote JSON descriptor for a newer release of an ESoftwareIris program and, when one
 * exists, downloads its set-up executable and starts it. getLastVersion turns the descriptor entry
 * into a Version, whose operators compare it with the running version. downloadFile streams the
 * set-up file to a temporary .exe through HttpClientUtils and reports percent progress to a
 * BackgroundWorker. installLastVersion chains these steps and stops at the first one that fails.
 */
using System;
using System.ComponentModel;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Utils
{
    /// <summary>
    /// Four-part version number; Url holds where the matching set-up file is found and takes no
    /// part in comparisons.
    /// </summary>
    public class Version
    {
        public Version()
        {
            Major = 0;
            Minor = 0;
            Release = 0;
            Build = 0;
        }

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Release { get; set; }
        public int Build { get; set; }
        public string Url { get; set; }

        public static bool operator <(Version a, Version b)
        {
            if (a.Major == b.Major)
            {
                if (a.Minor == b.Minor)
                {
                    if (a.Release == b.Release)
                    {
                        return a.Build < b.Build;
                    }
                    return a.Release < b.Release;
                }
                return a.Minor < b.Minor;
            }
            return a.Major < b.Major;
        }
        public static bool operator >(Version a, Version b)
        {
            if (a.Major == b.Major)
            {
                if (a.Minor == b.Minor)
                {
                    if (a.Release == b.Release)
                    {
                        return a.Build > b.Build;
                    }
                    return a.Release > b.Release;
                }
                return a.Minor > b.Minor;
            }
            return a.Major > b.Major;
        }
    }

    public enum ESoftwareIris
    {
        DravoTix,
        MonitoringTerra
    }

    public class SoftwareIris
    {
        /// <summary>
        /// Maps each enum value to the key used in the JSON descriptor; any value outside the enum
        /// throws.
        /// </summary>
        public static string ToString(ESoftwareIris softwareIris)
        {
            switch (softwareIris)
            {
                case ESoftwareIris.DravoTix:
                    return "dravoTix";
                case ESoftwareIris.MonitoringTerra:
                    return "monitoringTerra";
                default:
                    throw new ArgumentException("Not valid enum value for ESoftwareIris");
            }
        }
    }

    public class UpdateVersion
    {
        private static string s_url_json = "https://www.updates.example/Download/versions.txt";

        public static Version getLastVersion(string url, string keySoft)
        {
            Version version = new Version();

            using (WebClient wc = new WebClient())
            {
                var json = wc.DownloadString(url);
                JObject obj = JObject.Parse(json);

                if (!obj.ContainsKey(keySoft)) return version;
                JObject software = (JObject)obj[keySoft];
                // Loading url of the set-up file
                if (!software.ContainsKey("url")) return version;
                version.Url = (string)software["url"];
                if (!software.ContainsKey("version")) return version;
                JObject soft = (JObject)software["version"];

                // Absent fields stay 0, so a version object holding only maj 2 reads as 2.0.0.0.
                if (soft.ContainsKey("maj")) version.Major = (int)soft["maj"];
                if (soft.ContainsKey("min")) version.Minor = (int)soft["min"];
                if (soft.ContainsKey("release")) version.Release = (int)soft["release"];
                if (soft.ContainsKey("build")) version.Build = (int)soft["build"];
            }

            return version;
        }

        public static string downloadFile(string url, BackgroundWorker worker)
        {
            // get temp file then add .exe extension
            var filePath = System.IO.Path.GetTempFileName();
            // GetTempFileName creates an empty file; deleting it leaves no stray temp file behind,
            // since the .exe path below is a different name.
            System.IO.File.Delete(filePath);
            filePath = System.IO.Path.ChangeExtension(filePath, ".exe");

            using (var client = new System.Net.Http.HttpClient())
            {
                using (var s = new System.IO.FileStream(filePath, System.IO.FileMode.CreateNew))
                {
                    var progress = new Progress<float>(x =>
                    {
                        // Fractions become whole percents by truncation, so 0.257 gives 25.
                        // ReportProgress throws unless the worker has WorkerReportsProgress set.
                        worker.ReportProgress((int)(x*100));
                    });
                    client.DownloadFileWithProgress(url, s, progress);
                }
            }
            return filePath;
        }

        public static bool canUpdate(Version actual, ESoftwareIris soft)
        {
            Version version = getLastVersion(s_url_json, SoftwareIris.ToString(soft));

            return (actual < version);
        }

        public static bool installLastVersion(Version actual, ESoftwareIris soft, BackgroundWorker worker)
        {
            Version version = getLastVersion(s_url_json, SoftwareIris.ToString(soft));
            // Only a strictly newer remote version goes on; an equal one returns false.
            if (!(actual < version)) return false;
            // The set-up file is run, so it is only taken over HTTPS
            if (!Uri.TryCreate(version.Url, UriKind.Absolute, out Uri setupUri) || setupUri.Scheme != Uri.UriSchemeHttps) return false;

            var fileName = downloadFile(version.Url, worker);
            if (!System.IO.File.Exists(fileName)) return false;

            // Starts the set-up file and returns true at once, without waiting for it to finish.
            System.Diagnostics.Process.Start(fileName);

            return true;
        }
    }

    public static class Utils
    {
        /// <summary>
        /// The struct constraint lets any value type through, so non-enum types are rejected at run
        /// time.
        /// </summary>
        public static string GetDescription<T>(this T enumerationValue)
            where T : struct
        {
            Type type = enumerationValue.GetType();

            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
            }

            //Tries to find a DescriptionAttribute for a potential friendly name
            //for the enum
            var memberInfo = type.GetMember(enumerationValue.ToString());
            // Combined flag values format as a list such as "A, B", which matches no member, so
            // they fall through to the plain ToString result.
            if (memberInfo != null && memberInfo.Length > 0)
            {
                object[] attrs = memberInfo[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                {
                    //Pull out the description value
                    return ((System.ComponentModel.DescriptionAttribute)attrs[0]).Description;
                }
            }
            //If we have no description attribute, just return the ToString of the enum
            return enumerationValue.ToString();
        }
    }

}
