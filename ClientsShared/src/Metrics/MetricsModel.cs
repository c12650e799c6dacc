/*
 * Groups instrument and vacuum pump metrics; both parts start as new instances, so they are
 * non-null by default.
 */
namespace ClientsShared.Metrics
{
    public class MetricsModel
    {
        public InstrumentMetricsModel Instrument { get; set; } = new InstrumentMetricsModel();

        public VacuumPumpMetricsModel VacuumPump { get; set; } = new VacuumPumpMetricsModel();
    }
}
