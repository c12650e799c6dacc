/*
 * Holds the vacuum pump's runtime in hours as a single double.
 */
namespace ClientsShared.Metrics
{
    public class VacuumPumpMetricsModel
    {
        public double RuntimeHrs { get; set; }
    }
}
