/*
 * Value type holding Kp, Ki, Kd and DAvg as doubles, tagged with the integer WhichPID used in
 * PidInfo.
 */
namespace ClientsShared.TestCell.Models
{
    public struct PidGainsModel
    {
        public double DAvg { get; set; }
        public double Kd { get; set; }
        public double Ki { get; set; }
        public double Kp { get; set; }

        public int WhichPID { get; set; }
    }
}
