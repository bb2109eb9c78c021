// Stand-in for the Atol Connector service: started on the address of releaseType "test" and "dev".
AtolConnector.AtolConnectorStub.Build("http://localhost:5293").Run();
