// Stand-in for the maker's DataLibrary display language setting and its culture names.
using System.Collections.Generic;

namespace DataLibrary.Db.Types
{
    /// <summary>
    /// 表示言語 (the viewer setting offers English, French and Spanish)
    /// </summary>
    public enum LanguageType
    {
        English = 0,
        French = 1,
        Spanish = 2,
    }

    /// <summary>
    /// 表示言語ごとのカルチャ名
    /// </summary>
    public static class LanguageTypeUtil
    {
        public static readonly IDictionary<LanguageType, string> LanguageList = new Dictionary<LanguageType, string>
        {
            { LanguageType.English, "en-US" },
            { LanguageType.French, "fr-FR" },
            { LanguageType.Spanish, "es-ES" },
        };
    }
}
