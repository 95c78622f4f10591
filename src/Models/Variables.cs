/*
 * Holds a Saup value and a working Date as bindable state, with derived Ymd, IsHanbang and
 * JinryoDB that the setters raise again whenever their source changes. Saup starts as "01" and
 * Date as the moment of construction.
 */
using pelnodexModCommon;
using System;
using System.Runtime.CompilerServices;

namespace torteRio.Models
{
    public class Variables : torteRio.ViewModels.BaseViewModel
    {
        private string _saup = "01";

        private DateTime _date = DateTime.Now;

        public string Saup
        {
            get
            {
                return this._saup;
            }
            set
            {
                if (string.Equals(this._saup, value))
                {
                    return;
                }
                this._saup = value;
                // IsHanbang and JinryoDB both depend on Saup, so they are raised with it; Ymd is
                // likewise raised from the Date setter.
                base.OnPropertyChanged("IsHanbang");
                base.OnPropertyChanged("JinryoDB");
                base.OnPropertyChanged("Saup");
            }
        }

        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                if (DateTime.Equals(this._date, value))
                {
                    return;
                }
                this._date = value;
                base.OnPropertyChanged("Ymd");
                base.OnPropertyChanged("Date");
            }
        }

        public string Ymd
        {
            get
            {
                return this.Date.ToString("yyyyMMdd");
            }
        }

        public bool IsHanbang
        {
            get
            {
                // Saup is parsed as an int and used as an index into modCommon.WKSREC, so "01"
                // reads element 1. A non-numeric Saup makes Convert.ToInt32 throw.
                return modCommon.WKSREC[Convert.ToInt32(this.Saup)].kSetup11 == "Y";
            }
        }

        public string JinryoDB
        {
            get
            {
                if (!this.IsHanbang)
                {
                    // Appends the Saup text to JinryoDir: with Saup "01", "01" is added to the
                    // end.
                    return modCommon.WSREC.JinryoDir + this.Saup;
                }
                return modCommon.WSREC.MisDir;
            }
        }
    }
}
