/*
 * Runs AtolConnectorClient for releaseType "test" against the in-memory stub. StubFixture builds
 * the stub on localhost:5293, starts it once before the class's tests and disposes it after them,
 * so all tests share its receipt dictionaries. Each test uses a fresh Guid so entries left by
 * other tests cannot match.
 */
using System.Net;
using AtolConnector;
using Clients.AtolConnector.Clients;
using Clients.AtolConnector.Models;
using Microsoft.AspNetCore.Builder;
using Serilog;
using Xunit;

namespace Clients.Tests;

public sealed class StubFixture : IAsyncLifetime
{
    /// <summary>
    /// Building the stub here does not open the port; it starts listening only in InitializeAsync,
    /// which xUnit awaits before the tests run.
    /// </summary>
    private readonly WebApplication _stub = AtolConnectorStub.Build("http://localhost:5293");

    public Task InitializeAsync() => _stub.StartAsync();

    public async Task DisposeAsync() => await _stub.DisposeAsync();
}

public class AtolConnectorClientTests : IClassFixture<StubFixture>
{
    private readonly AtolConnectorClient _client = new(new LoggerConfiguration().CreateLogger(), "test");

    /// <summary>
    /// Only ExternalId and Amount are set, because the stub checks nothing but ExternalId.
    /// </summary>
    private static FiscaliztionAdvance Advance(Guid orderId) => new() { ExternalId = $"ORDER-{orderId}", Amount = 100m };

    [Fact]
    public void CreateFiscalization_RegistersReceipt()
    {
        var orderId = Guid.NewGuid();

        var response = _client.CreateFiscalization(Advance(orderId));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal($"ORDER-{orderId}", response.Data.ExternalId);
        Assert.Equal("done", response.Data.Status);
        Assert.False(string.IsNullOrEmpty(response.Data.AtolUuid));
    }

    [Fact]
    public void RefundFiscalization_RefundsRegisteredReceipt()
    {
        var orderId = Guid.NewGuid();
        var created = _client.CreateFiscalization(Advance(orderId));

        var response = _client.RefundFiscalization(new FiscaliztionAdvanceRefund(orderId));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal($"ORDER-{orderId}", response.Data.ExternalId);
        Assert.Equal("done", response.Data.Status);
        // The stub makes a new receipt with a fresh Guid for each request, so a different AtolUuid
        // shows that the refund is a separate record.
        Assert.NotEqual(created.Data.AtolUuid, response.Data.AtolUuid);
    }

    [Fact]
    public void RefundFiscalization_OfUnregisteredOrder_IsNotSuccessfulWithErrorMessage()
    {
        // This Guid was never registered, so the stub answers 404 with an error body; reading
        // Data.ErrorMessage checks that the client still deserializes that body.
        var response = _client.RefundFiscalization(new FiscaliztionAdvanceRefund(Guid.NewGuid()));

        Assert.False(response.IsSuccessful);
        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        Assert.Contains("not registered", response.Data.ErrorMessage);
    }
}
