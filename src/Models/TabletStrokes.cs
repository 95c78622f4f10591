/*
 * Stores and reads stroke buffers in the tablet_strokes table of the "emr" database, opening a new
 * Maria connection for each call. Each row links a byte buffer to an id and a sequence number
 * ts_dup. Save asks GetNextDup for that number before inserting, so rows for one id are numbered
 * 1, 2, 3. GetStrokes returns the current member's rows in that order.
 */
using System.CodeDom;
using System.Data;

using ConvenientLib.Common;
using ConvenientLib.Common.Sqls;

using MySql.Data.MySqlClient;

namespace torteRio.Models
{
	public class TabletStrokes
    {
		public long Auto { get; set; } 
		public long Tiauto { get; set; } 
		public string Id { get; set; }
		public int Dup { get; set; }
		public byte[] Strokes { get; set; }


		public TabletStrokes(IDataReader dr)
		{
			this.SetProperties(dr);
		}

		public void Save(byte[] strokesBuffer)
		{
			// For example, if this id's highest ts_dup is 2, Dup becomes 3.
			Dup = GetNextDup();
			var q = $@"
INSERT INTO tablet_strokes(ts_id, ts_strokes, ts_dup)
VALUES ('{MySqlHelper.EscapeString(Id ?? "")}', ?, {Dup})";

			using (torteRio.Connection.Maria maria = new torteRio.Connection.Maria("emr"))
			{
				// The buffer is bound to the ? placeholder rather than written into the SQL text.
				maria.Execute(q, strokesBuffer);
			}
		}

		public TabletStrokes(string id)
		{
			Id = id;
		}

		static public System.Collections.ObjectModel.ObservableCollection<TabletStrokes> GetStrokes()
		{
			var objList = new System.Collections.ObjectModel.ObservableCollection<TabletStrokes>();

			string query = $@"
SELECT ts_auto, ts_strokes FROM tablet_strokes
WHERE ts_id= '{MySqlHelper.EscapeString(Global.Member?.Id ?? "z")}'
ORDER BY ts_dup ";

			using (torteRio.Connection.Maria maria = new torteRio.Connection.Maria("emr"))
			{
				using (var rdr = maria.GetReader(query))
				{
					while (rdr.Read())
					{
                        objList.Add(new TabletStrokes(rdr));
                    }
                }
			}

			return objList;
		}

		/// <summary>
		/// Removes the row whose key is the argument, not this instance's Auto.
		/// </summary>
		internal void Delete(long auto)
		{
			var q = $@"
DELETE FROM tablet_strokes WHERE ts_auto = {auto}; ";
			using (torteRio.Connection.Maria maria = new torteRio.Connection.Maria("emr"))
			{
				maria.Execute(q);
			}
		}

		public int GetNextDup()
		{
			var q = $@"
SELECT CAST(IFNULL(MAX(ts_dup), 0) + 1 AS INTEGER) nextdup FROM tablet_strokes
WHERE ts_id= '{MySqlHelper.EscapeString(Id ?? "")}'
ORDER BY ts_dup ";
			using (torteRio.Connection.Maria maria = new torteRio.Connection.Maria("emr"))
			{
				using (var rdr = maria.GetReader(q))
				{
					if (rdr.Read())
					{
						return rdr.GetInt32("nextdup");
					}
					else
					{
						return 1;
					}
				}
			}
		}
	}
}
