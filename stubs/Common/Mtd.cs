// Stands in for the maker's Common constants and configuration checks (Mtd, ConfigJudge,
// DateFormatConst).
using System;
using System.Configuration;

namespace Common
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Mtd
    {
        /// <summary>
        /// appSettings key of the empty-bucket re-weigh mode (空桶复秤)
        /// </summary>
        public const string EmptyBucketCheckScaleMode = "EmptyBucketCheckScaleMode";

        /// <summary>
        /// Factory code (upper case) whose labels carry the completion barcode and the 2D code
        /// </summary>
        public const string FactoryCode2DBarcode = "QR";
    }

    public static class ConfigJudge
    {
        /// <summary>
        /// True when the appSettings value under key is "1" or "true".
        /// </summary>
        public static bool GetEmptyBucketCheckScaleMode(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class DateFormatConst
    {
        public const string ShowLongDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        public const string ShowDateFormat = "yyyy-MM-dd";
    }
}
