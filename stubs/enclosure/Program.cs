/*
 * Stand-in for the blade enclosure's power management device (stubs/enclosure): its SOAP 1.2 interface
 * (namespace iasoap.xsd) as 006's client iasoap calls it, on SAM_HOST:SAM_ENCLOSURE_PORT. userLogin checks
 * the device's login (SAM_ENCLOSURE_USER, SAM_ENCLOSURE_PASSWORD) and hands out a session key;
 * getBladePowerState and setBladePowerState read and set a bay's power ("ON" or "OFF"; a bay is on until
 * it is set), for a session key that is logged in; userLogout ends the session. Anything else, a refused
 * login or an unknown session is answered with a SOAP fault. Every power change is printed and kept:
 * GET / lists them, one "bay <n> <power>" a line, oldest first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace EnclosureStandIn
{
    static class Program
    {
        const string Soap12 = "http://www.w3.org/2003/05/soap-envelope", Ns = "iasoap.xsd";
        static readonly Dictionary<int, string> power = new Dictionary<int, string>();
        static readonly HashSet<string> sessions = new HashSet<string>();
        static readonly List<string> changes = new List<string>();
        static string user, password;

        static void Main()
        {
            user = Env("SAM_ENCLOSURE_USER", "Administrator");
            password = Env("SAM_ENCLOSURE_PASSWORD", "");
            string prefix = "http://" + Env("SAM_HOST", "127.0.0.1") + ":" + Env("SAM_ENCLOSURE_PORT", "8085") + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("enclosure stand-in listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string contentType = "application/soap+xml; charset=utf-8", answer;
                lock (power)
                {
                    if (context.Request.HttpMethod == "GET")
                    {
                        contentType = "text/plain; charset=utf-8";
                        answer = string.Concat(changes.ConvertAll(c => c + "\n"));
                    }
                    else
                    {
                        try { answer = Envelope(Call(context.Request.InputStream)); }
                        catch (Exception ex)
                        {
                            context.Response.StatusCode = 500;
                            answer = Envelope("<soap:Fault><soap:Code><soap:Value>soap:Sender</soap:Value></soap:Code><soap:Reason>" +
                                "<soap:Text xml:lang=\"en\">" + SecurityElement.Escape(ex.Message) + "</soap:Text></soap:Reason></soap:Fault>");
                        }
                    }
                }
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) is string v && v != "" ? v : fallback;

        static string Envelope(string body) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap12 + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";

        // One operation: the Body's first element names it; its answer is <operation>Response with a status.
        static string Call(Stream request)
        {
            var doc = new XmlDocument();
            doc.Load(request);
            var names = new XmlNamespaceManager(doc.NameTable);
            names.AddNamespace("soap", Soap12);
            names.AddNamespace("ia", Ns);
            XmlElement op = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", names) as XmlElement
                ?? throw new InvalidOperationException("no operation in the request");
            string Value(string path) => op.SelectSingleNode(path, names)?.InnerText ?? "";
            string status = "";
            if (op.LocalName == "userLogin")
            {
                if (Value("ia:credentials/ia:username") != user || Value("ia:credentials/ia:password") != password)
                    throw new InvalidOperationException("login refused");
                string key = Guid.NewGuid().ToString("N");
                sessions.Add(key);
                status = "<sessionKey>" + key + "</sessionKey>";
            }
            else
            {
                if (!sessions.Contains(Value("ia:sessionKey")))
                    throw new InvalidOperationException("not logged in");
                switch (op.LocalName)
                {
                    case "userLogout":
                        sessions.Remove(Value("ia:sessionKey"));
                        break;
                    case "getBladePowerState":
                        {
                            int bay = int.Parse(Value("ia:bayNumber"));
                            status = "<bayNumber>" + bay + "</bayNumber><power>" + (power.TryGetValue(bay, out string p) ? p : "ON") + "</power>";
                            break;
                        }
                    case "setBladePowerState":
                        {
                            int bay = int.Parse(Value("ia:pState/ia:bayNumber"));
                            string p = Value("ia:pState/ia:power").ToUpperInvariant();
                            if (p != "ON" && p != "OFF")
                                throw new InvalidOperationException("power must be ON or OFF");
                            power[bay] = p;
                            changes.Add("bay " + bay + " " + p);
                            Console.WriteLine("bay " + bay + " powered " + p);
                            break;
                        }
                    default:
                        throw new InvalidOperationException(op.LocalName + " is not supported by the stand-in");
                }
            }
            return "<" + op.LocalName + "Response xmlns=\"" + Ns + "\"><status>" + status + "</status></" + op.LocalName + "Response>";
        }
    }
}
