/*
 * Value type pairing a stability value with a temperature band, both doubles.
 */
namespace ClientsShared.TestCell.Models
{
    public struct TemperatureStabilityModel
    {
        public double Stability { get; set; }
        public double TemperatureBand { get; set; }
    }
}
