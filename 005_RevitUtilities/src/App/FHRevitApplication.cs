/*
 * Hosts the add-in's Revit application object. OnStartup passes Revit's UI controlled application
 * and the settings to Initialise. Initialise runs base initialisation, publishes this instance
 * statically, subscribes to Idling, creates the task processor and sets the current language. Each
 * Idling event records the UIApplication and lets the task processor run against it. Startup
 * failures are logged and reported as Result.Failed, while shutdown failures are only logged.
 */
using System;
using Autodesk.Revit.UI;
using RevitUtilities.Tasks;
using ElmeBex.Application;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.ApplicationServices;
using ElmeBex.Globalisation;
using ElmeBex.Quality;

namespace RevitUtilities.App
{
    public class FHRevitApplication : FHApplication
    {
        /// <summary>
        /// Set during Initialise only after base initialisation returns, so it stays null if that
        /// step throws.
        /// </summary>
        public static FHRevitApplication sRevitApplication;

        /// <summary>
        /// The Revit Application we received at startup.
        /// Available only while the IExternalApplication object exists.
        /// </summary> 
        public UIControlledApplication mRvtUIControlledApplication { get; private set; }

        /// <summary>
        /// Null until the first Idling event, then refreshed on every Idling call.
        /// </summary>
        public UIApplication mRvtUIApplication { get; private set; } = null;

        public FHRevitTaskProcessor mRevitTaskProcessor { get; private set; }

        public FHRevitApplication() : base() { }

        /// <summary> Standard Revit OnStartup honoring </summary>
        public Result OnStartup(UIControlledApplication inRvtUIControlledApplication, FHApplicationSettings inAppSettings)
        {
            try
            {
                this.Initialise(inRvtUIControlledApplication, inAppSettings);
            }
            catch (Exception ex)
            {
                FHLog.LogException(ex);
                // Any exception from initialisation is logged and converted into a failed startup
                // result rather than propagating to Revit.
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        /// <summary> Standard Revit OnShutdown honoring </summary>
        public Result OnShutdown(UIControlledApplication inRvtUIApplication)
        {
            using (FHWorkflow wf = new FHWorkflow("FHRevitApplication.OnShutdown", true))
            {
                try
                {
                    this.Terminate();
                }
                catch (Exception ex)
                {
                    FHLog.LogException(ex);
                }
            }

            // Returned even when Terminate throws, because that exception is caught and only
            // logged.
            return Result.Succeeded;
        }

        private void Initialise(UIControlledApplication inRvtUIControlledApplication, FHApplicationSettings inAppSettings)
        {
            this.Initialise(inAppSettings);
            sRevitApplication = this;
            mRvtUIControlledApplication = inRvtUIControlledApplication;
            inRvtUIControlledApplication.Idling += InRvtUIControlledApplication_Idling;
            mRevitTaskProcessor = new FHRevitTaskProcessor();

            FHLang.sCurrentLangageCode = RevitLangageCodeToFHLangageCode(inRvtUIControlledApplication.ControlledApplication.Language);
        }

        private FHLangageCode RevitLangageCodeToFHLangageCode(LanguageType inRvtLangage)
        {
            switch (inRvtLangage)
            {
                case LanguageType.German: return FHLangageCode.kGerman;
                case LanguageType.French: return FHLangageCode.kFrench;
                case LanguageType.Italian: return FHLangageCode.kItalian;
                case LanguageType.Spanish: return FHLangageCode.kSpanish;
                case LanguageType.English_USA:
                case LanguageType.English_GB: return FHLangageCode.kEnglish;
            }

            // Any Revit language not listed above falls back to the default code, and both English
            // variants map to kEnglish.
            return FHLang.sDefaultLangageCode;
        }

        private void InRvtUIControlledApplication_Idling(object sender, IdlingEventArgs e)
        {
            // If sender is not a UIApplication, the as-cast stores null and that null is what
            // Process receives.
            this.mRvtUIApplication = sender as UIApplication;

            // Guards against an Idling call arriving while the task processor has not been
            // assigned.
            if (this.mRevitTaskProcessor != null) 
                this.mRevitTaskProcessor.Process(this.mRvtUIApplication);

        }
    }
}
