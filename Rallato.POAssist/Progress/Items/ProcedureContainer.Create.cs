using System;
using System.Linq;
using System.Xml.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Persist.Core;
using Rallato.PORep.Progress;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>
    /// A new procedure of the patient's chart (admin.fullproclog through ProcedureRecord): its code,
    /// status, teeth and surfaces as the chart posts it, and its writing, deleting and XML form (the
    /// chart's plug-in broker hands procedures on as XML).
    /// </summary>
    public partial class ProcedureContainer
    {
        private ERallatoToothNumber _rangeEnd;

        /// <summary>The first tooth of the procedure's range (its tooth).</summary>
        public ERallatoToothNumber RangeStart
        {
            get { return (ERallatoToothNumber)ToothNumber; }
            set { ToothNumber = (int)value; }
        }

        /// <summary>The last tooth of the procedure's range (its tooth for one tooth).</summary>
        public ERallatoToothNumber RangeEnd
        {
            get { return _rangeEnd == ERallatoToothNumber.Mouth ? RangeStart : _rangeEnd; }
            set { _rangeEnd = value; }
        }

        /// <summary>How the chart paints the procedure (its code's paint type).</summary>
        public EPaintType PaintType
        {
            get { return GetProcedureCode().PaintId; }
        }

        /// <summary>The pits and cusps that the chart paints on the procedure's surfaces.</summary>
        public ESurfaceRestorationFlags SurfaceRestorationCustomizationFlags { get; set; }

        /// <summary>The surfaces as charted, without separators ("MOD").</summary>
        public string SurfaceActualData
        {
            get { return (Surface ?? string.Empty).Replace(",", string.Empty); }
        }

        public string StatusString
        {
            get { return ChartStatus.ToString(); }
        }

        /// <summary>Whether the procedure's start and completion dates must be kept (set to the day it was posted completed).</summary>
        public bool WorkStartAndCompleteDatesRequired { get; set; }

        /// <summary>A new procedure of the code for the patient, dated today, on the teeth from start to end (Mouth for none).</summary>
        public static ProcedureContainer SetupCreateContainer(Patient patient, int procedureCodeId, EChartStatus status, ERallatoToothNumber rangeStart, ERallatoToothNumber rangeEnd, EClaimInsType claimInsType)
        {
            var container = new ProcedureContainer
            {
                ProcedureCodeId = procedureCodeId,
                ChartStatus = status,
                Date = DateTime.Today,
                RangeStart = rangeStart,
                RangeEnd = rangeEnd,
            };
            var code = container.GetProcedureCode();
            container.AdaCode = container.Code = (code.ADACode ?? string.Empty).Trim();
            return container;
        }

        /// <summary>Sets the surfaces from their letters ("MOD", "B5"; F and B are the facial surface, I the occlusal/incisal one).</summary>
        public void SetSurfaces(string surfaces)
        {
            string letters = (surfaces ?? string.Empty).ToUpperInvariant();
            SetSurfaces((short)(letters.Contains("M") ? 1 : 0), letters.Contains("O") || letters.Contains("I"), letters.Contains("D"),
                letters.Contains("L"), letters.Contains("F") || letters.Contains("B"), letters.Contains("5"));
        }

        /// <summary>Sets the surfaces; the first value is the mesial flag (or the quadrant, sextant or arch of an area procedure).</summary>
        public void SetSurfaces(short mesial, bool occlusal, bool distal, bool lingual, bool facial, bool classFive)
        {
            _mesialValue = mesial;
            string surface = string.Empty;
            if (mesial == 1) surface += "M";
            if (occlusal) surface += "O";
            if (distal) surface += "D";
            if (lingual) surface += "L";
            if (facial) surface += "F";
            if (classFive) surface += "5";
            Surface = surface;
        }

        private short _mesialValue;

        /// <summary>Writes the procedure as a new row of the patient (in the connection's transaction), with the provider; it joins the patient's progress.</summary>
        public DBOpResult DbAdd(Connection connection, Patient patient, string providerId, bool addToProgress)
        {
            if (!string.IsNullOrEmpty(providerId))
                ProviderId = providerId;
            string surface = Surface ?? string.Empty;
            var record = new ProcedureRecord
            {
                PatientId = patient.PatientId,
                GuarantorId = patient.GuarantorId,
                ChartStatus = ChartStatus,
                Date = Date == DateTime.MinValue ? DateTime.Today : Date,
                CreateDate = DateTime.Now,
                ProcCodeId = ProcedureCodeId,
                ProviderId = ProviderId ?? string.Empty,
                Amount = Amount,
                RangeStart = RangeStart,
                RangeEnd = RangeEnd,
                Mesial = (byte)_mesialValue,
                Occlusal = surface.Contains("O"),
                Distal = surface.Contains("D"),
                Lingual = surface.Contains("L"),
                Facial = surface.Contains("F"),
                ClassFive = surface.Contains("5"),
                DO_NOT_USE_THIS_SR_FlagEx = (int)SurfaceRestorationCustomizationFlags,
                TxCaseId = TxCaseId,
                DonotBillIns = DonotBillToInsurance,
                ClaimId = ClaimId,
            };
            record.Surface = surface;
            if (WorkStartAndCompleteDatesRequired && ChartStatus == EChartStatus.Completed)
                record.WorkStartedDate = record.WorkCompletedDate = DateTime.Today;
            bool written = connection != null ? record.Insert(connection) : record.Insert();
            if (!written)
                return new DBOpResult(EDBResult.Failed);
            ProcedureId = record.ProcedureId;
            if (addToProgress && !patient.Progress.Items.Contains(this))
            {
                patient.Progress.Items.Add(this);
                patient.Progress.Items.OnInfoChanged(EPOAEventSpecifics.Insert, this);
            }
            return new DBOpResult(EDBResult.Success);
        }

        /// <summary>Writes the procedure as a new row of the patient, by the procedure's own provider.</summary>
        public DBOpResult DbAdd(Patient patient)
        {
            return DbAdd(null, patient, ProviderId, true);
        }

        /// <summary>Deletes the patient's procedure row; it leaves the patient's progress.</summary>
        public DBOpResult DbDelete(Patient patient)
        {
            int rows = Execute("DELETE FROM admin.fullproclog WHERE procid = ? AND patid = ?", ProcedureId, patient.PatientId);
            if (rows == 0)
                return new DBOpResult(EDBResult.Failed);
            ProcedureContainer item = patient.Progress.Items.FirstOrDefault(p => p.ProcedureId == ProcedureId);
            if (item != null)
            {
                patient.Progress.Items.Remove(item);
                patient.Progress.Items.OnInfoChanged(EPOAEventSpecifics.Delete, item);
            }
            return new DBOpResult(EDBResult.Success);
        }

        /// <summary>
        /// The procedure as XML: &lt;Procedure&gt; with its id, code, status, date, provider, teeth and
        /// surfaces, under ProcedureContainerDTO's names, which the partner plug-ins (091) send and read.
        /// </summary>
        public string ConvertToXML(object unused)
        {
            return new XElement("Procedure",
                new XElement("ProcedureId", ProcedureId),
                new XElement("ADACode", AdaCode ?? string.Empty),
                new XElement("ChartStatus", (int)ChartStatus),
                new XElement("Date", Date.ToString("yyyy-MM-dd")),
                new XElement("ProvId", ProviderId ?? string.Empty),
                new XElement("Tooth", (int)RangeStart),
                new XElement("ToothRange", (int)RangeEnd),
                new XElement("Surface", Surface ?? string.Empty)).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>A new procedure for the patient from its XML (as ConvertToXML writes it: code, status, provider, teeth, surfaces).</summary>
        public static DBOpResult AddUsingXML(Connection connection, Patient patient, string xml)
        {
            XElement element;
            try
            {
                element = XElement.Parse(xml);
            }
            catch (Exception)
            {
                return new DBOpResult(EDBResult.ValidationError) { AdditionalInfoText = "XML is malformed" };
            }
            var code = RallatoSysCache.ProcedureCodes.LookUpByADACode(((string)element.Element("ADACode") ?? string.Empty).Trim());
            if (code == null || code.CodeId == 0)
                return new DBOpResult(EDBResult.ValidationError) { AdditionalInfoText = "Unknown procedure code" };
            var container = SetupCreateContainer(patient, code.CodeId, (EChartStatus)((int?)element.Element("ChartStatus") ?? (int)EChartStatus.TreatmentPlanA),
                (ERallatoToothNumber)((int?)element.Element("Tooth") ?? 0), (ERallatoToothNumber)((int?)element.Element("ToothRange") ?? 0), EClaimInsType.None);
            container.SetSurfaces((string)element.Element("Surface"));
            return container.DbAdd(connection, patient, (string)element.Element("ProvId"), true);
        }

        /// <summary>Changes the status, provider and surfaces of the patient's procedure that the XML names (its ProcedureId).</summary>
        public static DBOpResult UpdateUsingXML(Connection connection, Patient patient, string xml, object unused)
        {
            XElement element;
            try
            {
                element = XElement.Parse(xml);
            }
            catch (Exception)
            {
                return new DBOpResult(EDBResult.ValidationError) { AdditionalInfoText = "XML is malformed" };
            }
            int procId = (int?)element.Element("ProcedureId") ?? 0;
            ProcedureContainer item = patient.Progress.Items.FirstOrDefault(p => p.ProcedureId == procId);
            if (item == null)
                return new DBOpResult(EDBResult.Failed) { AdditionalInfoText = "No such procedure" };
            if (element.Element("ChartStatus") != null)
                item.ChartStatus = (EChartStatus)(int)element.Element("ChartStatus");
            if (element.Element("ProvId") != null)
                item.ProviderId = (string)element.Element("ProvId");
            if (element.Element("Surface") != null)
                item.SetSurfaces((string)element.Element("Surface"));
            int rows = Execute("UPDATE admin.fullproclog SET chartstatus = ?, provid = ?, surfacestring = ? WHERE procid = ? AND patid = ?",
                (short)item.ChartStatus, item.ProviderId ?? string.Empty, System.Text.Encoding.ASCII.GetBytes(item.Surface ?? string.Empty), procId, patient.PatientId);
            return new DBOpResult(rows > 0 ? EDBResult.Success : EDBResult.Failed);
        }
    }
}
