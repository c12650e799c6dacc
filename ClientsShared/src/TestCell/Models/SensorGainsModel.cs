/*
 * Value type pairing integer bottom and top sensor resistances.
 */
namespace ClientsShared.TestCell.Models
{
    public struct SensorGainsModel
    {
        public int BottomResistance { get; set; }
        public int TopResistance { get; set; }
    }
}
