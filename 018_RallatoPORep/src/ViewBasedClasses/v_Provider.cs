/*
 * Holds one row of the v_provider mapping as a Persistent object keyed by the string Provider_id.
 * The string constructor passes its key to the inherited Load, while the parameterless one leaves
 * every field null, 0 or false. Each setter compares the old and new values and sets Dirty only on
 * a real change, and the key setter also sets KeyValueChanged. Automodifiedtimestamp has no field
 * of its own and reads the inherited AutoModifiedTime.
 */
namespace Rallato.PORep.ViewBasedClasses
{
  using System;

  using Rallato.Persist;

  /// <summary>
  /// Unlike v_ProcedureRec, this class has no IgnoreAutoTimestampAttribute, and it maps the
  /// automodifiedtimestamp column through the read-only property at the end.
  /// </summary>
  [TableMappingAttribute("v_provider")]
  public class v_Provider : Persistent
  {
    // Class Field Declaration

    private string _provider_id;
    private string _last_name;
    private string _first_name;
    private string _mi;
    private string _suffix;
    private string _work_phone;
    private string _work_phone_ext;
    private string _tin;
    private string _npi;
    private string _address_line1;
    private string _address_line2;
    private string _city;
    private string _state;
    private string _zip_code;
    private string _ssn;
    private string _state_id;
    private string _medicaid_id;
    private string _drug_id;
    /// <summary>
    /// IsSecondaryProvider and IsBlueShield are ints, not bools, so values other than 0 and 1 are
    /// stored as given.
    /// </summary>
    private int    _issecondaryprovider;
    private int    _specialty_id;
    private string _bluecross_id;
    private bool   _isnonperson;
    private int    _isblueshield;
    private bool   _inactive;
    private string _prov_num;
    private string _other_id;

    public v_Provider()
      : base()
    {
    }

    /// <summary>
    /// The key goes to Load unchanged, even if it is null or has extra spaces; whatever Load throws
    /// leaves the constructor.
    /// </summary>
    public v_Provider(string provider_id)
      : base()
    {
      this.Load<v_Provider>(provider_id);
    }    

    [ColumnMappingAttribute(@"Provider_id")]
    [KeyColumnAttribute()]
    public string Provider_id
    {
      get { return _provider_id; }
      set
      {
        // String != compares text ordinally and case-sensitively: assigning "A1" over "a1" sets
        // KeyValueChanged and Dirty, while assigning an equal string from another instance sets
        // neither.
        if (_provider_id != value)
        {
          this.KeyValueChanged = true;
          this.Dirty = true;
          _provider_id = value;
        }
      }
    }
    
    [ColumnMappingAttribute(@"Last_name")]
    public string Last_name
    {
      get { return _last_name; }
      set
      {
        // All string setters share this rule, and trailing spaces count, so "Smith " replacing
        // "Smith" marks the object dirty.
        if(_last_name != value)
        {
          this.Dirty = true;
          _last_name = value;
        }
      }
    }

    [ColumnMappingAttribute(@"First_name")]
    public string First_name
    {
      get { return _first_name; }
      set
      {
        if(_first_name != value)
        {
          this.Dirty = true;
          _first_name = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Mi")]
    public string Mi
    {
      get { return _mi; }
      set
      {
        if(_mi != value)
        {
          this.Dirty = true;
          _mi = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Suffix")]
    public string Suffix
    {
      get { return _suffix; }
      set
      {
        if(_suffix != value)
        {
          this.Dirty = true;
          _suffix = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Work_phone")]
    public string Work_phone
    {
      get { return _work_phone; }
      set
      {
        if(_work_phone != value)
        {
          this.Dirty = true;
          _work_phone = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Work_phone_ext")]
    public string Work_phone_ext
    {
      get { return _work_phone_ext; }
      set
      {
        if(_work_phone_ext != value)
        {
          this.Dirty = true;
          _work_phone_ext = value;
        }
      }
    }

    [ColumnMappingAttribute(@"Tin")]
    public string Tin
    {
      get { return _tin; }
      set
      {
        if(_tin != value)
        {
          this.Dirty = true;
          _tin = value;
        }
      }
    }

    /// <summary>
    /// Tin, Npi and the other id columns are plain strings with no format or length check; a null
    /// value is stored as null.
    /// </summary>
    [ColumnMappingAttribute(@"Npi")]
    public string Npi
    {
      get { return _npi; }
      set
      {
        if(_npi != value)
        {
          this.Dirty = true;
          _npi = value;
        }
      }
    }

    /// <summary>
    /// The column names in these attributes are lowercase while the property names are capitalized;
    /// the mapping is given by the attribute string, so renaming the property does not change the
    /// column.
    /// </summary>
    [ColumnMappingAttribute(@"address_line1")]
    public string Address_Line1
    {
      get { return _address_line1; }
      set
      {
        if(_address_line1 != value)
        {
          this.Dirty = true;
          _address_line1 = value;
        }
      }
    }

    [ColumnMappingAttribute(@"address_line2")]
    public string Address_Line2
    {
      get { return _address_line2; }
      set
      {
        if(_address_line2 != value)
        {
          this.Dirty = true;
          _address_line2 = value;
        }
      }
    }

    [ColumnMappingAttribute(@"city")]
    public string City
    {
      get { return _city; }
      set
      {
        if(_city != value)
        {
          this.Dirty = true;
          _city = value;
        }
      }
    }

    [ColumnMappingAttribute(@"state")]
    public string State
    {
      get { return _state; }
      set
      {
        if(_state != value)
        {
          this.Dirty = true;
          _state = value;
        }
      }
    }

    [ColumnMappingAttribute(@"zip_code")]
    public string Zip_code
    {
      get { return _zip_code; }
      set
      {
        if(_zip_code != value)
        {
          this.Dirty = true;
          _zip_code = value;
        }
      }
    }

    [ColumnMappingAttribute(@"ssn")]
    public string SSN
    {
      get { return _ssn; }
      set
      {
        if(_ssn != value)
        {
          this.Dirty = true;
          _ssn = value;
        }
      }
    }

    [ColumnMappingAttribute(@"state_id")]
    public string State_ID
    {
      get { return _state_id; }
      set
      {
        if(_state_id != value)
        {
          this.Dirty = true;
          _state_id = value;
        }
      }
    }
    
    [ColumnMappingAttribute(@"medicaid_id")]
    public string Medicaid_id
    {
      get { return _medicaid_id; }
      set
      {
        if(_medicaid_id != value)
        {
          this.Dirty = true;
          _medicaid_id = value;
        }
      }
    }

    [ColumnMappingAttribute(@"drug_id")]
    public string Drug_id
    {
      get { return _drug_id; }
      set
      {
        if(_drug_id != value)
        {
          this.Dirty = true;
          _drug_id = value;
        }
      }
    }

    [ColumnMappingAttribute(@"issecondaryprovider")]
    public int    IsSecondaryProvider
    {
      get { return _issecondaryprovider; }
      set
      {
        // An int here, so setting 2 after 1 marks the object dirty even though both are nonzero.
        if(_issecondaryprovider != value)
        {
          this.Dirty = true;
          _issecondaryprovider = value;
        }
      }
    }

    [ColumnMappingAttribute(@"specialty_id")]
    public int    Specialty_id
    {
      get { return _specialty_id; }
      set
      {
        if(_specialty_id != value)
        {
          this.Dirty = true;
          _specialty_id = value;
        }
      }
    }

    [ColumnMappingAttribute(@"bluecross_id")]
    public string Bluecross_id
    {
      get { return _bluecross_id; }
      set
      {
        if(_bluecross_id != value)
        {
          this.Dirty = true;
          _bluecross_id = value;
        }
      }
    }

    [ColumnMappingAttribute(@"isnonperson")]
    public bool    IsNonPerson
    {
      get { return _isnonperson; }
      set
      {
        // A new object starts at false, and Dirty is set only when the value actually flips.
        if(_isnonperson != value)
        {
          this.Dirty = true;
          _isnonperson = value;
        }
      }
    }

    [ColumnMappingAttribute(@"isblueshield")]
    public int    IsBlueShield
    {
      get { return _isblueshield; }
      set
      {
        if(_isblueshield != value)
        {
          this.Dirty = true;
          _isblueshield = value;
        }
      }
    }

    [ColumnMappingAttribute(@"inactive")]
    public bool    Inactive
    {
      get { return _inactive; }
      set
      {
        // Setting Inactive changes only this field and Dirty; nothing in this class hides or
        // filters an inactive provider.
        if(_inactive != value)
        {
          this.Dirty = true;
          _inactive = value;
        }
      }

    }

    [ColumnMappingAttribute(@"prov_num")]
    public string Prov_num
    {
      get { return _prov_num; }
      set
      {
        if(_prov_num != value)
        {
          this.Dirty = true;
          _prov_num = value;
        }
      }
    }
    
    [ColumnMappingAttribute(@"other_id")]
    public string Other_id
    {
      get { return _other_id; }
      set
      {
        // Other_id and Prov_num take any string, including null, with no format or length check
        // before storing.
        if(_other_id != value)
        {
          this.Dirty = true;
          _other_id = value;
        }
      }
    }
    
    [ColumnMappingAttribute(@"automodifiedtimestamp")]
    public DateTime Automodifiedtimestamp
    {
      // There is no setter and no backing field, so nothing here can assign this value and reading
      // it never touches Dirty; it returns whatever the base holds in AutoModifiedTime.
      get { return AutoModifiedTime; }
    }
  }
}
