namespace DataAccess
{
    /// <summary>
    /// Locations and sections (the Loc table)
    /// </summary>
    public class LocDB
    {
        /// <returns>the BrPfix of the Loc row, empty when there is none</returns>
        public string getBrPfix(string locId)
        {
            object brPfix = new DataBase().executeScalar(null, "SELECT BrPfix FROM Loc WHERE LocId = @p0", locId);
            return brPfix == null ? string.Empty : brPfix.ToString();
        }
    }
}
