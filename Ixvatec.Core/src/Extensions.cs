using System;
using System.Text.RegularExpressions;

namespace Ixvatec.Core
{
    public static class Extensions
    {
        const string DriveRoot = "Google Drive/";

        /// <summary>
        /// Null, empty or white space.
        /// </summary>
        public static bool IsNull(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static string ReplaceIfNull(this string value, string replacement)
        {
            return value.IsNull() ? replacement : value;
        }

        /// <summary>
        /// A LIKE pattern that finds the text anywhere; a blank text matches everything.
        /// </summary>
        public static string ToQueryParam(this string value)
        {
            return value.IsNull() ? "%" : "%" + value.Trim() + "%";
        }

        public static bool ToBool(this string value)
        {
            return string.Equals(value?.Trim(), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// A folder on Google Drive is kept as "Google Drive/name [id]".
        /// </summary>
        public static bool IsDriveFolder(this string path)
        {
            return path != null && path.StartsWith(DriveRoot, StringComparison.Ordinal);
        }

        /// <summary>
        /// The id between the last brackets of a drive path, "" for the drive's root; null for a
        /// path that is not on the drive.
        /// </summary>
        public static string ToDriveId(this string path)
        {
            if (!path.IsDriveFolder())
                return null;
            var match = Regex.Match(path, @" \[([^\[\]]*)\]$");
            return match.Success ? match.Groups[1].Value : "";
        }

        public static string ToDriveFileName(this string path)
        {
            if (!path.IsDriveFolder())
                return null;
            var name = path.Substring(DriveRoot.Length);
            var bracket = name.LastIndexOf(" [", StringComparison.Ordinal);
            return bracket < 0 ? name : name.Substring(0, bracket);
        }

        /// <summary>
        /// A drive path without its id, as Settings shows it; other paths unchanged.
        /// </summary>
        public static string ToShortDrivePath(this string path)
        {
            return path.IsDriveFolder() ? DriveRoot + path.ToDriveFileName() : path;
        }
    }
}
