/*
 * Holds one patient row as a bindable view model whose setters skip unchanged values and otherwise
 * raise change notification. Two constructors build it from an IDataReader or a DataRow and pick
 * columns by the PatientSearch value. The reader constructor runs SetProperties first and then
 * overrides fields per case. The row constructor reads only named columns and turns database nulls
 * into empty strings. Age comes from a column, from Birthday through GetAgeByBirthday, or from the
 * first three characters of jd_nai. Clear resets the writable properties through reflection.
 */
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;
using pelnodexModCommon;
using torteRio.ViewModels;
using System;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace torteRio.Models
{
    /// <summary>
    /// Deriving from BaseViewModel lets each setter raise OnPropertyChanged with its own property
    /// name.
    /// </summary>
    public class Patient : BaseViewModel
    {
        private string _bo;

        private string _chart;

        private string _suname;

        private string _sex;

        private string _age;

        private string _birthday;

        private string _yuhyung;

        private string _jinchal;

        private string _tel;

        private string _hpTel;

        private string _lymd;

        private string _ibymd;

        private string _bsCode;

        private string _jabo;

        private bool _isFirstchartExists;

        private bool _isProgressExists;

        /// <summary>
        /// Every string setter here follows one pattern: string.Equals skips an assignment equal to
        /// the current value, so it raises no notification; otherwise the field is stored and the
        /// property's name is raised.
        /// </summary>
        public string Bo
        {
            get
            {
                return this._bo;
            }
            set
            {
                if (string.Equals(this._bo, value))
                {
                    return;
                }
                this._bo = value;
                base.OnPropertyChanged("Bo");
            }
        }

        public string Chart
        {
            get
            {
                return this._chart;
            }
            set
            {
                if (string.Equals(this._chart, value))
                {
                    return;
                }
                this._chart = value;
                base.OnPropertyChanged("Chart");
            }
        }

        public string Suname
        {
            get
            {
                return this._suname;
            }
            set
            {
                if (string.Equals(this._suname, value))
                {
                    return;
                }
                this._suname = value;
                base.OnPropertyChanged("Suname");
            }
        }

        public string Sex
        {
            get
            {
                return this._sex;
            }
            set
            {
                if (string.Equals(this._sex, value))
                {
                    return;
                }
                this._sex = value;
                base.OnPropertyChanged("Sex");
            }
        }

        public string Age
        {
            get
            {
                return this._age;
            }
            set
            {
                if (string.Equals(this._age, value))
                {
                    return;
                }
                this._age = value;
                base.OnPropertyChanged("Age");
            }
        }

        public string Birthday
        {
            get
            {
                return this._birthday;
            }
            set
            {
                if (string.Equals(this._birthday, value))
                {
                    return;
                }
                this._birthday = value;
                base.OnPropertyChanged("Birthday");
            }
        }

        public string Yuhyung
        {
            get
            {
                return this._yuhyung;
            }
            set
            {
                if (string.Equals(this._yuhyung, value))
                {
                    return;
                }
                this._yuhyung = value;
                base.OnPropertyChanged("Yuhyung");
            }
        }

        public string Jinchal
        {
            get
            {
                return this._jinchal;
            }
            set
            {
                if (string.Equals(this._jinchal, value))
                {
                    return;
                }
                this._jinchal = value;
                base.OnPropertyChanged("Jinchal");
            }
        }

        public string Tel
        {
            get
            {
                return this._tel;
            }
            set
            {
                if (string.Equals(this._tel, value))
                {
                    return;
                }
                this._tel = value;
                base.OnPropertyChanged("Tel");
            }
        }

        public string HpTel
        {
            get
            {
                return this._hpTel;
            }
            set
            {
                if (string.Equals(this._hpTel, value))
                {
                    return;
                }
                this._hpTel = value;
                base.OnPropertyChanged("HpTel");
            }
        }

        public string LYmd
        {
            get
            {
                return this._lymd;
            }
            set
            {
                if (string.Equals(this._lymd, value))
                {
                    return;
                }
                this._lymd = value;
                base.OnPropertyChanged("LYmd");
            }
        }

        public string IbYmd
        {
            get
            {
                return this._ibymd;
            }
            set
            {
                if (string.Equals(this._ibymd, value))
                {
                    return;
                }
                this._ibymd = value;
                base.OnPropertyChanged("IbYmd");
            }
        }

        public string BsCode
        {
            get
            {
                return this._bsCode;
            }
            set
            {
                if (string.Equals(this._bsCode, value))
                {
                    return;
                }
                this._bsCode = value;
                base.OnPropertyChanged("BsCode");
            }
        }

        public string Jabo
        {
            get
            {
                return this._jabo;
            }
            // IsCollabo has no field of its own and is computed from Jabo, so this setter raises
            // IsCollabo as well, letting bindings on it refresh whenever Jabo changes.
            set
            {
                if (string.Equals(this._jabo, value))
                {
                    return;
                }
                this._jabo = value;
                base.OnPropertyChanged("IsCollabo");
                base.OnPropertyChanged("Jabo");
            }
        }

        /// <summary>
        /// True only when Jabo is exactly "4"; null or any other text gives false.
        /// </summary>
        public bool IsCollabo
        {
            get
            {
                return this.Jabo == "4";
            }
        }

        public bool IsFirstchartExists
        {
            get
            {
                return this._isFirstchartExists;
            }
            set
            {
                if (this._isFirstchartExists == value)
                {
                    return;
                }
                this._isFirstchartExists = value;
                base.OnPropertyChanged("IsFirstchartExists");
            }
        }

        public bool IsProgressExists
        {
            get
            {
                return this._isProgressExists;
            }
            set
            {
                if (this._isProgressExists == value)
                {
                    return;
                }
                this._isProgressExists = value;
                base.OnPropertyChanged("IsProgressExists");
            }
        }

        public Patient()
        {
        }
        /// <summary>
        /// Sets Chart through its setter and leaves every other property at its default: null
        /// strings and false flags.
        /// </summary>
        public Patient(string chart) : this()
        {
            this.Chart = chart;
        }

        /// <summary>
        /// Walks every public property that reflection finds on the runtime type and sets each
        /// writable one to null; for the bool properties, reflection turns null into false.
        /// Read-only IsCollabo fails CanWrite and is skipped. The values go through the setters, so
        /// each property that actually changes raises its notification.
        /// </summary>
        public void Clear()
        {
            PropertyInfo[] properties = base.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo propertyInfo = properties[i];
                if (propertyInfo.CanWrite)
                {
                    propertyInfo.SetValue(this, null);
                }
            }
        }

        /// <summary>
        /// SetProperties runs first, and the assignments in each case then overwrite what it set.
        /// No case assigns Birthday, so the cases that compute Age from Birthday depend on that
        /// call having filled it.
        /// </summary>
        public Patient(IDataReader dr, PatientSearch search) : this()
        {
            this.SetProperties(dr);
            switch (search)
            {
                // Takes the age as stored in jr_age rather than computing it.
                case PatientSearch.완료:
                    {
                        this.Age = dr.Get("jr_age").ToString();
                        return;
                    }
                case PatientSearch.전체:
                    {
                        this.Age = this.GetAgeByBirthday(this.Birthday).ToString();
                        return;
                    }
                // Reads chart, name and sex from the wj_ columns and the other fields from their
                // own columns; the Age computation needs only Birthday, which is already set.
                case PatientSearch.입원:
                    {
                        this.Chart = dr.Get<string>("wj_chart");
                        this.Suname = dr.Get<string>("wj_suname");
                        this.Sex = dr.Get<string>("wj_sex");
                        this.Age = this.GetAgeByBirthday(this.Birthday).ToString();
                        this.Yuhyung = dr.Get<string>("ch_yuhyung");
                        this.Jinchal = dr.Get<string>("jinchal");
                        this.BsCode = dr.Get<string>("bscode");
                        this.IbYmd = dr.Get<string>("it_ibymd");
                        this.Jabo = dr.Get<string>("ch_jabo");
                        return;
                    }
                default:
                    {
                        // "as string" turns a DBNull or any non-string value into null, so Bo can
                        // end up null here.
                        this.Bo = dr["jd_boryu"] as string;
                        // Only the first three characters of jd_nai are parsed: a value starting
                        // with "045" gives 45. If those three are not an integer, TryParse leaves
                        // age at 0 and Age becomes "0". Substring throws when the text is shorter
                        // than three characters.
                        int.TryParse(dr.Get<string>("jd_nai").Substring(0, 3), out int age);
                        this.Age = age.ToString();
                        return;
                    }
            }
        }

        /// <summary>
        /// Formats the current local date as an eight-character yyyyMMdd string and passes it, with
        /// the birthday string, to modCommon.AgeCalculate2, returning that int.
        /// </summary>
        private int GetAgeByBirthday(string birthday)
        {
            return modCommon.AgeCalculate2(string.Format("{0:yyyyMMdd}", DateTime.Now), birthday);
        }

        /// <summary>
        /// Birthday, Tel and HpTel are filled before the switch for every search value, and
        /// Birthday must come first because the 전체 case derives Age from it. There is no
        /// SetProperties call here, so only the named columns are read: LYmd, IbYmd, BsCode and
        /// Jabo stay null, and Bo is set only in the default case.
        /// </summary>
        public Patient(DataRow dr, PatientSearch search) : this()
        {
            // A database null is DBNull, which "as string" turns into null, so the ?? fallback
            // gives an empty string.
            this.Birthday = dr["wj_birthday"] as string ?? "";
            this.Tel = dr["wj_tel"] as string ?? "";
            this.HpTel = dr["wj_hptel"] as string ?? "";
            switch (search)
            {
                case PatientSearch.완료:
                    {
                        this.Chart = dr["jr_chart"] as string ?? "";
                        this.Suname = dr["jr_suname"] as string ?? "";
                        this.Sex = dr["jr_sex"] as string ?? "";
                        // ToString turns a numeric column value into its text form, and a DBNull
                        // into an empty string.
                        this.Age = dr["jr_age"].ToString();
                        this.Yuhyung = dr["jr_yuhyung"] as string ?? "";
                        this.Jinchal = dr["jr_jinchal"] as string ?? "";
                        return;
                    }
                // The name fields come from wj_ columns, but Yuhyung comes from bh_yuhyung; Age is
                // computed from the birthday read above the switch.
                case PatientSearch.전체:
                    {
                        this.Chart = dr.Get<string>("wj_chart");
                        this.Suname = dr.Get<string>("wj_suname");
                        this.Sex = dr.Get<string>("wj_sex");
                        this.Age = this.GetAgeByBirthday(this.Birthday).ToString();
                        this.Yuhyung = dr.Get<string>("bh_yuhyung");
                        this.Jinchal = dr.Get<string>("wj_jinchal");
                        return;
                    }
                // Reads every field from jd_ columns with an empty-string fallback; the age keeps
                // only the first three characters, as in the reader constructor.
                default:
                    {
                        this.Bo = dr["jd_boryu"] as string ?? "";
                        this.Chart = dr["jd_chart"] as string ?? "";
                        this.Suname = dr["jd_suname"] as string ?? "";
                        this.Sex = dr["jd_sex"] as string ?? "";
                        int.TryParse(((string)dr["jd_nai"] ?? "").Substring(0, 3), out int age);
                        this.Age = age.ToString();
                        this.Yuhyung = dr["jd_yuhyung"] as string ?? "";
                        this.Jinchal = dr["jd_jinchal"] as string ?? "";
                        return;
                    }
            }
        }
    }
}
