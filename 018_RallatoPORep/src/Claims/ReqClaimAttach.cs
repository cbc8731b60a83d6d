/*
 * Stores one attachment requirement per payor and AdaCode, and writes itself with hand-written SQL
 * instead of the inherited persistence. Insert, Update and Delete share one pattern: run the
 * inherited validation, build parameters in the order of the ? marks, execute, and report success
 * as a bool. Any exception's message goes to the console instead of being thrown. A connection
 * passed in stays open for the caller; a null one makes the method open its own through Manager
 * and dispose it afterwards. PayorName is read through InsPayor, joined on both PayorId and
 * IsMedical.
 */
using Rallato.Persist;
using System;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Claims
{
    [TableMapping("ReqClaimAttach")]
    [DefineFilter(LOAD_BY_PAYORID_ADACODE, "p.PayorId = ? AND p.AdaCode = ? AND p.IsMedical = ?", "@PayorId", "@AdaCode", "@IsMedical")]
    [ConstantColumnParameter("f.IsDefault", 1, true)]
    public class ReqClaimAttach : Persistent
    {
        /// <summary>
        /// The class-level filter is registered under this name, and LoadAllForPayorIdAndAdaCode
        /// must pass this exact string.
        /// </summary>
        private const string LOAD_BY_PAYORID_ADACODE = "LoadByPayorIdAndAdaCode";

        private string _payorId;
        private string _adaCode;
        private string _description;
        private int _id;
        private bool _isMedical;
        private bool _isCustom;

        public ReqClaimAttach( )
        {

        }

        /// <summary>
        /// Unlike the parameterless constructor, this loads at once, handing id to the inherited
        /// Load as the key value along with the given connection.
        /// </summary>
        public ReqClaimAttach(int id, IConnection conn)
        {
            Load<ReqClaimAttach>(id, conn);
        }

        /// <summary>Id (auto-number)</summary>
        [AutoNumber]
        [ColumnMapping("RequirementId")]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>PayorId</summary>
        [ForeignKey("InsPayor", "payorid")]
        [ColumnMapping("PayorId")]
        public string PayorId
        {
            get
            {
                return _payorId;
            }
            set
            {
                if (_payorId != value)
                {
                    Dirty = true;
                    _payorId = value;
                }
            }
        }

        /// <summary>PayorName (not in db)</summary>
        [ForeignColumn("InsPayor", "PayorName", new string[] { "payorid", "ismedical" })]
        public string PayorName { get; set; }

        /// <summary>Ada Code</summary>
        [ColumnMapping("AdaCode")]
        public string AdaCode
        {
            get
            {
                return _adaCode;
            }
            set
            {
                if (_adaCode != value)
                {
                    Dirty = true;
                    _adaCode = value;
                }
            }
        }

        /// <summary>Claim Attachment</summary>
        [ColumnMapping("Description")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        /// <summary>Is Medical</summary>
        [ForeignKey("InsPayor", "IsMedical")]
        [ColumnMapping("IsMedical")]
        public bool IsMedical
        {
            get
            {
                return _isMedical;
            }
            set
            {
                if (_isMedical != value)
                {
                    _isMedical = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>Is Custom</summary>
        [ColumnMapping("IsCustom")]
        public bool IsCustom
        {
            get
            {
                return _isCustom;
            }
            set
            {
                if (_isCustom != value)
                {
                    _isCustom = value;
                    Dirty = true;
                }
            }
        }

        public override bool Insert( IConnection con = null )
        {
            bool rt = false;
            if( ValidateForInsert(con) )
            {
                // When Dirty is false nothing is written, and Insert returns false even though
                // validation passed.
                if( Dirty )
                {
                    // Only a connection created here is disposed at the end. That disposal sits
                    // after the catch, so it still runs when the statement throws.
                    IConnection useCon = con ?? Manager.GetNewConnection();
                    try
                    {
                        // The array order must match the column list in the statement below. The ?
                        // placeholders are positional, so swapping two entries would store values
                        // in the wrong columns.
                        SPParamTuple[] parms = new SPParamTuple[5];
                        parms[0] = new SPParamTuple("payorid", PayorId);
                        parms[1] = new SPParamTuple("description", Description);
                        parms[2] = new SPParamTuple("adacode", AdaCode);
                        parms[3] = new SPParamTuple("ismedical", IsMedical);
                        parms[4] = new SPParamTuple("iscustom", IsCustom);

                        string insertStatement = "INSERT INTO admin.reqclaimattach(payorid, description, adacode, ismedical, iscustom) VALUES (?,?,?,?,?)";

                        // Success means exactly one affected row. Only then is the entity passed
                        // to UpdateEntityIdentity, so that step is skipped when no row was
                        // written.
                        if (useCon.ExecuteSQLNonQuery(insertStatement, parms) == 1)
                        {
                            useCon.UpdateEntityIdentity(this);

                            rt = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception stops here; callers learn of the failure only through the
                        // false return.
                        Console.WriteLine("[E]Failed to write Required Claim Attachment Record: " + e.Message);
                    }

                    if( con == null )
                    {
                        useCon.Dispose();
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Follows the same flow as Insert, but without the identity step.
        /// </summary>
        public override bool Update(IConnection con = null)
        {
            bool rt = false;
            if( ValidateForUpdate(con) )
            {
                if( Dirty )
                {
                    IConnection useCon = con ?? Manager.GetNewConnection();
                    try
                    {
                        // The five SET values come first and Id comes last, matching the WHERE
                        // requirementid placeholder at the end of the statement.
                        SPParamTuple[] parms = new SPParamTuple[6];
                        parms[0] = new SPParamTuple("payorid", PayorId);
                        parms[1] = new SPParamTuple("description", Description);
                        parms[2] = new SPParamTuple("adacode", AdaCode);
                        parms[3] = new SPParamTuple("isMedical", IsMedical);
                        parms[4] = new SPParamTuple("iscustom", IsCustom);
                        parms[5] = new SPParamTuple("dbid", Id);

                        string insertStatement = "UPDATE admin.reqclaimattach SET payorid = ?, description = ?, adacode = ?, ismedical = ?, iscustom = ? WHERE requirementid = ?";

                        // Zero rows, as when no row has this Id, gives false; so does a count
                        // above one.
                        if (useCon.ExecuteSQLNonQuery(insertStatement, parms ) == 1)
                        {
                            rt = true;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[E]Failed to update Required Claim Attachment Record: " + e.Message);
                    }

                    if( con == null )
                    {
                        useCon.Dispose();
                    }
                }
            }

            return rt;
        }

        /// <summary>
        /// There is no Dirty check here: any record that passes validation issues the DELETE.
        /// </summary>
        public override bool Delete(IConnection con)
        {
            bool rt = false;
            if( ValidateForDelete(con) )
            {
                IConnection useCon = con ?? Manager.GetNewConnection();

                try
                {
                    useCon.ExecuteSQLNonQuery("DELETE FROM admin.reqclaimattach WHERE requirementid = ?", new SPParamTuple("@id", Id ) );

                    // True means only that the statement ran without throwing. The row count is
                    // not read, so an Id with no matching row still returns true.
                    rt = true;
                }
                catch( Exception e )
                {
                    Console.WriteLine( "There was an error deleting a record : " + e.Message );
                    rt = false;
                }

                if( con == null )
                {
                    useCon.Dispose();
                }
            }

            return rt;
        }

        /// <summary>
        /// Passes the arguments to LoadByFilter in the filter's placeholder order (PayorId,
        /// AdaCode, IsMedical), with the connection moved to the front.
        /// </summary>
        public static EntityCollection<ReqClaimAttach> LoadAllForPayorIdAndAdaCode( string payorId, string adaCode, bool isMedical, Connection con )
        {
            return EntityCollection<ReqClaimAttach>.LoadByFilter(con, LOAD_BY_PAYORID_ADACODE, payorId, adaCode, isMedical);
        }
    }
}
