using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Progress;

namespace Rallato.PORep.Consents
{
    /// <summary>
    /// Consent form template. Name and Version together identify a revision, and filters select by
    /// active state and type, by name and version, or by name alone.
    /// </summary>
    [TableMapping("Consent")]
    [DefineFilter(LOADBYACTIVE, "Active = ? AND ConsentType = ?", new string[]{"@Active", "@ConsentType"})]
    [DefineFilter(LOADBYNAMEANDVERSION, "Name =  ? AND Version = ?", new string[]{"@Name", "@Version"})]
    [DefineFilter(LOADBYNAME, "Name = ?", "@Name")]
    public class ConsentFormRecord : Persistent
    {
        #region DefineFilter

        /// <summary>
        /// loads active forms
        /// </summary>
        private const string LOADBYACTIVE = "LoadByActive";
        /// <summary>
        /// loads forms by name and version
        /// </summary>
        private const string LOADBYNAMEANDVERSION = "LoadByNameAndVersion";
        /// <summary>
        /// loads forms by name
        /// </summary>
        private const string LOADBYNAME = "LoadByName";
        #endregion
        #region Column Variables

        /// <summary>
        /// Gets and sets the ConsentFormId column.
        /// </summary>
        private int _consentFormId;

        /// <summary>
        /// Gets and sets the Consent active status column.
        /// </summary>
        private bool _active;

        /// <summary>
        /// Gets and sets the Consent Name column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets and sets the Consent Version column.
        /// </summary>
        private int _version;

        /// <summary>
        /// Gets and sets the Consent Exclude Proc Code column.
        /// </summary>
        private bool _excludeProcCode;

        /// <summary>
        /// Gets and sets the ConsentType column.
        /// </summary>
        private EConsentType _consentType;

        /// <summary>
        /// Gets and sets the Consent Text column.
        /// </summary>
        private string _text;

        #endregion

        public ConsentFormRecord()
        {
        }
    
        // Loads a form by its auto-numbered id.
        public ConsentFormRecord(int consentFormId)
        {
            this.Load<ConsentFormRecord>(consentFormId);
        }

        /// <summary>
        /// Gets and sets the <see cref="ConsentFormId"/> column value.
        /// </summary>
        [ColumnMapping("ConsentFormId")]
        [AutoNumber]
        public int ConsentFormId
        {
            get { return _consentFormId; }
            set 
            { 
                if(_consentFormId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _consentFormId = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="Active"/> column value.
        /// </summary>
        [ColumnMapping("Active")]
        public bool Active
        {
            get { return _active; }
            set 
            { 
                if(_active != value)
                {
                    Dirty = true;
                    _active = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="Name"/> column value.
        /// </summary>
        [ColumnMapping("Name")]
        public string Name
        {
            get { return _name; }
            set 
            { 
                if(_name != value)
                {
                    Dirty = true;
                    _name = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="Version"/> column value.
        /// </summary>
        [ColumnMapping("Version")]
        public int Version
        {
            get { return _version; }
            set 
            { 
                if(_version != value)
                {
                    Dirty = true;
                    _version = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="ExcludeProcCode"/> column value.
        /// </summary>
        [ColumnMapping("ExcludeProcCode")]
        public bool ExcludeProcCode
        {
            get { return _excludeProcCode; }
            set 
            { 
                if(_excludeProcCode != value)
                {
                    Dirty = true;
                    _excludeProcCode = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="ConsentType"/> column value.
        /// </summary>
        [ColumnMapping("ConsentType")]
        public EConsentType ConsentType
        {
            get { return _consentType; }
            set 
            { 
                if(_consentType != value)
                {
                    Dirty = true;
                    _consentType = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="Text"/> column value.
        /// </summary>
        [ColumnMapping("ConsentText")]
        public string Text
        {
            get { return _text; }
            set 
            { 
                if(_text != value)
                {
                    Dirty = true;
                    _text = value; 
                }
            }
        }

        #region Static Public Members

        public static EntityCollection<ConsentFormRecord> LoadActiveForms()
        {
           return LoadActiveForms(EConsentType.ConsentForm);
        }
        // Opens a new connection on each call. The argument order must match the filter's
        // placeholders: Active first, then ConsentType.
        public static EntityCollection<ConsentFormRecord> LoadActiveForms(EConsentType type)
        {
            Manager mgr = new Manager();
            Connection conn = mgr.CreateConnection();
            object[] args = new object[] { true, type };

            var result = EntityCollection<ConsentFormRecord>.EmptyCollection();
            result.AddRange(conn.GetEntities<ConsentFormRecord>(LOADBYACTIVE, args));
            return result;
        }

        // The argument order must match the filter: name first, then version. The result is a
        // List, while the sibling loaders return an EntityCollection.
        public static List<ConsentFormRecord> LoadFormByNameAndVersion(string FormName, int Version)
        {
            Manager mgr = new Manager();
            Connection conn = mgr.CreateConnection();
            object[] args = new object[] { FormName, Version };
            return conn.GetEntities<ConsentFormRecord>(LOADBYNAMEANDVERSION, args);
        }

        // Returns every version saved under the given name.
        public static EntityCollection<ConsentFormRecord> LoadFormByName(string FormName)
        {
            Manager mgr = new Manager();
            Connection conn = mgr.CreateConnection();
            var result = EntityCollection<ConsentFormRecord>.EmptyCollection();
            result.AddRange(conn.GetEntities<ConsentFormRecord>(LOADBYNAME, FormName));
            return result;
        }

        #endregion
    }
}
