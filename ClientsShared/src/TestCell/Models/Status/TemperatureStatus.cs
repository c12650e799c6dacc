/*
 * Holds the actual, target and internal temperatures, the heater current and a stability flag,
 * formatted as comma-terminated Name=Value pairs for StatusModel.
 */
using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public struct TemperatureStatus
    {
        public double Actual { get; set; }
        public double HeaterCurrent { get; set; }
        public double Internal { get; set; }
        public bool IsStable { get; set; }
        public double Target { get; set; }

        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            // Doubles are formatted with the current culture, so where the decimal separator is a
            // comma the values themselves contain commas. The output order is Actual, Target,
            // Internal, IsStable, HeaterCurrent.
            buffer.Append($"{nameof(Actual)}={Actual},");
            buffer.Append($"{nameof(Target)}={Target},");
            buffer.Append($"{nameof(Internal)}={Internal},");
            buffer.Append($"{nameof(IsStable)}={IsStable},");
            buffer.Append($"{nameof(HeaterCurrent)}={HeaterCurrent},");

            return buffer.ToString();
        }
    }
}
