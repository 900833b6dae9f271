// Stand-in for the program's update web service, which can't be had here.
// It answers the SOAP call getIsUpdate(num) on loopback: the newest version it was started with
// when that number is greater than num (both without their dots), else an empty string.
// Start: UpdateService.exe http://localhost:8091/ 1.0.0.1
using System;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace UpdateService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix, string newest)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { Answer(listener.GetContext(), newest); }
                    catch (HttpListenerException) { }
                    catch (ObjectDisposedException) { }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, string newest)
        {
            try
            {
                string sent = XDocument.Load(context.Request.InputStream).Descendants(XName.Get("num", "http://tempuri.org/")).First().Value;
                string result = long.Parse(newest.Replace(".", "")) > long.Parse(sent) ? newest : "";
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<getIsUpdateResponse xmlns=\"http://tempuri.org/\"><getIsUpdateResult>" + SecurityElement.Escape(result) + "</getIsUpdateResult></getIsUpdateResponse></soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }
}
