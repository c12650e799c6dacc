/*
 * Carries the Heat, Rtd and Tube states and formats them as comma-terminated Name=Value pairs for
 * StatusModel's combined string.
 */
using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public struct Inits
    {
        public Heat HeatState { get; set; }
        public Rtd RtdState { get; set; }
        public Tube TubeState { get; set; }

        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            // The text is written in the order Rtd, Heat, Tube, not in declaration order. Each
            // value prints through its own ToString.
            buffer.Append($"{nameof(RtdState)}={RtdState},");
            buffer.Append($"{nameof(HeatState)}={HeatState},");
            buffer.Append($"{nameof(TubeState)}={TubeState},");

            return buffer.ToString();
        }
    }
}
