namespace ClientsShared.TestCell.Models
{
    /// <summary>
    /// Value type; copies are independent, and a default instance is all zero.
    /// </summary>
    public struct PidTermsModel
    {
        public double D { get; set; }
        public double I { get; set; }
        public double P { get; set; }
    }
}
