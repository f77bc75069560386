/*
 * Keeps the account details in static properties, so every page and dialog in the process reads
 * the same values.
 */
namespace EvtaVel.Library
{
    /// <summary>
    /// The signed-in account, set by MainWindow and read by the pages.
    /// </summary>
    public static class Vars
    {
        /// <summary>
        /// Sent as accountId in the inventory dialog's queries; 0 until set.
        /// </summary>
        public static int AccountId { get; set; }
        public static string AccountEmail { get; set; }
        public static string AccountName { get; set; }
        public static string LastIP { get; set; }
        public static string LastLogin { get; set; }
        public static string AccountStatus { get; set; }
        public static string AccountBanDate { get; set; }
        public static string AccountUnbanDate { get; set; }
        public static string AccountBanReason { get; set; }
        public static string AccountBannedBy { get; set; }
        public static string RankName { get; set; }
    }
}
