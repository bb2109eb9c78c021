/*
 * Runs a RestSharp request synchronously and, when the response is unsuccessful, logs its method,
 * resource, status and body to Serilog before returning it.
 */
using RestSharp;
using Serilog;

namespace Clients.General.Extensions;

public static class RestClientExtensions
{
    /// <summary>
    /// Выполняет запрос и пишет в лог ошибку, если ответ неуспешный
    /// </summary>
    public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
    {
        var response = client.Execute<T>(request);

        if (!response.IsSuccessful)
        {
            logger.Error(response.ErrorException, "Request {Method} {Resource} failed with {StatusCode}: {Content}",
                request.Method, request.Resource, response.StatusCode, response.Content);
        }

        // The response is returned even on failure, so callers must still check IsSuccessful
        // themselves.
        return response;
    }
}
