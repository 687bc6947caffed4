using DataAccess;

namespace BusinessRules
{
    /// <summary>
    /// Accounts (the Account table)
    /// </summary>
    public class Account
    {
        /// <returns>the AcActId of the account ('#ACACTCASH' for cash), empty when there is none</returns>
        public string getAcActIdByID(string acMastId)
        {
            object acActId = new DataBase().executeScalar(null, "SELECT AcActId FROM Account WHERE AcMastId = @p0", acMastId);
            return acActId == null ? string.Empty : acActId.ToString();
        }
    }
}
