// Stand-in for the studio's web server (not its code), for the game's ad-settings fetch: answers a GET for an .xml
// under /adsXML/, whatever the host, with adsettings.xml beside this file, read afresh each time; anything else is 404.
// The game reaches it as its HTTP proxy (HTTP_PROXY=http://127.0.0.1:<port>), which Kestrel takes with the full URL.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

WebApplication app = WebApplication.Create(args);
string settings = Path.Combine(app.Environment.ContentRootPath, "adsettings.xml");
app.MapGet("/adsXML/{name}", (string name) => name.EndsWith(".xml") ? Results.File(settings, "text/xml") : Results.NotFound());
Console.WriteLine("process id " + Environment.ProcessId);
app.Run();
