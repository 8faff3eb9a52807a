// The outside services stand-in: one HTTP server on 127.0.0.1 for the backend, the account
// service, the flight-log API and the app API. Each service is a route prefix named after its host
// (see Constants in the app). It keeps its data in JSON files in its data folder and answers from
// what the app's own calls stored there and from the plain data files in Data/ beside this code.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ObleVel.Server;

public sealed partial class StandInServer : IAsyncDisposable
{
    readonly WebApplication app;

    public string Url { get; private set; }
    /// <summary>While set, every connection is dropped, as when the services cannot be reached.</summary>
    public bool Down { get; set; }
    /// <summary>Every request received, as "METHOD /path?query".</summary>
    public System.Collections.Concurrent.ConcurrentQueue<string> Requests { get; } = new();
    public Store Store { get; }

    StandInServer(string dataFolder)
    {
        Store = new Store(dataFolder);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        app = builder.Build();
        app.Use(async (context, next) =>
        {
            Requests.Enqueue(context.Request.Method + " " + context.Request.Path + context.Request.QueryString);
            if (Down)
                context.Abort();
            else
                await next();
        });
        MapBackend(app.MapGroup("/backend.example"));
        MapAccountService(app.MapGroup("/www.account-service.example/includes"));
        MapAccountService(app.MapGroup("/account-service.example/includes"));
        MapFlightLogApi(app.MapGroup("/flight-log-api.example"));
        MapAppApi(app.MapGroup("/app-api.example"));
    }

    public static async Task<StandInServer> StartAsync(string dataFolder)
    {
        var server = new StandInServer(dataFolder);
        await server.app.StartAsync();
        server.Url = server.app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/";
        return server;
    }

    public async ValueTask DisposeAsync() => await app.DisposeAsync();

    /// <summary>A refusal with its reason as plain text, which the app shows as it comes.</summary>
    static IResult Refuse(string reason, int status = 400) => Results.Text(reason, statusCode: status);

    static async Task<string> ReadBody(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return await reader.ReadToEndAsync();
    }
}
