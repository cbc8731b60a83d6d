/*
 * Wraps one attachment record for display, with a source name and X12 description fixed at
 * construction, while the other values are read live from the record. The thumbnail is fetched
 * through the supplied delegate on first request and then cached.
 */
using System;
using Rallato.Common.Broker;
using System.Drawing;
using Rallato.PORep.Claims;
using Rallato.Persist.Common;
using Rallato.POAssist.DTOObjects;
using Rallato.Shared.Forms.Pacifiers;
using Brivino.Logging;
using Rallato.Persist.Core;
using Rallato.Common.Claims;
using Rallato.Common;
using OptionsRecord = Rallato.PORep.Misc.OptionsRecord;
using Rallato.PORep.Partners;
using Rallato.Common.PartnerComponents;
using Rallato.AttachmentAPI.Controllers;




namespace Rallato.AttachmentAPI.Business
{
    public class DisplayAttachment : IAttachmentDisplayInfo
    {
        private readonly IAttachmentData _rec;
        private readonly ThumbnailGetter _thumbnailGetter;
        /// <summary>
        /// Stays null until the getter returns a non-null image, so a null result is retried on the
        /// next call.
        /// </summary>
        private Image _thumbnail;

        public DisplayAttachment(IAttachmentData rec, string source, string x12Description, ThumbnailGetter _getterDelegate)
        {
            _rec = rec;
            SourceName = source;
            X12Description = x12Description;
            _thumbnailGetter = _getterDelegate;
        }

        #region IDisplayAttachment Members

        public DateTime CreateDate => _rec.CreateDate;

        public DateTime AcquiredDate => _rec.AttachmentAcquireDate;

        public string Description => _rec.Description;

        public string SourceName { get; private set; }

        public string X12Description { get; private set; }

        public IAttachmentData RawData => _rec;

        public string NEANumber
        {
            get 
            {
                // Only ElectronicAttachmentRecord carries an NEA reference; other record types
                // yield an empty string.
                if( _rec is ElectronicAttachmentRecord)
                {
                    return (_rec as ElectronicAttachmentRecord).NEARefernceNumber;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Whitespace-only notes count as no note.
        /// </summary>
        public bool HasNote { get { return !string.IsNullOrWhiteSpace(_rec.Note); } }

        public int Id { get { return _rec.Id; } }

        public Image GetDisplayThumbnail(int maxSize)
        {
            // The first non-null thumbnail is kept whatever maxSize later calls pass; without a
            // getter the result is always null.
            if (_thumbnail == null && _thumbnailGetter != null) _thumbnail = _thumbnailGetter(_rec, maxSize);
            return _thumbnail;
        }

        #endregion
    }
}
