/*
 * Declares creation of an endpoint adapter from an endpoint string.
 */
namespace Clients;

internal interface IEndpointAdapterFactory
{
    IEndpointAdapterBase Create(string endpoint);
}
