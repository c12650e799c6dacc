/*
 * Test cell client that connects by polling the adapter and forwards thermal runaway from its
 * Status object into Errored. It offers blocking waits for idle, uncovered sensors or stable
 * temperature. Each wait clears Status.IsFresh and polls until a new Status.Update has met its
 * condition or the wait is cancelled. In simulation every wait ends after one poll.
 */
using System;
using System.Text;
using System.Threading;
using Fennotor;
using ClientsShared.Models;
using ClientsShared.TestCell.Models.Status;

namespace Clients.TestCell
{
    public class TestCellClient : Client
    {
        public TestCellClient(Log logger, IEndpointAdapterBase adapter, bool simulate = false) : base(logger, adapter)
        {
            IsSimulated = simulate;

            Status = new Status();
            // Status must exist before this line, because subscribing goes through the event
            // accessor to Status.
            EnteredThermalRunaway += (sender, e) => OnErrored(this, new ClientErroredEventArgs("Entered thermal runaway"));
        }

        public event EventHandler EnteredThermalRunaway
        {
            add => this.Status.EnteredThermalRunaway += value;
            remove => this.Status.EnteredThermalRunaway -= value;
        }

        public bool IsIdleOrFailed => Status.CurrentOperation == TestState.Idle || Status.CurrentOperation == TestState.Failed;

        public bool IsSimulated { get; private set; }

        public Action<EventViewerModel> OnWaitForCancelled { get; set; }

        /// <summary>
        /// Casts on every access, so an adapter that does not implement ITestCellCommands throws
        /// InvalidCastException here.
        /// </summary>
        public ITestCellCommands Send => (ITestCellCommands)this.adapter;

        public Status Status { get; private set; }
        
        /// <summary>
        /// This is static, so one poll interval is shared by all clients. It is both the sleep per
        /// check and the amount added to the logged elapsed time.
        /// </summary>
        public static int WaitForFreshStatusTime { get; set; } = 100;

        public override void ConnectToController()
        {
            Log.Info("Connecting to TestCellController...");

            // Simulation skips polling and clears any error left on the client and adapter.
            if (IsSimulated)
            {
                IsConnectedToController = true;
                ClearErrorState();
                return;
            }

            var connector = new ControllerConnector("TestCellController", 
                () => this.Send.ConnectionAttempt());

            // Becomes false after the connector's 20 failed tries, and no error is raised for it.
            IsConnectedToController = connector.PollForValidConnection();

            if (IsConnectedToController)
            {
                Log.Info("Successfully connected to TestCellController.");
            }
        }

        public void WaitForIdle(CancellationToken cancellationToken = default)
        {
            Log.Info("Waiting for test cell to go idle...");
            var message = "Waiting for test cell to go idle";
            WaitForFreshAction(() => IsIdleOrFailed, cancellationToken, message);
        }

        public void WaitForSensorsUncovered(CancellationToken cancellationToken = default)
        {
            Log.Info("Waiting for sensors to go uncovered...");
            var message = "Waiting for sensors to go uncovered";
            WaitForFreshAction(() => !Status.SensorTop.IsCovered && !Status.SensorBottom.IsCovered, cancellationToken, message);
        }

        public void WaitForStableTemp(CancellationToken cancellationToken = default)
        {
            Log.Info("Waiting for test cell temperature to stabilize...");
            // No message is passed, so a cancel notice from this wait ends with an empty
            // description.
            WaitForFreshAction(() => Status.Temperature.IsStable, cancellationToken);
        }

        protected void WaitForFreshAction(Func<bool> action, CancellationToken cancellationToken = default, string message = "")
        {
            var elapsedTime = 0;
            // Cleared first so that a status which arrived before the wait does not count; only a
            // later Status.Update sets it again.
            Status.IsFresh = false;
            
            bool ExitConditionMet()
            {
                Thread.Sleep(WaitForFreshStatusTime);
                elapsedTime += WaitForFreshStatusTime;
                // There is no timeout: the loop ends only on simulation, cancellation, or a fresh
                // status that meets the condition. For example, at 100 ms per check, a condition
                // first true on the third check logs elapsedTime=300ms.
                bool isFinished = IsSimulated || cancellationToken.IsCancellationRequested || (Status.IsFresh && action.Invoke());

                // Cancellation also ends the loop on this same check, so the cancel notice is sent
                // once.
                if (cancellationToken.IsCancellationRequested)
                {
                    var eventViewerModel = new EventViewerModel
                    {
                        DateTime = DateTime.Now,
                        Title = "Cancellation Requested",
                        Message = $"Cancelled waiting for action: {message}",
                        State = EventState.Warning,
                        Source = "Test Cell"
                    };
                    OnWaitForCancelled?.Invoke(eventViewerModel);
                }

                return isFinished;
            }

            while (!ExitConditionMet())
            {
            }

            var builder = new StringBuilder("Waiting for test cell has finished: ");
            builder.Append($"{nameof(elapsedTime)}={elapsedTime}ms");
            builder.Append($", {nameof(cancellationToken.IsCancellationRequested)}={cancellationToken.IsCancellationRequested}");
            builder.Append($", {Status}");

            Log.Debug(builder.ToString());
        }
    }
}
