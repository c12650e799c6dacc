/*
 * Wraps an endpoint adapter and funnels its communication errors and disconnects, plus the death
 * of a watched controller process, into one Errored event. Raising Errored sets IsErrored on both
 * client and adapter, and ClearErrorState resets both. Subclasses supply ConnectToController.
 */
using System;
using System.Diagnostics;
using Fennotor;

namespace Clients
{
    public abstract class Client
    {
        protected IEndpointAdapterBase adapter;

        protected Client(Log logger, IEndpointAdapterBase adapter)
        {
            Log.Initialize(logger);
            this.adapter = adapter;
            // The adapter, not the client, is passed on as the sender.
            this.adapter.CommunicationErrored += (sender, e) => OnErrored(sender, new ClientErroredEventArgs("Communication with controller error"));
            this.adapter.ControllerEndpointDisconnected += (sender, e) => OnErrored(sender, new ClientErroredEventArgs("Controller endpoint disconnected"));
        }

        /// <summary>
        /// Subscriptions go straight to the adapter's event, so these handlers fire alongside the
        /// Errored report wired in the constructor.
        /// </summary>
        public event EventHandler ControllerEndpointDisconnected
        {
            add => this.adapter.ControllerEndpointDisconnected += value;
            remove => this.adapter.ControllerEndpointDisconnected -= value;
        }
        
        public event EventHandler ControllerProcessDied;

        public event EventHandler<ClientErroredEventArgs> Errored;
        
        public bool IsConnectedToController { get; set; }

        public bool IsErrored { get; set; }

        public abstract void ConnectToController();

        /// <summary>
        /// Both flags must drop, because the command executor refuses every command while the
        /// adapter is errored.
        /// </summary>
        public virtual void ClearErrorState()
        {
            this.adapter.IsErrored = false;
            IsErrored = false;
        }

        /// <summary>
        /// Each call starts another monitor thread, so watching one process twice reports its death
        /// twice.
        /// </summary>
        public void MonitorController(Process controllerProcess)
        {
            var monitor = new ControllerMonitor(controllerProcess);
            monitor.ProcessDied += (sender, e) => OnControllerProcessDied(EventArgs.Empty);
            monitor.Start();
        }

        /// <summary>
        /// Errored is raised while IsConnectedToController is still true; ControllerProcessDied is
        /// raised only after it turns false.
        /// </summary>
        protected virtual void OnControllerProcessDied(EventArgs e)
        {
            OnErrored(this, new ClientErroredEventArgs("Controller process has died"));
            IsConnectedToController = false;
            ControllerProcessDied?.Invoke(this, e);
        }

        /// <summary>
        /// The flags are set before any handler runs, so handlers already see them as true.
        /// </summary>
        protected virtual void OnErrored(object sender, ClientErroredEventArgs e)
        {
            IsErrored = true;
            this.adapter.IsErrored = true;
            Errored?.Invoke(sender, e);
        }

        public class ClientErroredEventArgs : EventArgs
        {
            public ClientErroredEventArgs(string reason)
            {
                Reason = reason;
            }

            public string Reason { get; }
        }
    }
}
