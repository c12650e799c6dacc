/*
 * Runs an adapter command under a lock shared by all commands of the instance, retries failures,
 * and escalates to a communication error.
 */
using System;
using Fennotor;

namespace Clients
{
    public abstract class CommandExecutorEndpointAdapterBase : EndpointAdapterBase
    {
        private readonly object commandLock;

        protected CommandExecutorEndpointAdapterBase()
        {
            this.commandLock = new();
        }

        /// <summary>
        /// A null result or an exception counts as a failed try. After three, OnCommunicationError
        /// sets IsErrored, so later commands return null at once until the error state is cleared.
        /// For a value-type T the boxed result is never null.
        /// </summary>
        protected object ExecuteCommand<T>(Func<T> func, string commandName)
        {
            if (IsErrored)
            {
                Log.Error($"Command '{commandName}' refused because of error state.");
                return null;
            }

            for (var i = 0; i < 3; i++)
            {
                try
                {
                    lock (this.commandLock)
                    {
                        var result = func.Invoke();

                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
                catch (Exception error)
                {
                    Log.Error($"Command '{commandName}' failed: {error}");
                }

                Log.Warn($"Retrying '{commandName}' ({i + 1})");
            }

            OnCommunicationError(EventArgs.Empty);
            return null;
        }
    }
}
