// Stand-in for the Atol Connector service, the program that the library calls: it keeps receipts in memory
// and registers advance receipts and their refunds on the two endpoints of AtolConnectorClient.
using System.Collections.Concurrent;
using Clients.AtolConnector.Models;
using Newtonsoft.Json;

namespace AtolConnector;

public static class AtolConnectorStub
{
    public static WebApplication Build(string url)
    {
        var app = WebApplication.CreateBuilder().Build();
        app.Urls.Add(url);
        var receipts = new ConcurrentDictionary<string, FiscalizationResponse>();
        var refunds = new ConcurrentDictionary<string, FiscalizationResponse>();

        app.Use(async (context, next) =>
        {
            if (context.Request.Headers.ContainsKey("X-Api-Key")) await next();
            else context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        });

        app.MapPost("/api/v1/fiscalization/advance", async (HttpContext context) =>
        {
            var externalId = (await Read<FiscaliztionAdvance>(context))?.ExternalId;
            if (string.IsNullOrEmpty(externalId)) return Answer(400, "external_id is required");
            var receipt = Receipt(externalId);
            receipts[externalId] = receipt;
            return Results.Json(receipt);
        });

        app.MapPost("/api/v1/fiscalization/advance_refund", async (HttpContext context) =>
        {
            var originalId = (await Read<FiscaliztionAdvanceRefund>(context))?.OriginalExternalId;
            if (originalId is null || !receipts.ContainsKey(originalId))
                return Answer(404, $"Receipt {originalId} is not registered");
            var receipt = Receipt(originalId);
            refunds[originalId] = receipt;
            return Results.Json(receipt);
        });

        return app;
    }

    private static async Task<T> Read<T>(HttpContext context)
    {
        using var reader = new StreamReader(context.Request.Body);
        return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
    }

    private static FiscalizationResponse Receipt(string externalId) => new()
    {
        ExternalId = externalId,
        AtolUuid = Guid.NewGuid().ToString(),
        Status = "done",
        CreatedAt = DateTime.UtcNow,
        UpdatedAt = DateTime.UtcNow
    };

    private static IResult Answer(int statusCode, string errorMessage) =>
        Results.Json(new FiscalizationResponse { ErrorMessage = errorMessage }, statusCode: statusCode);
}
