/*
 * Wraps a multi-code record that holds up to eight procedure-code ids in fixed slots, Code1Id to
 * Code8Id, alongside a list of the ProcedureCode objects passed in. Reading through the indexer
 * finds the listed code whose Id equals the id stored in that slot. Writing through it changes the
 * list and also stores the new code's id in the slot. Enumeration walks the list, not the slots,
 * in the order codes were supplied or added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.POAssist.Repository;
using Rallato.PORep;

namespace Rallato.Office.API.ProcedureCodes.Models
{
    public class MultiCode : PersistentWrapperBase<MultiCodeRecord>, IEnumerable<ProcedureCode>
    {
        private readonly List<ProcedureCode> _codes;

        public MultiCode(MultiCodeRecord record, IEnumerable<ProcedureCode> codes)
        {
            Record = record;

            // The given codes are copied into a private list, so later changes to the source
            // sequence do not affect this object.
            _codes = new List<ProcedureCode>(codes);
        }

        public virtual string Description
        {
            get { return Record.Description; }
        }

        public virtual string ADACode
        {
            get { return Record.ADACode; }
        }

        public virtual ProcedureCode this[int idx]
        {
            get
            {
                CheckIndex(idx);
                // The result depends on the slot's stored id, not on list position. If no listed
                // code has that id, First throws InvalidOperationException.
                return _codes.First(c => c.Id == GetProcedureCodeId(idx));
            }
            set
            {
                CheckIndex(idx);

                // An index inside the list is replaced in place; an index at or past the end
                // appends instead. For example, with three codes, setting index 6 adds the code at
                // list position 3 while its id goes into Code7Id.
                if (idx < _codes.Count)
                {
                    _codes.RemoveAt(idx);
                    _codes.Insert(idx, value);
                }
                else
                {
                    _codes.Add(value);
                }

                SetProcedureCodeId(idx, value.Id);
            }
        }

        private static void CheckIndex(int idx)
        {
            // Valid indexes are 0 to 7, one per record slot; any other index throws before the
            // record or list is touched.
            if (idx >= 8)
            {
                throw new ArgumentOutOfRangeException("Maximum index is 7, MultiCode supports only 8 subcodes.");
            }

            if (idx < 0)
            {
                throw new ArgumentOutOfRangeException("Minimun index is 0, MultiCode supports only 8 subcodes.");
            }
        }

        private void SetProcedureCodeId(int idx, int code)
        {
            switch (idx)
            {
                case 0:
                    Record.Code1Id = code;
                    break;
                case 1:
                    Record.Code2Id = code;
                    break;
                case 2:
                    Record.Code3Id = code;
                    break;
                case 3:
                    Record.Code4Id = code;
                    break;
                case 4:
                    Record.Code5Id = code;
                    break;
                case 5:
                    Record.Code6Id = code;
                    break;
                case 6:
                    Record.Code7Id = code;
                    break;
                case 7:
                    Record.Code8Id = code;
                    break;
            }
        }

        private int GetProcedureCodeId(int idx)
        {
            switch (idx)
            {
                case 0:
                    return Record.Code1Id;
                case 1:
                    return Record.Code2Id;
                case 2:
                    return Record.Code3Id;
                case 3:
                    return Record.Code4Id;
                case 4:
                    return Record.Code5Id;
                case 5:
                    return Record.Code6Id;
                case 6:
                    return Record.Code7Id;
                case 7:
                    return Record.Code8Id;
                // Indexes outside 0 to 7 map to id 0.
                default:
                    return 0;
            }
        }

        public IEnumerator<ProcedureCode> GetEnumerator()
        {
            return _codes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _codes.GetEnumerator();
        }
    }
}
