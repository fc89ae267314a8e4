/*
 * Writes an indented text log to Log/Log.txt under the application data folder. Initialise must
 * run first: it creates or empties the file once per process and sets CurrentLogFile, and every
 * write throws until then. Each entry is a header line followed by one indented line per
 * parameter, appended by opening and closing the file. The shared static mCurrentDepth sets the
 * indentation. EnterNewWorflowEntry raises it and LeaveCurrentWorflow lowers it, so the two calls
 * must be paired.
 */
using ElmeBex.Application;
using ElmeBex.Datas;
using ElmeBex.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElmeBex.Quality
{
    public class FHLog
    {
        public const String DefaultLogFileName = "fh_log.txt";
        /// <summary>
        /// Log(String) treats an empty value as not initialised and throws.
        /// </summary>
        public static String CurrentLogFile = "";
        /// <summary>
        /// Each level adds three spaces in front of a line.
        /// </summary>
        private static int mCurrentDepth = 0;
        /// <summary>
        /// Determines whether or not the Initialise method has been called for the first time.
        /// </summary>
        private static bool mInitialised = false;

        public static void Initialise(FHApplication.FHApplicationSettings inAppSettings)
        {
            //No need to reinitialise the log at each application restart!
            if(mInitialised)
            {
                // Later calls return at once, even with different settings, so the file is created
                // only once per process.
                return;
            }
            String appDataFolderPath = FHPath.ApplicationDataFolderPath();
            FHPath.CreateDirectoryIfNotExists(appDataFolderPath);

            String logfolderpath = System.IO.Path.Combine(appDataFolderPath, "Log");
            FHPath.CreateDirectoryIfNotExists(logfolderpath);

            CurrentLogFile = System.IO.Path.Combine(logfolderpath, "Log.txt");

            // File.Create truncates an existing file, so each process start clears the previous
            // log.
            System.IO.FileStream lLogFile = System.IO.File.Create(CurrentLogFile);

            FHException.ThrowIfNull(lLogFile, "FHLog.Initialise : Cannot create or replace log file",
                new FHParameter("ApplicationName", inAppSettings.ApplicationName),
                new FHParameter("Log Path", CurrentLogFile));

            // The handle is closed so that Log(String) can open the file again for appending.
            lLogFile.Close();

            mInitialised = true;
        }

        public static void LogException(Exception inException)
        {
            List<FHParameter> lParameters = new List<FHParameter>();
            String lMessage = inException.Message;
            String lLogType = "System Exception";
            // For an FHException, its FHMessage and parameters replace the plain message. Source
            // and StackTrace are added for both kinds of exception.
            if(inException is FHException)
            {
                FHException lFHException = inException as FHException;
                lMessage = lFHException.FHMessage;
                lParameters.AddRange(lFHException.Parameters);
                lLogType = "FH Exception";
            }

            lParameters.Add(new FHParameter("Source", inException.Source));
            lParameters.Add(new FHParameter("StackTrace", inException.StackTrace));

            Log(lLogType, lMessage, lParameters.ToArray());
        }

        public static void LogMessage(string inMessage, params FHParameter[] inParameters)
        {
            Log("Message", inMessage, inParameters);
        }

        public static void LogWarning(string inMessage, params FHParameter[] inParameters)
        {
            Log("Warning", inMessage, inParameters);
        }

        public static void LogError(string inMessage, params FHParameter[] inParameters)
        {
            Log("Error", inMessage, inParameters);
        }

        public static void EnterNewWorflowEntry(string inWorflowName, bool appendHeader = true)
        {
            // With appendHeader false, the header is empty and Log writes the name with no " : "
            // separator.
            Log(appendHeader ? "New Worflow" : "", inWorflowName);
            ++mCurrentDepth;
        }

        public static void LeaveCurrentWorflow()
        {
            --mCurrentDepth;
        }

        private static void Log(string inLogType, string inMessage, params FHParameter[] inParameters)
        {
            String lMessage = CurrentDepth();
            lMessage += inLogType;
            if (!String.IsNullOrEmpty(inLogType))
            {
                lMessage += " : ";
            }
            // At depth 1, type "Warning" and message "a\nb" give "   Warning : a" followed by "
            // b", because IndentString indents continuation lines to the current depth.
            lMessage += IndentString(inMessage) + "\n";

            // The depth is raised only while parameters are formatted, so they sit one level
            // deeper than their header.
            ++mCurrentDepth;

            foreach (FHParameter p in inParameters)
            {
                lMessage += CurrentDepth();
                lMessage += IndentString(p.Name) + " : " + IndentString(p.Value) + "\n";
            }

            --mCurrentDepth;

            Log(lMessage);
        }

        private static String IndentString(String inStr)
        {
            if(String.IsNullOrEmpty(inStr))
            {
                return "";
            }
            return inStr.Replace("\n", "\n" + CurrentDepth());
        }

        private static String CurrentDepth()
        {
            String lLogHead = "";

            for (int i = 0; i < mCurrentDepth; ++i)
            {
                lLogHead += "   ";
            }

            return lLogHead;
        }

        private static void Log(String inTxt)
        {
            if (String.IsNullOrEmpty(CurrentLogFile))
            {
                throw new Exception("FHLog.Log : Log uninitialized");
            }

            // The writer opens the file in append mode for each entry and is disposed at the end
            // of the block.
            using (System.IO.StreamWriter lFile = new System.IO.StreamWriter(CurrentLogFile, true))
            {
                lFile.WriteLine(inTxt);
                lFile.Close();
            }
        }
    }
}
