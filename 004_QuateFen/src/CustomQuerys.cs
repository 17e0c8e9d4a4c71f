/*
 * Collects query results in one shared static DataSet and combines the first two into a single
 * table. AddTable appends each result in call order. GetDataTable aligns the second table's column
 * names with the first, merges its rows into the first and adds difference columns. DeleteDataSet
 * empties the set for the next round, and Count reports the row total from the last GetDataTable
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DevExpress.XtraPivotGrid;
using System.Collections;


namespace QuateFen
{
    public static class CustomQuerys
    {
	
        static DataSet ds=new  DataSet();

        public static void Init()
        {
        }
	static int RowCount;
	
        public static void AddTable(string TableName, string Query)
        {
            RallanoCon.Query = Query;
            // TableName is not applied to the query result.
            DataTable dataTable = RallanoCon.GetDataTable();
            ds.Tables.Add(dataTable);
        }

        public static DataTable GetDataTable()
        {
            // Renaming lets Merge put the second table's values into the first table's existing
            // date and key columns instead of adding separate ones.
            if (ds.Tables[1].Columns.Contains("RKO_BUCHDAT"))
            {
                ds.Tables[1].Columns["RKO_BUCHDAT"].ColumnName = "BLO_DATUM";
            }
            if (ds.Tables[1].Columns.Contains("RPZ_AAKKEY"))
            {
                ds.Tables[1].Columns["RPZ_AAKKEY"].ColumnName = "AAKKEY";
            }

			// A second call without DeleteDataSet finds the tables merged already.
			if (!ds.Tables[0].Columns.Contains("Differenz Betrag"))
			{
				ds.Tables[0].Merge(ds.Tables[1]);
		
				// ISNULL treats a missing amount as 0, so Faktur Betrag 100 with no Lohn Betrag
				// gives 100 rather than null.
				ds.Tables[0].Columns.Add(new DataColumn("Differenz Betrag", typeof(decimal), "ISNULL([Faktur Betrag],0) - ISNULL([Lohn Betrag],0)"));
				ds.Tables[0].Columns.Add(new DataColumn("Differenz Stunden", typeof(decimal), "ISNULL([Faktur Stunden],0) - ISNULL([Lohn Stunden],0)"));
			}
			
			// Count stays 0 until this line has run once.
			RowCount = ds.Tables[0].Rows.Count;

			return ds.Tables[0];
            

        }

        public static int Count
        {
            get
            {
                return RowCount;
            }
        }

        public static void DeleteDataSet()
        {
            

            ds.Clear();
            ds.Relations.Clear();
            if (ds.Tables.Count > 0)
            {
                // Index 1 is removed first so that index 0 still points at the first table.
                ds.Tables.Remove(ds.Tables[1]);
                ds.Tables.Remove(ds.Tables[0]);
            }
            
        }

        public static ArrayList DataSetToArrayList(int ColumnIndex, DataTable dataTable)
        {
            ArrayList arrayList = new ArrayList();

            foreach (DataRow dr in dataTable.Rows)
            {
                arrayList.Add(dr[ColumnIndex]);
            }
            return arrayList;
        }
    }
}
