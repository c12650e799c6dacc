/*
 * Polls a caller-supplied connection check until it returns true, treats thrown exceptions as
 * failed attempts and logs them at debug level.
 */
using System;
using System.Threading;
using Fennotor;
using Grpc.Core;

namespace Clients
{
    internal class ControllerConnector
    {
        private readonly Func<bool> connectionMethod;
        private readonly string controllerName;

        public ControllerConnector(string controllerName, Func<bool> connectionMethod)
        {
            this.controllerName = controllerName;
            this.connectionMethod = connectionMethod;
        }

        public bool PollForValidConnection()
        {
            // There are up to 20 tries with a one-second sleep after each failure. A controller
            // that never answers therefore blocks the calling thread for about 20 seconds plus the
            // time of the tries.
            for (var i = 0; i < 20; i++)
            {
                Log.Debug($"Attempting to connect to {controllerName} ({i + 1})...");

                if (IsValidConnection())
                {
                    return true;
                }

                Thread.Sleep(1000);
            }

            return false;
        }

        /// <summary>
        /// Returns false both when the check answers false and when it throws.
        /// </summary>
        private bool IsValidConnection()
        {
            try
            {
                return this.connectionMethod.Invoke();
            }
            catch (Exception error)
            {
                var message = $"Connection to {controllerName} failed with: ";

                // gRPC failures log their status code and detail instead of the exception message.
                if (error is RpcException rpcError)
                {
                    message += $"{nameof(rpcError.Status.StatusCode)}={rpcError.Status.StatusCode}, " +
                               $"{nameof(rpcError.Status.Detail)}={rpcError.Status.Detail}";
                }
                else
                {
                    message += error.Message;
                }

                Log.Debug(message);
            }

            return false;
        }
    }
}
