/*
 * Maps the ins_dedmaxdefinitions table: each row is a named definition tied to a plan and tagged
 * as a deductible or a maximum by an EInsDeductible value. The constructors that take an id load
 * the row by its AutoNumber key, either on the given connection or with null. The static loaders
 * return lists, either by carrier through the CARRIERID filter or from all rows filtered in memory
 * by type.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Insurance {
    [TableMapping("ins_dedmaxdefinitions")]
    [DefineFilter(CARRIERID, " planid = ?", "@carrierid")]
    public class InsCustDedMaxRec : Persistent {
        /// <summary>
        /// The constant is used as the filter name; the filter itself compares the planid column
        /// with the carrier id passed in.
        /// </summary>
        public const string CARRIERID = "ins_dedmaxdefinitions.CarrierId";
        private int _descriptionid;
        private int _planid;
        private EInsDeductible _isdeductible;
        private string _description;

        public InsCustDedMaxRec() {
        }

        public InsCustDedMaxRec(int descriptionid)
            : this(descriptionid, null) {
        }

        public InsCustDedMaxRec(int descriptionid, IConnection con) {
            // Loads by DescriptionId, the AutoNumber "Id" column.
            Load<InsCustDedMaxRec>(descriptionid, con);
        }

        [ColumnMapping("Id")]
        [AutoNumber]
        public int DescriptionId {
            get { return _descriptionid; }
            set {
                if (_descriptionid != value) {
                    KeyValueChanged = true;
                    Dirty = true;
                    _descriptionid = value;
                }
            }
        }

        [ColumnMapping("Planid")]
        public int Planid {
            get { return _planid; }
            set {
                if (_planid != value) {
                    Dirty = true;
                    _planid = value;
                }
            }
        }

        [ColumnMapping("IsDeductible")]
        public EInsDeductible IsDeductible {
            get { return _isdeductible; }
            set {
                if (_isdeductible != value) {
                    Dirty = true;
                    _isdeductible = value;
                }
            }
        }

        [ColumnMapping("Description")]
        public string Description {
            get { return _description; }
            set {
                if (_description != value) {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public static List<InsCustDedMaxRec> LoadByCarrier(int carrierId) {
            // Uses the LoadByFilter overload that takes no connection.
            return EntityCollection<InsCustDedMaxRec>.LoadByFilter(CARRIERID, carrierId).ToList();
        }


        public static List<InsCustDedMaxRec> LoadAllByType(bool deductibles) {
            // Every row is loaded and then filtered in memory: true keeps Deductible rows and
            // false keeps Maximum rows. A row with any other EInsDeductible value appears in
            // neither result.
            return EntityCollection<InsCustDedMaxRec>.LoadAll()
                                          .Where(record => deductibles
                                                               ? (record.IsDeductible == EInsDeductible.Deductible)
                                                               : (record.IsDeductible == EInsDeductible.Maximum)).ToList();
        }

        public static List<InsCustDedMaxRec> LoadAll() {
            return EntityCollection<InsCustDedMaxRec>.LoadAll().ToList();
        }
    }
}
