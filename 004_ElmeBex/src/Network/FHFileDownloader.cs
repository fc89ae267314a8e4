using System;
using System.ComponentModel;
using System.Net;
using System.Threading;

namespace ElmeBex.Network
{
    /// <summary>
    /// Downloads a file through WebClient and raises events with progress in percent and on
    /// completion.
    /// </summary>
    public class FHFileDownloader
    {
        public event DownloadProgressEventHandler DownloadProgressChanged;
        public delegate void DownloadProgressEventHandler(double percentage);

        public event DownloadFileCompletedEventHandler DownloadFileCompleted;
        public delegate void DownloadFileCompletedEventHandler(AsyncCompletedEventArgs e);

        private WebClient mWebClient;

        public bool DownloadFile(String inFileUrl)
        {
            return false;
        }

        public bool DownloadFileASync(String inFileUrl, String inDestinationFilePath)
        {
            Thread t = new Thread(new ThreadStart(delegate ()
            {
                // A new WebClient replaces the field on each call, so overlapping downloads share
                // one field.
                mWebClient = new WebClient();

                mWebClient.DownloadProgressChanged += client_DownloadProgressChanged;
                mWebClient.DownloadFileCompleted += client_DownloadFileCompleted;
                mWebClient.DownloadFileAsync(new Uri(inFileUrl), inDestinationFilePath);
            }));

            t.Start();

            return false;
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double receivedBytes = double.Parse(e.BytesReceived.ToString());
            double totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            // Progress in percent. 512 of 2048 bytes gives 25; with no known total it stays 0.
            double percentage = totalBytes > 0 ? receivedBytes / totalBytes * 100 : 0;

            if(DownloadProgressChanged != null)
            {
                // BeginInvoke runs the handlers on thread-pool threads, one call per handler since
                // BeginInvoke takes a single target. WPF updates made in them must be marshalled to
                // the UI thread.
                foreach (DownloadProgressEventHandler lHandler in DownloadProgressChanged.GetInvocationList())
                {
                    lHandler.BeginInvoke(percentage, null, null);
                }
            }
        }

        /// <summary>
        /// Raised for success, failure or cancellation alike. The event arguments are passed on,
        /// so subscribers can read Error and Cancelled.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            if (DownloadFileCompleted != null)
            {
                foreach (DownloadFileCompletedEventHandler lHandler in DownloadFileCompleted.GetInvocationList())
                {
                    lHandler.BeginInvoke(e, null, null);
                }
            }
        }
    }
}
