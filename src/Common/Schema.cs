/*
 * Builds the shared tables as new, unattached DataTables, each keyed on its id column, which
 * UpdateDataset uses to find the row to update or delete. Every column goes through addColumn,
 * which resolves the type from its name, sets whether nulls are allowed and sets a default only
 * when one is given.
 */
using System.Data;

namespace Common
{
    /// <summary>
    /// The tables that Consign shares with the other modules. Each method builds a new, unattached
    /// DataTable keyed by its ID column, like Consign.DS.Schema.
    /// </summary>
    public class Schema
    {
        #region Methods
        /// <summary>
        /// TrackUpdate fills every column except LogDesc, the only nullable one here; Entry holds
        /// the EntryEnum value 1, 2 or 3 as a short.
        /// </summary>
        public DataTable logmast()
        {
            DataTable DT = new DataTable("LogMast");
            addColumn(DT, "LogMastId", "System.String", false, null);
            addColumn(DT, "TblName", "System.String", false, string.Empty);
            addColumn(DT, "RecId", "System.String", false, string.Empty);
            addColumn(DT, "Entry", "System.Int16", false, 0);
            addColumn(DT, "LogDt", "System.DateTime", false, null);
            addColumn(DT, "LogDesc", "System.String", true, null);
            DT.PrimaryKey = new DataColumn[] { DT.Columns["LogMastId"] };
            return DT;
        }

        public DataTable allMast()
        {
            DataTable DT = new DataTable("AllMast");
            addColumn(DT, "AllMastId", "System.String", false, null);
            // R is the logical delete flag that FillDeleteFlag sets to 1.
            addColumn(DT, "R", "System.Int16", false, 0);
            addColumn(DT, "T", "System.Int16", false, 0);
            addColumn(DT, "SlNo", "System.Int32", false, 0);
            // LocID, EDt, PhID and MID have no default and refuse null, so a new row must get them
            // before it is added to the table, or Rows.Add throws.
            addColumn(DT, "LocID", "System.String", false, null);
            addColumn(DT, "EDt", "System.DateTime", false, null);
            addColumn(DT, "PhID", "System.String", false, null);
            addColumn(DT, "MID", "System.String", false, null);
            // TNo defaults to empty, which is exactly the case prepareDsForUpdation fills with the
            // TNo of the save.
            addColumn(DT, "TNo", "System.String", false, string.Empty);
            addColumn(DT, "Name", "System.String", false, string.Empty);
            addColumn(DT, "NameK", "System.String", false, string.Empty);
            addColumn(DT, "Pfix", "System.String", false, string.Empty);
            addColumn(DT, "AllParentId", "System.String", true, null);
            addColumn(DT, "AllActId", "System.String", true, null);
            addColumn(DT, "AllSuperId", "System.String", true, null);
            addColumn(DT, "EntityId", "System.String", true, null);
            addColumn(DT, "NoMastId", "System.String", true, null);
            addColumn(DT, "EntityType", "System.String", true, null);
            addColumn(DT, "SecId", "System.String", true, null);
            addColumn(DT, "AllGrpCode", "System.String", true, null);
            addColumn(DT, "Remarks", "System.String", false, string.Empty);
            addColumn(DT, "Type", "System.Int16", false, 0);
            DT.PrimaryKey = new DataColumn[] { DT.Columns["AllMastId"] };
            return DT;
        }

        public DataTable billTypeSet()
        {
            DataTable DT = new DataTable("BillTypeSet");
            addColumn(DT, "BillTypeSetId", "System.String", false, null);
            addColumn(DT, "AllMastId", "System.String", true, null);
            addColumn(DT, "R", "System.Int16", false, 0);
            addColumn(DT, "AcmastId", "System.String", true, null);
            addColumn(DT, "IsPrg", "System.Int16", false, 0);
            addColumn(DT, "AllowanySec", "System.Int16", false, 0);
            DT.PrimaryKey = new DataColumn[] { DT.Columns["BillTypeSetId"] };
            return DT;
        }

        public DataTable termMast()
        {
            DataTable DT = new DataTable("TermMast");
            addColumn(DT, "TermMastId", "System.String", false, null);
            addColumn(DT, "AllMastId", "System.String", true, null);
            addColumn(DT, "Slno", "System.Int32", false, 0);
            addColumn(DT, "AdjOrder", "System.Int32", false, 0);
            DT.PrimaryKey = new DataColumn[] { DT.Columns["TermMastId"] };
            return DT;
        }
        #endregion

        #region Private helper methods
        private void addColumn(DataTable DT, string name, string typeName, bool allowDBNull, object defaultValue)
        {
            DataColumn DC = new DataColumn(name);
            // Type.GetType resolves these core type names without an assembly name.
            DC.DataType = System.Type.GetType(typeName);
            DC.AllowDBNull = allowDBNull;
            // A null default leaves the column without one, so a non-nullable column then has to
            // be set by hand; zero and the empty string count as real defaults.
            if (defaultValue != null)
                DC.DefaultValue = defaultValue;
            DT.Columns.Add(DC);
        }
        #endregion
    }
}
