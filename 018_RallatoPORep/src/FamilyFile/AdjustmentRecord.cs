/*
 * Maps one row of Adjustment_View to a Persistent record, with a property for each column and a
 * static loader that returns a guarantor's adjustments. Each setter compares the incoming value
 * with the stored one and raises Dirty only on a real change. The AdjustmentId setter also raises
 * KeyValueChanged because that column is the AutoNumber key. GetByGuarId runs the LoadByGuarId
 * filter declared on the class and copies the result into a plain list.
 */
using System;
using System.Collections.Generic;

namespace Rallato.PORep.FamilyFile
{
    using Rallato.Persist;
    using Rallato.Persist.Common;

    [TableMapping("Adjustment_View")]
    [IgnoreAutoTimestamp()]
    [ConstantColumnParameter("AdjustmentClass", (short)2)]
    [DefineFilter("LoadByGuarId", "Guarid = ?", new string[] { "@Guarid" })]
    public class AdjustmentRecord : Persistent
    {
        #region Constants
        // Must stay the same string as the filter name in the DefineFilter attribute above, which
        // writes it as a literal. Renaming one without the other leaves GetByGuarId asking for a
        // filter name that the class does not declare.
        internal const string LOAD_BY_GUAR = "LoadByGuarId";
        #endregion
        #region Fields
            // The backing fields are read and written only through the mapped properties below, so
            // every edit passes through the change check.
            private int _patid;
            private int _adjustmentid;
            private int _guarid;
            private DateTime _adjustmentdate;
            private byte _adjustmentclass;
            private byte _adjustmentorder;
            private string _provid;
            private bool _history;
            private decimal _amt;
            private DateTime _createdate;
            private byte _surfm;
        #endregion

        #region Constructors and Factories
            public AdjustmentRecord() { }
        #endregion
            #region DatabaseProperties
            [ColumnMapping("Patid")]
            public int PatId
            {
                get { return _patid; }
                set
                {
                    // An equal value is ignored, so reassigning the loaded PatId leaves Dirty as
                    // it was.
                    if (_patid != value)
                    {
                        Dirty = true;
                        _patid = value;
                    }
                }
            }

            [ColumnMapping("Adjustmentid"), AutoNumber]
            public int AdjustmentId
            {
                get { return _adjustmentid; }
                set
                {
                    if (_adjustmentid != value)
                    {
                        // Changing the key sets KeyValueChanged as well as Dirty; no other setter
                        // in this class does so.
                        KeyValueChanged = true;
                        Dirty = true;
                        _adjustmentid = value;
                    }
                }
            }

            [ColumnMapping("Guarid")]
            public int GuarId
            {
                get { return _guarid; }
                set
                {
                    if (_guarid != value)
                    {
                        Dirty = true;
                        _guarid = value;
                    }
                }
            }

            [ColumnMapping("Adjustmentdate")]
            public DateTime AdjustmentDate
            {
                get { return _adjustmentdate; }
                set
                {
                    if (_adjustmentdate != value)
                    {
                        Dirty = true;
                        _adjustmentdate = value;
                    }
                }
            }

            [ColumnMapping("Adjustmentclass")]
            public byte AdjustmentClass 
            {
                get { return _adjustmentclass; }
                set
                {
                    if (_adjustmentclass != value)
                    {
                        Dirty = true;
                        _adjustmentclass = value;
                    }
                }
            }

            [ColumnMapping("Adjustmentorder")]
            public byte AdjustmentOrder 
            {
                get { return _adjustmentorder; }
                set
                {
                    if (_adjustmentorder != value)
                    {
                        Dirty = true;
                        _adjustmentorder = value;
                    }
                }
            }

            [ColumnMapping("Provid")]
            public string ProvId 
            {
                get { return _provid; }
                set
                {
                    if (_provid != value)
                    {
                        Dirty = true;
                        _provid = value;
                    }
                }
            }

            [ColumnMapping("History")]
            public bool History 
            {
                get { return _history; }
                set
                {
                    if (_history != value)
                    {
                        Dirty = true;
                        _history = value;
                    }
                }
            }

            // Decimal equality ignores trailing zeros, so setting 10.00 on a stored 10.0 counts as
            // no change and does not raise Dirty.
            [ColumnMapping("Amt")]
            public decimal Amt 
            {
                get { return _amt; }
                set
                {
                    if (_amt != value)
                    {
                        Dirty = true;
                        _amt = value;
                    }
                }
            }

            [ColumnMapping("Createdate")]
            public DateTime CreateDate 
            {
                get { return _createdate; }
                set
                {
                    if (_createdate != value)
                    {
                        Dirty = true;
                        _createdate = value;
                    }
                }
            }

            [ColumnMapping("Surfm")]
            public byte Surfm 
            {
                get { return _surfm; }
                set
                {
                    if (_surfm != value)
                    {
                        Dirty = true;
                        _surfm = value;
                    }
                }
            }

            // Unmapped alias for Surfm: it has no ColumnMapping, and both accessors go through
            // Surfm. Writes here therefore follow the same Dirty check and end up in the Surfm
            // field.
            public byte OffsettingAdjustment
            {
                get { return this.Surfm; }
                set { this.Surfm = value; }
            }
        #endregion

        #region Factory
            // A new list is built on each call and is empty when no loaded record matches. The
            // supplied connection is passed straight to LoadByFilter.
            public static List<AdjustmentRecord> GetByGuarId(int GuarId, IConnection con)
            {
                List<AdjustmentRecord> records = new List<AdjustmentRecord>();
                // Each record is copied into the list, so adding to or removing from the list does
                // not touch the collection that LoadByFilter returned.
                foreach (AdjustmentRecord record in EntityCollection<AdjustmentRecord>.LoadByFilter(con, LOAD_BY_GUAR, GuarId))
                {
                    records.Add(record);
                }
                return records;
            }
        #endregion
    }
}
