/*
 * Records the drop number, the last efflux, top time and viscosity, and a test state, formatted as
 * comma-terminated Name=Value pairs for StatusModel.
 */
using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public struct TestInfo
    {
        public int DropNumber { get; set; }
        public double LastEfflux { get; set; }
        public double LastTopTime { get; set; }
        public double LastViscosity { get; set; }
        /// <summary>
        /// StatusModel also carries a TestState in CurrentOperation, so its combined text can
        /// contain two TestState values.
        /// </summary>
        public TestState TestStatus { get; set; }

        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            // Unlike Errors and Inits, the output follows declaration order.
            buffer.Append($"{nameof(DropNumber)}={DropNumber},");
            buffer.Append($"{nameof(LastEfflux)}={LastEfflux},");
            buffer.Append($"{nameof(LastTopTime)}={LastTopTime},");
            buffer.Append($"{nameof(LastViscosity)}={LastViscosity},");
            buffer.Append($"{nameof(TestStatus)}={TestStatus},");

            return buffer.ToString();
        }
    }
}
