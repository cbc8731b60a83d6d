/*
 * Holds one row of the v_procedures mapping as a Persistent object, with each mapped column kept
 * in a private field behind a property whose setter marks the object changed only when the new
 * value differs. An object is filled either by the int constructor or by DORVEFEN_ProcedureByID,
 * and both pass the Procid key to the inherited Load. The parameterless constructor leaves every
 * field at its default until setters or Load fill it. Changing Procid also raises KeyValueChanged,
 * so a key change is flagged apart from an ordinary edit. Nothing in this class ever sets Dirty or
 * KeyValueChanged back to false.
 */
namespace Rallato.PORep.ViewBasedClasses
{
  using System;

  using Rallato.Persist;

  /// <summary>
  /// The table name comes from this attribute, not from the class name; unlike v_Provider, this
  /// class carries IgnoreAutoTimestampAttribute and exposes no auto-modified timestamp property.
  /// </summary>
  [TableMappingAttribute("v_procedures")]
  [IgnoreAutoTimestampAttribute]
  public class v_ProcedureRec : Persistent
  {
    // Class Field Declaration

    private int    proc_patid;
    /// <summary>
    /// Backing field for the key; after the parameterless constructor it stays 0 until Load or the
    /// Procid setter assigns it.
    /// </summary>
    private int    proc_procid;
    private int    proc_guarid;
    private byte   proc_chartstatus;
    private byte   proc_authstatus;
    /// <summary>
    /// DateTime fields such as this start at DateTime.MinValue on a new object, not at null or any
    /// database default.
    /// </summary>
    private DateTime proc_procdate;
    private int    proc_proccodeid;
    private int    proc_preauthid;
    private int    proc_claimid;
    private byte   proc_proclogclass;
    /// <summary>
    /// Proclogclass and Proclogorder are plain bytes, so any value from 0 to 255 is stored without
    /// a check.
    /// </summary>
    private byte   proc_proclogorder;
    private string proc_provid;
    private bool   proc_history;
    private byte   proc_authstatus2;
    /// <summary>
    /// Decimal amounts keep whatever scale they are given; decimal equality ignores scale, so 12.5m
    /// and 12.50m count as the same value in the setters.
    /// </summary>
    private decimal proc_amt;
    private decimal proc_amtpriminspaid;
    private decimal proc_amtsecinspaid;
    private decimal proc_amtpreauth;
    private DateTime proc_createdate;
    /// <summary>
    /// This short and the byte two fields below sit beside the decimal proc_amtsecpreauth; each
    /// setter touches only its own field, so nothing here keeps the three consistent.
    /// </summary>
    private short proc_amtsecpreauthdollar;
    private bool   proc_paintflag;
    private byte   proc_amtsecpreauthcents;
    private decimal proc_materialcost;
    private decimal proc_labexpense;
    private byte   proc_cdareason;
    private byte   proc_cdalabcode;
    private byte   proc_toothrangestart;
    private byte   proc_toothrangeend;
    /// <summary>
    /// The only array field; its setter compares references, not contents, as described at
    /// Surfacestring.
    /// </summary>
    private byte[] proc_surfacestring;
    private byte   proc_surfm;
    private bool   proc_surfo;
    private bool   proc_surfd;
    private bool   proc_surfl;
    private bool   proc_surff;
    private bool   proc_surf5;
    private decimal proc_amtsecpreauth;
    private DateTime proc_invalidasofflagstpdate;
    private bool   proc_medproctype;
    private byte   proc_srflag;
    private bool   proc_donotbillinsflag;
    private bool   proc_diag;
    private int    proc_refid;
    private byte   proc_reftype;
    private decimal proc_labfee2;
    private string proc_cdalabcode2;
    private int    proc_srflagex;
    private int    proc_txcaseid;
    private short  proc_txcaseindex;
    private string proc_checknum;
    private bool   proc_appliedtopa;
    private byte   proc_startcompdatereq;
    private DateTime proc_completiondate;
    private DateTime proc_startdate;
    private decimal proc_primestoverride4orphaned;
    private decimal proc_secestoverride4orphaned;

    /// <summary>
    /// Leaves all fields at their type defaults (0, false, null, DateTime.MinValue) and does no
    /// loading, which is the state DORVEFEN_ProcedureByID starts from.
    /// </summary>
    public v_ProcedureRec()
      : base()
    {
    }

    /// <summary>
    /// Loads the row whose key column, Procid, equals procid. This does the same work as
    /// DORVEFEN_ProcedureByID, so a change to how loading works should keep the two in step.
    /// </summary>
    public v_ProcedureRec(int procid)
      : base()
    {
      // The int key goes to Load unchanged; any exception Load throws leaves the constructor, so
      // the caller gets no object.
      this.Load<v_ProcedureRec>(procid);
    }


    [ColumnMappingAttribute(@"Proc_Patid")]
    public int    Patid
    {
      get { return proc_patid; }
      set
      {
        // Every setter in the class follows this guard: Dirty is set only on a real change, so on
        // a fresh object setting Patid to 0 leaves Dirty untouched because the field already holds
        // 0, while setting it to 5 marks the object dirty.
        if (proc_patid != value)
        {
          this.Dirty = true;
          proc_patid = value;
        }
      }
    }

    /// <summary>
    /// Procid is the only key column here, and it is the value the constructor and
    /// DORVEFEN_ProcedureByID pass to Load.
    /// </summary>
    [ColumnMappingAttribute(@"Proc_Procid")]
    [KeyColumnAttribute()]
    public int    Procid
    {
      get { return proc_procid; }
      set
      {
        if (proc_procid != value)
        {
          // KeyValueChanged is raised only in this setter, marking that the key changed and not
          // just a column value; going from 10 to 11 sets both flags, while assigning 10 again
          // sets neither.
          this.KeyValueChanged = true;
          this.Dirty = true;
          proc_procid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Guarid")]
    public int    Guarid
    {
      get { return proc_guarid; }
      set
      {
        if (proc_guarid != value)
        {
          this.Dirty = true;
          proc_guarid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Chartstatus")]
    public byte   Chartstatus
    {
      get { return proc_chartstatus; }
      set
      {
        if (proc_chartstatus != value)
        {
          this.Dirty = true;
          proc_chartstatus = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Authstatus")]
    public byte   Authstatus
    {
      get { return proc_authstatus; }
      set
      {
        if (proc_authstatus != value)
        {
          this.Dirty = true;
          proc_authstatus = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Procdate")]
    public DateTime Procdate
    {
      get { return proc_procdate; }
      set
      {
        // DateTime != compares ticks only and ignores Kind, so assigning the same tick count
        // labelled Utc instead of Local leaves Dirty unset and keeps the old Kind.
        if (proc_procdate != value)
        {
          this.Dirty = true;
          proc_procdate = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Proccodeid")]
    public int    Proccodeid
    {
      get { return proc_proccodeid; }
      set
      {
        if (proc_proccodeid != value)
        {
          this.Dirty = true;
          proc_proccodeid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Preauthid")]
    public int    Preauthid
    {
      get { return proc_preauthid; }
      set
      {
        if (proc_preauthid != value)
        {
          // Preauthid and Claimid are plain ints; 0 is both the default and a storable value, so
          // the class does not tell an unset id from an id of 0.
          this.Dirty = true;
          proc_preauthid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Claimid")]
    public int    Claimid
    {
      get { return proc_claimid; }
      set
      {
        if (proc_claimid != value)
        {
          this.Dirty = true;
          proc_claimid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Proclogclass")]
    public byte   Proclogclass
    {
      get { return proc_proclogclass; }
      set
      {
        if (proc_proclogclass != value)
        {
          this.Dirty = true;
          proc_proclogclass = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Proclogorder")]
    public byte   Proclogorder
    {
      get { return proc_proclogorder; }
      set
      {
        if (proc_proclogorder != value)
        {
          this.Dirty = true;
          proc_proclogorder = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Provid")]
    public string Provid
    {
      get { return proc_provid; }
      set
      {
        // String != compares contents ordinally and case-sensitively, so "ab" replacing "AB" marks
        // the object dirty, and a null and a non-null string always count as different.
        if (proc_provid != value)
        {
          this.Dirty = true;
          proc_provid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_History")]
    public bool    History
    {
      get { return proc_history; }
      set
      {
        // Bool flags such as this mark the object dirty only on a real flip; assigning true to a
        // field that is already true does nothing.
        if (proc_history != value)
        {
          this.Dirty = true;
          proc_history = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Authstatus2")]
    public byte   Authstatus2
    {
      get { return proc_authstatus2; }
      set
      {
        if (proc_authstatus2 != value)
        {
          this.Dirty = true;
          proc_authstatus2 = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Amt")]
    public decimal Amt
    {
      get { return proc_amt; }
      set
      {
        // No sign or range check is made on amounts, so negative and zero values are stored as
        // given; assigning 100m when the field holds 100.00m counts as unchanged, so the stored
        // scale stays at two places.
        if (proc_amt != value)
        {
          this.Dirty = true;
          proc_amt = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Amtpriminspaid")]
    public decimal Amtpriminspaid
    {
      get { return proc_amtpriminspaid; }
      set
      {
        if (proc_amtpriminspaid != value)
        {
          this.Dirty = true;
          proc_amtpriminspaid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Amtsecinspaid")]
    public decimal Amtsecinspaid
    {
      get { return proc_amtsecinspaid; }
      set
      {
        if (proc_amtsecinspaid != value)
        {
          this.Dirty = true;
          proc_amtsecinspaid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Amtpreauth")]
    public decimal Amtpreauth
    {
      get { return proc_amtpreauth; }
      set
      {
        if (proc_amtpreauth != value)
        {
          this.Dirty = true;
          proc_amtpreauth = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Createdate")]
    public DateTime Createdate
    {
      get { return proc_createdate; }
      set
      {
        if (proc_createdate != value)
        {
          this.Dirty = true;
          proc_createdate = value;
        }
      }
    }
    
    [ColumnMappingAttribute(@"Proc_Amtsecpreauthdollar")]
    public short Amtsecpreauthdollar
    {
      get { return proc_amtsecpreauthdollar; }
      set
      {
        // Stored as a short, so the type alone limits this part to -32768 through 32767; the
        // setter does no other check.
        if (proc_amtsecpreauthdollar != value)
        {
          this.Dirty = true;
          proc_amtsecpreauthdollar = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Paintflag")]
    public bool    Paintflag
    {
      get { return proc_paintflag; }
      set
      {
        if (proc_paintflag != value)
        {
          this.Dirty = true;
          proc_paintflag = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Amtsecpreauthcents")]
    public byte   Amtsecpreauthcents
    {
      get { return proc_amtsecpreauthcents; }
      set
      {
        // A byte accepts 0 to 255, so nothing here keeps the cents part below 100.
        if (proc_amtsecpreauthcents != value)
        {
          this.Dirty = true;
          proc_amtsecpreauthcents = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Materialcost")]
    public decimal Materialcost
    {
      get { return proc_materialcost; }
      set
      {
        if (proc_materialcost != value)
        {
          this.Dirty = true;
          proc_materialcost = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Labexpense")]
    public decimal Labexpense
    {
      get { return proc_labexpense; }
      set
      {
        if (proc_labexpense != value)
        {
          this.Dirty = true;
          proc_labexpense = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Cdareason")]
    public byte   Cdareason
    {
      get { return proc_cdareason; }
      set
      {
        if (proc_cdareason != value)
        {
          this.Dirty = true;
          proc_cdareason = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Cdalabcode")]
    public byte   Cdalabcode
    {
      get { return proc_cdalabcode; }
      set
      {
        if (proc_cdalabcode != value)
        {
          this.Dirty = true;
          proc_cdalabcode = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Toothrangestart")]
    public byte   Toothrangestart
    {
      get { return proc_toothrangestart; }
      set
      {
        // Start and end of the range are set independently; no check keeps Toothrangestart at or
        // below Toothrangeend.
        if (proc_toothrangestart != value)
        {
          this.Dirty = true;
          proc_toothrangestart = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Toothrangeend")]
    public byte   Toothrangeend
    {
      get { return proc_toothrangeend; }
      set
      {
        if (proc_toothrangeend != value)
        {
          this.Dirty = true;
          proc_toothrangeend = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surfacestring")]
    public byte[] Surfacestring
    {
      get { return proc_surfacestring; }
      set
      {
        // For a byte[] the != test compares references, so assigning a new array with identical
        // bytes still marks the object dirty, while changing bytes inside the array returned by
        // the getter alters the stored data without setting Dirty, because the getter hands out
        // the field itself.
        if (proc_surfacestring != value)
        {
          this.Dirty = true;
          proc_surfacestring = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surfm")]
    public byte   Surfm
    {
      get { return proc_surfm; }
      set
      {
        // Surfm is a byte while the other surface columns are bools, so any value from 0 to 255 is
        // accepted here; no setter relates these fields to Surfacestring.
        if (proc_surfm != value)
        {
          this.Dirty = true;
          proc_surfm = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surfo")]
    public bool    Surfo
    {
      get { return proc_surfo; }
      set
      {
        if (proc_surfo != value)
        {
          this.Dirty = true;
          proc_surfo = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surfd")]
    public bool    Surfd
    {
      get { return proc_surfd; }
      set
      {
        if (proc_surfd != value)
        {
          this.Dirty = true;
          proc_surfd = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surfl")]
    public bool    Surfl
    {
      get { return proc_surfl; }
      set
      {
        if (proc_surfl != value)
        {
          this.Dirty = true;
          proc_surfl = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surff")]
    public bool    Surff
    {
      get { return proc_surff; }
      set
      {
        if (proc_surff != value)
        {
          this.Dirty = true;
          proc_surff = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Surf5")]
    public bool    Surf5
    {
      get { return proc_surf5; }
      set
      {
        if (proc_surf5 != value)
        {
          this.Dirty = true;
          proc_surf5 = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Amtsecpreauth")]
    public decimal Amtsecpreauth
    {
      get { return proc_amtsecpreauth; }
      set
      {
        // Set separately from Amtsecpreauthdollar and Amtsecpreauthcents; changing one of the
        // three does not update the others.
        if (proc_amtsecpreauth != value)
        {
          this.Dirty = true;
          proc_amtsecpreauth = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Invalidasofflagstpdate")]
    public DateTime Invalidasofflagstpdate
    {
      get { return proc_invalidasofflagstpdate; }
      set
      {
        if (proc_invalidasofflagstpdate != value)
        {
          this.Dirty = true;
          proc_invalidasofflagstpdate = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Medproctype")]
    public bool    Medproctype
    {
      get { return proc_medproctype; }
      set
      {
        if (proc_medproctype != value)
        {
          this.Dirty = true;
          proc_medproctype = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Srflag")]
    public byte   Srflag
    {
      get { return proc_srflag; }
      set
      {
        if (proc_srflag != value)
        {
          this.Dirty = true;
          proc_srflag = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Donotbillinsflag")]
    public bool    Donotbillinsflag
    {
      get { return proc_donotbillinsflag; }
      set
      {
        if (proc_donotbillinsflag != value)
        {
          this.Dirty = true;
          proc_donotbillinsflag = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Diag")]
    public bool    Diag
    {
      get { return proc_diag; }
      set
      {
        if (proc_diag != value)
        {
          this.Dirty = true;
          proc_diag = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Refid")]
    public int    Refid
    {
      get { return proc_refid; }
      set
      {
        if (proc_refid != value)
        {
          this.Dirty = true;
          proc_refid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Reftype")]
    public byte   Reftype
    {
      get { return proc_reftype; }
      set
      {
        if (proc_reftype != value)
        {
          this.Dirty = true;
          proc_reftype = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Labfee2")]
    public decimal Labfee2
    {
      get { return proc_labfee2; }
      set
      {
        if (proc_labfee2 != value)
        {
          this.Dirty = true;
          proc_labfee2 = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Cdalabcode2")]
    public string Cdalabcode2
    {
      get { return proc_cdalabcode2; }
      set
      {
        if (proc_cdalabcode2 != value)
        {
          this.Dirty = true;
          proc_cdalabcode2 = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Srflagex")]
    public int    Srflagex
    {
      get { return proc_srflagex; }
      set
      {
        // An int flag field, unlike the byte Srflag; any int is stored, with no masking of bits.
        if (proc_srflagex != value)
        {
          this.Dirty = true;
          proc_srflagex = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Txcaseid")]
    public int    Txcaseid
    {
      get { return proc_txcaseid; }
      set
      {
        if (proc_txcaseid != value)
        {
          this.Dirty = true;
          proc_txcaseid = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Txcaseindex")]
    public short  Txcaseindex
    {
      get { return proc_txcaseindex; }
      set
      {
        // Txcaseid and Txcaseindex are stored independently; the short index allows negative
        // values and is not checked against any case.
        if (proc_txcaseindex != value)
        {
          this.Dirty = true;
          proc_txcaseindex = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Checknum")]
    public string Checknum
    {
      get { return proc_checknum; }
      set
      {
        if (proc_checknum != value)
        {
          this.Dirty = true;
          proc_checknum = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Appliedtopa")]
    public bool    Appliedtopa
    {
      get { return proc_appliedtopa; }
      set
      {
        if (proc_appliedtopa != value)
        {
          this.Dirty = true;
          proc_appliedtopa = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Startcompdatereq")]
    public byte   Startcompdatereq
    {
      get { return proc_startcompdatereq; }
      set
      {
        if (proc_startcompdatereq != value)
        {
          this.Dirty = true;
          proc_startcompdatereq = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Completiondate")]
    public DateTime Completiondate
    {
      get { return proc_completiondate; }
      set
      {
        // Completiondate and Startdate are independent; no check keeps the start at or before
        // completion, and both default to DateTime.MinValue.
        if (proc_completiondate != value)
        {
          this.Dirty = true;
          proc_completiondate = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Startdate")]
    public DateTime Startdate
    {
      get { return proc_startdate; }
      set
      {
        if (proc_startdate != value)
        {
          this.Dirty = true;
          proc_startdate = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Primestoverride4orphaned")]
    public decimal Primestoverride4orphaned
    {
      get { return proc_primestoverride4orphaned; }
      set
      {
        // As with every decimal column, 0m is the default on a new object, so assigning 0m to a
        // fresh instance does not mark it dirty.
        if (proc_primestoverride4orphaned != value)
        {
          this.Dirty = true;
          proc_primestoverride4orphaned = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Proc_Secestoverride4orphaned")]
    public decimal Secestoverride4orphaned
    {
      get { return proc_secestoverride4orphaned; }
      set
      {
        if (proc_secestoverride4orphaned != value)
        {
          this.Dirty = true;
          proc_secestoverride4orphaned = value;
        }
      }
    }

    public static v_ProcedureRec DORVEFEN_ProcedureByID(int proc_id)
    {
      // Starts from an object built by the parameterless constructor, so every field is at its
      // default before Load runs.
      v_ProcedureRec procedure = new v_ProcedureRec();
      // The object is returned as Load leaves it; this method makes no check of whether a row was
      // found.
      procedure.Load<v_ProcedureRec>(proc_id);
      return procedure;
    }
  }
}
