using System;
using System.Linq;
using Brivino.Pos.Entities;
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Pelnero.DataAccess.Faircom.Tests
{
    /// <summary>
    /// Every test writes its own rows into the stand-in database (db/setup.sh), in an id range of
    /// its own (9240xx), and removes them again.
    /// </summary>
    public class FaircomDaoTests : IDisposable
    {
        const int Guarantor = 924001, Child = 924002;

        static int Execute(string sql, params object[] args)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLNonQuery(sql, args.Select((a, i) => new SPParamTuple("p" + i, a)).ToArray());
        }

        public FaircomDaoTests()
        {
            Dispose();
            Execute("INSERT INTO admin.address (addrid, street1, city, state, zipcode, phone) VALUES (924001, '1 Main St', 'Springfield', 'IL', '62701', '217-555-0101')");
            Execute("INSERT INTO admin.patient (patid, guarid, isguar, lastname, firstname, mi, addrid, provid1, patguid) VALUES (?, ?, true, 'Ames', 'Ada', 'B', 924001, 'DR1', 'guid-924001')", Guarantor, Guarantor);
            Execute("INSERT INTO admin.patient (patid, guarid, isguar, lastname, firstname, mi, addrid, provid1, patguid) VALUES (?, ?, false, 'Ames', 'Ben', '', 924001, 'DR2', 'guid-924002')", Child, Guarantor);
            Execute("INSERT INTO admin.v_patient (patient_id, patient_guid, zipcode) VALUES (?, 'guid-924001', '62701')", Guarantor);
        }

        public void Dispose()
        {
            Execute("DELETE FROM admin.patient WHERE patid BETWEEN 924000 AND 924099");
            Execute("DELETE FROM admin.address WHERE addrid = 924001");
            Execute("DELETE FROM admin.v_patient WHERE patient_id BETWEEN 924000 AND 924099");
            Execute("DELETE FROM admin.pmtagree WHERE guarid = ?", Guarantor);
            Execute("DELETE FROM admin.creditcardtokens WHERE guarid = ?", Guarantor);
            Execute("DELETE FROM admin.proccode WHERE adacode = 'D9240'");
            Execute("DELETE FROM admin.fulldef WHERE deftype = 16 AND defid = 240");
            Execute("DELETE FROM admin.reqclaimattach WHERE adacode = 'D9240'");
            Execute("DELETE FROM admin.rsc WHERE rscid = 'DR1'");
            Execute("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'");
        }

        [Fact]
        public void PatientsAndTheirFamilyAreRead()
        {
            var dao = new PatientDao();
            PatientData child = dao.GetGuarantorData(new DorroRixDataId { PatientId = Child });
            Assert.Equal(Guarantor, child.PatientId);
            Assert.Equal("Ames, Ada B. ", child.GuarantorName);
            Assert.Equal("62701", child.ZipCode);
            Assert.Equal(Child, dao.GetPatientId("guid-924002"));
            Assert.Equal("guid-924001", dao.GetPatientGuid(Guarantor));
            Assert.Equal("DR2", dao.GetGuarantorProvider(new DorroRixDataId { PatientId = Child }));

            var records = new PatientRecordDao();
            Assert.Equal(2, records.LoadFamily(Guarantor).Count);
            Assert.Equal("DR1", records.GetPatientPrimaryProvider(Guarantor));

            Assert.Equal("Invalid record Id", Assert.Throws<DatabaseException>(() => dao.GetPatientData(new RequestToPayDataId())).Message);
            Assert.Equal("Invalid patient Id", Assert.Throws<DatabaseException>(() => dao.GetPatientData(new DorroRixDataId { PatientId = 924099 })).Message);
        }

        [Fact]
        public void CardTokensAndSignaturesAreKept()
        {
            var tokens = new CreditCardTokenDao();
            var saved = tokens.Save(new TokenizedCardResponse { Token = "TKN-924", GuarId = Guarantor, LastFour = "1111", ExpirationDate = new DateTime(2030, 1, 31), CardType = CreditCardType.Visa });
            Assert.True(saved.IsSuccessful);
            Execute("INSERT INTO admin.pmtagree (agreementid, agreementtype, guarid, creditcardtokenid) VALUES (924001, 1, ?, ?)", Guarantor, saved.CreditCardTokenId);

            var card = Assert.Single(tokens.LoadSavedCards(new DorroRixDataId { PatientId = Guarantor }));
            Assert.Equal(new object[] { "TKN-924", "1111", CreditCardType.Visa }, new object[] { card.Token, card.LastFour, card.CardType });
            Assert.Empty(tokens.LoadSavedCards(new RequestToPayDataId { PatientId = Guarantor }));

            Assert.True(tokens.DeleteToken(new DorroRixDataId { PatientId = Guarantor }, saved.CreditCardTokenId));
            Assert.Empty(tokens.LoadActiveCards(new DorroRixDataId { PatientId = Guarantor }));
            using (Connection con = Manager.GetNewConnection())
                Assert.Equal(0, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT creditcardtokenid FROM admin.pmtagree WHERE agreementid = 924001")));

            var signatures = new SignatureDao();
            var signature = signatures.AddSignature(new SignatureData
            {
                Id = new DorroRixDataId(), DataType = Brivino.Pos.Entities.ESignatureDataType.Svg, Data = new byte[] { 60, 115, 118, 103, 62 },
                SignerName = "Ada Ames", SignedDate = new DateTime(2026, 12, 1), Height = 40, Width = 120
            });
            var read = signatures.GetSignature(signature.Id);
            Assert.Equal(new object[] { "Ada Ames", Brivino.Pos.Entities.ESignatureDataType.Svg, 120 }, new object[] { read.SignerName, read.DataType, read.Width });
            Assert.Equal(signature.Data, read.Data);
            Execute("DELETE FROM admin.signature WHERE signatureid = ?", ((DorroRixDataId)signature.Id).SignatureId);
            Assert.Throws<DatabaseException>(() => signatures.GetSignature(signature.Id));
        }

        [Fact]
        public void DueAgreementsArePickedForCharging()
        {
            var saved = new CreditCardTokenDao().Save(new TokenizedCardResponse { Token = "TKN-925", GuarId = Guarantor, LastFour = "4242", ExpirationDate = new DateTime(2030, 1, 31), CardType = CreditCardType.Visa });
            Execute("INSERT INTO admin.pmtagree (agreementid, agreementtype, guarid, creditcardtokenid, agreementdate, firstpaymentdate, pabalance, paymentamt, paymentcount, interval) " +
                    "VALUES (924001, 1, ?, ?, ?, ?, 300, 100, 3, 0)", Guarantor, saved.CreditCardTokenId, DateTime.Today.AddMonths(-1), DateTime.Today);

            var agreement = Assert.Single(new PaymentAgreementForPatient().Load(Guarantor, DateTime.Today));
            Assert.Equal(new object[] { "Ames", "4242", 300m }, new object[] { agreement.Lastname, agreement.LastFour, agreement.RemainingBalance });
            Assert.Equal(DateTime.Today, agreement.NextPaymentDate);

            var toCharge = Assert.Single(PaymentAgreementsService.GetAgreementsWithCreditCardsAndAmountsDue(new PaymentAgreementsDao().Load().Where(a => a.Guarid == Guarantor).ToList()));
            Assert.Equal(new object[] { "Ames, Ada B. ", 100m, "TKN-925" }, new object[] { toCharge.Name_LFM, toCharge.AmountToCharge, toCharge.Token });
            Assert.Empty(PaymentAgreementsService.GetAgreementsWithNoBalance(new PaymentAgreementForPatient().Load(Guarantor)));
        }

        [Fact]
        public void ProcedureCodesAndRequiredAttachmentsAreKept()
        {
            Execute("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (16, 240, 'Diagnostic 240')");
            Execute("INSERT INTO admin.proccode (proccodeid, adacode, descript, category, condition) VALUES (924001, 'D9240', 'Test exam', 240, 0)");
            Execute("INSERT INTO admin.proccode (proccodeid, adacode, descript, category, condition) VALUES (924002, 'D9240', 'Test exam 2', 77, 1)");
            var codes = new ProcedureCodeDao().GetProcedureCodes().Where(c => c.ADACode == "D9240").OrderBy(c => c.ProcedureCodeId).ToList();
            Assert.Equal(new[] { "Diagnostic 240", "[NONE]" }, codes.Select(c => c.Category));
            Assert.Equal(new[] { false, true }, codes.Select(c => c.IsDiagCode));

            var payors = new InsuranceDao().GetPayors();
            Assert.Contains(payors, p => p.PayorId == "06126" && !p.IsMedical && p.IsDefault);
            Assert.Equal(payors.Count, new InsuranceDao().GetPayors().Count);

            // Requirements are listed with their payor's name, so they follow the payors.
            var attachments = new RequiredAttachmentsDao();
            var requirement = new RequiredAttachment { PayorId = "06126", AdaCode = "D9240", Description = "X-ray" };
            using (Connection con = Manager.GetNewConnection())
            {
                Assert.True(attachments.Save(con, requirement));
                Assert.NotEqual(0, requirement.DbId);
                Assert.True(attachments.Save(con, requirement));
            }
            var stored = Assert.Single(attachments.GetAllRequirements().Where(r => r.AdaCode == "D9240"));
            Assert.True(stored.IsCustom);
            attachments.Delete(new[] { requirement.DbId }.ToList());
            Assert.Empty(attachments.GetAllRequirements().Where(r => r.AdaCode == "D9240"));

            using (Connection con = Manager.GetNewConnection())
                Assert.False(new InsuranceDao().UpdateIsDefault(con, new Payor { PayorId = "NO-SUCH", Name = "Nobody" }));
        }

        [Fact]
        public void PracticeSettingsAndProviderInfoAreRead()
        {
            Execute("UPDATE admin.rsc SET title = 'Smiles', id1 = 'SN-924', street1 = '9 Elm', city = 'Springfield', state = 'IL', zipcode = '62701', phone = '217-555-0100', statementinfo = 1 WHERE rscid = '-PR-'");
            var practice = new PracticeSettingsDao().Load(null);
            Assert.Equal(new object[] { "SN-924", "Springfield, IL 62701", true }, new object[] { practice.SerialNumber, practice.LastLine, practice.UseProviderSettings });

            Execute("INSERT INTO admin.provider_view (provid, provtype, firstname, lastname, mi, title, city, state, zipcode) VALUES ('DR1', 1, 'Dana', 'Reyes', 'Q', 'DDS', 'Springfield', 'IL', '62701')");
            try
            {
                var provider = new ProviderInfoDao().Load("DR1");
                Assert.Equal(new[] { "DR1", "Dana", "Reyes", "DDS", "62701" }, new[] { provider.Id, provider.FirstName, provider.LastName, provider.Title, provider.Zip });
                Assert.Null(new ProviderInfoDao().Load("ZZZ").Id);
            }
            finally
            {
                Execute("DELETE FROM admin.provider_view WHERE provid = 'DR1'");
            }
        }
    }
}
