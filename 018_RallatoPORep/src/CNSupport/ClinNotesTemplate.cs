/*
 * Maps two kinds of rows that share the ClinicalNoteSup table: prompts and templates. Each class
 * is pinned to its kind by a constant RecordType column value. Both classes hold the same fields:
 * an auto-numbered key, image index, category id, position, description and XML text. Every setter
 * marks the record Dirty only when the value actually changes, and the key setters also raise
 * KeyValueChanged. The two classes differ only in the width of Position, which is Int16 for
 * prompts and int for templates.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.CNSupport
{
    /// <summary>
    /// RecordType.Prompt is applied as a fixed value for the RecordType column, which separates
    /// these rows from the template rows in the same table.
    /// </summary>
    [TableMapping("ClinicalNoteSup"), ConstantColumnParameter("RecordType", RecordType.Prompt)]
    public class CNPromptRecord : Persistent
    {
        private int _key;
        private Int16 _imageIndex;
        private int _categoryId;
        private Int16 _position;
        private string _description;
        private string _encodedXMLText;

        public CNPromptRecord() { }

        /// <summary>
        /// Loads the prompt row whose CNotesSupId equals key, through the base class.
        /// </summary>
        public CNPromptRecord(int key)
        {
            Load<CNPromptRecord>(key);
        }

        [ColumnMapping("CNotesSupId")]
        [AutoNumber]
        public int Key
        {
            get { return _key; }
            set
            {
                // Changing the auto-numbered key sets KeyValueChanged as well as Dirty. Assigning
                // an equal value leaves both flags alone.
                if (_key != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _key = value;
                }
            }
        }

        [ColumnMapping("ImageIndex")]
        public Int16 ImageIndex
        {
            get { return _imageIndex; }
            set
            {
                if (_imageIndex != value)
                {
                    Dirty = true;
                    _imageIndex = value;
                }
            }
        }
        [ColumnMapping("CategoryId")]
        public int CategoryId
        {
            get { return _categoryId; }
            set
            {
                if (_categoryId != value)
                {
                    Dirty = true;
                    _categoryId = value;
                }
            }
        }
        /// <summary>
        /// Stored as Int16 here, unlike the int Position of CNTemplateRecord, so a prompt cannot
        /// hold a position beyond 32767.
        /// </summary>
        [ColumnMapping("Position")]
        public Int16 Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    Dirty = true;
                    _position = value;
                }
            }
        }
        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }
        /// <summary>
        /// Holds the XML body as a string. The setter compares by string value, so assigning equal
        /// text does not mark the record dirty.
        /// </summary>
        [ColumnMapping("XMLText")]
        public string XMLText
        {
            get { return _encodedXMLText; }
            set
            {
                if (_encodedXMLText != value)
                {
                    Dirty = true;
                    _encodedXMLText = value;
                }
            }
        }

    }

    /// <summary>
    /// Uses the same table and columns as CNPromptRecord, but is pinned to RecordType.Template, so
    /// the two classes address different rows of the table.
    /// </summary>
    [TableMapping("ClinicalNoteSup"), ConstantColumnParameter("RecordType", RecordType.Template)]
 
    public class CNTemplateRecord : Persistent
    {
        private int _key;
        private Int16 _imageIndex;
        private int _categoryId;
        private int _position;
        private string _description;
        private string _encodedXMLText;

        public CNTemplateRecord() { }

        /// <summary>
        /// Loads the template row whose CNotesSupId equals key, through the base class.
        /// </summary>
        public CNTemplateRecord(int key)
        {
            Load<CNTemplateRecord>(key);
        }

        [ColumnMapping("CNotesSupId")]
        [AutoNumber]
        public int Key
        {
            get { return _key; }
            set
            {
                if (_key != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _key = value;
                }
            }
        }

        [ColumnMapping("ImageIndex")]
        public Int16 ImageIndex
        {
            get { return _imageIndex; }
            set
            {
                if (_imageIndex != value)
                {
                    Dirty = true;
                    _imageIndex = value;
                }
            }
        }
        [ColumnMapping("CategoryId")]
        public int CategoryId
        {
            get { return _categoryId; }
            set
            {
                if (_categoryId != value)
                {
                    Dirty = true;
                    _categoryId = value;
                }
            }
        }
        /// <summary>
        /// An int rather than Int16, so a template position and a prompt position cannot be
        /// exchanged without a cast.
        /// </summary>
        [ColumnMapping("Position")]
        public int Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    Dirty = true;
                    _position = value;
                }
            }
        }
        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }
        [ColumnMapping("XMLText")]
        public string XMLText
        {
            get { return _encodedXMLText; }
            set
            {
                if (_encodedXMLText != value)
                {
                    Dirty = true;
                    _encodedXMLText = value;
                }
            }
        }
    }
}
