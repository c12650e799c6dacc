namespace ClientsShared.TestCell.Models
{
    /// <summary>
    /// Used within SelfTestOperation to select which actions to take on each SelfTest cycle.
    /// </summary>
    public enum SelfTest
    {
        /// <summary>
        /// All is 0, so an unset SelfTest value is All.
        /// </summary>
        All = 0,
        Temperature,
        Tube,
    }
}
