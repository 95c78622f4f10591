// Stand-in for the maker's shared library pelnodexVarSetup (not served by any registry):
// the signed-in user's record handed to the maker's form libraries.
namespace pelnodexVarSetup.clsVarSetup
{
    public class userRecord
    {
        public string ID;
        public string Bu;
        public string SeBu;
        public string Jinchal;
        public string Part;
        public string aInsert;
        public string All;
        public string aUpdate;
        public string aDelete;
        public string aPrint;
    }
}
