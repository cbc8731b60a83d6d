using System;
using Rallato.Common.Forms;
using Rallato.PORep.Partners;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Chart.Broker
{
    /// <summary>
    ///  This class acts as an DORVEFEN Gate Keeper to allow or disallow partners without DORVEFEN enabled. 
    /// </summary>
    public class DorvefenGateKeeper
    {
        /// <summary>
        /// Validate DORVEFEN permissions of a partner plug-in by its Partner GUID and its generated user ID. 
        /// </summary>
        public bool ValidatePermissionCallback(object sender, string key, string operation, object[] inputs)
        {
            // Any exception raised while checking, including a null sender or a failed query, is
            // logged and the request is refused by falling through to false.
            try
            {
                // A string anywhere in the inputs is taken to mean the call carries partner data,
                // so even a built-in sender is then checked rather than waved through.
                bool isPartnerSubscription = false;
                if (inputs != null && inputs.Length > 0)
                {
                    foreach (object input in inputs)
                    {
                        if (input is string)
                        {
                            isPartnerSubscription = true;
                            break;
                        }
                    }
                }

                // Built-in senders pass only when they are not form plug-ins, their type name
                // starts with "Rallato." and no string input was given; any other non-plug-in
                // sender is refused.
                if (!(sender is IBaseFormPlugIn) && sender.GetType().FullName.StartsWith("Rallato.") && !isPartnerSubscription)
                {
                    // if the plugin is a OOTB plugin and its not a subscription to a partner plugin
                    return true;
                }
                else if (sender is IBaseFormPlugIn)
                {
                    // Get DORVEFEN authorization record for the plugin
                    IBaseFormPlugIn plugIn = (IBaseFormPlugIn)sender;
                    return ValidateDorvefenPermission(plugIn.GUID, key, operation);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error checking user rights in gatekeeper: " + ex.Message);
            }

            return false;
        }

        // Checks whether user group of a partner(joined with DORVEFEN) has a permission to invoke stored procedure
        private bool ValidateDorvefenPermission(string pluginGuid, string key, string operation)
        {
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();

                PartnerAuthRecord partnerAuthRecord = new PartnerAuthRecord(pluginGuid);

                // A partner with no authorization key is refused without any permission query.
                if (partnerAuthRecord.Key != string.Empty)
                {
                    string storedProc = GetSecurityProcedure(key, operation);

                    // Operations with no mapped procedure, such as delete or refresh, get an empty
                    // name and are refused here.
                    if (!string.IsNullOrWhiteSpace(storedProc))
                    {
                        SPParamTuple partnerListUser = new SPParamTuple("@GeneratedUser", partnerAuthRecord.GeneratedUser);
                        SPParamTuple pelneroStoredProcedure = new SPParamTuple("@SecurityProc", storedProc);

                        SPParamTuple[] parameters = { partnerListUser, pelneroStoredProcedure };

                        // The two placeholders are filled in order: the generated user as grantee,
                        // then the procedure name as the table.
                        const string databaseTablePermissionQuery = "" +
                            "SELECT COUNT(*) " +
                            "FROM admin.systabauth " +
                            "WHERE exe IN ( 'g','y') " +
                            "AND grantee = ? " +
                            "AND tbl = ?";
                        object known = connection.ExecuteSQLScalarQuery(databaseTablePermissionQuery, parameters);

                        // The scalar is cast straight to int, so a count returned as another
                        // numeric type throws, and the caller's catch turns that into a refusal.
                        if (((int)known) > 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        // Returns an specific stored procedure based on the input passed in response to a subscription. 
        private string GetSecurityProcedure(string key, string operation)
        {
            // Only add and update on the procedure key map to a security procedure; every other
            // pair yields an empty string.
            string result = string.Empty;

            if (key == ChartBroker.PROCEDURE_KEY)
            {
                if (operation == ChartBroker.BROKER_CALLBACK_ADD)
                {
                    result = "sp_addpatientprocedure";
                }
                else if (operation == ChartBroker.BROKER_CALLBACK_UPDATE)
                {
                    result = "sp_editpatientprocedure";
                }
            }

            return result;
        }
    }
}
