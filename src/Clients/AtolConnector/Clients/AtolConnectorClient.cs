/*
 * Sends advance (prepayment) and advance-refund receipts to an HTTP fiscalization service as JSON
 * POST requests that carry an X-Api-Key header. The constructor fixes the base URL and key once
 * from the release type. Each call then builds a fresh RestClient through GetRestClient, posts the
 * model and returns the typed response. Exceptions thrown during a call are logged and returned
 * inside the response rather than rethrown.
 */
using System;
using System.Net;
using Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;
using Clients.AtolConnector.Models;
using Clients.General.Extensions;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using Method = RestSharp.Method;

namespace Clients.AtolConnector.Clients;

public class AtolConnectorClient : IAtolConnectorClient
{
    private const string CreateAdvancePath = "/api/v1/fiscalization/advance";
    private const string RefundAdvancePath = "/api/v1/fiscalization/advance_refund";
    
    private readonly string _baseUrl;
    private readonly string _authToken;
    private readonly ILogger _logger;

    public AtolConnectorClient(ILogger logger, string releaseType)
    {
        // This is a static, process-wide setting, so creating any instance turns off Nagle
        // batching for every ServicePointManager-managed connection in the process.
        ServicePointManager.UseNagleAlgorithm = false;

        // Only "test" or "dev" select the local endpoint; any other value, null included, takes
        // the production branch.
        if (releaseType is "test" or "dev")
        {
            _baseUrl = "http://localhost:5293";
            _authToken = "YOUR_API_KEY";
        }
        else
        {
            _baseUrl = "http://203.0.113.10:5717";
            // The environment variable is read once here, so a key changed later needs a new
            // instance.
            _authToken = Environment.GetEnvironmentVariable("ATOL_CONNECTOR_API_KEY") ?? "YOUR_API_KEY";
        }

        _logger = logger;
    }

    public RestResponse<FiscalizationResponse> CreateFiscalization(FiscaliztionAdvance fiscalization)
    {
        try
        {
            using var client = GetRestClient();
            var restRequest = new RestRequest
            {
                Resource = CreateAdvancePath,
                Method = Method.Post
            }.AddJsonBody(fiscalization).AddHeader("X-Api-Key", _authToken);

            return client.Execute<FiscalizationResponse>(restRequest, _logger);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while creating fiscalization: {ErrorMessage}", e.Message);
            // No exception escapes the method, so callers detect this case through ErrorException
            // or ErrorMessage.
            return new RestResponse<FiscalizationResponse>
            {
                ErrorException = e,
                ErrorMessage = e.Message
            };
        }
    }
    
    /// <summary>
    /// Фискализация возврата аванса (предоплаты)
    /// </summary>
    /// <param name="fiscalization"></param>
    /// <returns></returns>
    public RestResponse<FiscalizationResponse> RefundFiscalization(FiscaliztionAdvanceRefund fiscalization)
    {
        try
        {
            using var client = GetRestClient();

            var restRequest = new RestRequest
            {
                Resource = RefundAdvancePath,
                Method = Method.Post
            }.AddJsonBody(fiscalization).AddHeader("X-Api-Key", _authToken);
            
            return client.Execute<FiscalizationResponse>(restRequest, _logger);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while creating refund fiscalization: {ErrorMessage}", e.Message);
            return new RestResponse<FiscalizationResponse>
            {
                ErrorException = e,
                ErrorMessage = e.Message
            };
        }
    }

    /// <summary>
    /// UseNewtonsoftJson makes request bodies use the models' JsonProperty names. Because
    /// deserialization errors are not thrown, a mismatched body leaves the typed data empty instead
    /// of failing. The timeout is 10,000 ms.
    /// </summary>
    private RestClient GetRestClient()
    {
        return new RestClient(new RestClientOptions
        {
            BaseUrl = new Uri(_baseUrl),
            MaxTimeout = (int)TimeSpan.FromSeconds(10).TotalMilliseconds,
            ThrowOnDeserializationError = false
        }).UseNewtonsoftJson();
    }
}
