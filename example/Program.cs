/*
 * Sends one advance receipt and then its refund through AtolConnectorClient for releaseType "dev",
 * printing each response. The refund is built from the same orderId as the receipt, so it refers
 * to the receipt registered just before it.
 */
using Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;
using Clients.AtolConnector.Clients;
using Clients.AtolConnector.Models;
using RestSharp;
using Serilog;

var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
var client = new AtolConnectorClient(logger, "dev");
var orderId = Guid.NewGuid();

Print(client.CreateFiscalization(new FiscaliztionAdvance
{
    Source = "example-shop",
    ExternalId = $"ORDER-{orderId}",
    Order = new FiscalizationOrder { Number = "1001", Date = DateTime.Now },
    Amount = 1200m,
    Customer = new FiscalizationCustomer { Email = "buyer@example.com" },
    VatGroups = [new VatGroup { VatPercent = 20, Amount = 1200m, VatSum = 200m }]
}));
// The refund runs after creation, so the receipt it refers to has already been registered.
Print(client.RefundFiscalization(new FiscaliztionAdvanceRefund(orderId)));

// Data can be null when the body is not deserialized, so each field is read with ?. and prints
// blank instead of throwing.
static void Print(RestResponse<FiscalizationResponse> response) =>
    Console.WriteLine($"{response.StatusCode} {response.Data?.ExternalId} {response.Data?.AtolUuid} {response.Data?.Status} {response.Data?.ErrorMessage}");
