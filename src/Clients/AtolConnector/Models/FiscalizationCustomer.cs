using Newtonsoft.Json;

namespace Clients.AtolConnector.Models;

/// <summary>
/// Sent under the "customer" key, and Email is its only field.
/// </summary>
public class FiscalizationCustomer
{
    /// <summary>
    /// Email для отправки чека
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; }
}
