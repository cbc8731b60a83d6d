/*
 * Exchanges records with SIDEXIS through files. WriteN, WriteA and WriteX each build one record in
 * memory and append it, length-prefixed, to the SLIDA mailbox file. ReadMailbox drains the Smart
 * Image mailbox and parses its 'T' records into ImageProduced objects. Both directions use a
 * two-byte length that counts itself, a one-letter record type, then ASCII string fields each
 * ended by a zero byte, with dates as dd.MM.yyyy. Outgoing records must be finished through
 * WriteToMailbox, which adds the prefix, while the Read helpers walk a shared offset through the
 * byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web.Script.Serialization;
using Automator.Connector;
using Automator.Utility;
using System.Globalization;
using BitFactory.Logging;
using System.Diagnostics;

namespace Automator.SIDEXISConnector
{
    public static class SlidaHelper
    {
        #region Data Structures

        /// <summary>
        /// Holds one parsed 'T' record. Its properties follow the order of the fields ReadMailbox
        /// reads, and both date properties are null when their fields are empty.
        /// </summary>
        public class ImageProduced
        {
            public string OrderNo { get; set; }
            public string LastName { get; set; }
            public string FirstName { get; set; }
            public DateTime? DateOfBirth { get; set; }
            public string PatientId { get; set; }
            public string ImageNumber { get; set; }
            public string Sex { get; set; }
            public string PregnancyStatement { get; set; }
            public string ImageType { get; set; }
            public DateTime? AcquisitionDate { get; set; }
            public string PersonInCharge { get; set; }
            public string Reason { get; set; }
            public string Diagnosis { get; set; }
            public string RadiationDuration { get; set; }
            public string TubeVoltage { get; set; }
            public string TubeCurrent { get; set; }
            public string Sender { get; set; }
            public string Receiver { get; set; }
        }
        #endregion

        #region SLIDA Commands

        /// <summary>
        /// Writes the last name, first name and birth date, then the card id from
        /// Connector.GuidToCard and four empty fields (each WriteDoubleNull is two). Two UNC paths
        /// built from this machine's name and CR LF follow.
        /// </summary>
        public static void WriteN(Patient patient)
        {
            using (var memoryStream = new MemoryStream())
            {
                SlidaHelper.WriteAsciiString("N", memoryStream);
                SlidaHelper.WriteAsciiString(patient.LastName, memoryStream);
                SlidaHelper.WriteAsciiString(patient.FirstName, memoryStream);
                SlidaHelper.WriteDateString(patient.DateOfBirth, memoryStream);
                SlidaHelper.WriteAsciiString(Connector.GuidToCard(patient.Guid), memoryStream);
                SlidaHelper.WriteDoubleNull(memoryStream);
                SlidaHelper.WriteDoubleNull(memoryStream);
                SlidaHelper.WriteAsciiString(@"\\" + Environment.MachineName + @"\PELNERO", memoryStream);
                SlidaHelper.WriteAsciiString(@"\\" + Environment.MachineName + @"\SIDEXIS", memoryStream);
                SlidaHelper.WriteCarriageReturn(memoryStream);
                SlidaHelper.WriteToMailbox(memoryStream);
            }
        }

        /// <summary>
        /// Same patient fields as WriteN, followed by this machine's name, the current local date
        /// and time, the two share paths and the caller's image number, with no empty fields.
        /// </summary>
        public static void WriteA(Patient patient, string imageNumber)
        {
            using (var memoryStream = new MemoryStream())
            {
                SlidaHelper.WriteAsciiString("A", memoryStream);
                SlidaHelper.WriteAsciiString(patient.LastName, memoryStream);
                SlidaHelper.WriteAsciiString(patient.FirstName, memoryStream);
                SlidaHelper.WriteDateString(patient.DateOfBirth, memoryStream);
                SlidaHelper.WriteAsciiString(Connector.GuidToCard(patient.Guid), memoryStream);
                SlidaHelper.WriteAsciiString(Environment.MachineName, memoryStream);
                SlidaHelper.WriteDateString(DateTime.Now, memoryStream);
                SlidaHelper.WriteTimeString(DateTime.Now, memoryStream);
                SlidaHelper.WriteAsciiString(@"\\" + Environment.MachineName + @"\PELNERO", memoryStream);
                SlidaHelper.WriteAsciiString(@"\\" + Environment.MachineName + @"\SIDEXIS", memoryStream);
                SlidaHelper.WriteAsciiString(imageNumber, memoryStream);
                SlidaHelper.WriteCarriageReturn(memoryStream);
                SlidaHelper.WriteToMailbox(memoryStream);
            }
        }

        /// <summary>
        /// Builds a four-character teeth descriptor from the category, writes an X record, and
        /// returns the exposure id that was also written as the record's first field.
        /// </summary>
        public static string WriteX(Patient patient, AcquisitionRequest request)
        {
            string teethDescriptor;
            string exposure;
            switch (request.Category)
            {
                case AssetCategory.IntraoralXray:
                    // The descriptor is two tooth digits or two spaces, then two letters. Only the
                    // first tooth number is used: tooth 7 gives "07XI", and no teeth gives "  XI".
                    if (request.ToothNumbers.Length == 0)
                        teethDescriptor = "  XI";
                    else
                        teethDescriptor = String.Format("{0}{1}", request.ToothNumbers[0].ToString("00", CultureInfo.InvariantCulture), "XI");
                    break;
                case AssetCategory.ExtraoralXray:
                    // Cephalometric is tested first, so a preset naming both gets "  XC", and a
                    // preset naming neither gets "  X?".
                    if (request.AcquisitionPreset.Contains("Cephalometric"))
                        teethDescriptor = "  XC";
                    else if (request.AcquisitionPreset.Contains("Panoramic"))
                        teethDescriptor = "  XP";
                    else
                        teethDescriptor = "  X?";
                    break;
                case AssetCategory.IntraoralColor:
                    if (request.ToothNumbers.Length == 0)
                        teethDescriptor = "  VI";
                    else
                        teethDescriptor = String.Format("{0}{1}", request.ToothNumbers[0].ToString("00", CultureInfo.InvariantCulture), "VI");
                    break;
                case AssetCategory.Other:
                    teethDescriptor = "  VF";
                    break;
                case AssetCategory.ExtraoralColor:
                    if (request.ToothNumbers.Length == 0)
                        teethDescriptor = "  VC";
                    else
                        teethDescriptor = String.Format("{0}{1}", request.ToothNumbers[0].ToString("00", CultureInfo.InvariantCulture), "VC");
                    break;
                case AssetCategory.ThreeDeeVolume:
                    teethDescriptor = "  XV";
                    break;
                // Any category not listed above throws before anything is written.
                default:
                    throw new Exception("Invalid acquisition category.");
            }

            // The exposure id is the last ten digits of the UTC tick count; ticks
            // 638000000001234567 give "0001234567". Ticks advance by 10^10 every 1000 seconds, so
            // the same ten digits recur after about 16.7 minutes.
            exposure = DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture);
            exposure = exposure.Substring(exposure.Length - 10);

            using (var memoryStream = new MemoryStream())
            {
                SlidaHelper.WriteAsciiString("X", memoryStream);
                SlidaHelper.WriteAsciiString(exposure, memoryStream);
                SlidaHelper.WriteAsciiString(patient.LastName, memoryStream);
                SlidaHelper.WriteAsciiString(patient.FirstName, memoryStream);
                SlidaHelper.WriteDateString(patient.DateOfBirth, memoryStream);
                SlidaHelper.WriteAsciiString(Connector.GuidToCard(patient.Guid), memoryStream);
                SlidaHelper.WriteDoubleNull(memoryStream);
                SlidaHelper.WriteAsciiString(teethDescriptor, memoryStream);
                SlidaHelper.WriteAsciiString(request.AcquisitionPreset, memoryStream);
                SlidaHelper.WriteAsciiString(Environment.MachineName, memoryStream);
                SlidaHelper.WriteDateString(DateTime.Now, memoryStream);
                SlidaHelper.WriteTimeString(DateTime.Now, memoryStream);
                SlidaHelper.WriteAsciiString(@"\\" + Environment.MachineName + @"\PELNERO", memoryStream);
                SlidaHelper.WriteAsciiString(@"\\" + Environment.MachineName + @"\SIDEXIS", memoryStream);
                SlidaHelper.WriteCarriageReturn(memoryStream);
                SlidaHelper.WriteToMailbox(memoryStream);
            }

            return exposure;
        }

        public static void ActivateSidexis()
        {
            // Only the folder is configurable; the executable name is fixed, and Process.Start
            // launches it without waiting for it.
            string path = Path.Combine(ConnectorSettings.SidexisPath, "Sidexis4.exe");

            Process.Start(path);
        }

        #endregion
        #region Smart Image Commands

        public static ImageProduced[] ReadMailbox()
        {
            var imageProducedList = new List<ImageProduced>();

            // The Smart Image mailbox lives under IniSettingsUtility.CommonAppDataPath, not under
            // the MailboxPath used for writing.
            var path = Path.Combine(IniSettingsUtility.CommonAppDataPath, ConnectorSettings.SmartImageMailboxFile);
            var smartImageMailboxInfo = new FileInfo(path);
            FileStream stream = null;
            try
            {
                // FileShare.None locks out other writers while the file is read and emptied. If
                // the file or folder is missing or already in use, the IOException
                // (FileNotFoundException derives from it) is swallowed below and an empty array is
                // returned.
                stream = smartImageMailboxInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                // Truncating right after the read hands out each record once; the next call sees
                // only records appended since.
                stream.SetLength(0);

                for (int i = 0; i < data.Length; )
                {
                    // The prefix counts its own two bytes, so a record of length 80 at i = 0 puts
                    // the next at i = 80. Byte i + 2 is the type letter, and i + 3 is skipped,
                    // matching the zero byte WriteAsciiString puts after a one-letter type.
                    var messageLength = BitConverter.ToUInt16(data, i); // length includes itself.
                    var type = Encoding.ASCII.GetString(data, i + 2, 1);
                    // Only 'T' records are parsed; other types are skipped whole using their
                    // length.
                    if (type == "T")
                    {
                        var offset = i + 2 + 2;
                        // The field order is fixed by the reads below; AcquisitionDate uses up two
                        // fields, a date and then a time.
                        imageProducedList.Add(new ImageProduced
                        {
                            OrderNo = ReadAsciiString(data, ref offset),
                            LastName = ReadAsciiString(data, ref offset),
                            FirstName = ReadAsciiString(data, ref offset),
                            DateOfBirth = ReadDateString(data, ref offset),
                            PatientId = ReadAsciiString(data, ref offset),
                            ImageNumber = ReadAsciiString(data, ref offset),
                            Sex = ReadAsciiString(data, ref offset),
                            PregnancyStatement = ReadAsciiString(data, ref offset),
                            ImageType = ReadAsciiString(data, ref offset),
                            AcquisitionDate = ReadDateTimeString(data, ref offset),
                            PersonInCharge = ReadAsciiString(data, ref offset),
                            Reason = ReadAsciiString(data, ref offset),
                            Diagnosis = ReadAsciiString(data, ref offset),
                            RadiationDuration = ReadAsciiString(data, ref offset),
                            TubeVoltage = ReadAsciiString(data, ref offset),
                            TubeCurrent = ReadAsciiString(data, ref offset),
                            Sender = ReadAsciiString(data, ref offset),
                            Receiver = ReadAsciiString(data, ref offset),
                        });
                    }

                    i += messageLength;
                }
            }
            catch (IOException)
            {
                // This is normal, the Smart Image service is probably writing to the file at the same time.
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return imageProducedList.ToArray();
        }
        #endregion
        #region Helpers

        /// <summary>
        /// Collects bytes up to the next zero byte and leaves index just past it, so consecutive
        /// calls walk field by field. A zero byte at index gives an empty string.
        /// </summary>
        private static string ReadAsciiString(byte[] data, ref int index)
        {
            string s = String.Empty;
            while (data[index] != 0)
            {
                s += Encoding.ASCII.GetString(data, index, 1);
                index++;
            }
            index++;

            return s;
        }

        private static DateTime? ReadDateString(byte[] data, ref int index)
        {
            var date = ReadAsciiString(data, ref index);
            // An empty field means no date. Otherwise the text must match dd.MM.yyyy exactly, day
            // first so 01.02 is the first of February, or ParseExact throws FormatException.
            if (String.IsNullOrEmpty(date))
                return null;

            return DateTime.ParseExact(date, "dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        private static DateTime? ReadDateTimeString(byte[] data, ref int index)
        {
            var dateTime = ReadAsciiString(data, ref index) + " " + ReadAsciiString(data, ref index);
            // Two empty fields join into a single space, which is why whitespace, not just
            // emptiness, is tested. A filled value is read as UTC, and with AssumeUniversal alone
            // it comes back converted to local time.
            if (String.IsNullOrWhiteSpace(dateTime))
                return null;

            return DateTime.ParseExact(dateTime, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
        }

        private static void WriteAsciiString(string str, Stream buffer)
        {
            // Encoding.ASCII turns any non-ASCII character, such as an accented letter in a name,
            // into '?'. The trailing zero byte ends the field.
            var bytes = Encoding.ASCII.GetBytes(str);
            buffer.Write(bytes, 0, bytes.Length);
            buffer.WriteByte((byte)0);
        }

        private static void WriteDateString(DateTime date, Stream buffer)
        {
            WriteAsciiString(date.ToString("dd.MM.yyyy"), buffer);
        }

        private static void WriteTimeString(DateTime date, Stream buffer)
        {
            WriteAsciiString(date.ToString("HH:mm:ss"), buffer);
        }

        /// <summary>
        /// Two zero bytes, equal to two consecutive empty string fields.
        /// </summary>
        private static void WriteDoubleNull(Stream buffer)
        {
            buffer.WriteByte((byte)0);
            buffer.WriteByte((byte)0);
        }

        /// <summary>
        /// CR LF closes each outgoing record after its last field.
        /// </summary>
        private static void WriteCarriageReturn(Stream buffer)
        {
            var bytes = new byte[] { 13, 10 };
            buffer.Write(bytes, 0, bytes.Length);
        }

        private static void WriteLength(UInt16 length, Stream buffer)
        {
            // Adds the prefix's own two bytes, so a 40-byte record gets the prefix 42, which
            // BitConverter writes in the machine's byte order.
            length += 2;
            var bytes = BitConverter.GetBytes(length);
            buffer.Write(bytes, 0, bytes.Length);
        }

        private static void WriteToMailbox(MemoryStream buffer)
        {
            // The whole record, zero bytes included, is logged as ASCII before it is written.
            Connector.Logger.LogInfo("Writing command to Mailbox.");
            Connector.Logger.LogInfo(Encoding.ASCII.GetString(buffer.ToArray()));

            var mailboxPath = Path.Combine(ConnectorSettings.MailboxPath,
                                           ConnectorSettings.MailboxFile);
            // FileMode.Append creates the file if absent and adds to its end, so records queue up
            // behind earlier ones. The length prefix goes first, with the record body straight
            // after.
            using (var stream = new FileStream(mailboxPath, FileMode.Append))
            {
                WriteLength((UInt16)buffer.Length, stream);
                buffer.WriteTo(stream);
            }
        }

        #endregion
    }

}
