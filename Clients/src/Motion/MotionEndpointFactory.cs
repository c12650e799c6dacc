/*
 * Maps an endpoint name, lowercased first so case does not matter, to a simulator or gRPC motion
 * adapter; any other name throws NotImplementedException.
 */
namespace Clients.Motion;

public class MotionEndpointFactory : IEndpointAdapterFactory
{
    public const string Grpc = "grpc";
    public const string Simulate = "simulator";

    public IEndpointAdapterBase Create(string endpoint)
    {
        return endpoint.ToLower() switch
        {
            Simulate => new Endpoints.Simulator.SimulatorCommandsAdapter(),
            Grpc => new Endpoints.Grpc.GrpcCommandsAdapter(),
            _ => throw new NotImplementedException(),
        };
    }
}
