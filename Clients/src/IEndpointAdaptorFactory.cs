namespace Clients;

/// <summary>
/// Builds an adapter for the given endpoint string.
/// </summary>
internal interface IEndpointAdaptorFactory
{
    IEndpointAdapterBase Create(string endpoint);
}
