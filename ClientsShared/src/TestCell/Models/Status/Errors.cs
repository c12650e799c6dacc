/*
 * Holds one boolean per error condition in the status (EEPROM, heater, RTD and tube) and renders
 * them as a flat Name=Value list. StatusModel appends this text directly into its own string. In a
 * default instance every flag is false.
 */
using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public struct Errors
    {
        public bool EepromIOFailed { get; set; }
        public bool HeatBlockFailed { get; set; }
        public bool HeatHighResistance { get; set; }
        public bool HeatInputHighResistance { get; set; }
        public bool HeatLowResistance { get; set; }
        public bool HeatLowVoltage { get; set; }
        public bool HeatOverCurrent { get; set; }
        public bool HeatOverTemp { get; set; }
        public bool RtdReadFailed { get; set; }
        public bool RtdUnplugged { get; set; }
        public bool TubeBotFirst { get; set; }
        public bool TubeDacFailed { get; set; }
        public bool TubePotFailed { get; set; }
        public bool TubeTopAgain { get; set; }

        /// <summary>
        /// Every pair ends with a comma, the last one included, so StatusModel can join sections
        /// with no separator. For example, a default instance starts
        /// "EepromIOFailed=False,HeatBlockFailed=False,". Booleans print as True or False.
        /// </summary>
        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            buffer.Append($"{nameof(EepromIOFailed)}={EepromIOFailed},");
            buffer.Append($"{nameof(HeatBlockFailed)}={HeatBlockFailed},");
            buffer.Append($"{nameof(HeatHighResistance)}={HeatHighResistance},");
            buffer.Append($"{nameof(HeatInputHighResistance)}={HeatInputHighResistance},");
            buffer.Append($"{nameof(HeatLowResistance)}={HeatLowResistance},");
            buffer.Append($"{nameof(HeatLowVoltage)}={HeatLowVoltage},");
            buffer.Append($"{nameof(HeatOverCurrent)}={HeatOverCurrent},");
            buffer.Append($"{nameof(HeatOverTemp)}={HeatOverTemp},");
            // This order differs from declaration order: RtdUnplugged comes before RtdReadFailed,
            // and TubeTopAgain comes before TubeDacFailed. Anything that reads this text by
            // position must follow the order written here, not the property list.
            buffer.Append($"{nameof(RtdUnplugged)}={RtdUnplugged},");
            buffer.Append($"{nameof(RtdReadFailed)}={RtdReadFailed},");
            buffer.Append($"{nameof(TubeBotFirst)}={TubeBotFirst},");
            buffer.Append($"{nameof(TubeTopAgain)}={TubeTopAgain},");
            buffer.Append($"{nameof(TubeDacFailed)}={TubeDacFailed},");
            buffer.Append($"{nameof(TubePotFailed)}={TubePotFailed},");

            return buffer.ToString();
        }
    }
}
