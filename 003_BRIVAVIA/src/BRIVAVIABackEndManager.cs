using System;
using System.Collections.Generic;
using System.Reflection;
using ElmeBex.Application;
using ElmeBex.Network;
using ElmeBex.Quality;
using ElmeBex.UI.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIVAVIA
{
    /// <summary>
    /// Client of the catalogue back end. Its base address is the application setting "BackEndUrl"
    /// (saved in Config/master.xml), e.g. http://host:port/. Every reply is JSON. A failed or
    /// empty reply gives an empty list, never null, and nothing throws.
    /// </summary>
    public static class BRIVAVIABackEndManager
    {
        private const string sBackEndUrlSettingName = "BackEndUrl";

        public static List<BRIVAVIAParoi> RequestParoisKind()
        {
            return Request<BRIVAVIAParoi>("parois");
        }

        public static List<BRIVAVIAProperty> RequestBRIVAVIAParameters()
        {
            return Request<BRIVAVIAProperty>("properties");
        }

        /// <summary>
        /// Only the solutions of the given paroi kind.
        /// </summary>
        public static List<BRIVAVIASolution> RequestSolutions(string inParoiId)
        {
            return Request<BRIVAVIASolution>("solutions?paroi=" + Uri.EscapeDataString(inParoiId ?? ""));
        }

        public static List<BRIVAVIAExternalParement> TmpRequestExternalParements()
        {
            return Request<BRIVAVIAExternalParement>("parements");
        }

        /// <summary>
        /// Asks the back end for the add-in's current version ({"Version":"1.2.0.0"}) and tells the
        /// user when it is newer than the running assembly. Otherwise does nothing.
        /// </summary>
        public static void ManageNewVersion()
        {
            string reply = RequestBackEnd("version");
            if (string.IsNullOrWhiteSpace(reply))
                return;

            try
            {
                Version servedVersion = new Version((string)JObject.Parse(reply)["Version"]);
                Version runningVersion = Assembly.GetExecutingAssembly().GetName().Version;
                if (servedVersion > runningVersion)
                {
                    FHUIMessageBox.Show("Une nouvelle version (" + servedVersion.ToString() + ") est disponible. Version installée : " + runningVersion.ToString() + ".",
                        FHUIMessageBox.FHUIButtons.OK, "");
                }
            }
            catch (Exception ex)
            {
                FHLog.LogException(ex);
            }
        }

        /// <summary>
        /// The raw reply, or "" when the setting is empty or the request failed (FHServerRequest
        /// logs the failure).
        /// </summary>
        private static string RequestBackEnd(string inRoute)
        {
            string baseUrl = FHApplication.sFHApplication.Settings.FindOrCreateSettingString(sBackEndUrlSettingName, "");
            if (string.IsNullOrWhiteSpace(baseUrl))
            {
                FHLog.LogWarning("BRIVAVIABackEndManager : the setting " + sBackEndUrlSettingName + " is empty, the back end is not requested");
                return "";
            }

            return FHServerRequest.RequestTo(baseUrl.Trim().TrimEnd('/') + "/" + inRoute);
        }

        private static List<T> Request<T>(string inRoute)
        {
            string reply = RequestBackEnd(inRoute);
            if (!string.IsNullOrWhiteSpace(reply))
            {
                try
                {
                    List<T> result = JsonConvert.DeserializeObject<List<T>>(reply);
                    if (result != null)
                        return result;
                }
                catch (Exception ex)
                {
                    FHLog.LogException(ex);
                }
            }

            return new List<T>();
        }
    }
}
