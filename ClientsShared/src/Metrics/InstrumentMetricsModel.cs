/*
 * Holds instrument usage counters: gantry mismatches, gasket hits and samples run.
 */
namespace ClientsShared.Metrics
{
    public class InstrumentMetricsModel
    {
        public int GantryMismatch { get; set; }

        public int GasketHitCount { get; set; }

        public int SamplesRan { get; set; }
    }
}
