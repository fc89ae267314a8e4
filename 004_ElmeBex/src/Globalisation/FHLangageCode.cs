/*
 * Lists the five languages this code can name, from English to German.
 */
namespace ElmeBex.Globalisation
{
    public enum FHLangageCode
    {
        kEnglish,
        kFrench,
        kSpanish,
        kItalian,
        kGerman
    }

}
