/*
 * Parses a pipe-separated string of six numbers into male, female and child low and high bounds,
 * in that order.
 */
namespace torteRio.Models {
    public class LaValues {
        public float MaleLow { get; set; }
        public float MaleHigh { get; set; }
        public float FemaleLow { get; set; }
        public float FemaleHigh { get; set; }
        public float ChildLow { get; set; }
        public float ChildHigh { get; set; }

        public LaValues(string laNormalRange) {
            var v = laNormalRange?.Split('|');
            // Exactly six fields are required, and any other count, or null, leaves all six at 0.
            // For "3.5|5|3|4.5|2|4", MaleLow is 3.5 and ChildHigh is 4, and any field that fails
            // to parse becomes 0.
            if (v != null && v.Length-1 == 5) {
                float.TryParse(v[0], out var a);
                this.MaleLow = a;
                float.TryParse(v[1], out a);
                this.MaleHigh = a;
                float.TryParse(v[2], out a);
                this.FemaleLow = a;
                float.TryParse(v[3], out a);
                this.FemaleHigh = a;
                float.TryParse(v[4], out a);
                this.ChildLow = a;
                float.TryParse(v[5], out a);
                this.ChildHigh = a;
            }
        }

    }
}
