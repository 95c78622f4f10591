/*
 * Carries four login strings, each starting empty instead of null.
 */
namespace torteRio.Models {
    public class LoginInfo {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        public string Bu { get; set; } = "";
        public string Sebu { get; set; } = "";
    }
}
