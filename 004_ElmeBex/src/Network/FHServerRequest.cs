/*
 * Sends HTTP requests and returns the response body as a string. Both overloads catch every
 * exception, pass it to FHLog.LogException and return an empty string, so callers get "" for a
 * failure as well as for an empty body. The second overload builds an HttpWebRequest. For GET it
 * carries the parameter in the query string, and for other methods it sends it as a form-encoded
 * body. FHException.ThrowIfNull checks the stream and response, and any exception it throws ends
 * in the same catch.
 */
using ElmeBex.Quality;
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace ElmeBex.Network
{
    public class FHServerRequest
    {
        public static String RequestTo(String inServerURL)
        {
            try
            {
                using (WebClient lClient = new WebClient())
                {
                    // Plain download with WebClient. Any exception from here, including an HTTP
                    // error status, is logged and turned into "".
                    return lClient.DownloadString(inServerURL);
                }
            }
            catch (System.Exception e)
            {
                FHLog.LogException(e);
            }

            return "";
        }

        /// <summary>
        /// Sends inParameter as the form field input_data, using POST by default; a GET request
        /// carries it in the query string, as it can have no body.
        /// </summary>
        public static String RequestTo(String inServerURL, String inParameter, String inMethod = "POST")
        {
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so this setting also
                // applies to every later request made by the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                bool lIsGet = String.Equals(inMethod, "GET", StringComparison.OrdinalIgnoreCase);
                if (lIsGet && !String.IsNullOrEmpty(inParameter))
                {
                    inServerURL += (inServerURL.Contains("?") ? "&" : "?") + "input_data=" + inParameter;
                }

                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(inServerURL);
                request.Method = inMethod;
                request.ContentType = "application/x-www-form-urlencoded";

                string lFullParameter = "";
                if (!String.IsNullOrEmpty(inParameter))
                {
                    // With inParameter "abc", the body is "&input_data=abc". An empty or null
                    // parameter sends a zero-length body.
                    lFullParameter = "&input_data=" + inParameter;
                }

                System.Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(lFullParameter);

                if (!lIsGet)
                {
                    // ContentLength has to be set before GetRequestStream, or the length can no
                    // longer be assigned.
                    request.ContentLength = bytes.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        Quality.FHException.ThrowIfNull(stream, "FHServerRequest.RequestTo : cannot access request stream",
                            new Datas.FHParameter("Server URL", inServerURL),
                            new Datas.FHParameter("Request Parameter", inParameter),
                            new Datas.FHParameter("Method", inMethod));

                        stream.Write(bytes, 0, bytes.Length);
                        stream.Close();
                    }
                }

                // GetResponse throws WebException on HTTP error statuses. The catch below logs it,
                // and the method returns "".
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Quality.FHException.ThrowIfNull(response, "FHServerRequest.RequestTo : no response from server",
                    new Datas.FHParameter("Server URL", inServerURL),
                        new Datas.FHParameter("Request Parameter", inParameter),
                        new Datas.FHParameter("Method", inMethod));

                var resStream = response.GetResponseStream(); 
                Quality.FHException.ThrowIfNull(resStream, "FHServerRequest.RequestTo : no response stream",
                    new Datas.FHParameter("Server URL", inServerURL),
                        new Datas.FHParameter("Request Parameter", inParameter),
                        new Datas.FHParameter("Method", inMethod));

                // The body is always decoded as UTF-8, whatever charset the server declares.
                // Closing the reader closes the response stream, which frees the connection for the next request.
                using (var reader = new System.IO.StreamReader(resStream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (System.Exception e)
            {
                FHLog.LogException(e);
            }

            return "";
        }
    }
}
