/*
 * One calibration standard record: name, date-time as text, efflux time and KV figures, each
 * defaulting to empty or zero.
 */
namespace ClientsShared.Models
{
	public class CalibrationStandardDBModel
	{
		public string Name { get; set; } = "";

		public string Datetime { get; set; } = "";

		public double EffluxTime { get; set; } = 0;

		public double KnownKV { get; set; } = 0;

		public double CalcKV { get; set; } = 0;

		public double PercDiffKV { get; set; } = 0;

		public double PercKE { get; set; } = 0;
	}
}
