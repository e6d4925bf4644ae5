// Stand-in for the licence web service of the ULM licence manager (005_NORREFEN), which is not
// available. It serves SOAP 1.1 (document/literal, namespace http://tempuri.org/) on 127.0.0.1:
// Hello answers, CheckDate accepts a date that is sent, RunStoredProcedureV2 returns no result, and
// ValidateLicenseV2 always refuses the licence. It issues no licence.
namespace NORREFEN.ULM.LicenseService
{
    using System;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public sealed class LicenseServiceStandIn : IDisposable
    {
        private const string Namespace = "http://tempuri.org/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// The answer of ValidateLicenseV2: a refusal, never a licence file.
        /// </summary>
        public const string Refusal = "INVALID";

        private readonly HttpListener listener = new HttpListener();

        public LicenseServiceStandIn(int port)
        {
            Url = "http://127.0.0.1:" + port + "/ulm/service.asmx";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            using (LicenseServiceStandIn service = new LicenseServiceStandIn(port))
            {
                Console.WriteLine("Licence web service stand-in at " + service.Url + " (it refuses every licence)");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(Answer, context);
            }
        }

        private static void Answer(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            string result = null;
            string method = null;
            try
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
                names.AddNamespace("soap", SoapNamespace);
                XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
                method = call.LocalName;
                switch (method)
                {
                    case "Hello":
                    case "RunStoredProcedureV2":
                        // void, and no result of a stored procedure
                        break;
                    case "CheckDate":
                        result = "<CheckDateResult>" + (call.InnerText.Trim().Length > 0 ? "true" : "false") + "</CheckDateResult>";
                        break;
                    case "ValidateLicenseV2":
                        result = "<ValidateLicenseV2Result>" + Refusal + "</ValidateLicenseV2Result>";
                        break;
                    default:
                        throw new NotSupportedException(method);
                }
                Write(context, 200, "<" + method + "Response xmlns=\"" + Namespace + "\">" + result + "</" + method + "Response>");
            }
            catch (Exception ex)
            {
                Write(context, 500, "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>");
            }
        }

        private static void Write(HttpListenerContext context, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace
                + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
                + body + "</soap:Body></soap:Envelope>");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
