using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>
    /// Which procedure details a treatment consent lists (chosen in the consent's procedure info
    /// dialog): one on/off app setting each, under the section ConsentProcInfo, all on by default.
    /// </summary>
    public class ConsentProcedureInfoOptions
    {
        /// <summary>The options, in the order of the keys below.</summary>
        public enum EProcInfoOption
        {
            EntryDate,
            Date,
            Visit,
            Provider,
            Fee,
            OtherFee,
            STPortion,
            PrimInsEst,
            SecondInsEst
        }

        private const string Section = "ConsentProcInfo";
        private static readonly string[] Keys = { "EntryDate", "ProcDate", "Visit", "Prov", "Fee", "OtherFee", "PatPortion", "PriDentInsEst", "SecDenInsEst" };
        private static ConsentProcedureInfoOptions _instance;

        public static ConsentProcedureInfoOptions TheInstance
        {
            get { return _instance ?? (_instance = new ConsentProcedureInfoOptions()); }
        }

        public bool IsInfoIncluded(EProcInfoOption option)
        {
            return IsInfoIncluded(Keys[(int)option]);
        }

        public bool IsInfoIncluded(string key)
        {
            return RegFuncs.GetAppSettingsInt(Section, key, 1) != 0;
        }

        public void SetOptionState(string key, bool included)
        {
            RegFuncs.WriteAppSettings(Section, key, included ? 1 : 0);
        }
    }
}
