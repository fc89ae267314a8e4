/*
 * Holds the process-wide default and current language codes and maps three-letter codes to
 * FHLangageCode, ignoring case.
 */
using System;

namespace ElmeBex.Globalisation
{
    public class FHLang
    {
        public static FHLangageCode sDefaultLangageCode = FHLangageCode.kFrench;
        /// <summary>
        /// Copied from the default when the type initialises; changing sDefaultLangageCode later
        /// does not change this value.
        /// </summary>
        public static FHLangageCode sCurrentLangageCode = sDefaultLangageCode;

        /// <summary>
        /// "ENU" gives kEnglish. An unrecognised code such as "xyz" gives whatever
        /// sDefaultLangageCode holds, which is kFrench unless it has been changed. A null string
        /// throws at ToLowerInvariant.
        /// </summary>
        public static FHLangageCode Char3ToLanguageCode(string inLangageStr)
        {
            inLangageStr = inLangageStr.ToLowerInvariant();
            if (inLangageStr == "fra")
                return FHLangageCode.kFrench;
            if (inLangageStr == "enu")
                return FHLangageCode.kEnglish;
            if (inLangageStr == "spa")
                return FHLangageCode.kSpanish;
            if (inLangageStr == "ita")
                return FHLangageCode.kItalian;
            if (inLangageStr == "deu")
                return FHLangageCode.kGerman;
            return sDefaultLangageCode;
        }

        /// <summary>
        /// Accepts the same five codes that Char3ToLanguageCode maps, so the two lists have to
        /// change together.
        /// </summary>
        public static bool IsKnownLanguageCode(string inLangageStr)
        {
            inLangageStr = inLangageStr.ToLowerInvariant();
            if (inLangageStr == "fra")
                return true;
            if (inLangageStr == "enu")
                return true;
            if (inLangageStr == "spa")
                return true;
            if (inLangageStr == "ita")
                return true;
            if (inLangageStr == "deu")
                return true;
            return false;
        }
    }
}
