/*
 * Holds one site record and converts its profile part to and from a flat XML fragment rooted at
 * site-profile. The XML constructor first applies defaults and then overwrites each field whose
 * tag it finds. ToXml writes only non-empty Guids and strings that are neither null nor empty, so
 * a round trip keeps those values and turns the omitted ones back into Guid.Empty or "". Local
 * ids, membership, Enabled, timestamps, short name and grouping never appear in the XML. The
 * remaining properties format the address and the phone and fax numbers for display.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;
    using System.Xml;
    #endregion
    public class Site
    {
        #region Constants

        /// <summary>
        /// These element names are shared by the XML constructor and ToXml. Renaming one changes
        /// both what is read and what is written, so XML produced before the change would no longer
        /// be matched.
        /// </summary>
        private const string SITE_PROFILE = "site-profile";
        private const string LICENSE_ID = "license-id";
        private const string PARTNER_ID = "partner-id";
        private const string SITE_NAME = "site-name";
        private const string SITE_ADDRESS = "site-address";
        private const string SITE_ADDRESS2 = "site-address2";
        private const string SITE_CITY = "site-city";
        private const string SITE_STATE = "site-state";
        private const string SITE_ZIP = "site-zip";
        private const string SITE_PHONE = "site-phone";
        private const string SITE_FAX = "site-fax";
        private const string SITE_TIME_ZONE = "site-time-zone";

        #endregion // Constants

        #region {%region Core Fields%}

        public string LocalSiteId1 { get; set; }

        public string LocalSiteId2 { get; set; }
        
        public string MemberOfSiteId1 { get; set; }
        
        public string MemberOfSiteId2 { get; set; }
        
        public string MemberOfSiteName { get; set; }

        #endregion // {%endregion Core Fields%}

        #region {%region Non-Core Properties%}

        public Guid LicenseId { get; set; }
        
        public Guid PartnerId { get; set; }
        
        public string SiteName { get; set; }

        public string Address { get; set; }
        
        public string Address2 { get; set; }
        
        public string City { get; set; }
        
        public string State { get; set; }
        
        public string Zip { get; set; }
        
        public string Phone { get; set; }
        
        public string Fax { get; set; }
        
        public string TimeZone { get; set; }
        
        public DateTime LastModified { get; set; }
        
        public DateTime LastUpload { get; set; }
        
        public bool? Enabled { get; set; }
        
        // This is a human-readable field that is not stored on the Server
        public string SiteShortName { get; set; }

        public SiteGrouping Grouping { get; set; }

        /// <summary>
        /// True while Enabled has never been set. Neither constructor assigns it, so every Site
        /// counts as new until a caller sets true or false.
        /// </summary>
        public bool IsNew()
        {
            return !(Enabled.HasValue);
        }

        #endregion // {%endregion Non-Core Properties%}


        /// <summary>
        /// Starts every string profile field at "" rather than null, so ToXml skips them and
        /// FullAddress shows blanks.
        /// </summary>
        public Site()
        {
            this.SetDefaults();
        }

        /// <summary>
        /// Parses a site-profile fragment. Malformed XML throws XmlException from the InnerXml
        /// setter, and license-id or partner-id text that is not a Guid throws FormatException.
        /// </summary>
        public Site(string xml)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode docNode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            doc.AppendChild(docNode);

            doc.InnerXml = xml;

            // Defaults are applied after parsing and before tags are read, so a tag missing from
            // the XML leaves its string at "" and its Guid at Guid.Empty.
            this.SetDefaults();

            // GetElementsByTagName searches the whole document at any depth, and only the first
            // match is used. For example, a fragment with two site-name elements keeps the text of
            // the first one.
            XmlNodeList nodeCount = doc.GetElementsByTagName(LICENSE_ID);
            if (nodeCount.Count > 0)
            {
                this.LicenseId = new Guid(nodeCount[0].InnerText);
            }

            nodeCount = doc.GetElementsByTagName(PARTNER_ID);
            if (nodeCount.Count > 0)
            {
                this.PartnerId = new Guid(nodeCount[0].InnerText);
            }

            nodeCount = doc.GetElementsByTagName(SITE_NAME);
            if (nodeCount.Count > 0)
            {
                this.SiteName = nodeCount[0].InnerText;
            }

            nodeCount = doc.GetElementsByTagName(SITE_ADDRESS);
            if (nodeCount.Count > 0)
            {
                this.Address = nodeCount[0].InnerText;
            }

            nodeCount = doc.GetElementsByTagName(SITE_ADDRESS2);
            if (nodeCount.Count > 0)
            {
                this.Address2 = nodeCount[0].InnerText;
            }
            nodeCount = doc.GetElementsByTagName(SITE_CITY);
            if (nodeCount.Count > 0)
            {
                this.City = nodeCount[0].InnerText;
            }
            nodeCount = doc.GetElementsByTagName(SITE_STATE);
            if (nodeCount.Count > 0)
            {
                this.State = nodeCount[0].InnerText;
            }
            nodeCount = doc.GetElementsByTagName(SITE_ZIP);
            if (nodeCount.Count > 0)
            {
                this.Zip = nodeCount[0].InnerText;
            }
            nodeCount = doc.GetElementsByTagName(SITE_PHONE);
            if (nodeCount.Count > 0)
            {
                this.Phone = nodeCount[0].InnerText;
            }
            nodeCount = doc.GetElementsByTagName(SITE_FAX);
            if (nodeCount.Count > 0)
            {
                this.Fax = nodeCount[0].InnerText;
            }
            nodeCount = doc.GetElementsByTagName(SITE_TIME_ZONE);
            if (nodeCount.Count > 0)
            {
                this.TimeZone = nodeCount[0].InnerText;
            }
        }

        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode docNode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            doc.AppendChild(docNode);

            // The declaration was appended first, so the root becomes child index 1. Every Item(1)
            // call below depends on this order.
            XmlElement root = doc.CreateElement(SITE_PROFILE);
            doc.AppendChild(root);
            
            XmlElement siteProfile;

            // An empty Guid is left out, and the constructor turns a missing id back into
            // Guid.Empty, so the value survives a round trip.
            if (this.LicenseId != Guid.Empty)
            {
                siteProfile = doc.CreateElement(LICENSE_ID);
                siteProfile.InnerText = this.LicenseId.ToString();
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if (this.PartnerId != Guid.Empty)
            {
                siteProfile = doc.CreateElement(PARTNER_ID);
                siteProfile.InnerText = this.PartnerId.ToString();
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            // Null and empty strings are both omitted. The order of these blocks fixes the order
            // of the elements in the output.
            if ((this.SiteName != "") && (this.SiteName != null))
            {
                siteProfile = doc.CreateElement(SITE_NAME);
                siteProfile.InnerText = this.SiteName;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.Address != "") && (this.Address != null))
            {
                siteProfile = doc.CreateElement(SITE_ADDRESS);
                siteProfile.InnerText = this.Address;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.Address2 != "") && (this.Address2 != null))
            {
                siteProfile = doc.CreateElement(SITE_ADDRESS2);
                siteProfile.InnerText = this.Address2;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.City != "") && (this.City != null))
            {
                siteProfile = doc.CreateElement(SITE_CITY);
                siteProfile.InnerText = this.City;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.State != "") && (this.State != null))
            {
                siteProfile = doc.CreateElement(SITE_STATE);
                siteProfile.InnerText = this.State;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.Zip != "") && (this.Zip != null))
            {
                siteProfile = doc.CreateElement(SITE_ZIP);
                siteProfile.InnerText = this.Zip;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.Phone != "") && (this.Phone != null))
            {
                siteProfile = doc.CreateElement(SITE_PHONE);
                siteProfile.InnerText = this.Phone;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.Fax != "") && (this.Fax != null))
            {
                siteProfile = doc.CreateElement(SITE_FAX);
                siteProfile.InnerText = this.Fax;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            if ((this.TimeZone != "") && (this.TimeZone != null))
            {
                siteProfile = doc.CreateElement(SITE_TIME_ZONE);
                siteProfile.InnerText = this.TimeZone;
                doc.ChildNodes.Item(1).AppendChild(siteProfile);
            }

            // The result starts with the declaration and is followed by the site-profile element
            // holding only the children written above.
            return doc.InnerXml;
        }
     
        /// <summary>
        /// Joins Address, an optional Address2 line and "City, State Zip" with newline characters.
        /// For example, Address "A1", Address2 "", City "C", State "S" and Zip "Z" give "A1\nC, S
        /// Z". A null Address or City simply becomes empty text.
        /// </summary>
        public string FullAddress
        {
            get
            {
                string _fulladdress = "";

                _fulladdress = this.Address + "\n";                

                if (this.Address2 != null && this.Address2.Length > 0)
                {
                    _fulladdress = _fulladdress + this.Address2 + "\n";            
                }

                _fulladdress = _fulladdress + this.City + ", " + this.State + " " + this.Zip;

                return _fulladdress;

            }
        }

        public string FormattedPhoneNumber
        {
            get
            {
                return this.GetDisplayPhoneNumber(this.Phone);
            }
        }

        /// <summary>
        /// Applies the same ten-character formatting as FormattedPhoneNumber, but to Fax.
        /// </summary>
        public string FormattedFaxNumber
        {
            get
            {
                return this.GetDisplayPhoneNumber(this.Fax);
            }
        }

        /// <summary>
        /// Formats the first ten characters as (ddd) ddd-dddd, so "1234567890" gives "(123)
        /// 456-7890" and characters past the tenth are dropped. A string shorter than ten
        /// characters makes Substring throw, and null throws as well. In both cases the catch
        /// returns the input unchanged, including null.
        /// </summary>
        private string GetDisplayPhoneNumber(string orig)
        {
            string displayPhone = "";

            try
           {
               displayPhone = "(" + orig.Substring(0, 3) + ") " + orig.Substring(3, 3) + "-" + orig.Substring(6, 4);
           }
           catch
           {
               displayPhone = orig;
           }

           return displayPhone;
        }

        /// <summary>
        /// Resets only the string profile fields. Ids, Guids, Enabled and the timestamps keep their
        /// type defaults.
        /// </summary>
        private void SetDefaults()
        {
            this.SiteName = "";
            this.Address = "";
            this.Address2 = "";
            this.City = "";
            this.State = "";
            this.Zip = "";
            this.Phone = "";
            this.Fax = "";
            this.TimeZone = "";
        }
    } // end class Site
}
