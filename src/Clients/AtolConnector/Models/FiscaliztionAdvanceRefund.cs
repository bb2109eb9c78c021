/*
 * Refund request naming an earlier receipt by its external id.
 */
using System;
using Newtonsoft.Json;

namespace Clients.AtolConnector.Models;

public class FiscaliztionAdvanceRefund
{
    public FiscaliztionAdvanceRefund(Guid orderId)
    {
        // The id is "ORDER-" plus the Guid's hyphenated text; the setter may replace it.
        OriginalExternalId = $"ORDER-{orderId}";
    }
    
    /// <summary>
    /// Идентификатор успешно зарегистрированного кассового чека
    /// </summary>
    [JsonProperty("original_external_id")]
    public string OriginalExternalId { get; set; }
}
