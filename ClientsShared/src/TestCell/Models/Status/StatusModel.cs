/*
 * Aggregates one full status snapshot from the Status value types. ToString builds a single flat
 * string by joining each member's output in the order written, with no headings between sections.
 */
using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public class StatusModel
    {
        public TestState CurrentOperation { get; set; }
        /// <summary>
        /// These members are structs, so reading a property returns a copy. To change one field,
        /// read the value, modify it and assign it back; assigning to a field of the property
        /// directly does not compile.
        /// </summary>
        public Errors ErrorList { get; set; }
        public Inits InitList { get; set; }
        public PidInfo Pid { get; set; }
        public SensorStatus SensorBottom { get; set; }
        public SensorStatus SensorTop { get; set; }
        public SensorType SensorType { get; set; }
        public TemperatureStatus Temperature { get; set; }
        public TestInfo Test { get; set; }

        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            buffer.Append($"{nameof(CurrentOperation)}={CurrentOperation},");
            // The nested sections add no prefix or separator of their own. Each one already ends
            // with a comma, so the whole result is one comma-separated run.
            buffer.Append(ErrorList.ToString());
            buffer.Append(InitList.ToString());
            buffer.Append(Pid.ToString());
            buffer.Append(SensorBottom.ToString());
            buffer.Append(SensorTop.ToString());
            buffer.Append($"{nameof(SensorType)}={SensorType},");
            buffer.Append(Temperature.ToString());
            buffer.Append(Test.ToString());

            return buffer.ToString();
        }
    }
}
