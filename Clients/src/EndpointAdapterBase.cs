/*
 * Holds an adapter's connection and error flags and raises its two failure events. Both raisers
 * set IsErrored before notifying, and nothing here clears it, so it stays set until a caller
 * resets the property.
 */
using System;

namespace Clients
{
    public class EndpointAdapterBase : IEndpointAdapterBase
    {
        public event EventHandler CommunicationErrored;

        public event EventHandler ControllerEndpointDisconnected;

        public bool IsControllerConnectedToEndpoint { get; protected set; }

        public bool IsErrored { get; set; }

        public bool IsLoggingStatus { get; set; }

        protected virtual void OnCommunicationError(EventArgs e)
        {
            IsErrored = true;
            CommunicationErrored?.Invoke(this, e);
        }

        protected virtual void OnControllerEndpointDisconnected(EventArgs e)
        {
            IsErrored = true;
            ControllerEndpointDisconnected?.Invoke(this, e);
        }
    }
}
