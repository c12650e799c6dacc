// Part of the controller stand-ins (stubs/MotionController, stubs/TestCellController): serves a
// stand-in's gRPC service on a loopback port and prints one line per request, until stopped.
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace Stubs;

internal static class StandIn
{
    public static void Serve(ServerServiceDefinition service, int port, string name)
    {
        var server = new Server
        {
            Services = { service.Intercept(new RequestPrinter()) },
            Ports = { new ServerPort("127.0.0.1", port, ServerCredentials.Insecure) },
        };
        server.Start();
        Console.WriteLine($"{name} stand-in listening on 127.0.0.1:{port}; Ctrl+C or SIGTERM stops it.");
        Thread.Sleep(Timeout.Infinite);
    }

    private class RequestPrinter : Interceptor
    {
        public override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(
            TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {context.Method} {request}");
            return continuation(request, context);
        }
    }
}
