// Stand-in for the shop's licence server (testapi.php): it always refuses, a login as wrong and any licence key as wrong.
// Serves plain requests and requests sent to it as an HTTP proxy (http_proxy=http://127.0.0.1:PORT).
using System.Net;
using System.Net.Sockets;
using System.Text;

var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8765);
listener.Start();
Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
while (true)
{
    var connection = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(connection));
}

static void Serve(TcpClient connection)
{
    using (connection)
    using (var stream = connection.GetStream())
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        var requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }

        // The target is "/testapi.php?..." when asked directly, "http://host/testapi.php?..." when asked as a proxy.
        var target = new Uri(new Uri("http://localhost/"), requestLine.Length > 1 ? requestLine[1] : "/");
        var status = "200 OK";
        var body = "{\"error\":\"unknown request\"}";
        if (!target.AbsolutePath.EndsWith("/testapi.php"))
        {
            status = "404 Not Found";
            body = "{\"error\":\"not found\"}";
        }
        else if (Query(target, "request") == "login")
            body = "{\"login_successful\":false}";
        else if (Query(target, "request") == "check_license")
            body = "{\"error\":\"wrong license_key\"}";

        var bytes = Encoding.UTF8.GetBytes(body);
        var head = "HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(bytes);
    }
}

static string Query(Uri uri, string name)
{
    foreach (var pair in uri.Query.TrimStart('?').Split('&'))
    {
        var parts = pair.Split('=', 2);
        if (parts.Length == 2 && Uri.UnescapeDataString(parts[0]) == name)
            return Uri.UnescapeDataString(parts[1].Replace('+', ' '));
    }
    return null;
}
