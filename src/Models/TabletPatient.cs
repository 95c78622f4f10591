/*
 * One tablet record header with its list of images. The reader constructor leaves all column
 * mapping to SetProperties, and neither constructor sets TabletImages, so it stays null until it
 * is assigned.
 */
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace torteRio.Models
{
    public class TabletPatient
    {
        public long Auto { get; set; }

        public string Chart { get; set; } = "";

        public string Ymd { get; set; } = "";

        public string Kind { get; set; } = "";

        public string InUser { get; set; } = "";

        public string UpDate { get; set; } = "";

        public virtual List<TabletImage> TabletImages { get; set; }

        public TabletPatient()
        {
        }

        public TabletPatient(IDataReader dr)
        {
            this.SetProperties(dr);
        }
    }
}
