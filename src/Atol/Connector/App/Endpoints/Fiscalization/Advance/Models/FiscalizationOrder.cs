using System;
using Newtonsoft.Json;

namespace Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;

/// <summary>
/// Order block of the advance request, sent under the "order" key.
/// </summary>
public class FiscalizationOrder
{
    /// <summary>
    /// Номер заказа, сгенерированный продавцом
    /// </summary>
    [JsonProperty("number")]
    public string Number { get; set; }
    
    /// <summary>
    /// Дата заказа
    /// </summary>
    [JsonProperty("date")]
    public DateTime Date { get; set; }
}
