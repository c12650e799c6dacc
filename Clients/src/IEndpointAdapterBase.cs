/*
 * Declares the connection, error and status-logging flags and the error and disconnect events that
 * endpoint adapters expose.
 */
namespace Clients;

public interface IEndpointAdapterBase
{
    bool IsControllerConnectedToEndpoint { get; }

    bool IsErrored { get; set; }

    bool IsLoggingStatus { get; set; }

    event EventHandler CommunicationErrored;

    event EventHandler ControllerEndpointDisconnected;
}
