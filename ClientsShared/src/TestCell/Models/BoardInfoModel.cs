/*
 * Value type pairing a product name with a version; both default to null.
 */
namespace ClientsShared.TestCell.Models
{
    public struct BoardInfoModel
    {
        public string ProductName { get; set; }
        public string Version { get; set; }
    }
}
