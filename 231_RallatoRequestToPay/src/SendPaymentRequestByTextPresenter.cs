/*
 * Turns the use case's model into the text-to-pay dialog's view model and hands it to the window.
 * The guarantor's family portion seeds both the initial and the editable payment amount, and the
 * guarantor's mobile number seeds the number to text. Family members are flattened into phone
 * records behind a placeholder entry.
 */
using Rallato.Common;
using Rallato.POAssist;
using Rallato.RequestToPay.Entities;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.RequestToPay
{
    public class SendPaymentRequestByTextPresenter
    {
        private readonly ISendPaymentRequestByTextWindow view;
        private readonly ICommandFactory commandFactory;
        public SendPaymentRequestByTextPresenter(ISendPaymentRequestByTextWindow view,
            ICommandFactory commandFactory)
        {
            this.view = view;
            this.commandFactory = commandFactory;
        }

        public void Present(SendPaymentRequestByTextModel model)
        {
            var viewModel = BuildViewModel(model);

            view.View(viewModel);
        }

        private SendPaymentRequestByTextViewModel BuildViewModel(SendPaymentRequestByTextModel model)
        {
            // DataId must be a RequestToPayDataId, which is what SendPaymentRequestByTextUseCase
            // builds; the PatientId read below depends on it.
            var requestDataId = model.DataId as RequestToPayDataId;
            return new SendPaymentRequestByTextViewModel(view, commandFactory)
            {
                GuarantorId = requestDataId.PatientId,
                GuarantorName = model.GuarantorName,
                GuarantorFamilyPortion = model.GuarantorFamilyPortion,
                InitialPaymentAmount = model.GuarantorFamilyPortion,
                PaymentAmount = model.GuarantorFamilyPortion,
                MobilePhoneNumber = model.MobilePhoneNumber,
                PhoneNumberToSendTextTo = model.MobilePhoneNumber,
                HomePhoneNumber = model.HomePhoneNumber,
                WorkPhoneNumber = model.WorkPhoneNumber,
                OtherPhoneNumber = model.OtherPhoneNumber,
                FamilyList = BuildFamilyPhoneList(model.FamilyList),
                DataId = requestDataId
            };
        }
        /// <summary>
        /// Maps each family Patient to its name, id and four phone numbers, keeping the order of
        /// the input sequence.
        /// </summary>
        private List<PatientPhones> BuildFamilyPhoneList(IEnumerable<Patient> familyList)
        {
            var list= familyList.Select(patient => new PatientPhones()
            {
                Name = patient.Name_FML,
                Id = patient.PatientId,
                HomePhoneNumber = patient.HomePhone,
                MobilePhoneNumber = patient.MobilePhone,
                OtherPhoneNumber = patient.OtherPhone,
                WorkPhoneNumber = patient.WorkPhone
            }).ToList();
            // Inserted at index 0 so the list opens on a prompt entry; only its Name is set, so it
            // carries no phone numbers.
            list.Insert(0, new PatientPhones { Name = "<Select from Patient>" });
            return list;
        }
    }
}
