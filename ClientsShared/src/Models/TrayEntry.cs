/*
 * One tray entry, defaulting to position 1, KnownKV 1.0, and not a check standard.
 */
namespace ClientsShared.Models
{
	public class TrayEntry
	{
		public string SampleName { get; set; } = "";

		public double KnownKV { get; set; } = 1.0;

		public int Position { get; set; } = 1;

		public bool IsCheckStandard { get; set; } = false;
	}
}
