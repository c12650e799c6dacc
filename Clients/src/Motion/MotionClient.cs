/*
 * Wraps a motion adapter as a client. It creates one Status object and hands it to the axis
 * container so both share it. A simulated client is marked connected at once, with its error state
 * cleared. A real one polls the adapter's connection attempt through a ControllerConnector.
 */
namespace Clients.Motion;

using Clients.Motion.Axes;
using Log = Fennotor.Log;

public class MotionClient : Client
{
    public MotionClient(Log logger, IEndpointAdapterBase adapter, bool simulate = false)
        : base(logger, adapter)
    {
        this.IsSimulated = simulate;

        this.Status = new Status();
        this.Axes = new AxisContainer(this.Status, simulate);
    }

    public AxisContainer Axes { get; }

    public bool IsSimulated { get; set; }

    /// <summary>
    /// The base adapter is cast again on each access, so the adapter given to the constructor must
    /// implement IMotionCommands or this throws InvalidCastException.
    /// </summary>
    public IMotionCommands Send => (IMotionCommands)this.adapter;

    public Status Status { get; private set; }

    public override void ConnectToController()
    {
        if (this.IsSimulated)
        {
            this.IsConnectedToController = true;
            this.ClearErrorState();
            return;
        }

        Log.Info("Connecting to MotionController...");

        var connector = new ControllerConnector("MotionController", () => this.Send.ConnectionAttempt());
        // If polling never gets a valid connection, the connected flag and the error state are
        // left as they were and only the opening log line is written.
        if (connector.PollForValidConnection())
        {
            Log.Info("Successfully connected to MotionController.");
            this.IsConnectedToController = true;
            this.ClearErrorState();
        }
    }
}
