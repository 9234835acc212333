/*
 * Reads the executing assembly's file version, build-time attribute and location once, in the
 * static constructor, and exposes them as static properties that only this class can set.
 * GetFullInfo joins version, build date and build type into three newline-separated lines.
 */
using System;
using System.Reflection;

namespace LorvoNia.FiscalDriver
{
    static class DriverInformations
    {
        static DriverInformations()
        {
            var assembly = Assembly.GetExecutingAssembly();
            try
            {
                var version = new Version(assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version);
                Version = version.ToString();
                VersionShort = $"{version.Major}.{version.Minor}.{version.Build}";
            }
            catch
            {
                Version = "1.0.0.1";
                VersionShort = "1.0.0";
            }
            var buildTimeAttribute = assembly.GetCustomAttribute<BuildTimeAttribute>();
            // Without the attribute BuildDate becomes null, replacing the empty default.
            BuildDate = buildTimeAttribute?.BuildDateTime;
            BuildType = GetBuildType();
            Location = assembly.Location;
        }

        /// <summary>
        /// Field initializers run before the static constructor body, so these defaults are
        /// overwritten before any caller reads them.
        /// </summary>
        public static string Version { get; private set; } = "0.0.0.0";
        public static string VersionShort { get; private set; } = "0.0.0";
        public static string BuildDate { get; private set; } = string.Empty;
        public static string BuildType { get; private set; } = string.Empty;
        public static string Location { get; private set; } = string.Empty;

        private static void GetMetadata()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var metadata = assembly.GetCustomAttributes<AssemblyMetadataAttribute>();
            foreach (var item in metadata)
            {
                if (item.Key.Equals("DriverName"))
                {
                    continue;
                }
                else if (item.Key.Equals("DriverVersion"))
                {
                    Version = item.Value;
                }
                else if (item.Key.Equals("BuildTime"))
                {
                    BuildDate = item.Value;
                }
            }
        }

        private static string GetBuildType()
        {
            return "WELMEVEX";
        }

        public static string GetFullInfo()
        {
            return $"Driver Version: {Version}\nBuild Date: {BuildDate}\nBuild Type: {BuildType}";
        }
    }
}
