// Part of the services stand-in: the routes of each service.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ObleVel.Server;

public sealed partial class StandInServer
{
    void MapBackend(RouteGroupBuilder backend)
    {
    }

    void MapAccountService(RouteGroupBuilder account)
    {
    }

    void MapFlightLogApi(RouteGroupBuilder api)
    {
    }

    void MapAppApi(RouteGroupBuilder api)
    {
    }
}
