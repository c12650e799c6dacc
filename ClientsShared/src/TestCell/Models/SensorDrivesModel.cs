/*
 * Value type pairing integer bottom and top sensor currents.
 */
namespace ClientsShared.TestCell.Models
{
    public struct SensorDrivesModel
    {
        public int BottomCurrent { get; set; }
        public int TopCurrent { get; set; }
    }
}
