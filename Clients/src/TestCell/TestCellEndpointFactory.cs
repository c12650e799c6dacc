/*
 * Turns an endpoint name into a newly built command adapter, simulator or gRPC, behind the
 * IEndpointAdapterFactory interface.
 */
using System;
using Clients.TestCell.Endpoints.Grpc;
using Clients.TestCell.Endpoints.Simulator;

namespace Clients.TestCell
{
    public class TestCellEndpointFactory : IEndpointAdapterFactory
    {
        /// <summary>
        /// Both names must stay lowercase, because Create lowercases its input before comparing.
        /// </summary>
        public const string Grpc = "grpc";
        public const string Simulate = "simulator";

        /// <summary>
        /// Matching ignores case, so "GRPC" selects gRPC; any other name throws.
        /// </summary>
        public IEndpointAdapterBase Create(string endpoint)
        {
            // A null endpoint throws NullReferenceException here, before any match.
            return endpoint.ToLower() switch
            {
                Simulate => new SimulatorCommandsAdapter(),
                Grpc => new GrpcCommandsAdapter(),
                _ => throw new NotImplementedException()
            };
        }
    }
}
