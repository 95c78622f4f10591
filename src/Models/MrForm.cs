/*
 * Exposes a code, a name and a form code to the UI through BaseViewModel change notifications,
 * loaded either via SetProperties from a reader or from the mrf_code and mrf_name columns of a
 * DataRow.
 */
using System.Data;

using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;

using torteRio.ViewModels;

namespace torteRio.Models {
    /// <summary>
    /// MR 기록지 폼 양식코드
    /// </summary>
    public class MrForm : BaseViewModel {
        /// <summary>
        /// 진료과 코드
        /// </summary>
        public string Code { 
            get => code;
            set {
                // Returning early on an equal value avoids a redundant PropertyChanged; the static
                // string.Equals compares ordinally and accepts null on either side.
                if (string.Equals(this.code, value)) {
                    return;
                }

                this.code = value;
                this.OnPropertyChanged(nameof(Code));
            }
        }
        /// <summary>
        /// Backing fields start as empty strings, so a new instance reads empty rather than null.
        /// </summary>
        string code = "";
        
        /// <summary>
        /// 진료과 이름
        /// </summary>
        public string Name {
            get => name;
            set {
                if (string.Equals(this.name, value)) {
                    return;
                }

                this.name = value;
                this.OnPropertyChanged(nameof(Name));
            }
        }
        string name = "";

        /// <summary>
        /// 폼 양식 코드
        /// </summary>
        public string CodeOfForm {
            get => codeOfForm;
            set {
                if (string.Equals(this.codeOfForm, value)) {
                    return;
                }

                this.codeOfForm = value;
                this.OnPropertyChanged(nameof(CodeOfForm));
            }
        }
        string codeOfForm = "";
        
        public MrForm() { }

        public MrForm(IDataReader dr) {
            this.SetProperties(dr);
        }

        public MrForm(DataRow dr) {
            // A DBNull value is not a string, so as yields null and ?? stores an empty string;
            // CodeOfForm is not read here and stays empty.
            this.Code = dr["mrf_code"] as string ?? "";
            this.Name = dr["mrf_name"] as string ?? "";
        }
    }
}
