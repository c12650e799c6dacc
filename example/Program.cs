// A caller's part: connects the motion and test cell clients through the endpoint named by the
// first argument ("simulator" or "grpc"), keeps their statuses fresh, moves the gantry, sets the
// test cell temperature, runs a drop and prints what the controllers report.
using Clients.Motion;
using Clients.TestCell;
using Fennotor;

var endpoint = args.Length > 0 ? args[0] : MotionEndpointFactory.Simulate;
var simulate = endpoint.ToLower() == MotionEndpointFactory.Simulate;
var log = new Log();

var motion = new MotionClient(log, new MotionEndpointFactory().Create(endpoint), simulate);
var testCell = new TestCellClient(log, new TestCellEndpointFactory().Create(endpoint), simulate);
motion.Errored += (sender, e) => Console.WriteLine($"Motion client errored: {e.Reason}");
testCell.Errored += (sender, e) => Console.WriteLine($"Test cell client errored: {e.Reason}");

motion.ConnectToController();
testCell.ConnectToController();

// The axis and test cell waits only end on statuses that arrive after they start.
using var stopPolling = new CancellationTokenSource();
var polling = Task.Run(() =>
{
    while (!stopPolling.IsCancellationRequested)
    {
        if (motion.Send.GetStatus(out var motionStatus))
        {
            motion.Status.Update(motionStatus);
        }

        if (testCell.Send.GetStatus(out var testCellStatus))
        {
            testCell.Status.Update(testCellStatus);
        }

        Thread.Sleep(50);
    }
});

motion.Send.GetVersion(out var motionVersion);
motion.Send.GetKMotionVersion(out var kMotionVersion);
testCell.Send.GetTestCellControllerVersion(out var testCellVersion);
testCell.Send.GetTestCellFirmwareVersion(out var firmwareVersion);
Console.WriteLine($"Motion controller version: {motionVersion}, KMotion version: {kMotionVersion}");
Console.WriteLine($"Test cell controller version: {testCellVersion}, firmware version: {firmwareVersion}");

motion.Send.EnableAxis(motion.Axes.Gantry);
motion.Send.MoveAbsolute(motion.Axes.Gantry, 120.5);
var moved = motion.Axes.Gantry.WaitForMovementEnd(out _);
Console.WriteLine($"Gantry move to 120.5: {moved}, position {motion.Status.Gantry.CurrentPosition}");

testCell.Send.SetTemperature(40);
testCell.WaitForStableTemp();
Console.WriteLine($"Test cell temperature set to 40: actual {testCell.Status.Temperature.Actual}");

testCell.Send.StartDrop();
testCell.WaitForIdle();
Console.WriteLine($"Test cell status: {testCell.Status}");

stopPolling.Cancel();
polling.Wait();
