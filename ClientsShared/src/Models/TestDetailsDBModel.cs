/*
 * Models one stored test: id, sample name and date, a list of test cell readings (top and bottom
 * voltages, target and actual temperature), a set of integer event points, and a stability band.
 */
using System;
using System.Collections.Generic;

namespace ClientsShared.Models
{
	public class TestCellDataDBModel
	{
		public double VoltageBottom { get; set; }

		public double VoltageTop { get; set; }

		public double TempTarget { get; set; }

		public double TempActual { get; set; }
	}

	public class TestDetailEventPointsModel
	{
		public int Injection { get; set; }

		public int TestStart { get; set; }

		public int ThermalSoak { get; set; }
	}

	public class TestDetailsDBModel
	{
		public int Id { get; set; }

		public string SampleName { get; set; } = "";

		public DateTime Date { get; set; }

		/// <summary>
		/// Starts as an empty list, not null, so readings can be added without creating it first.
		/// </summary>
		public List<TestCellDataDBModel> TestCellData { get; set; } = new();

		public TestDetailEventPointsModel TestDetailEventPoints { get; set; } = new();

		public double StabilityBand { get; set; }
	}
}
