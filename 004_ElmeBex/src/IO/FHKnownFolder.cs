/*
 * Names eleven standard user folders, such as Documents and Downloads, as enum values.
 */
namespace ElmeBex.IO
{
    public enum FHKnownFolder
    {
        Contacts,
        Desktop,
        Documents,
        Downloads,
        Favorites,
        Links,
        Music,
        Pictures,
        SavedGames,
        SavedSearches,
        Videos

    }
}
