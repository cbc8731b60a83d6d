using System;
using System.Linq;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using FamilyEdit.Data;
using FamilyEdit.Views;

namespace FamilyEdit
{
    /// <summary>
    /// This class encapsulates the family edit functionality, which is a one-page wizard as far as the user is concerned.
    /// </summary>
    public class FamilyEditWizard
    {
        /// <summary>
        /// Will handle all logic of Family edit. Will clease allocation is needed.
        /// </summary>
        public static void Launch(IntPtr parentHandle, int guarId)
        {
            // Keeping this permission code because this was changed from code in POAssist,
            // which will eventually get phased out. An alternative would be to add this
            // as an audit event, which would mitigate if it were changed here.
            // If it is decided to take this out later, then add an audit event.
            if (!Password.CheckRights(EPermission.EditFamilyRelations)) return;

            // Any exception from the connection, data loading or the view is written to the
            // console and swallowed, so FamFile.Exe is not launched when setup or the edit fails.
            try
            {
                var connection = new Manager().CreateConnection();
                var serverTime = ServerTime.Now;

                var daoRepository = new DaoRepository();
                ((IDaoRepository) daoRepository).CreateAllDataAccess(serverTime);
                // The unit of work shares the repository and the single server time captured
                // above, so every data access object in this edit is stamped with the same time.
                IFamilyEditUnitOfWork unitOfWork = new FamilyEditUnitOfWork(daoRepository, serverTime, connection);

                ((IFamilyEditUnitOfWork) unitOfWork).FillFamily1PatientInfoList(guarId);
                ((IDaoRepository) daoRepository).PatientInfoI.CreatePatientInfoDao(guarId);

                var familyEditMainView = new FamilyEditMainView();
                familyEditMainView.SetUnitOfWork(unitOfWork);
                // Blocks until the user closes the wizard; the unit of work lists read below hold
                // the edited families only after this returns.
                familyEditMainView.FamilyEditMainViewPresenter.Launch();

                // If new family is selected, the first family is used to calculate what member is selected
                var selectedPatid = familyEditMainView.FamilyEditMainViewPresenter.ShowNewFamilyOnExit
                    ? unitOfWork.Family1Mod.FirstOrDefault(x => x.IsHOH)?.Patid ?? 0
                    : unitOfWork.Family2Mod.FirstOrDefault(x => x.IsHOH)?.Patid ?? 0;

                // A zero patid means no head of household was found, so FamFile.Exe opens with no
                // argument rather than "/ID0"; for patid 1234 the argument is "/ID1234".
                var argString = selectedPatid == 0 ? string.Empty : $"/ID{selectedPatid}";
                RallatoLauncherFuncs.LaunchPelneroApp("FamFile.Exe", argString);
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E] Exception running FamilyEditiWizard: " + ex.Message);
            }
        }
    }
}
