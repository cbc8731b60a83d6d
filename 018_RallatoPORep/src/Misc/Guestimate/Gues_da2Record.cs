/*
 * Maps a Guestimate row keyed by InsId and ADACode, holding an Amount and a Percent, with setters
 * that mark the record Dirty only when a value actually changes. The key constructor loads an
 * existing row, and when none is found it sets just the two key properties. SelectByInsId loads
 * all rows for one insurance id, DeleteGuestimateRecords removes them with a SQL statement, and
 * CompareTo sorts by InsId.
 */
using System;
using Rallato.Persist.Core;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.XMLEngine;

namespace Rallato.PORep.Misc.Guestimate
{
    [DefineFilter(SELECT_BYINSID, "InsId = ?","@InsId")]
    [TableMapping("Guestimate")]
    [XMLDocument("Guestimate")]
    public class Gues_da2Record:Persistent,IComparable<Gues_da2Record>
    {
        public const string SELECT_BYINSID = "SelByInsId";

        private int _insId;
        private string _aDACode;
        private decimal _amount;
        private short _percent;

        public Gues_da2Record()
        {
        }

        public Gues_da2Record(IConnection conn,
            int insId, string adaCode)
        {
            // The key values go to Load in the order insId, adaCode. When Load returns false, the
            // key properties are assigned, which marks the record Dirty unless they equal their
            // defaults, while Amount and Percent stay at 0.
            if(!Load<Gues_da2Record>(new object[]{insId,adaCode},conn))
            {
                InsId = insId;
                ADACode = adaCode;
            }
        }

        [XMLSingleNode("InsId")]
        [ColumnMapping("InsId")]
        [KeyColumn]
        public int InsId
        {
            get { return _insId; }
            set
            {
                if (_insId != value)
                {
                    Dirty = true;
                    _insId = value;
                }
            }
        }

        [ColumnMapping("ADACode")]
        [KeyColumn]
        public string ADACode
        {
            get { return _aDACode; }
            set
            {
                if (_aDACode != value)
                {
                    Dirty = true;
                    _aDACode = value;
                }
            }
        }

        [XMLSingleNode("Amount")]
        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get { return _amount; }
            set
            {
                if (_amount != value)
                {
                    Dirty = true;
                    _amount = value;
                }
            }
        }

        [XMLSingleNode("Percent")]
        [ColumnMapping("Percentage")]
        public short Percent
        {
            get { return _percent; }
            set
            {
                if (_percent != value)
                {
                    Dirty = true;
                    _percent = value;
                }
            }
        }

        public static EntityCollection<Gues_da2Record> SelectByInsId(IConnection con,
            int InsId)
        {
            return EntityCollection<Gues_da2Record>.LoadByFilter(con, SELECT_BYINSID, InsId);
        }
        public static void DeleteGuestimateRecords(Connection con, int InsId)
        {
            Connection connection = con;
            if (con == null)
            {
                Manager _manager = new Manager();
                connection = (Connection)_manager.CreateConnection();
            }
            // The statement is built by appending InsId to the text; for example, InsId 42 gives
            // "... WHERE InsId = 42". A connection created here because con was null is closed
            // afterward, and a caller's connection is left open.
            connection.ExecuteSQLScalarQuery("DELETE FROM admin.Guestimate WHERE InsId = " + InsId);
            if (con == null)
                connection.Close();
        }
        /// <summary>
        /// Orders by InsId only, so rows for one insurance id with different ADACode values compare
        /// as 0.
        /// </summary>
        int IComparable<Gues_da2Record>.CompareTo(Gues_da2Record other)
        {
            int retValue = 0;
            if (InsId > other.InsId)
                retValue = 1;
            else if (InsId < other.InsId)
                retValue = -1;
            return retValue;
        }
    }
}
