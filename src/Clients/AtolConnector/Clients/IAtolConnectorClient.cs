/*
 * Contract for posting advance and advance-refund receipts, each returning the service's typed
 * response.
 */
using Clients.AtolConnector.Models;
using RestSharp;

namespace Clients.AtolConnector.Clients;

public interface IAtolConnectorClient
{
    RestResponse<FiscalizationResponse> CreateFiscalization(FiscaliztionAdvance fiscalization);
    RestResponse<FiscalizationResponse> RefundFiscalization(FiscaliztionAdvanceRefund fiscalization);
}
