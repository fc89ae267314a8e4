/*
 * Opens Windows Explorer, with the given file selected when a non-blank path is passed, and with
 * no arguments otherwise.
 */
using System;

namespace ElmeBex.Process
{
    public class FHProcessUtils
    {
        public static void StartExplorer(String inFileToSelect = "")
        {
            string lArgs = "";
            if (!String.IsNullOrWhiteSpace(inFileToSelect))
            {
                lArgs = String.Format("/e, /select, \"{0}\"", inFileToSelect);
            }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = "explorer", Arguments = lArgs });
        }
    }
}
