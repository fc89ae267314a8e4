/*
 * Sets up the application's shared services from one FHApplicationSettings object. Initialise
 * stores the instance in the static sFHApplication and copies the names. It then brings up paths,
 * logging, localisation and settings in a fixed order, and Terminate passes shutdown on to
 * Settings. FHApplicationSettings carries the folder, name, vendor and folder-choice options that
 * FHPath reads.
 */
using ElmeBex.Globalisation;
using ElmeBex.IO;
using ElmeBex.Quality;

namespace ElmeBex.Application
{
    public class FHApplication
    {
        public string ApplicationName { get; private set; }
        public string ApplicationVariantName { get; private set; }
        public string ApplicationDataFolder { get; private set; }

        public FHSettings Settings { get; private set; }

        public void Initialise(FHApplicationSettings inAppSettings)
        {
            sFHApplication = this;
            ApplicationName = inAppSettings.ApplicationName;
            ApplicationVariantName = inAppSettings.ApplicationVariantName;
            // FHPath must run before FHLocalisation, because FHLocalisation receives
            // FHPath.ApplicationFolderPath(), which holds an empty string until FHPath.Initialise
            // stores the settings' folder.
            FHPath.Initialise(inAppSettings);
            FHLog.Initialise(inAppSettings);
            FHLocalisation.Initialise(FHPath.ApplicationFolderPath());
            Settings = new FHSettings();
            Settings.Initialise(inAppSettings);
        }

        protected void Terminate()
        {
            Settings.Terminate();
        }

        public class FHApplicationSettings
        {
            public string ApplicationFolderPath { get; set; }

            public string ApplicationName { get; set; }

            public string ApplicationVariantName { get; set; }

            public string ApplicationVendorName { get; set; }

            public bool UseMyDocumentsApplicationFolder { get; set; }

            public bool UseVendorSubFolder { get; set; }
        }

        public static FHApplication sFHApplication;
    }
}
