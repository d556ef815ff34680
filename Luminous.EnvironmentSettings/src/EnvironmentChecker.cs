/*
 * Checks whether the Visual C++ runtime recorded in the machine registry is at least the version
 * mapped to a VisualStudioVersion value. The check methods look the enum up in cVersions and use
 * its major.minor text as the servicing key name. They then ask the two readers for the installed
 * version from the 64-bit and 32-bit registry views. Each reader returns 0.0.0 instead of throwing
 * when nothing usable is found, so a missing runtime compares as too old.
 */
namespace Luminous.EnvironmentSettings
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    public enum VisualStudioVersion
    {
        VisualStudio2015,
        VisualStudio2015_Update1
    }

    public static class EnvironmentChecker
    {
        /// <summary>
        /// Required minimum for each enum member. Both check methods throw
        /// ArgumentOutOfRangeException for a value not in this table, which with the current
        /// members only happens for a value cast from an integer.
        /// </summary>
        private static Dictionary<VisualStudioVersion, Version> cVersions = new Dictionary<VisualStudioVersion, Version>()
        {
            { VisualStudioVersion.VisualStudio2015, new Version(14, 0, 23026) },
            { VisualStudioVersion.VisualStudio2015_Update1, new Version(14, 0, 23506) },
        };

        /// <summary>
        /// Visual C++ Redistributableが導入されているかをチェックする
        /// </summary>
        /// <param name="version">バージョン</param>
        /// <returns>
        /// バージョンを満たしていればtrue、満たしていなければfalse
        /// </returns>
        public static bool CheckRedistributableInstalled(VisualStudioVersion version)
        {
            Version requestVersion;
            if (!cVersions.TryGetValue(version, out requestVersion))
            {
                throw new ArgumentOutOfRangeException("version");
            }

            // ToString(2) keeps only major and minor, so 14.0.23026 gives "14.0", the segment the
            // readers insert into the registry path. Both table entries share this key and differ
            // only in the build they are compared against.
            var coreVersionString = requestVersion.ToString(2);

            // Both architectures must meet the minimum. Example: a reading of 14.0.23506 against
            // 14.0.23026 compares positive and passes, while a missing key reads as 0.0.0 and
            // returns false.
            if (GetVcRedistributableVersion_x64(coreVersionString).CompareTo(requestVersion) < 0)
            {
                return false;
            }
            if (GetVcRedistributableVersion_x86(coreVersionString).CompareTo(requestVersion) < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same lookup and comparison as CheckRedistributableInstalled, applied to the 64-bit
        /// registry view alone; the 32-bit view is not read.
        /// </summary>
        public static bool CheckRedistributableInstalledx64(VisualStudioVersion version)
        {
            Version requestVersion;
            if (!cVersions.TryGetValue(version, out requestVersion))
            {
                throw new ArgumentOutOfRangeException("version");
            }

            var coreVersionString = requestVersion.ToString(2);
 
            if (GetVcRedistributableVersion_x64(coreVersionString).CompareTo(requestVersion) < 0)
            {
                return false;
            }
          
            return true;
        }
        /// <summary>
        /// Visual C++ Redistributable(x64)のバージョンを取得する
        /// </summary>
        /// <param name="coreVersion">コアバージョン。例）14.0</param>
        /// <returns>Visual C++ Redistributable(x64)のバージョン</returns>
        public static Version GetVcRedistributableVersion_x64(string coreVersion)
        {
            // Fallback returned when the key or value is missing, when the text does not parse,
            // and when reading throws; 0.0.0 sorts below either required version.
            string defaultMinVersionString = "0.0.0";
            Version vcMinVersion = new Version(defaultMinVersionString);
            try
            {
                Version parsedVersion;
                var key = string.Format(
                    @"SOFTWARE\Microsoft\DevDiv\vc\Servicing\{0}\RuntimeMinimum",
                    coreVersion);
                // The 64-bit view, so that a 32-bit process is not redirected to the x86 runtime's
                // key. The default only applies when the value name is absent; if the key itself is
                // absent OpenSubKey returns null, TryParse fails, and the 0.0.0 fallback below is
                // used.
                var versionString = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(key)?.GetValue("Version", defaultMinVersionString) as string;
                // The value is read with as string, so a value stored with a non-string registry
                // type becomes null, fails TryParse and falls through to 0.0.0.
                if (Version.TryParse(versionString, out parsedVersion))
                {
                    return parsedVersion;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the registry calls is logged through Trace and swallowed, so
                // the caller sees the same 0.0.0 as for an absent runtime.
                Trace.TraceError(
                    "Failed to get the version of Visual C++ Redistributable version: {0}. {1}",
                    coreVersion, ex.Message);
            }
            return vcMinVersion;
        }

        /// <summary>
        /// Visual C++ Redistributable(x86)のバージョンを取得する
        /// </summary>
        /// <param name="coreVersion">コアバージョン。例）14.0</param>
        /// <returns>Visual C++ Redistributable(x86)のバージョン</returns>
        public static Version GetVcRedistributableVersion_x86(string coreVersion)
        {
            string defaultMinVersionString = "0.0.0";
            Version vcMinVersion = new Version(defaultMinVersionString);
            try
            {
                Version parsedVersion;
                // The same key as the x64 one, read in the 32-bit view, which a 64-bit Windows keeps
                // under Wow6432Node.
                var key = string.Format(
                    @"SOFTWARE\Microsoft\DevDiv\vc\Servicing\{0}\RuntimeMinimum",
                    coreVersion);
                // The null and non-string handling described for the x64 reader applies here too.
                var versionString = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(key)?.GetValue("Version", defaultMinVersionString) as string;
                if (Version.TryParse(versionString, out parsedVersion))
                {
                    return parsedVersion;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(
                    "Failed to get the version of Visual C++ Redistributable version: {0}. {1}",
                    coreVersion, ex.Message);
            }
            return vcMinVersion;
        }
    }
}
