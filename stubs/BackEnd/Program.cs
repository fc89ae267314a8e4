// Stand-in for the catalogue back end of the BRIVAVIA add-in, which cannot be had.
// A small HttpListener server bound to http://127.0.0.1:<port>/ that answers exactly the requests
// BRIVAVIA.BRIVAVIABackEndManager makes, from its own JSON files (data/):
//   GET /parois                -> [{"ID","Name","LogoFileName"?}]           (parois.json, "Aliases" kept server-side)
//   GET /properties            -> [{"Guid","Name","UnitString","Description","ParameterType"}]
//   GET /solutions?paroi=<id>  -> the solutions of that paroi kind only (an alias of a kind, e.g.
//                                 id_external_walls for table1, gives that kind's solutions)
//   GET /parements             -> [{"Name","Thickness","SolutionsCompatiblesFamilies"}]
//   GET /version               -> {"Version":"1.0.0.0"}
// Usage: BackEnd.exe <port> [data folder]   (default: the data folder next to the exe)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackEnd
{
    public static class Program
    {
        static readonly JsonLoadSettings sLoadSettings = new JsonLoadSettings { CommentHandling = CommentHandling.Ignore };
        static readonly JsonSerializerSettings sWriteSettings = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii };

        static JArray sParois, sProperties, sSolutions, sParements;
        static JObject sVersion;

        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: BackEnd.exe <port> [data folder]");
                return 2;
            }
            string dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

            try
            {
                sParois = JArray.Parse(Read(dataFolder, "parois.json"), sLoadSettings);
                sProperties = JArray.Parse(Read(dataFolder, "properties.json"), sLoadSettings);
                sSolutions = JArray.Parse(Read(dataFolder, "solutions.json"), sLoadSettings);
                sParements = JArray.Parse(Read(dataFolder, "parements.json"), sLoadSettings);
                sVersion = JObject.Parse(Read(dataFolder, "version.json"), sLoadSettings);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("BackEnd: cannot read the data in " + dataFolder + ": " + ex.Message);
                return 1;
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("BackEnd: cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            Console.WriteLine("BackEnd listening on http://127.0.0.1:" + port + "/ (data: " + dataFolder + ")");
            Console.Out.Flush();

            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("BackEnd: " + ex);
                    try { Send(context, 500, new JObject { ["Error"] = ex.Message }); } catch { }
                }
            }
            return 0;
        }

        static string Read(string inFolder, string inFile)
        {
            return File.ReadAllText(Path.Combine(inFolder, inFile), Encoding.UTF8);
        }

        static void Answer(HttpListenerContext inContext)
        {
            HttpListenerRequest request = inContext.Request;
            string route = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);

            if (request.HttpMethod != "GET")
            {
                Send(inContext, 405, new JObject { ["Error"] = "only GET is served" });
                return;
            }

            switch (route)
            {
                case "/parois":
                    // The aliases are the server's own business; the client gets ID, Name and logo.
                    Send(inContext, 200, new JArray(sParois.Select(p => new JObject(((JObject)p).Properties().Where(x => x.Name != "Aliases")))));
                    return;
                case "/properties":
                    Send(inContext, 200, sProperties);
                    return;
                case "/parements":
                    Send(inContext, 200, sParements);
                    return;
                case "/version":
                    Send(inContext, 200, sVersion);
                    return;
                case "/solutions":
                    string paroi = request.QueryString["paroi"];
                    if (string.IsNullOrEmpty(paroi))
                    {
                        Send(inContext, 400, new JObject { ["Error"] = "the query parameter paroi is missing" });
                        return;
                    }
                    // A requested id is a kind's ID or one of its aliases; the solutions are stored
                    // under the kind's ID. An unknown kind has no solutions.
                    JToken kind = sParois.FirstOrDefault(p => (string)p["ID"] == paroi
                        || (p["Aliases"] is JArray aliases && aliases.Any(a => (string)a == paroi)));
                    string kindId = kind == null ? paroi : (string)kind["ID"];
                    Send(inContext, 200, new JArray(sSolutions.Where(s => (string)s["Parois"] == kindId)));
                    return;
                default:
                    Send(inContext, 404, new JObject { ["Error"] = "unknown route " + route });
                    return;
            }
        }

        static void Send(HttpListenerContext inContext, int inStatus, JToken inBody)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(inBody, sWriteSettings));
            inContext.Response.StatusCode = inStatus;
            inContext.Response.ContentType = "application/json; charset=utf-8";
            inContext.Response.ContentLength64 = bytes.Length;
            inContext.Response.OutputStream.Write(bytes, 0, bytes.Length);
            inContext.Response.OutputStream.Close();
        }
    }
}
