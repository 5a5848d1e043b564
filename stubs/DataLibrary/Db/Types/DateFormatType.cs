// Stand-in for the maker's DataLibrary date format setting and its format strings.
using System.Collections.Generic;

namespace DataLibrary.Db.Types
{
    /// <summary>
    /// 日付表示形式 (the viewer setting offers year- or month-first, 24- or 12-hour)
    /// </summary>
    public enum DateFormatType
    {
        YMD_HMS = 0,
        YMD_AMPM = 1,
        MDY_HMS = 2,
        MDY_AMPM = 3,
    }

    /// <summary>
    /// 日付表示形式ごとの書式
    /// </summary>
    public static class DateFormatTypeUtil
    {
        /// <summary>
        /// Date and time with dots, for labels and subtitles.
        /// </summary>
        public static readonly IDictionary<DateFormatType, string> DateTimeFormatDotList = new Dictionary<DateFormatType, string>
        {
            { DateFormatType.YMD_HMS, "yyyy.MM.dd HH:mm:ss" },
            { DateFormatType.YMD_AMPM, "yyyy.MM.dd hh:mm:ss tt" },
            { DateFormatType.MDY_HMS, "MM.dd.yyyy HH:mm:ss" },
            { DateFormatType.MDY_AMPM, "MM.dd.yyyy hh:mm:ss tt" },
        };

        /// <summary>
        /// Date and time for the list tabs.
        /// </summary>
        public static readonly IDictionary<DateFormatType, string> TabDateFormatList = new Dictionary<DateFormatType, string>
        {
            { DateFormatType.YMD_HMS, "yyyy/MM/dd HH:mm:ss" },
            { DateFormatType.YMD_AMPM, "yyyy/MM/dd hh:mm:ss tt" },
            { DateFormatType.MDY_HMS, "MM/dd/yyyy HH:mm:ss" },
            { DateFormatType.MDY_AMPM, "MM/dd/yyyy hh:mm:ss tt" },
        };

        /// <summary>
        /// Text shown in place of a date when nothing is playing.
        /// </summary>
        public static readonly IDictionary<DateFormatType, string> NoDataDateFormatList = new Dictionary<DateFormatType, string>
        {
            { DateFormatType.YMD_HMS, "----.--.-- --:--:--" },
            { DateFormatType.YMD_AMPM, "----.--.-- --:--:-- --" },
            { DateFormatType.MDY_HMS, "--.--.---- --:--:--" },
            { DateFormatType.MDY_AMPM, "--.--.---- --:--:-- --" },
        };
    }
}
