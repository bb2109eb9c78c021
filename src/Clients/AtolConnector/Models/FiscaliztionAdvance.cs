using System.Collections.Generic;
using Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;
using Newtonsoft.Json;

namespace Clients.AtolConnector.Models;

/// <summary>
/// Request body for an advance receipt. A refund refers to this receipt by ExternalId, which
/// FiscaliztionAdvanceRefund builds as "ORDER-{orderId}", so the two must be built the same way.
/// </summary>
public class FiscaliztionAdvance
{
    /// <summary>
    /// Информация о компании, которая продает товары или услуги (отправитель чека)
    /// </summary>
    [JsonProperty("source")]
    public string Source { get; set; }
    
    /// <summary>
    /// Идентификатор кассового чека
    /// </summary>
    [JsonProperty("external_id")]
    public string ExternalId { get; set; }
    
    /// <summary>
    /// Информация о заказе
    /// </summary>
    [JsonProperty("order")]
    public FiscalizationOrder Order { get; set; }
    
    /// <summary>
    /// Сумма к оплате в рублях
    /// </summary>
    [JsonProperty("amount")]
    public decimal Amount { get; set; }
    
    /// <summary>
    /// Информация о покупателе(клиенте)
    /// </summary>
    [JsonProperty("customer")]
    public FiscalizationCustomer Customer { get; set; }
    
    
    /// <summary>
    /// Идентификатор подразделения{примечание}<br/>
    /// <span style="color: red;">{примечание} Важно: Метод API позволяет реализовать фискализацию на сайте с
    /// использованием кассовой инфрастуктуры,вне зависимости от количества магазинов, кассовых аппаратов в них
    /// и количества фискальных накопителей.</br> Т.е. использоваться может только 1 кассовый аппарат в 1
    /// магазине, зарегистрированный на аккаунт согласно настройкам.</span>
    /// </summary>
    [JsonProperty("store_department_id")]
    public string StoreDepartmentId { get; set; }

    /// <summary>
    /// Ставки налогов на весь товар
    /// </summary>
    [JsonProperty("vat_groups")]
    public List<VatGroup> VatGroups { get; set; }
}

/// <summary>
/// One entry per VAT rate. A null VatPercent is written as JSON null, because Newtonsoft includes
/// null values by default.
/// </summary>
public class VatGroup
{
    /// <summary>
    ///Ставка НДС
    /// </summary>
    [JsonProperty("vat_percent")]
    public int? VatPercent { get; set; }

    /// <summary>
    /// Сумма по ставке НДС
    /// </summary>
    [JsonProperty("amount")]
    public decimal Amount { get; set; }

    /// <summary>
    /// Итоговая сумма НДС
    /// </summary>
    [JsonProperty("vat_sum")]
    public decimal VatSum { get; set; }
    
}
