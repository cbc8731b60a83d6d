using System;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

using XML = Rallato.XMLEngine;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// a record from Admin.FullProcLog. This record type is used for filtering procedures that qualify for 
    /// patient portion payment collections.
    /// </summary>
    [TableMappingAttribute("FullProcLog")]
    [DefineFilter(BY_CHARTSTATUS_AND_GUARID_FILTER
        , "( ChartStatus = 90 AND AppliedTopa = 1 OR procLogClass IN (1,4,8) ) " +
          " AND  ProcDate <= Current_TimeStamp() " +
          " AND GuarId = ?"
        , "@GuarId")]

    [DefineFilter(BY_FINANCE_CHARTSTATUS_AND_GUARID_FILTER
        , "( ChartStatus = 90 AND procLogClass = 4 ) " +
          " AND  ProcDate = Current_TimeStamp() " +
          " AND GuarId = ?"
        , "@GuarId")]

    [DefineFilter(BY_LATE_CHARTSTATUS_AND_GUARID_FILTER
        , "( ChartStatus = 90 AND procLogClass = 8 ) " +
          " AND  ProcDate = Current_TimeStamp() " +
          " AND GuarId = ?"
        , "@GuarId")]
    
    [Obsolete("I'm not sure this should exist.")]
    public class PaymentProcRec : Persistent
    {
        /// <summary>
        /// Each constant must match the name in its DefineFilter attribute. In the first filter,
        /// AND binds tighter than OR, so it reads (ChartStatus = 90 AND AppliedTopa = 1) OR
        /// procLogClass IN (1,4,8). The date and GuarId conditions apply to both branches. The
        /// finance and late filters match ProcDate exactly against Current_TimeStamp(), not with
        /// &lt;=.
        /// </summary>
        private const string BY_CHARTSTATUS_AND_GUARID_FILTER = "GetByChartStatusAndGuarId";
        private const string BY_FINANCE_CHARTSTATUS_AND_GUARID_FILTER = "GetFinanceByChartStatusAndGuarId";
        private const string BY_LATE_CHARTSTATUS_AND_GUARID_FILTER = "GetLateByChartStatusAndGuarId";

        #region "member variables-set to default values"

        private DateTime _procdate;
        private decimal _amount;
        private EChartStatus _chartStatus;
        private EProcLogClass _procLogClass;
        private bool _appliedtopa;

        #endregion

        #region properties

        [ColumnMapping( "ProcDate" )]
        public DateTime Date
        {
            get
            {
                return _procdate;
            }
            set
            {
                if ( _procdate != value )
                {
                    Dirty = true;
                    _procdate = value;
                }
            }
        }

        [XML::XMLSingleNode( "ChartStatus" )]
        [ColumnMapping( "ChartStatus" )]
        public EChartStatus ChartStatus
        {
            get
            {
                return _chartStatus;
            }
            set
            {
                // Unlike the other setters, this one marks the record Dirty even when the value is
                // unchanged.
                Dirty = true;
                _chartStatus = value;
            }
        }

        [ColumnMapping( "procLogClass" )]
        public EProcLogClass Class
        {
            get
            {
                return _procLogClass;
            }
            set
            {
                // This setter also marks the record Dirty on every assignment, whether or not the
                // value changes.
                Dirty = true;
                _procLogClass = value;
            }
        }

        [ColumnMapping( "Amt" )]
        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                if ( _amount != value )
                {
                    Dirty = true;
                    _amount = value;
                }
            }
        }

        [ColumnMapping( "AppliedToPA" )]
        public bool AppliedTopa
        {
            get
            {
                return _appliedtopa;
            }
            set
            {
                if ( _appliedtopa != value )
                {
                    Dirty = true;
                    _appliedtopa = value;
                }
            }
        }

        #endregion

        #region overriden inherited methods
        /// <summary>
        /// Insert and Update always throw, so these rows are read here and never written back
        /// through this class.
        /// </summary>
        public override bool Insert( IConnection con = null )
        {
            throw new Exception( "don't call save on this record.  It won't update aging totals or audit trail." );
        }

        public override bool Update( IConnection con = null )
        {
            throw new Exception( "don't call save on this record.  It won't update aging totals or audit trail." );
        }
        #endregion
        /// <summary>
        /// method that returns the payment records for at guarantor that meet a certain criteria.
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static EntityCollection<PaymentProcRec> ByChartStatusAndGuarId( int guarId )
        {
            // Delegates to the overload with a null connection. The collection is returned from
            // LoadByFilter through a cast.
            return (EntityCollection<PaymentProcRec>)ByChartStatusAndGuarId( guarId, null );
        }

        /// <summary>
        /// method that returns the payment records for at guarantor that meet a certain criteria.
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static EntityCollection<PaymentProcRec> ByChartStatusAndGuarId( int guarId, IConnection con )
        {
            return (EntityCollection<PaymentProcRec>)
             EntityCollection<PaymentProcRec>.LoadByFilter( con, BY_CHARTSTATUS_AND_GUARID_FILTER, guarId );
        }

        /// <summary>
        /// method that returns the finance charge payment records for a guarantor that meet a certain criteria
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static EntityCollection<PaymentProcRec> FinanceByChartStatusAndGuarId( int guarId )
        {
            // Delegates to the overload with a null connection. This uses the finance filter:
            // procLogClass 4 with ProcDate equal to Current_TimeStamp().
            return (EntityCollection<PaymentProcRec>)FinanceByChartStatusAndGuarId( guarId, null );
        }

        /// <summary>
        /// method that returns the finance charge payment records for a guarantor that meet a certain criteria
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static EntityCollection<PaymentProcRec> FinanceByChartStatusAndGuarId( int guarId, IConnection con )
        {
            return (EntityCollection<PaymentProcRec>)
             EntityCollection<PaymentProcRec>.LoadByFilter( con, BY_FINANCE_CHARTSTATUS_AND_GUARID_FILTER, guarId );
        }

        /// <summary>
        /// method that returns the late charge payment records for at guarantor that meet a certain criteria.
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static EntityCollection<PaymentProcRec> LateChgByChartStatusAndGuarId( int guarId )
        {
            // Delegates to the overload with a null connection. This uses the late filter:
            // procLogClass 8 with ProcDate equal to Current_TimeStamp().
            return (EntityCollection<PaymentProcRec>)LateChgByChartStatusAndGuarId( guarId, null );
        }

        /// <summary>
        /// method that returns the late charge payment records for at guarantor that meet a certain criteria.
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static EntityCollection<PaymentProcRec> LateChgByChartStatusAndGuarId( int guarId, IConnection con )
        {
            return (EntityCollection<PaymentProcRec>)
             EntityCollection<PaymentProcRec>.LoadByFilter( con, BY_LATE_CHARTSTATUS_AND_GUARID_FILTER, guarId );
        }
    }
}
