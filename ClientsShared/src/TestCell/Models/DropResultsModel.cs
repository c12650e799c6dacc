/*
 * Value type grouping one drop's results: efflux, viscosity, start-to-top-sensor time, top and
 * bottom soot levels, and a gain flag.
 */
namespace ClientsShared.TestCell.Models
{
    public struct DropResultsModel
    {
        public double Efflux { get; set; }
        public bool IsHighGain { get; set; }
        public uint SootLevelBot { get; set; }
        public uint SootLevelTop { get; set; }
        public double StartDropToTopSensorTime { get; set; }
        public double Viscosity { get; set; }
    }
}
