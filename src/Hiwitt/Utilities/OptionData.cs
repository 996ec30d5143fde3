namespace Hiwitt.Utilities {
    public class OptionData {
        public string TwitterID { get; set; }
        public string TwitterPassword { get; set; }
        public int TimeLineColumn1 { get; set; } = 105;
        public int TimeLineColumn2 { get; set; } = 360;
    }
}
