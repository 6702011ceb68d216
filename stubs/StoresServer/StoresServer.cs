// Stand-in for the stores server: answers /app/stores.cfm and /app/storedetail.cfm?l=ID from a data file, on this machine's loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace Stubs
{
	public static class StoresServer
	{
		public static int Start (string dataFile, int port)
		{
			var stores = XElement.Load (dataFile).Elements ("location").ToList ();
			var listener = new TcpListener (IPAddress.Loopback, port);
			listener.Start ();
			// Requests are served one connection at a time, and each connection is closed after
			// one answer whatever its headers ask; IO errors from a client are dropped so that the
			// loop keeps listening.
			new Thread (() => {
				while (true) {
					using (var client = listener.AcceptTcpClient ()) {
						try {
							Answer (client.GetStream (), stores);
						} catch (IOException) {
						}
					}
				}
			}) { IsBackground = true }.Start ();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		static void Answer (Stream stream, List<XElement> stores)
		{
			var reader = new StreamReader (stream, Encoding.ASCII);
			string[] request = (reader.ReadLine () ?? "").Split (' ');
			while (!string.IsNullOrEmpty (reader.ReadLine ())) {
			}
			var uri = new Uri (new Uri ("http://localhost"), request.Length > 1 ? request [1] : "/");
			XElement body = null;
			if (uri.AbsolutePath == "/app/stores.cfm") {
				body = new XElement ("locations", stores.Select (s => new XElement ("location", s.Elements ().Take (5))));
			} else if (uri.AbsolutePath == "/app/storedetail.cfm") {
				string id = HttpUtility.ParseQueryString (uri.Query) ["l"];
				body = new XElement ("locations", stores.Where (s => (string)s.Element ("id") == id).Select (s => new XElement ("location", s.Elements ().Skip (5))));
			}
			byte[] content = Encoding.UTF8.GetBytes (body?.ToString (SaveOptions.DisableFormatting) ?? "not found");
			string head = (body == null ? "HTTP/1.1 404 Not Found\r\nContent-Type: text/plain" : "HTTP/1.1 200 OK\r\nContent-Type: text/xml")
				+ "; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write (Encoding.ASCII.GetBytes (head));
			stream.Write (content);
		}

		static void Main (string[] args)
		{
			string dataFile = args.Length > 0 ? args [0] : Path.Combine (AppContext.BaseDirectory, "stores.xml");
			int port = Start (dataFile, args.Length > 1 ? int.Parse (args [1]) : 8089);
			Console.WriteLine ("Stores server on http://127.0.0.1:" + port + " from " + dataFile);
			Thread.Sleep (Timeout.Infinite);
		}
	}
}
