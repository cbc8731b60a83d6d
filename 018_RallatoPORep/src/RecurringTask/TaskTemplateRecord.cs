/*
 * Wraps a partner component record whose Additionalinfo bytes hold a TaskXLMData object serialized
 * as XML. Each template property first calls UnpackData, which deserializes the bytes once and
 * caches the result in _data. PackData writes _data back to Additionalinfo. Missing or unreadable
 * data is replaced by a placeholder marked with the broken-component category and sets the
 * component state to Error. PackData refuses to write that placeholder. The static loaders list
 * the BackgroundTask components for a machine, and GetTaskTemplateInstance instantiates one as an
 * IRecurringTaskManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallato.PORep.Partners;
using Rallato.Common.RecurringTasks;
using Rallato.Common.PartnerComponents;
using Rallato.Common;
using Rallato.Persist.Core;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using Rallato.Persist.Common;

namespace Rallato.PORep.RecurringTask
{
    public class TaskTemplateRecord : PartnerComponentBaseRecord, ITaskTemplate
    {
        /// <summary>
        /// _data stays null until the first UnpackData call, and after that call it is never null
        /// again.
        /// </summary>
        private TaskXLMData _data;

        public TaskTemplateRecord()
            : base()
        { }

        public TaskTemplateRecord(string guid)
            : this(guid, null)
        { }

        public TaskTemplateRecord(string guid, string machinename)
            : base()
        {
            // With no machine name given, the record is loaded under GLOBAL_TASK_MACHINE_NAME. The
            // key array always holds the guid first and the machine name second.
            if (machinename == null)
                this.Load<TaskTemplateRecord>(new object[] { guid, GLOBAL_TASK_MACHINE_NAME });
            else
                this.Load<TaskTemplateRecord>(new object[] { guid, machinename });

        }

        #region Taks Template Data accessors

        /// <summary>
        /// Every accessor unpacks first, so _data is never null when it is used. After a failed
        /// unpack, reads return the placeholder's values and writes change the placeholder.
        /// </summary>
        public string Description
        {
            get
            {
                UnpackData();
                return this._data.Description;
            }
            set
            {
                UnpackData();
                this._data.Description = value;
            }
        }
        public string Category
        {
            get
            {
                UnpackData();
                return this._data.Category;
            }
            set
            {
                UnpackData();
                this._data.Category = value;
            }
        }
        public decimal Version
        {
            get
            {
                UnpackData();
                return this._data.Version;
            }
            set
            {
                UnpackData();
                this._data.Version = value;
            }
        }
        /// <summary>
        /// The priority the Task should get at run time.
        /// </summary>
        public Int32 Priority
        {
            get
            {
                UnpackData();
                return this._data.Priority;
            }
            set
            {
                UnpackData();
                this._data.Priority = value;
            }
        }

        /// <summary>
        /// Gets or sets the IconImage for the task
        /// </summary>
        public Bitmap IconImage
        {
            get
            {
                UnpackData();
                return this._data.IconImage;
            }
            set
            {
                UnpackData();
                this._data.IconImage = value;
            }
        }

        #endregion

        #region PartnerComponentBaseRecord Override

        /// <summary>
        /// A record counts as valid only if the base checks pass and its component type is
        /// BackgroundTask.
        /// </summary>
        public override bool IsValid
        {
            get { return base.IsValid && this.ComponentType == EPartnerComponentType.BackgroundTask; }
        }

        protected override bool UnpackData()
        {
            bool bRetVal = true;

            // Only the first call does any work. Once _data is set, even to the placeholder, later
            // calls skip this block and return true, which is why PackData also checks the
            // category.
            if (this._data == null)
            {
                try
                {
                    // A null Additionalinfo and a deserialization exception end the same way:
                    // placeholder data, Error state and a false result.
                    if (this.Additionalinfo != null)
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(TaskXLMData));
                        using (MemoryStream mStream = new MemoryStream(this.Additionalinfo))
                        {
                            this._data = (TaskXLMData)ser.Deserialize(mStream);
                            mStream.Close();
                        }
                    }
                    else
                    {
                        Console.WriteLine("No task template data to unpack.");
                        this._data = TaskXLMData.GetBrokenComponentData();
                        this.ComponentState = EPartnerComponentState.Error;
                        bRetVal = false;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unable to unpack task template data :" + e.Message);
                    this._data = TaskXLMData.GetBrokenComponentData();
                    this.ComponentState = EPartnerComponentState.Error;
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        protected override bool PackData()
        {
            // Unpacking first guarantees _data exists. Without it, a record that was never read
            // would serialize null.
            bool bRetVal = UnpackData();

            if (bRetVal)
            {
                // Placeholder data is never serialized over the stored bytes. A real template
                // whose Category is exactly "Broken Component" is refused in the same way.
                if (this.Category == TaskXLMData.BROKEN_COMPONENT)
                    bRetVal = false;
                else
                {
                    try
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(TaskXLMData));
                        using (MemoryStream mStream = new MemoryStream())
                        {
                            // UTF-8 is used both here and when converting back to bytes so that
                            // all characters in the description or category are kept.
                            using (XmlTextWriter xtw = new XmlTextWriter(mStream, Encoding.UTF8))
                            {
                                // Settings can be null for this writer, hence the check before
                                // changing it.
                                if (xtw.Settings != null)
                                {
                                    xtw.Settings.OmitXmlDeclaration = true;
                                    xtw.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                                }
                                // Passing a namespace list with only the empty name keeps the
                                // default xsi and xsd declarations off the root element.
                                ser.Serialize(xtw, this._data, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));
                                // The stream is rewound so that the XML just written can be read
                                // back as text.
                                mStream.Seek(0, SeekOrigin.Begin);
                                StreamReader sr = new StreamReader(mStream);
                                string data = sr.ReadToEnd();
                                sr.Close();
                                xtw.Close();
                                this.Additionalinfo = Encoding.UTF8.GetBytes(data);
                                bRetVal = true;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("There was an error packing the task template data : " + e.Message);
                        bRetVal = false;
                    }
                }
            }

            return bRetVal;
        }

        #endregion

        #region Supporting Public Functions

        public static List<TaskTemplateRecord> LoadAvailableTemplates(string machineName)
        {
            return LoadAvailableTemplates(machineName, null);
        }

        public static List<TaskTemplateRecord> LoadAvailableTemplates(string machineName, Connection con)
        {
            List<TaskTemplateRecord> retVal = GetComponentList<TaskTemplateRecord>(machineName, EPartnerComponentType.BackgroundTask, true, con);
            return retVal;
        }

        /// <summary>
        /// Returns null if instantiation throws or the created object is not an
        /// IRecurringTaskManager, because a failed cast also lands in the catch.
        /// </summary>
        public virtual IRecurringTaskManager GetTaskTemplateInstance()
        {
            try
            {
                return (IRecurringTaskManager)InstantiatePartnerComponent();
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to create partnerComponent GUID = {" + this.GUID + "} : " + e.Message);
            }

            return null;
        }

        #endregion

        #region TaskXLMData class

        /// <summary>
        /// TaskXLMData is the shape stored in Additionalinfo. The Bitmap is excluded from XML and
        /// travels as PNG bytes through ImageData.
        /// </summary>
        public class TaskXLMData
        {
            #region private fields

            /// <summary>
            /// Priority starts at 100, the same value the setter substitutes for invalid input.
            /// </summary>
            private Int32 _priority = 100;

            #endregion

            internal const string BROKEN_COMPONENT = "Broken Component";

            /// <summary>
            /// The placeholder is recognised by its BROKEN_COMPONENT category, and its Version is
            /// -1.
            /// </summary>
            public static TaskXLMData GetBrokenComponentData()
            {
                TaskXLMData retVal = new TaskXLMData();

                retVal.Category = BROKEN_COMPONENT;
                retVal.ImageData = null;
                retVal.Version = -1;
                retVal.Priority = 100;
                return retVal;
            }

            public string Description { get; set; }
            public string Category { get; set; }
            public decimal Version { get; set; }
            /// <summary>
            /// The getter encodes IconImage to PNG on every read and returns null when there is no
            /// icon.
            /// </summary>
            public byte[] ImageData
            {
                get
                {
                    if (this.IconImage != null)
                    {
                        using (MemoryStream mStream = new MemoryStream())
                        {
                            this.IconImage.Save(mStream, System.Drawing.Imaging.ImageFormat.Png);
                            return mStream.ToArray();
                        }
                    }

                    return null;
                }
                set
                {
                    // A null value clears the icon rather than throwing.
                    if (value == null)
                        this.IconImage = null;
                    else
                    {
                        using (MemoryStream mStream = new MemoryStream(value))
                        using (Bitmap streamBitmap = new Bitmap(mStream))
                        {
                            // A copy is kept so the icon does not depend on the stream, which is
                            // disposed right after the Bitmap is built.
                            this.IconImage = new Bitmap(streamBitmap);
                        }
                    }
                }
            }
            public Int32 Priority
            {
                get { return _priority; }
                set
                {
                    // Zero and negative values fall back to 100, so the stored priority is always
                    // positive. For example, -5 is stored as 100.
                    if (value <= 0)
                        _priority = 100;
                    else
                        _priority = value;
                }
            }
            /// <summary>
            /// The Bitmap is skipped by the XML serializer and is rebuilt from ImageData instead.
            /// </summary>
            [XmlIgnore]
            public Bitmap IconImage { get; set; }
        }

        #endregion
    }
}
