/*
 * Copies into targetRow each value whose column name also exists in sourceRow. Target columns
 * missing from the source keep their values, and differing column counts only call Log.Warn.
 */
using System.Data;

namespace Bite.Extensions
{
    public static class DataRowExtensions
    {
        public static void CopyFrom(this DataRow targetRow, DataRow sourceRow)
        {
            if (targetRow.Table.Columns.Count != sourceRow.Table.Columns.Count)
                Diagnostics.Log.Warn("DataRow.CopyFrom detected differences between source and target, beware...");

            foreach (DataColumn c in targetRow.Table.Columns)
            {
                if (sourceRow.Table.Columns.Contains(c.ColumnName))
                    targetRow[c.ColumnName] = sourceRow[c.ColumnName];
            }
        }	
    }
}
