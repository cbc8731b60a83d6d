/*
 * Persists a partner component record whose Additionalinfo bytes hold a small XML document with
 * one setting, Priority, defaulting to 100. The nested data object is deserialized lazily on first
 * access to Priority or on save, then cached in _data, and Insert and Update serialize it back
 * into Additionalinfo before handing off to the base record. Static loaders fetch the available
 * templates under the global task machine name, and GetTaskTemplateInstance turns a record into an
 * IHiddenTaskManager, returning null when that fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Partners;


namespace Rallato.PORep.RecurringTask
{
    public class HiddenTaskTemplateRecord : PartnerComponentBaseRecord
    {
        #region clause classes
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; because it sets the default
        /// first, a stored document without a Priority element still yields 100.
        /// </summary>
        public class HiddenTaskXLMData
        {
            public HiddenTaskXLMData()
            {
                this.Priority = 100;
            }

            #region new properties
            public int Priority { get; set; }
            #endregion new properties
        }
        #endregion clause classes

        #region private and protected vars
        /// <summary>
        /// Null until the first UnpackData call; after that it always holds either the parsed data
        /// or defaults.
        /// </summary>
        private HiddenTaskTemplateRecord.HiddenTaskXLMData _data = null;
        #endregion

        #region Constructors
        public HiddenTaskTemplateRecord() : base() { }

        public HiddenTaskTemplateRecord(String guid)
        {
            Load<TaskTemplateRecord>(guid, GLOBAL_TASK_MACHINE_NAME);
        }
        #endregion Constructors

        #region new properties
        public Int32 Priority
        {
            get
            {
                // Unpacking first guarantees _data is set, falling back to defaults when
                // Additionalinfo is missing or unreadable.
                UnpackData();
                return this._data.Priority;
            }
            set
            {
                UnpackData();
                this._data.Priority = value;
            }
        }
        #endregion new properties

        #region serialization methods
        #region XML serialization
        protected override Boolean UnpackData()
        {
            Boolean unpackSuccess = true;
            // The work is done only once: when _data is already set, later calls skip parsing and
            // return true.
            if (this._data == null)
            {
                try
                {
                    if (this.Additionalinfo != null)
                    {
                        using (MemoryStream memoryStream = new MemoryStream(this.Additionalinfo))
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(HiddenTaskXLMData));
                            this._data = (HiddenTaskXLMData)xmlSerializer.Deserialize(memoryStream);
                            memoryStream.Close();
                        }
                    }
                    else
                    {
                        // With no stored bytes, defaults are used, the component is put into the
                        // Configuring state and false is returned.
                        Console.WriteLine("No task template data to unpack.");
                        this._data = new HiddenTaskXLMData();
                        this.ComponentState = EPartnerComponentState.Configuring;
                        unpackSuccess = false;
                    }
                }
                catch (Exception ex)
                {
                    // Unreadable bytes get the same fallback as missing ones, with the exception
                    // message logged.
                    Console.WriteLine("Unable to unpack task template data :" + ex.Message);
                    this._data = new HiddenTaskXLMData();
                    this.ComponentState = EPartnerComponentState.Configuring;
                    unpackSuccess = false;
                }
            }
            return unpackSuccess;
        }

        protected override Boolean PackData()
        {
            // Packing depends on a successful unpack, so a record whose stored data cannot be read
            // returns false and is never inserted or updated until the data loads cleanly. A record
            // with no stored data packs the defaults.
            Boolean packSuccess = this.UnpackData() || this.Additionalinfo == null;
            if (packSuccess)
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(HiddenTaskXLMData));
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.ASCII))
                        {
                            if (xmlTextWriter.Settings != null)
                            {
                                xmlTextWriter.Settings.OmitXmlDeclaration = true;
                                xmlTextWriter.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                            }
                            // The empty qualified name suppresses the default xsi and xsd
                            // namespace declarations on the root element.
                            xmlSerializer.Serialize(xmlTextWriter, this._data, new XmlSerializerNamespaces(new XmlQualifiedName[]
                            {
                                XmlQualifiedName.Empty
                            }));
                            // The serializer leaves the stream at its end; rewinding is needed to
                            // read back the written XML.
                            memoryStream.Seek(0L, SeekOrigin.Begin);
                            StreamReader streamReader = new StreamReader(memoryStream);
                            String text = streamReader.ReadToEnd();
                            streamReader.Close();
                            xmlTextWriter.Close();
                            // Stores the XML as ASCII bytes, replacing whatever Additionalinfo
                            // held before.
                            this.Additionalinfo = Encoding.ASCII.GetBytes(text);
                            packSuccess = true;
                        }
                    }
                }
                catch (Exception arg)
                {
                    Console.WriteLine("There was an error packing the task template data : " + arg.Message);
                    packSuccess = false;
                }
            }
            return packSuccess;
        }
        #endregion XML serialization

        #region persistence override
        public override Boolean Insert(IConnection con)
        {
            Boolean isSuccess = false;
            // The base insert runs only after the data is packed into Additionalinfo; a failed
            // pack returns false and writes nothing.
            if (this.PackData())
            {
                isSuccess = base.Insert(con);
            }
            return isSuccess;
        }

        public override Boolean Update(IConnection con)
        {
            Boolean isSuccess = false;
            // Same rule as Insert: a failed pack skips the base update and returns false.
            if (this.PackData())
            {
                isSuccess = base.Update(con);
            }
            return isSuccess;
        }
        #endregion persistence override
        #endregion serialization methods

        #region static methods
        public static List<HiddenTaskTemplateRecord> LoadAvailableTemplates()
        {
            return LoadAvailableTemplates(null);
        }

        public static List<HiddenTaskTemplateRecord> LoadAvailableTemplates(Connection con)
        {
            // Passes the connection through; the parameterless overload supplies null.
            return PartnerComponentBaseRecord.GetComponentList<HiddenTaskTemplateRecord>(GLOBAL_TASK_MACHINE_NAME, EPartnerComponentType.HiddenTaskManager, true, con);
        }
        #endregion static methods

        #region public methods
        public IHiddenTaskManager GetTaskTemplateInstance()
        {
            IHiddenTaskManager result;
            try
            {
                // Any exception from creating or casting the component is logged with the record's
                // GUID and turned into a null result, so callers must check for null.
                result = (IHiddenTaskManager)this.InstantiatePartnerComponent();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to create partnerComponent GUID = {" + this.GUID + "} : " + ex.Message);
                result = null;
            }
            return result;
        }
        #endregion public methods
    }
}
