using System.Data;
using torteRio.ViewModels;

namespace torteRio.Models
{
    /// <summary>
    /// Code list entry that raises change notification only when a value actually changes.
    /// </summary>
    public class BaesList : BaseViewModel
    {
        private string ph;
        public string Gubun
        {
            get { return ph; }
            set { if (ph != value) {ph = value; OnPropertyChanged("Gubun"); } }
        }

        private string pi;
        public string Code
        {
            get { return pi; }
            set { if (pi != value) { pi = value; OnPropertyChanged("Code"); } }
        }

        private string pj;
        public string Myung
        {
            get { return pj; }
            set { if (pj != value) { pj = value; OnPropertyChanged("Myung"); } }
        }

        /// <summary>
        /// DBNull or non-string values become "", so bound text is never null.
        /// </summary>
        public BaesList(DataRow dr)
        {
            Gubun = dr["bl_gubun"] as string ?? "";
            Code = dr["bl_code"] as string ?? "";
            Myung = dr["bl_myung"] as string ?? "";
        }
    }
}
