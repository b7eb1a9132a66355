// IM2 server stand-in: a SOAP 1.1 host over HttpListener. Requests are document/literal/wrapped, as the client proxies
// (System.Web.Services SoapHttpClientProtocol) send them: the operation element is the first child of the Body, its
// children are the parameters; the answer is <Operation>Response in the response namespace holding <Operation>Result
// and any out parameters. The service is chosen by the URL path (Sync<version>/Sync.svc, Data/Data.svc, File/File.svc),
// the operation by the SOAPAction header (or, without one, by the operation element's name).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace IM2.Server
{
	public class SoapRequest
	{
		public string Path;
		public string Query;
		public string Action;
		public XElement Operation;
		public XElement Header;

		/// <summary>A value of the query string the client appends (?Method=..;Group=..;SN=..;Usr=..).</summary>
		public string QueryValue(string name)
		{
			foreach (string part in (Query ?? string.Empty).TrimStart('?').Split(';', '&'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && string.Equals(part.Substring(0, eq), name, StringComparison.OrdinalIgnoreCase))
					return Uri.UnescapeDataString(part.Substring(eq + 1));
			}
			return null;
		}
	}

	/// <summary>The fault a handler raises for a request it cannot serve; the client gets a SOAP fault.</summary>
	public class SoapFaultException : Exception
	{
		public SoapFaultException(string message) : base(message)
		{
		}
	}

	/// <summary>A service: its namespace and its operations (name → handler giving the response element, null for one-way).</summary>
	public class SoapService
	{
		public string Name;
		public Regex PathPattern;
		public readonly Dictionary<string, Func<SoapRequest, XElement>> Operations = new Dictionary<string, Func<SoapRequest, XElement>>(StringComparer.OrdinalIgnoreCase);
	}

	public class SoapHost
	{
		public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
		public static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";

		readonly HttpListener listener = new HttpListener();
		readonly List<SoapService> services = new List<SoapService>();

		public SoapHost(int port)
		{
			listener.Prefixes.Add(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port));
		}

		public void Add(SoapService service)
		{
			services.Add(service);
		}

		public void Run()
		{
			listener.Start();
			while (listener.IsListening)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		void Serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim().Trim('"');
			string op = null;
			try
			{
				SoapService service = services.FirstOrDefault(s => s.PathPattern.IsMatch(path));
				if (service == null)
				{
					Reply(context, 404, "text/plain", "No service at " + path);
					return;
				}
				if (context.Request.HttpMethod != "POST")
				{
					Reply(context, 200, "text/plain", "IM2 server stand-in: " + service.Name + " service. Operations: " + string.Join(", ", service.Operations.Keys));
					return;
				}
				XDocument envelope;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					envelope = XDocument.Parse(reader.ReadToEnd());
				XElement body = envelope.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Body");
				XElement operation = body == null ? null : body.Elements().FirstOrDefault();
				if (operation == null)
					throw new SoapFaultException("The request has no operation");
				op = action.Length > 0 ? action.Substring(action.LastIndexOf('/') + 1) : operation.Name.LocalName;
				Func<SoapRequest, XElement> handler;
				if (!service.Operations.TryGetValue(op, out handler))
					throw new SoapFaultException("The " + service.Name + " service has no operation " + op);
				SoapRequest request = new SoapRequest
				{
					Path = path,
					Query = context.Request.Url.Query,
					Action = action,
					Operation = operation,
					Header = envelope.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Header")
				};
				XElement response = handler(request);
				Console.WriteLine("{0:HH:mm:ss} {1} {2} {3}", DateTime.Now, service.Name, op, context.Request.Url.Query);
				if (response == null)
				{
					Reply(context, 202, "text/xml; charset=utf-8", string.Empty);
					return;
				}
				XDocument answer = new XDocument(new XElement(Soap + "Envelope",
					new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
					new XAttribute(XNamespace.Xmlns + "xsi", Xsi.NamespaceName),
					new XAttribute(XNamespace.Xmlns + "xsd", Xsd.NamespaceName),
					new XElement(Soap + "Body", response)));
				Reply(context, 200, "text/xml; charset=utf-8", answer.ToString(SaveOptions.DisableFormatting));
			}
			catch (Exception e)
			{
				string message = e is SoapFaultException ? e.Message : e.GetType().Name + ": " + e.Message;
				Console.WriteLine("{0:HH:mm:ss} {1} {2} FAULT {3}", DateTime.Now, path, op, e is SoapFaultException ? e.Message : e.ToString());
				XDocument fault = new XDocument(new XElement(Soap + "Envelope",
					new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
					new XElement(Soap + "Body", new XElement(Soap + "Fault",
						new XElement("faultcode", e is SoapFaultException ? "soap:Client" : "soap:Server"),
						new XElement("faultstring", message)))));
				try
				{
					Reply(context, 500, "text/xml; charset=utf-8", fault.ToString(SaveOptions.DisableFormatting));
				}
				catch (Exception)
				{
				}
			}
		}

		static void Reply(HttpListenerContext context, int status, string contentType, string text)
		{
			byte[] bytes = new UTF8Encoding(false).GetBytes(text.Length > 0 && contentType.StartsWith("text/xml") ? "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text : text);
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.OutputStream.Close();
		}

		// ---- helpers for reading parameters and writing results

		/// <summary>The child element of that local name (namespaces are not compared).</summary>
		public static XElement Child(XElement parent, string localName)
		{
			return parent == null ? null : parent.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
		}

		public static IEnumerable<XElement> Children(XElement parent, string localName)
		{
			return parent == null ? Enumerable.Empty<XElement>() : parent.Elements().Where(e => e.Name.LocalName == localName);
		}

		/// <summary>The text of a child element; null when absent or xsi:nil.</summary>
		public static string Text(XElement parent, string localName)
		{
			XElement e = Child(parent, localName);
			if (e == null || (string)e.Attribute(Xsi + "nil") == "true")
				return null;
			return e.Value;
		}

		public static DateTime? Date(XElement parent, string localName)
		{
			string s = Text(parent, localName);
			return string.IsNullOrEmpty(s) ? (DateTime?)null : XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);
		}

		public static Guid? Guid(XElement parent, string localName)
		{
			string s = Text(parent, localName);
			return string.IsNullOrEmpty(s) ? (Guid?)null : new Guid(s);
		}

		public static byte[] Base64(XElement parent, string localName)
		{
			string s = Text(parent, localName);
			return s == null ? null : Convert.FromBase64String(s);
		}

		public static XElement Nil(XName name)
		{
			return new XElement(name, new XAttribute(Xsi + "nil", "true"));
		}
	}
}
