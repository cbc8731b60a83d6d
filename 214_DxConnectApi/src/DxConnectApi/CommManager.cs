/*
 * Decides whether the comm-manager check passes: the highway service must be installed and
 * running, then DigitalHighwayCommands is asked at most about once a day, with the timestamp and a
 * 1/0 flag kept in BlastASAP options records between calls. Text-message XML is passed straight to
 * the same command type.
 */
using DxConnectApi.DigitalHighway;
using System;
using System.Web;
using System.Windows.Forms;
using DxConnectApi.Data;
using Rallato.POAssist;
using Logger = BRIVINO.eServices.DigitalHighway.Logging.Logger;
using BRIVINO.eServices.DigitalHighway;
using Rallato.Common;
using Rallato.PORep.Misc;
using System.ServiceProcess;

namespace DxConnectApi
{
    public class CommManager : DigitalHighwayExtensionBase
    {
        public bool RequestCommManagerStatus()
        {
            bool status = false;

            try
            {
                DigitalHighwayCommands dhHighwayCommands = new DigitalHighwayCommands();

                status = IsDigitalHighwayInstalled();
                if (status)
                {
                    string category = "BlastASAP";
                    string item = "CommManagerCheck";
                    DateTime dtDefault = DateTime.MinValue;
                    DateTime sRunDate;
                    // A missing or unparsable stored timestamp becomes DateTime.MinValue, which is
                    // older than any one-day window and forces a fresh check.
                    if (!DateTime.TryParse(OptionsRecord.GetOptionsValue(category, item, dtDefault.ToString()), out sRunDate))
                        sRunDate = dtDefault;
                    // only check once a day to see if they have blast asap turned on
                    if (sRunDate < DateTime.Now.AddDays(-1))
                    {
                        status = dhHighwayCommands.GetCommManagerStatus();
                        if (status)
                        {
                            // Only a true result stamps the time, so a false result is asked for
                            // again on every call rather than cached for the day.
                            OptionsRecord.SetOptionsValue("BlastASAP", "CommManagerCheck", DateTime.Now.ToString());
                        }
                        OptionsRecord.SetOptionsValue("BlastASAP", "CommManagerStatus", status == true ? 1 : 0);
                    }
                    else
                    {
                        // The default 0 gives false when no flag has been saved yet.
                        status = OptionsRecord.GetOptionsValue("BlastASAP", "CommManagerStatus", 0) == 1 ? true : false;
                    }
                }
            }
            catch (ArgumentNullException)
            {
                // status keeps its last assigned value, so an exception thrown from
                // GetCommManagerStatus still returns the true set by the install check.
                MessageBox.Show("Your eCentral User Name and Password must be set up in eSync Settings before processing Communication Manager requests.",
                    "Communication Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return status;
        }
        //SMS
        public bool SendTextMessageThroughDigitalHighway(string xml, out string resp)
        {
            var dhHighwayCommands = new DigitalHighwayCommands();
            return dhHighwayCommands.SendBlastTextMessage(xml, out resp);
        }

    }
}
