/*
 * One certificate record: id, date and target temperature as text, doubles C and E, and its
 * calibration standards.
 */
using System.Collections.Generic;

namespace ClientsShared.Models
{
    public class CertificateDBModel
    {
        public int Id { get; set; }

        public string DateString { get; set; } = "";

        public string TargetTemp { get; set; } = "";

        public double C { get; set; } = 0;

        public double E { get; set; } = 0;

        public List<CalibrationStandardDBModel> Standards { get; set; } = new();
    }
}
