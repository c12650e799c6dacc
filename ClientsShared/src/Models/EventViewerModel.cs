using System;

namespace ClientsShared.Models
{
	/// <summary>
	/// One entry for the event viewer: when it happened, what it says, its state and where it came
	/// from.
	/// </summary>
	public class EventViewerModel
	{
		public DateTime DateTime { get; set; }

		public string Title { get; set; } = "";

		public string Message { get; set; } = "";

		public EventState State { get; set; }

		public string Source { get; set; } = "";
	}
}
