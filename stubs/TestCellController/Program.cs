// Stand-in for the instrument's test cell controller, which drives devices and is not rebuilt
// here: it serves the test cell gRPC contract where the test cell client's gRPC adapter looks.
using ClientsShared.TestCell.Grpc;
using Stubs;
using TestCellController;

StandIn.Serve(TestCell.BindService(new TestCellControllerService()), 50053, "Test cell controller");
