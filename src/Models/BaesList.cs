/*
 * Wraps one data-table row as a bindable item. The constructor copies the bl_gubun, bl_code and
 * bl_myung columns into three properties, and each setter raises a change notification only when
 * the value actually differs.
 */
using System.Data;
using torteRio.ViewModels;

namespace torteRio.Models
{
    public class BaesList : BaseViewModel
    {
        private string _gubun;
        public string Gubun
        {
            get { return _gubun; }
            set { if (_gubun != value) {_gubun = value; OnPropertyChanged("Gubun"); } }
        }

        private string _code;
        public string Code
        {
            get { return _code; }
            set { if (_code != value) { _code = value; OnPropertyChanged("Code"); } }
        }

        private string _myung;
        public string Myung
        {
            get { return _myung; }
            set { if (_myung != value) { _myung = value; OnPropertyChanged("Myung"); } }
        }

        public BaesList(DataRow dr)
        {
            // A column value that is not a string, such as DBNull, falls back to an empty string,
            // so these properties are never null after construction.
            Gubun = dr["bl_gubun"] as string ?? "";
            Code = dr["bl_code"] as string ?? "";
            Myung = dr["bl_myung"] as string ?? "";
        }
    }
}
