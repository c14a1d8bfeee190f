/*
 * Holds one ad slot's size type, position, show count and a separate unit id for Android and iOS.
 */
namespace CalriNor.Model
{
    public class AdModel
    {
        public string adTypeSize { get; set; }
        public string position { get; set; }
        public int show_count { get; set; }
        public string android_UnitId { get; set; }
        public string iOS_UnitId { get; set; }
    }
}
