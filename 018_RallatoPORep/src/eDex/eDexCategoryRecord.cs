using System;
using Rallato.Persist;
using Rallato.Common.eDexEntities;

namespace Rallato.PORep.eDex
{
	/// <summary>
	/// Entity class for the EDEX_CATEGORIES table
	/// </summary>
	[TableMapping("edex_categories")]
    [IgnoreAutoTimestamp]
    public class eDexCategoryRecord : Persistent, IRallatoContactCategory
    {
		#region Members

		private int		_contactcategoryid;
		private string	_description		= null;
		private int		_rgbvalue;
		private int		_reservetype;
		private bool	_includeinsearches;
		private int		_imageindex;



		#endregion

		#region Constructors and Initializers

		public eDexCategoryRecord()
		{
		}

		public eDexCategoryRecord(int contactcategoryid) 
		{
			this.Load<eDexCategoryRecord>(contactcategoryid);
		}
		#endregion

		#region Properties


		/// <summary>
		/// Gets or sets the contact category ID      
		///
		/// </summary>	  
		[ColumnMapping("Contactcategoryid"), AutoNumber]
		public int ContactCategoryId
		{
			get { return _contactcategoryid; }
			set
			{
				if(_contactcategoryid != value)
				{
					// Changing the key sets KeyValueChanged as well as Dirty.
					this.KeyValueChanged = true;
					this.Dirty = true;
					_contactcategoryid = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the description      
		///
		/// </summary>	  
		[ColumnMapping("Description")]
		public string Description
		{
			get { return _description; }
			set
			{
				// The comparison uses the untruncated value, so assigning a long string repeatedly
				// marks the record Dirty each time, even though the stored text stays the same.
				if (_description != value)
				{
					// Text longer than 19 characters is silently cut to its first 19; for example,
					// a 25-character value keeps characters 0 through 18.
					if(value != null && value.Length > 19)
					{
						value = value.Substring(0,19);
					}
					this.Dirty = true;
					_description = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the RGB Value for a table to show      
		///
		/// </summary>	  
		[ColumnMapping("Rgbvalue")]
		public int RGBvalue
		{
			get { return _rgbvalue; }
			set
			{
				if(_rgbvalue != value)
				{
					this.Dirty = true;
					_rgbvalue = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the reserve type.      
		///
		/// </summary>	  
		[ColumnMapping("ReserveType")]
		public int ReserveType
		{
			get { return _reservetype; }
			set
			{
				if(_reservetype != value)
				{
					this.Dirty = true;
					_reservetype = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the category is included in searches
        /// </summary>
        [ColumnMapping("Includeinsearches")]
        public bool IncludeInSearches
        {
            get { return _includeinsearches; }
            set
            {
                if (_includeinsearches != value)
                {
                    this.Dirty = true;
                    _includeinsearches = value;
                }
            }
        }

		/// <summary>
		/// Gets or sets the index image to use in program in htolist ctrl       
		///
		/// </summary>	  
		[ColumnMapping("Imageindex")]
		public int ImageIndex
		{
			get { return _imageindex; }
			set
			{
				if(_imageindex != value)
				{
					this.Dirty = true;
					_imageindex = value;
				}
			}
		}


		public DateTime ModifiedTime
		{
			get { return AutoModifiedTime; }
		}

        #region IRallatoContactCategory Members

        /// <summary>
        /// Implements the interface color by forwarding to RGBvalue, so both names read and write
        /// the same field and Dirty flag.
        /// </summary>
        public int RGBColor
        {
            get { return this.RGBvalue; }
            set { this.RGBvalue = value; }
        }

        #endregion

        #endregion
    }
}
