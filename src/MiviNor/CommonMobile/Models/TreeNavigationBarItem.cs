/*
 * Adds a tree id and a separate full text to a navigation bar item.
 */
namespace MiviNor.CommonMobile.Models
{
    public class TreeNavigationBarItem : NavigationBarItem
    {
        public long TreeId { get; set; }
        public string FullText { get; set; }
    }
}
