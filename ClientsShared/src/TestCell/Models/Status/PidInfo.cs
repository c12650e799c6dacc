using Fennotor;
using Fennotor.Models;
using Fennotor.Services;

namespace ClientsShared.TestCell.Models.Status
{
    public struct PidInfo
    {
        #region Public Properties

        public double TermD { get; set; }
        public double TermI { get; set; }
        /// <summary>
        /// TermOut is an int, while the three terms are doubles.
        /// </summary>
        public int TermOut { get; set; }
        public double TermP { get; set; }
        public int WhichPID { get; set; }

        #endregion Public Properties

        public override string ToString()
        {
            var buffer = new System.Text.StringBuilder();

            // WhichPID is written first, so this section of the status text starts with it,
            // followed by TermP, TermI, TermD and TermOut.
            buffer.Append($"{nameof(WhichPID)}={WhichPID},");
            buffer.Append($"{nameof(TermP)}={TermP},");
            buffer.Append($"{nameof(TermI)}={TermI},");
            buffer.Append($"{nameof(TermD)}={TermD},");
            buffer.Append($"{nameof(TermOut)}={TermOut},");

            return buffer.ToString();
        }
    }
}
