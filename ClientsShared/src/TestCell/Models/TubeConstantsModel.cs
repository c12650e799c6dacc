/*
 * Value type holding two doubles, C and E, as settable properties.
 */
namespace ClientsShared.TestCell.Models
{
    public struct TubeConstantsModel
    {
        public double C { get; set; }
        public double E { get; set; }
    }
}
