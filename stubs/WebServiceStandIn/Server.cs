// Stands in for the add-in's web service (SymeLia.WebApi.Model.UrlInfo), which cannot be had here; not a rebuild of it.
// It listens on the loopback address only and answers in the JSON forms of the SymeLia.WebApi.Model classes:
// /ClientVersion (ClientVersionInfo) from data/ClientVersion.json and /DymaicMenu (ResponseDymaicMenuInfo) from the
// entries of data/DymaicMenu.json, both read on every call; /Register and /UnRegister always refuse
// (ResponseRegisterInfo with the activation code's error and no valid flag): the licence stand-in registers nobody.
// WebServiceStandIn [port (5080)] [data folder (the data folder beside these sources)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using SymeLia.WebApi.Model;

namespace WebServiceStandIn
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dataDir;

        /// <summary>The root address to set as the add-in's UrlRoot, e.g. http://127.0.0.1:5080/api.</summary>
        public string UrlRoot { get; }

        public Server(int port, string dataDir)
        {
            this.dataDir = dataDir;
            UrlRoot = "http://127.0.0.1:" + port + "/api";
            listener.Prefixes.Add(UrlRoot + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath.Substring("/api/".Length), body;
                try { body = Answer(path, new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()); }
                catch (Exception e) { body = null; context.Response.StatusCode = 500; Console.Error.WriteLine(e.Message); }
                if (body == null && context.Response.StatusCode == 200) context.Response.StatusCode = 404;
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Response.StatusCode);
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>The answer to a call of /api/path with the request's body; null when there is no such call.</summary>
        string Answer(string path, string request)
        {
            switch (path)
            {
                case "ClientVersion":
                    return JsonConvert.SerializeObject(Read<ClientVersionInfo>("ClientVersion.json"));
                case "DymaicMenu":
                    return JsonConvert.SerializeObject(new ResponseDymaicMenuInfo { DymaicButtonInfos = Read<List<DymaicButtonInfo>>("DymaicMenu.json") });
                case "Register":
                case "UnRegister":
                    return JsonConvert.SerializeObject(new ResponseRegisterInfo("") { LinceseCode_Error = ConstString.LinceseCode_Error });
                default:
                    return null;
            }
        }

        T Read<T>(string file) => JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(dataDir, file), Encoding.UTF8));

        public void Dispose() => listener.Close();
    }

    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            string data = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../data"));
            using (var server = new Server(port, data))
            {
                Console.WriteLine("serving " + server.UrlRoot + " from " + data + "; Ctrl+C stops");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
