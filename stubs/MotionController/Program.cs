// Stand-in for the instrument's motion controller, which drives devices and is not rebuilt here:
// it serves the motion gRPC contract where the motion client's gRPC adapter looks for it.
using ClientsShared.Motion.Grpc;
using MotionController;
using Stubs;

StandIn.Serve(Motion.BindService(new MotionControllerService()), 50050, "Motion controller");
