/*
 * Maps a ProcCode row that describes a multi-code: a header with description, count and flags,
 * plus eight fixed slots that each hold a code id and two info bytes. The record builds one
 * MultiCode_SubCodes wrapper, which reads the slot fields and exposes them in slot order as
 * MultiCode_SubCode objects, through enumeration or an index. Each sub-code reads its first info
 * value as a quadrant, sextant or tooth number, and its second as a bit mask of tooth surfaces.
 * The static helpers load records by ADA code, or scan every record for sub-codes that
 * ProcedureCodeRecord.IsDeprecated accepts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Mouth;
using Rallato.Persist;

namespace Rallato.PORep
{
    /// <summary>
    /// The filter name in the third attribute must match the string used in LoadByADACode, and its
    /// one placeholder takes the code text.
    /// </summary>
    [TableMapping("ProcCode")]
    [ConstantColumnParameter("Category", (short)999)]
    [DefineFilter("SearchMultiCodesByADACode", "ADACode =  ?", "@ADACodeString")]
    public class MultiCodeRecord : Persistent
    {
        private string _aDACode;
        private string _abbrevDesc;
        private int _codeId;
        private bool _enabled;
        private MultiCodeType _multiCodeType;
        private string _description;
        private short _numOfCodes;

        /// <summary>
        /// Eight slot groups follow, one per sub-code, and slot n's Id, InfoA and InfoB become
        /// entry n-1 of the SubCodes array.
        /// </summary>
        private int _code1Id;
        private byte _code1InfoA;
        private byte _code1InfoB;
        private int _code2Id;
        private byte _code2InfoA;
        private byte _code2InfoB;
        private int _code3Id;
        private byte _code3InfoA;
        private byte _code3InfoB;
        private int _code4Id;
        private byte _code4InfoA;
        private byte _code4InfoB;
        private int _code5Id;
        private byte _code5InfoA;
        private byte _code5InfoB;
        private int _code6Id;
        private byte _code6InfoA;
        private byte _code6InfoB;
        private int _code7Id;
        private byte _code7InfoA;
        private byte _code7InfoB;
        private int _code8Id;
        private byte _code8InfoA;
        private byte _code8InfoB;
        private short _minLen;
        private byte _apptType;

        /// <summary>
        /// The wrapper is created here, before any column is loaded, and keeps a reference to this
        /// record. It reads the slot fields only when sub-codes are enumerated or indexed, so
        /// values loaded after construction are what it sees.
        /// </summary>
        public MultiCodeRecord() =>
            this._SubCodes = new MultiCode_SubCodes(this);

        [ColumnMapping("ADACode")]
        public string ADACode
        {
            get => this._aDACode;
            set
            {
                // Unlike the CodeId setter, these setters mark the record dirty on every
                // assignment, even when the new value equals the old one.
                this.Dirty = true;
                this._aDACode = value;
            }
        }

        [ColumnMapping("AbbrevDescript")]
        public string AbbrevDesc
        {
            get => this._abbrevDesc;
            set
            {
                this.Dirty = true;
                this._abbrevDesc = value;
            }
        }

        [ColumnMapping("ProcCodeId")]
        [AutoNumber]
        public int CodeId
        {
            get => this._codeId;
            set
            {
                // CodeId is the AutoNumber column, and only a real change sets Dirty and
                // KeyValueChanged.
                if (this._codeId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._codeId = value;
                }
            }
        }

        [ColumnMapping("MultiCode")]
        public bool Enabled
        {
            get => this._enabled;
            set
            {
                this.Dirty = true;
                this._enabled = value;
            }
        }

        [ColumnMapping("MultiCodeType")]
        public MultiCodeType MultiCodeType
        {
            get => this._multiCodeType;
            set
            {
                this.Dirty = true;
                this._multiCodeType = value;
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get => this._description;
            set
            {
                this.Dirty = true;
                this._description = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing here ties it to the number of sub-codes that SubCodes yields,
        /// which is always eight.
        /// </summary>
        [ColumnMapping("MultiNumOfCodes")]
        public short NumOfCodes
        {
            get => this._numOfCodes;
            set
            {
                this.Dirty = true;
                this._numOfCodes = value;
            }
        }

        /// <summary>
        /// Slot 1 begins here; InfoA becomes the sub-code's Info1 (the position value) and InfoB
        /// its Info2 (the surface mask).
        /// </summary>
        [ColumnMapping("MultiCode1Id")]
        public int Code1Id
        {
            get => this._code1Id;
            set
            {
                this.Dirty = true;
                this._code1Id = value;
            }
        }

        [ColumnMapping("MultiCode1InfoA")]
        public byte Code1InfoA
        {
            get => this._code1InfoA;
            set
            {
                this.Dirty = true;
                this._code1InfoA = value;
            }
        }

        [ColumnMapping("MultiCode1InfoB")]
        public byte Code1InfoB
        {
            get => this._code1InfoB;
            set
            {
                this.Dirty = true;
                this._code1InfoB = value;
            }
        }

        [ColumnMapping("MultiCode2Id")]
        public int Code2Id
        {
            get => this._code2Id;
            set
            {
                this.Dirty = true;
                this._code2Id = value;
            }
        }

        [ColumnMapping("MultiCode2InfoA")]
        public byte Code2InfoA
        {
            get => this._code2InfoA;
            set
            {
                this.Dirty = true;
                this._code2InfoA = value;
            }
        }

        [ColumnMapping("MultiCode2InfoB")]
        public byte Code2InfoB
        {
            get => this._code2InfoB;
            set
            {
                this.Dirty = true;
                this._code2InfoB = value;
            }
        }

        [ColumnMapping("MultiCode3Id")]
        public int Code3Id
        {
            get => this._code3Id;
            set
            {
                this.Dirty = true;
                this._code3Id = value;
            }
        }

        [ColumnMapping("MultiCode3InfoA")]
        public byte Code3InfoA
        {
            get => this._code3InfoA;
            set
            {
                this.Dirty = true;
                this._code3InfoA = value;
            }
        }

        [ColumnMapping("MultiCode3InfoB")]
        public byte Code3InfoB
        {
            get => this._code3InfoB;
            set
            {
                this.Dirty = true;
                this._code3InfoB = value;
            }
        }

        [ColumnMapping("MultiCode4Id")]
        public int Code4Id
        {
            get => this._code4Id;
            set
            {
                this.Dirty = true;
                this._code4Id = value;
            }
        }

        [ColumnMapping("MultiCode4InfoA")]
        public byte Code4InfoA
        {
            get => this._code4InfoA;
            set
            {
                this.Dirty = true;
                this._code4InfoA = value;
            }
        }

        [ColumnMapping("MultiCode4InfoB")]
        public byte Code4InfoB
        {
            get => this._code4InfoB;
            set
            {
                this.Dirty = true;
                this._code4InfoB = value;
            }
        }

        [ColumnMapping("MultiCode5Id")]
        public int Code5Id
        {
            get => this._code5Id;
            set
            {
                this.Dirty = true;
                this._code5Id = value;
            }
        }

        [ColumnMapping("MultiCode5InfoA")]
        public byte Code5InfoA
        {
            get => this._code5InfoA;
            set
            {
                this.Dirty = true;
                this._code5InfoA = value;
            }
        }

        [ColumnMapping("MultiCode5InfoB")]
        public byte Code5InfoB
        {
            get => this._code5InfoB;
            set
            {
                this.Dirty = true;
                this._code5InfoB = value;
            }
        }

        [ColumnMapping("MultiCode6Id")]
        public int Code6Id
        {
            get => this._code6Id;
            set
            {
                this.Dirty = true;
                this._code6Id = value;
            }
        }

        [ColumnMapping("MultiCode6InfoA")]
        public byte Code6InfoA
        {
            get => this._code6InfoA;
            set
            {
                this.Dirty = true;
                this._code6InfoA = value;
            }
        }

        [ColumnMapping("MultiCode6InfoB")]
        public byte Code6InfoB
        {
            get => this._code6InfoB;
            set
            {
                this.Dirty = true;
                this._code6InfoB = value;
            }
        }

        [ColumnMapping("MultiCode7Id")]
        public int Code7Id
        {
            get => this._code7Id;
            set
            {
                this.Dirty = true;
                this._code7Id = value;
            }
        }

        [ColumnMapping("MultiCode7InfoA")]
        public byte Code7InfoA
        {
            get => this._code7InfoA;
            set
            {
                this.Dirty = true;
                this._code7InfoA = value;
            }
        }

        [ColumnMapping("MultiCode7InfoB")]
        public byte Code7InfoB
        {
            get => this._code7InfoB;
            set
            {
                this.Dirty = true;
                this._code7InfoB = value;
            }
        }

        [ColumnMapping("MultiCode8Id")]
        public int Code8Id
        {
            get => this._code8Id;
            set
            {
                this.Dirty = true;
                this._code8Id = value;
            }
        }

        [ColumnMapping("MultiCode8InfoA")]
        public byte Code8InfoA
        {
            get => this._code8InfoA;
            set
            {
                this.Dirty = true;
                this._code8InfoA = value;
            }
        }

        [ColumnMapping("MultiCode8InfoB")]
        public byte Code8InfoB
        {
            get => this._code8InfoB;
            set
            {
                this.Dirty = true;
                this._code8InfoB = value;
            }
        }
        [ColumnMapping("MinLen")]
        public short MinLen
        {
            get => this._minLen;
            set
            {
                this.Dirty = true;
                this._minLen = value;
            }
        }

        [ColumnMapping("ApptType")]
        public byte ApptType
        {
            get => this._apptType;
            set
            {
                this.Dirty = true;
                this._apptType = value;
            }
        }
        /// <summary>
        /// Returns every row matched by the SearchMultiCodesByADACode filter, using the
        /// LoadByFilter overload that takes no connection.
        /// </summary>
        public static EntityCollection<MultiCodeRecord> LoadByADACode(string ADACodeString) =>
            EntityCollection<MultiCodeRecord>.LoadByFilter("SearchMultiCodesByADACode", ADACodeString);

        /// <summary>
        /// Always returns the same wrapper object, which was created in the constructor.
        /// </summary>
        public MultiCode_SubCodes SubCodes
        {
            get => this._SubCodes;
        }

        /// <summary>
        /// Loads all records and stops at the first sub-code whose id IsDeprecated accepts. All
        /// eight slots of each record are tested, including those past NumOfCodes.
        /// </summary>
        public static bool AreDeprecatedCodesUsedInMultiCodes() =>
            EntityCollection<MultiCodeRecord>.LoadAll().Any<MultiCodeRecord>(mc => mc.SubCodes.Any<MultiCode_SubCode>(subCode => ProcedureCodeRecord.IsDeprecated(subCode.CodeId)));

        /// <summary>
        /// Readonly and assigned only in the constructor, so one wrapper serves the whole life of
        /// the record.
        /// </summary>
        private readonly MultiCode_SubCodes _SubCodes;

        /// <summary>
        /// Holds a copy of one slot's values, so setting its properties changes this object only
        /// and never writes back to the parent record's fields.
        /// </summary>
        public class MultiCode_SubCode
        {
            /// <summary>
            /// Info1 holds a position whose meaning depends on whether Quadrant, Sextant or
            /// ToothNumber reads it, while Info2 holds the surface bits.
            /// </summary>
            private short _Info1;
            private short _Info2;

            internal MultiCode_SubCode(int CodeId, short Info1, short Info2)
            {
                this.CodeId = CodeId;
                this._Info1 = Info1;
                this._Info2 = Info2;
            }

            public int CodeId { get; set; }

            /// <summary>
            /// Tests one bit; for example, Info2 = 5 (binary 101) makes Mesial and Distal true and
            /// the other four surfaces false.
            /// </summary>
            private bool GetSurfaceFlag(SurfaceMask Surf) =>
                ((int)this._Info2 & (int)(ushort)(int)Surf) != 0;

            /// <summary>
            /// Setting ORs the bit in and clearing ANDs with its complement, so other surface bits
            /// are kept; for example, clearing Distal (4) from 5 leaves 1.
            /// </summary>
            private void SetSurfaceFlag(SurfaceMask Surf, bool bSet)
            {
                if (bSet)
                    this._Info2 |= (short)(ushort)(int)Surf;
                else
                    this._Info2 &= (short)~(ushort)(int)Surf;
            }

            /// <summary>
            /// True when any bit of Info2 is set, including bits above the six named surfaces.
            /// </summary>
            public bool SurfaceSelected() =>
                (int)this._Info2 != 0;

            public bool Mesial
            {
                get => this.GetSurfaceFlag(SurfaceMask.Mesial);
                set => this.SetSurfaceFlag(SurfaceMask.Mesial, value);
            }

            public bool Occlusal
            {
                get => this.GetSurfaceFlag(SurfaceMask.Occlusal);
                set => this.SetSurfaceFlag(SurfaceMask.Occlusal, value);
            }

            public bool Distal
            {
                get => this.GetSurfaceFlag(SurfaceMask.Distal);
                set => this.SetSurfaceFlag(SurfaceMask.Distal, value);
            }

            public bool Facial
            {
                get => this.GetSurfaceFlag(SurfaceMask.Facial);
                set => this.SetSurfaceFlag(SurfaceMask.Facial, value);
            }

            public bool Lingual
            {
                get => this.GetSurfaceFlag(SurfaceMask.Lingual);
                set => this.SetSurfaceFlag(SurfaceMask.Lingual, value);
            }

            public bool ClassFive
            {
                get => this.GetSurfaceFlag(SurfaceMask.ClassFive);
                set => this.SetSurfaceFlag(SurfaceMask.ClassFive, value);
            }

            /// <summary>
            /// All three views share Info1, so setting Quadrant to UpperLeft stores 4, which
            /// Sextant and ToothNumber then read as their own value 4.
            /// </summary>
            public EMouthQuadrant Quadrant
            {
                get
                {
                    // Codes 1 to 4 map to quadrants, and 0 or any other value reads as None.
                    switch (this._Info1)
                    {
                        case 1:
                            return EMouthQuadrant.LowerLeft;
                        case 2:
                            return EMouthQuadrant.LowerRight;
                        case 3:
                            return EMouthQuadrant.UpperRight;
                        case 4:
                            return EMouthQuadrant.UpperLeft;
                        default:
                            return EMouthQuadrant.None;
                    }
                }
                set
                {
                    switch (value)
                    {
                        // None and any unlisted value both store 0, which the getter turns back
                        // into None.
                        case EMouthQuadrant.None:
                        default:
                            this._Info1 = (short)0;
                            break;
                        case EMouthQuadrant.LowerLeft:
                            this._Info1 = (short)1;
                            break;
                        case EMouthQuadrant.LowerRight:
                            this._Info1 = (short)2;
                            break;
                        case EMouthQuadrant.UpperRight:
                            this._Info1 = (short)3;
                            break;
                        case EMouthQuadrant.UpperLeft:
                            this._Info1 = (short)4;
                            break;
                    }
                }
            }

            public EMouthSextant Sextant
            {
                // The byte cast keeps only the low eight bits of Info1 before the enum conversion;
                // for example, 258 reads as sextant value 2.
                get => (EMouthSextant)(byte)this._Info1;
                set => this._Info1 = (short)value;
            }

            public ERallatoToothNumber ToothNumber
            {
                // Casts with no byte step, so the full short value reaches the enum.
                get => (ERallatoToothNumber)this._Info1;
                set => this._Info1 = (short)value;
            }

            /// <summary>
            /// These bit values combine within Info2; all six set gives 63.
            /// </summary>
            private enum SurfaceMask
            {
                Mesial = 1,
                Occlusal = 2,
                Distal = 4,
                Facial = 8,
                Lingual = 16,
                ClassFive = 32,
            }
        }

        /// <summary>
        /// Yields all eight slots in order, and the indexer accepts 0 to 7; any other index throws
        /// IndexOutOfRangeException from the array.
        /// </summary>
        public class MultiCode_SubCodes : IEnumerable<MultiCode_SubCode>, IEnumerable
        {
            private readonly MultiCode_SubCode[] _SubCodes = new MultiCode_SubCode[8];
            private readonly MultiCodeRecord _ParentCode;
            /// <summary>
            /// Read before enumeration and indexing; while false, the sub-code objects are built
            /// from the parent's current slot fields.
            /// </summary>
            private readonly bool _SubCodesInitialized;

            internal MultiCode_SubCodes(MultiCodeRecord ParentCode) =>
                this._ParentCode = ParentCode;

            /// <summary>
            /// Creates new MultiCode_SubCode objects from the parent's current slot fields, placing
            /// slot n at index n-1; the byte info values widen to short.
            /// </summary>
            private void InitializeSubCodeData()
            {
                this._SubCodes[0] = new MultiCode_SubCode(this._ParentCode._code1Id, this._ParentCode._code1InfoA, this._ParentCode._code1InfoB);
                this._SubCodes[1] = new MultiCode_SubCode(this._ParentCode._code2Id, this._ParentCode._code2InfoA, this._ParentCode._code2InfoB);
                this._SubCodes[2] = new MultiCode_SubCode(this._ParentCode._code3Id, this._ParentCode._code3InfoA, this._ParentCode._code3InfoB);
                this._SubCodes[3] = new MultiCode_SubCode(this._ParentCode._code4Id, this._ParentCode._code4InfoA, this._ParentCode._code4InfoB);
                this._SubCodes[4] = new MultiCode_SubCode(this._ParentCode._code5Id, this._ParentCode._code5InfoA, this._ParentCode._code5InfoB);
                this._SubCodes[5] = new MultiCode_SubCode(this._ParentCode._code6Id, this._ParentCode._code6InfoA, this._ParentCode._code6InfoB);
                this._SubCodes[6] = new MultiCode_SubCode(this._ParentCode._code7Id, this._ParentCode._code7InfoA, this._ParentCode._code7InfoB);
                this._SubCodes[7] = new MultiCode_SubCode(this._ParentCode._code8Id, this._ParentCode._code8InfoA, this._ParentCode._code8InfoB);
            }

            /// <summary>
            /// Because this is an iterator, the initialization check runs on the first MoveNext,
            /// not when GetEnumerator is called.
            /// </summary>
            public IEnumerator<MultiCode_SubCode> GetEnumerator()
            {
                MultiCode_SubCodes SubCodes = this;
                if (!SubCodes._SubCodesInitialized)
                    SubCodes.InitializeSubCodeData();
                foreach (MultiCode_SubCode multiCodeSubCode in SubCodes._SubCodes)
                    yield return multiCodeSubCode;
            }

            /// <summary>
            /// Non-generic enumeration goes through the generic iterator, so both see the same
            /// eight items.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator() =>
                this.GetEnumerator();

            public MultiCode_SubCode this[int index]
            {
                get
                {
                    // Uses the same check as enumeration, so indexing without enumerating first
                    // still returns built objects rather than null entries.
                    if (!this._SubCodesInitialized)
                        this.InitializeSubCodeData();
                    return this._SubCodes[index];
                }
            }
        }
    }
}
