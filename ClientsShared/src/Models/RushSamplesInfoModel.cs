/*
 * Pairs a tray id with a list of sample positions, empty by default.
 */
using System.Collections.Generic;

namespace ClientsShared.Models
{
    public class RushSamplesInfoModel
    {
        public int TrayId { get; set; }

        public List<int> SamplePositions { get; set; } = new();
    }
}
