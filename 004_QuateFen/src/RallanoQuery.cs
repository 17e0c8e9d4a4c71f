/*
 * Loads the pivot query definitions and their field definitions into two public static tables,
 * replacing both on each ReadQuerys call. Both results carry Query_ID, so each field row can be
 * matched to its query.
 */
using System.Data;

namespace QuateFen
{
    public static class RallanoQuery
    {
        public static DataTable dtQuery = new DataTable();
        public static DataTable dtField = new DataTable();
        public static void ReadQuerys(string knd = "LF")
        {
            // Query is assigned right before each GetDataTable call, because that call takes no
            // query argument.
            RallanoCon.Query = "SELECT PUB.PIV_QUERY.Query_ID," +
                                  " PUB.PIV_QUERY.Typ," +
                                  " PUB.PIV_QUERY.SQL_Query," +
                                  " PUB.PIV_QUERY.Ansicht," +
                                  " PUB.PIV_QUERY.Benutzerliste," +
                                  " PUB.PIV_QUERY.KzAuslieferung," +
                                  " PUB.PIV_QUERY.AENBEN " +
                              " FROM PUB.PIV_QUERY " +
                              " ORDER BY PUB.PIV_QUERY.AnzReihenfolge";

            dtQuery = RallanoCon.GetDataTable();
            

            // Fields are sorted by Query_ID, so all fields of one query come out together.
            RallanoCon.Query = "SELECT PUB.PIV_Fields.Query_ID," +
                                  " PUB.PIV_Fields.Positionierung," +
                                  " PUB.PIV_Fields.PosIndex," +
                                  " PUB.PIV_Fields.Caption," +
                                  " PUB.PIV_Fields.Name," +
                                  " PUB.PIV_Fields.Feldname," +
                                  " PUB.PIV_Fields.Gruppierung " +
                              " FROM PUB.PIV_Fields " +
                              " ORDER BY PUB.PIV_Fields.Query_ID";
            
            dtField = RallanoCon.GetDataTable();

           
        }
    }
}
