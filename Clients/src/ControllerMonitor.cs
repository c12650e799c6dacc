/*
 * Watches a process from a dedicated thread, checks HasExited every 100 ms, and raises ProcessDied
 * once the process has exited.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Fennotor;

namespace Clients
{
    internal class ControllerMonitor
    {
        private readonly Process process;

        public ControllerMonitor(Process process)
        {
            this.process = process;
        }

        public event EventHandler ProcessDied;

        public void Start()
        {
            // The thread is foreground by default, so it keeps the application alive until the
            // watched process exits. ProcessDied handlers run on this thread.
            var monitorThread = new Thread(() => Monitor(this.process))
            {
                Name = $"{this.process.ProcessName} Monitor"
            };

            monitorThread.Start();
        }

        protected virtual void OnProcessDied(EventArgs e)
        {
            ProcessDied?.Invoke(this, e);
        }

        private void Monitor(Process process)
        {
            do
            {
                Thread.Sleep(100);
            } while (!process.HasExited);

            Log.Error($"{process.ProcessName} process has exited.");
            OnProcessDied(EventArgs.Empty);
        }
    }
}
