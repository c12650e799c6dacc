/*
 * Hosts one in-process gRPC server shared by a test collection, with hooks that take every call
 * down or alter chosen replies, plus a poller that keeps a client's status fresh while a test
 * waits. xUnit creates StandIns once for all classes in the collection and disposes it after their
 * last test. Tests that change IsDown, KMotionVersion or AlterStatus must put them back, or the
 * next test sees the change.
 */
using MotionGrpc = ClientsShared.Motion.Grpc;
using TestCellGrpc = ClientsShared.TestCell.Grpc;
using Grpc.Core;
using Grpc.Core.Interceptors;
using MotionController;
using TestCellController;
using Xunit;

namespace Tests;

/// <summary>
/// Classes marked with this name share one StandIns instance and run one after another, so two
/// servers never compete for the same ports.
/// </summary>
[CollectionDefinition(Name)]
public class StandInsCollection : ICollectionFixture<StandIns>
{
    public const string Name = "gRPC stand-ins";
}

/// <summary>
/// Serves both stand-in controllers on the adapters' loopback ports for the tests of one
/// collection; Outage makes every call fail, and the two subclasses alter chosen replies.
/// </summary>
public class StandIns : IDisposable
{
    private readonly Server server;

    public StandIns()
    {
        // Every service listens on both ports, and each is wrapped by the same OutageInterceptor,
        // so one flag cuts all calls.
        this.server = new Server
        {
            Services =
            {
                MotionGrpc.Motion.BindService(this.Motion).Intercept(this.Outage),
                TestCellGrpc.TestCell.BindService(this.TestCell).Intercept(this.Outage),
            },
            Ports =
            {
                new ServerPort("127.0.0.1", 50050, ServerCredentials.Insecure),
                new ServerPort("127.0.0.1", 50053, ServerCredentials.Insecure),
            },
        };
        this.server.Start();
    }

    /// <summary>
    /// Property initializers run before the constructor body, so these instances already exist when
    /// the server binds them.
    /// </summary>
    public MotionStandIn Motion { get; } = new();

    public OutageInterceptor Outage { get; } = new();

    public TestCellStandIn TestCell { get; } = new();

    public void Dispose() => this.server.ShutdownAsync().Wait();
}

public class OutageInterceptor : Interceptor
{
    /// <summary>
    /// This is a public field so Interlocked can increment it from concurrent handler threads.
    /// </summary>
    public int Calls;

    public bool IsDown { get; set; }

    public override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(
        TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
        // The call is counted before the down check, so refused calls are counted too.
        Interlocked.Increment(ref this.Calls);
        return this.IsDown
            ? throw new RpcException(new Grpc.Core.Status(StatusCode.Unavailable, "controller down"))
            : continuation(request, context);
    }
}

public class MotionStandIn : MotionControllerService
{
    public string KMotionVersion { get; set; }

    /// <summary>
    /// While KMotionVersion is null the base controller answers; once it is set, a successful reply
    /// carries that version.
    /// </summary>
    public override Task<MotionGrpc.ResponseGetVersion> GetKMotionVersion(MotionGrpc.ParamsGetVersion request, ServerCallContext context) =>
        this.KMotionVersion == null
            ? base.GetKMotionVersion(request, context)
            : Task.FromResult(new MotionGrpc.ResponseGetVersion
            {
                Response = new MotionGrpc.ResponseMotion { IsSuccess = true },
                Version = this.KMotionVersion,
            });
}

public class TestCellStandIn : TestCellControllerService
{
    public Action<TestCellGrpc.ResponseGetStatus> AlterStatus { get; set; } = reply => { };

    /// <summary>
    /// AlterStatus edits the base reply in place before it is returned, so a test can inject an
    /// unmapped enum or a lost connection.
    /// </summary>
    public override async Task<TestCellGrpc.ResponseGetStatus> GetStatus(TestCellGrpc.ParamsGetStatus request, ServerCallContext context)
    {
        var reply = await base.GetStatus(request, context);
        this.AlterStatus(reply);
        return reply;
    }
}

/// <summary>
/// Runs refresh every 20 ms until disposed, as a caller keeps its client's status fresh.
/// </summary>
public sealed class Polling : IDisposable
{
    /// <summary>
    /// The field is volatile so the polling task sees the write from Dispose without a lock.
    /// </summary>
    private volatile bool isStopped;

    public Polling(Action refresh)
    {
        Task.Run(() =>
        {
            // The flag is checked only between refreshes, so one more refresh may run after
            // Dispose.
            while (!this.isStopped)
            {
                refresh();
                Thread.Sleep(20);
            }
        });
    }

    public void Dispose() => this.isStopped = true;
}
