/*
 * Result of a fiscalization call; with no JsonProperty names, its fields bind to JSON keys that
 * match the property names, ignoring case.
 */
using System;

namespace Clients.AtolConnector.Models;

public class FiscalizationResponse
{
    public string ExternalId { get; set; }
    
    public string AtolUuid { get; set; }
    
    public string Status { get; set; }
    
    public string ErrorMessage { get; set; }
    
    public DateTime CreatedAt { get; set; }

    public DateTime UpdatedAt { get; set; }
}
