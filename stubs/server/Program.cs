// Stand-in for the app's web servers: reached as an HTTP proxy, it serves files from its data
// folder by host and path, and answers the voucher and sign-up API from voucher files kept in memory.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.StaticFiles;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SERVER_PORT") ?? "8080";
            string dataRoot = FindDataRoot();
            var vouchers = new VoucherStore(Path.Combine(dataRoot, "api", "vouchers"));
            var contentTypes = new FileExtensionContentTypeProvider();

            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = dataRoot });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            WebApplication app = builder.Build();

            // Sign-up check: the profile fields arrive as a form; an fb_id is required.
            app.MapPost("/api/v1/check", (HttpRequest request) =>
            {
                string fbId = request.Form["fb_id"];
                return string.IsNullOrEmpty(fbId) ? Code(400, 400) : Code(200, 200);
            });

            // The user's voucher list, with the redeemed flags as they stand now.
            app.MapPost("/api/v1/retrieve", (HttpRequest request) =>
                Results.Content(vouchers.Retrieve(request.Form["fb_id"]), "application/json"));

            // The answer's "code" tells the outcome; the HTTP status stays 200, as the app reads the body.
            app.Map("/api/v1/redeem/{code}/uid/{uid}", (string code, string uid) => Code(200, vouchers.Redeem(uid, code)));

            // Any other path, including file-like ones (the plain fallback skips those), is a file.
            app.MapFallback("{**path}", (HttpContext context) =>
            {
                string host = context.Request.Host.Host.ToLowerInvariant();
                string path = Path.Combine(dataRoot, host, context.Request.Path.Value.TrimStart('/'));
                if (!File.Exists(path))
                {
                    return Results.NotFound();
                }
                if (!contentTypes.TryGetContentType(path, out string contentType))
                {
                    contentType = "application/octet-stream";
                }
                return Results.File(path, contentType);
            });

            app.Lifetime.ApplicationStarted.Register(() =>
            {
                // The bound address, so that port 0 tells which free port it got.
                var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses;
                Console.WriteLine("listening on " + addresses.First());
            });
            app.Run();
        }

        private static IResult Code(int status, int code)
        {
            return Results.Json(new JsonObject { ["code"] = code }, statusCode: status);
        }

        private static string FindDataRoot()
        {
            string fromEnv = Environment.GetEnvironmentVariable("SERVER_DATA");
            if (!string.IsNullOrEmpty(fromEnv))
            {
                return Path.GetFullPath(fromEnv);
            }
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "server.csproj")))
            {
                dir = dir.Parent;
            }
            if (dir == null)
            {
                throw new DirectoryNotFoundException("server.csproj not found above " + AppContext.BaseDirectory);
            }
            return Path.Combine(dir.FullName, "data");
        }
    }

    /// <summary>
    /// Each user's voucher list is read from FB_ID.json on first use and then kept in memory, so a
    /// redemption shows in later lists until the server stops.
    /// </summary>
    public class VoucherStore
    {
        private readonly string mFolder;
        private readonly Dictionary<string, JsonObject> mUsers = new Dictionary<string, JsonObject>();

        public VoucherStore(string folder)
        {
            mFolder = folder;
        }

        public string Retrieve(string fbId)
        {
            lock (mUsers)
            {
                JsonObject user = Load(fbId);
                return user != null ? user.ToJsonString() : new JsonObject { ["result"] = new JsonArray() }.ToJsonString();
            }
        }

        /// <summary>
        /// 200 redeems the voucher, 400 when it was redeemed already, 404 when the user has no such voucher.
        /// </summary>
        public int Redeem(string fbId, string voucherId)
        {
            lock (mUsers)
            {
                JsonObject user = Load(fbId);
                JsonObject voucher = user?["result"].AsArray().OfType<JsonObject>()
                    .FirstOrDefault(v => (string)v["voucherid"] == voucherId);
                if (voucher == null)
                {
                    return 404;
                }
                if ((string)voucher["redeemed"] == "Yes")
                {
                    return 400;
                }
                voucher["redeemed"] = "Yes";
                return 200;
            }
        }

        private JsonObject Load(string fbId)
        {
            if (string.IsNullOrEmpty(fbId))
            {
                return null;
            }
            if (!mUsers.TryGetValue(fbId, out JsonObject user))
            {
                string path = Path.Combine(mFolder, fbId + ".json");
                user = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : null;
                mUsers[fbId] = user;
            }
            return user;
        }
    }
}
