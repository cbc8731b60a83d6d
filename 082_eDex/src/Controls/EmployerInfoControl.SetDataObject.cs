using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.DataRecords;

namespace eDex.Controls
{
    public partial class EmployerInfoControl
    {
        /// <summary>
        /// Shows the employer (read again from the database), its phones, address, note, the
        /// patients it employs and the insurance plans linked to it.
        /// </summary>
        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            if (HasSelection(dataItem) && !forceupdate)
            {
                return true;
            }
            if (!isType(dataItem))
            {
                return false;
            }

            ((PelneroEmployer)dataItem).Load((int)dataItem.DBID);
            ClearData();
            _data = dataItem;
            _filter = filter;
            EmployerName.Text = dataItem.Name;
            foreach (IPhoneDisplayable phone in dataItem.PhoneNumbers)
            {
                phoneNumbersLB.Items.Add(phone.PhoneType + ": " + phone.Number);
            }
            if (dataItem.Address.Street1 != "")
                AddressLB.Items.Add(dataItem.Address.Street1);
            if (dataItem.Address.Street2 != "")
                AddressLB.Items.Add(dataItem.Address.Street2);
            if (dataItem.Address.City != "")
                AddressLB.Items.Add(dataItem.Address.CityStateZip());
            EmployerImageBox.Image = imgList.Images[GetCategory().ImageIndex];

            CustomNotes.SetSource(ENoteSource.Employer, (int)dataItem.DBID);
            EmployedPatientsLB.SetData(LoadEmployedPatientList(), FindCatByPatientStatus(Rallato.Common.Patient.EPatientStatus.Patient));
            linkedInsuranceLB.SetData(LoadInsuranceList(), _filter.CategoryById((int)ContactCategory.WellknownCategories.Insurance));
            return true;
        }
    }
}
