// Stand-in for the game's data-collection server: serves POST /user_data_server/{name} for the
// names the game posts, keeps a record per account in memory and prints each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Web;

public static class DataServer
{
    private static readonly string[] _counters = { "login", "updateAdInitiativeNum", "updateClickNum", "updateCostNum", "updateIsEvaluation" };

    public static void Main(string[] args)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:11000/");
        listener.Start();
        Console.WriteLine("DataServer listening on " + listener.Prefixes.First());
        var records = new Dictionary<string, Dictionary<string, object>>();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            string account = form["account"] ?? "";
            string path = context.Request.Url.AbsolutePath;
            string name = path.StartsWith("/user_data_server/") && context.Request.HttpMethod == "POST" ? path.Substring(18) : "";
            records.TryGetValue(account, out Dictionary<string, object> record);
            if (name == "setBaseData")
            {
                record = records[account] = record ?? _counters.ToDictionary(c => c, c => (object)0);
                foreach (string key in form.AllKeys)
                {
                    record[key] = form[key];
                }
            }
            else if (record != null && _counters.Contains(name))
            {
                record[name] = (int)record[name] + 1;
            }
            else
            {
                record = null;
            }

            string reply = record == null ? "" : JsonSerializer.Serialize(new Dictionary<string, object> { { "interfaceName", name }, { "record", record } });
            context.Response.StatusCode = record == null ? 404 : 200;
            Console.WriteLine("DataServer " + path + " " + body + " -> " + context.Response.StatusCode + " " + reply);
            using (var writer = new StreamWriter(context.Response.OutputStream))
            {
                writer.Write(reply);
            }
        }
    }
}
