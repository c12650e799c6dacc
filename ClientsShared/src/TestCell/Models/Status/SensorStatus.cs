/*
 * Holds one sensor's covered flag and integer voltage; StatusModel holds two of these, bottom and
 * top.
 */
using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public struct SensorStatus
    {
        public bool IsCovered { get; set; }
        public int Voltage { get; set; }

        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            // The names carry no bottom or top prefix, so in StatusModel's text the two sensors
            // differ only by position, with bottom first.
            buffer.Append($"{nameof(IsCovered)}={IsCovered},");
            buffer.Append($"{nameof(Voltage)}={Voltage},");

            return buffer.ToString();
        }
    }
}
