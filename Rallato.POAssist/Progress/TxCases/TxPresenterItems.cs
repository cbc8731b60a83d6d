using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>The kinds of items a case's presentation outline stores.</summary>
    public enum ETxPresentationItemType
    {
        ChartViewPresenterItem,
        ArchViewPresenterItem,
        ModelViewPresenterItem,
        CaseDetailItem,
        InformedConsentFormPresenterItem,
        InsuranceBenefitsItem,
        PatientEdTopicItem,
        IndividualTopic,
        IndividualImageItem,
        PatientImages,
        PatientImagesExam
    }

    /// <summary>One item of a case's presentation outline, at its place in the outline.</summary>
    public interface ITxPresentationItemBase
    {
        ETxPresentationItemType ItemType { get; }
        int ItemPosition { get; set; }
    }

    public abstract class TxPresentationItemBase : ITxPresentationItemBase
    {
        protected TxPresentationItemBase(ETxPresentationItemType itemType)
        {
            ItemType = itemType;
        }

        public ETxPresentationItemType ItemType { get; }

        public int ItemPosition { get; set; }
    }

    public class ChartViewInPresentationItem : TxPresentationItemBase
    {
        public ChartViewInPresentationItem() : base(ETxPresentationItemType.ChartViewPresenterItem) { }
    }

    public class ArchViewInPresentationItem : TxPresentationItemBase
    {
        public ArchViewInPresentationItem() : base(ETxPresentationItemType.ArchViewPresenterItem) { }
    }

    public class ModelViewInPresentationItem : TxPresentationItemBase
    {
        public ModelViewInPresentationItem() : base(ETxPresentationItemType.ModelViewPresenterItem) { }
    }

    public class CaseDetailItem : TxPresentationItemBase
    {
        public CaseDetailItem() : base(ETxPresentationItemType.CaseDetailItem) { }
    }

    public class InformedConsentItem : TxPresentationItemBase
    {
        public InformedConsentItem() : base(ETxPresentationItemType.InformedConsentFormPresenterItem) { }
    }

    public class InsuranceBenefitItem : TxPresentationItemBase
    {
        public InsuranceBenefitItem() : base(ETxPresentationItemType.InsuranceBenefitsItem) { }
    }

    /// <summary>The patient education topics of the case's procedures.</summary>
    public class PatientEdTopicInPresentationItem : TxPresentationItemBase
    {
        public PatientEdTopicInPresentationItem(string topicId, string description) : this(ETxPresentationItemType.PatientEdTopicItem, topicId, description) { }

        protected PatientEdTopicInPresentationItem(ETxPresentationItemType itemType, string topicId, string description) : base(itemType)
        {
            TopicID = topicId;
            Description = description;
        }

        public string TopicID { get; }

        public string Description { get; }
    }

    /// <summary>One patient education topic that was added to the outline by itself.</summary>
    public class IndPatientEdTopicInPresentationItem : PatientEdTopicInPresentationItem
    {
        public IndPatientEdTopicInPresentationItem(string topicId, string description) : base(ETxPresentationItemType.IndividualTopic, topicId, description) { }
    }

    /// <summary>One patient image that was added to the outline by itself.</summary>
    public class ImageViewInInPresentationItem : TxPresentationItemBase
    {
        public ImageViewInInPresentationItem(string imageFileUrl, string description, int imageId) : base(ETxPresentationItemType.IndividualImageItem)
        {
            ImageFileUrl = imageFileUrl;
            Description = description;
            ImageId = imageId;
        }

        public string ImageFileUrl { get; }

        public string Description { get; }

        public int ImageId { get; }
    }

    /// <summary>The images of the teeth in the case, or of the most recent exam.</summary>
    public class PatientImagesInPresentationItem : TxPresentationItemBase
    {
        public PatientImagesInPresentationItem(bool mostRecentExam) : base(mostRecentExam ? ETxPresentationItemType.PatientImagesExam : ETxPresentationItemType.PatientImages) { }
    }

    /// <summary>
    /// A case's presentation outline. It is kept as XML in the case's presenter items note
    /// (TxCaseRecord.PresentationItemsXML): one "item" element a line with its type and position,
    /// and the topic or image it shows.
    /// </summary>
    public class TxPresenterItems
    {
        private readonly TxCaseRecord _record;

        internal TxPresenterItems(TxCaseRecord record)
        {
            _record = record;
            Items = Parse(record.PresentationItemsXML);
        }

        public List<ITxPresentationItemBase> Items { get; }

        public int Count
        {
            get { return Items.Count; }
        }

        public ITxPresentationItemBase this[int index]
        {
            get { return Items[index]; }
        }

        public void Add(ITxPresentationItemBase item)
        {
            Items.Add(item);
            _record.PresentationItemsXML = ToXml(Items);
        }

        public void Clear()
        {
            Items.Clear();
            _record.PresentationItemsXML = string.Empty;
        }

        private static List<ITxPresentationItemBase> Parse(string xml)
        {
            List<ITxPresentationItemBase> items = new List<ITxPresentationItemBase>();
            if (string.IsNullOrEmpty(xml))
                return items;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("item"))
            {
                ETxPresentationItemType type = (ETxPresentationItemType)Enum.Parse(typeof(ETxPresentationItemType), e.GetAttribute("type"));
                string topic = e.GetAttribute("topicId");
                string description = e.GetAttribute("description");
                TxPresentationItemBase item;
                switch (type)
                {
                    case ETxPresentationItemType.ChartViewPresenterItem: item = new ChartViewInPresentationItem(); break;
                    case ETxPresentationItemType.ArchViewPresenterItem: item = new ArchViewInPresentationItem(); break;
                    case ETxPresentationItemType.ModelViewPresenterItem: item = new ModelViewInPresentationItem(); break;
                    case ETxPresentationItemType.CaseDetailItem: item = new CaseDetailItem(); break;
                    case ETxPresentationItemType.InformedConsentFormPresenterItem: item = new InformedConsentItem(); break;
                    case ETxPresentationItemType.InsuranceBenefitsItem: item = new InsuranceBenefitItem(); break;
                    case ETxPresentationItemType.PatientEdTopicItem: item = new PatientEdTopicInPresentationItem(topic, description); break;
                    case ETxPresentationItemType.IndividualTopic: item = new IndPatientEdTopicInPresentationItem(topic, description); break;
                    case ETxPresentationItemType.IndividualImageItem:
                        int imageId;
                        int.TryParse(e.GetAttribute("imageId"), NumberStyles.Integer, CultureInfo.InvariantCulture, out imageId);
                        item = new ImageViewInInPresentationItem(e.GetAttribute("url"), description, imageId);
                        break;
                    default: item = new PatientImagesInPresentationItem(type == ETxPresentationItemType.PatientImagesExam); break;
                }
                item.ItemPosition = int.Parse(e.GetAttribute("position"), CultureInfo.InvariantCulture);
                items.Add(item);
            }
            return items;
        }

        private static string ToXml(List<ITxPresentationItemBase> items)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("PresenterItems");
            doc.AppendChild(root);
            foreach (ITxPresentationItemBase item in items)
            {
                XmlElement e = doc.CreateElement("item");
                e.SetAttribute("type", item.ItemType.ToString());
                e.SetAttribute("position", item.ItemPosition.ToString(CultureInfo.InvariantCulture));
                if (item is PatientEdTopicInPresentationItem topic)
                {
                    e.SetAttribute("topicId", topic.TopicID ?? string.Empty);
                    e.SetAttribute("description", topic.Description ?? string.Empty);
                }
                if (item is ImageViewInInPresentationItem image)
                {
                    e.SetAttribute("url", image.ImageFileUrl ?? string.Empty);
                    e.SetAttribute("description", image.Description ?? string.Empty);
                    e.SetAttribute("imageId", image.ImageId.ToString(CultureInfo.InvariantCulture));
                }
                root.AppendChild(e);
            }
            return doc.OuterXml;
        }
    }

    public partial class TxCase
    {
        private TxPresenterItems _presenterItems;

        /// <summary>The case's presentation outline, read from the case once.</summary>
        public TxPresenterItems TxPresenterItems
        {
            get
            {
                if (_presenterItems == null)
                    _presenterItems = new TxPresenterItems(_record);
                return _presenterItems;
            }
        }

        /// <summary>The day the case was made.</summary>
        public DateTime CreateDate
        {
            get { return _record.CreateDate; }
        }

        /// <summary>Saves the case with what was changed in it (its presentation outline too).</summary>
        public bool DbUpdate()
        {
            return _record.Update();
        }
    }
}
