/*
 * Value type holding integer covered and uncovered voltages for the bottom and top sensors, four
 * values in all.
 */
namespace ClientsShared.TestCell.Models
{
    public struct SensorTripPointsModel
    {
        public int BottomCoveredVoltage { get; set; }
        public int BottomUncoveredVoltage { get; set; }
        public int TopCoveredVoltage { get; set; }
        public int TopUncoveredVoltage { get; set; }
    }
}
