/*
 * Computes the application's folder paths and keeps them as static strings. Initialise takes the
 * application folder from the settings and derives its resources subfolder. It also builds a data
 * folder under the user's roaming application data, plus an optional one under the personal
 * documents folder, creating each if missing. The getters return these strings, which are empty
 * before Initialise, and Shell32's known-folder lookup is declared with its ids and flags.
 */
using ElmeBex.Application;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ElmeBex.IO
{
    public class FHPath
    {
        #region API

        #region FHPathString

        public static string ApplicationDataFolderPath() { return sApplicationDataFolderPath; }
        
        /// <summary>
        /// Returns the file location of the assembly that defines inType, or an empty string when
        /// no assembly is found.
        /// </summary>
        public static string AssemblyPath(Type inType)
        {
            var lAssembly = Assembly.GetAssembly(inType);
            if (lAssembly != null)
                return lAssembly.Location;
            return "";
        }

        public static string ApplicationFolderPath() { return sApplicationFolderPath; }

        public static string ApplicationResourcesFolderPath() { return sApplicationResourcesFolderPath; }

        public static string ApplicationUserFolderPath() { return sApplicationUserFolderPath; }

        #endregion FHPathString

        #region FHPathFile

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        public static void CreateDirectoryIfNotExists(string inPath) { if (!Directory.Exists(inPath)) Directory.CreateDirectory(inPath); }

        #endregion FHPathFile
        
        internal static bool Initialise(FHApplication.FHApplicationSettings inAppSettings)
        {
            Assembly lAssembly = Assembly.GetCallingAssembly();

            sApplicationFolderPath = inAppSettings.ApplicationFolderPath;
            sApplicationResourcesFolderPath = Path.Combine(sApplicationFolderPath, "resources");
            
            sApplicationDataFolderPath = InitialiseFolder(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), inAppSettings);

            // Without this option the user folder path stays an empty string.
            if (inAppSettings.UseMyDocumentsApplicationFolder)
            {
                sApplicationUserFolderPath = InitialiseFolder(Environment.GetFolderPath(Environment.SpecialFolder.Personal), inAppSettings);
            }

            return true;
        }

        /// <summary>
        /// Builds the path from the base folder, then the vendor name, then the application name;
        /// the vendor part is added only if UseVendorSubFolder is set and the vendor name is not
        /// empty. Vendor "V" and name "App" under AppData give AppData\V\App, or AppData\App when
        /// either condition fails.
        /// </summary>
        private static string InitialiseFolder(string inBaseFolder, FHApplication.FHApplicationSettings inAppSettings)
        {
            string lFolder = inBaseFolder;

            if((string.IsNullOrEmpty(inAppSettings.ApplicationVendorName) == false) && inAppSettings.UseVendorSubFolder)
            {
                lFolder = Path.Combine(lFolder, inAppSettings.ApplicationVendorName);
            }

            lFolder = Path.Combine(lFolder, inAppSettings.ApplicationName);
            
            CreateDirectoryIfNotExists(lFolder);

            return lFolder;
        }

        #endregion API

        #region knownfolders

        /// <summary>
        /// Known-folder ids in brace-wrapped string form, each labelled by the comment beside it.
        /// </summary>
        static string[] _knownFolderGuids = new string[]
        {
                "{56784854-C6CB-462B-8169-88E350ACB882}",   //Contacts
                "{B4BFCC3A-DB2C-424C-B029-7FE99A87C641}",   //Desktop
                "{FDD39AD0-238F-46AF-ADB4-6C85480369C7}",   //Documents
                "{374DE290-123F-4565-9164-39C4925E467B}",   //Downloads
                "{1777F761-68AD-4D8A-87BD-30B759FA33DD}",   //Favorites
                "{BFB9D5E0-C6A9-404C-B2B2-AE6DB6AF4968}",   //Links
                "{4BD8D571-6D19-48D3-BE97-422220080E43}",   //Music
                "{33E28130-4E1E-4676-835A-98395C3BC3BB}",   //Pictures
                "{4C5C32FF-BB9D-43B0-B5B4-2D72E54EAAA4}",   //SavedGames
                "{7D1D3A04-DEBB-4115-95CF-2F29DA2920DA}",   //SavedSearches
                "{18989B1D-99B5-455B-841C-AB7C74E4DDFC}",   //Videos
        };

        /// <summary>
        /// Each member is a single bit, so [Flags] lets members be combined with OR into the uint
        /// dwFlags argument.
        /// </summary>
        [Flags]
        enum KnownFolderFlags : uint
        {
            SimpleIDList = 0x00000100,
            NotParentRelative = 0x00000200,
            DefaultPath = 0x00000400,
            Init = 0x00000800,
            NoAlias = 0x00001000,
            DontUnexpand = 0x00002000,
            DontVerify = 0x00004000,
            Create = 0x00008000,
            NoAppcontainerRedirection = 0x00010000,
            AliasOnly = 0x80000000
        }

        /// <summary>
        /// rfid is marshalled as a pointer to the GUID (LPStruct), the folder path comes back
        /// through ppszPath as a native pointer, and the int result carries the call's status code.
        /// </summary>
        [DllImport("Shell32.dll")]
        private static extern int SHGetKnownFolderPath(
            [MarshalAs(UnmanagedType.LPStruct)] Guid rfid,
            uint dwFlags,
            IntPtr hToken,
            out IntPtr ppszPath);
        #endregion knownfolders

        private static string sApplicationDataFolderPath = "";

        private static string sApplicationFolderPath = "";

        private static string sApplicationResourcesFolderPath = "";

        private static string sApplicationUserFolderPath = "";
    }
}
