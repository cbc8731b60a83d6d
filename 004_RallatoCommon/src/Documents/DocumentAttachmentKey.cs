/*
 * Keys an attachment by entity type and foreign key, with an equality check and a packed 64-bit
 * form of the same two fields.
 */
using System;

namespace Rallato.Common.Documents
{
    public struct DocumentAttachmentKey : IComparable
    {
        public EAttachmentEntityType Type { get; set; }
        public int ForiegnKey { get; set; }

        /// <summary>
        /// Gives 0 only for a DocumentAttachmentKey whose Type and ForiegnKey both match; anything
        /// else, null included, gives 1, so this tests equality and gives no ordering.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is DocumentAttachmentKey)
            {
                if (((DocumentAttachmentKey)obj).Type == this.Type)
                {
                    if (((DocumentAttachmentKey)obj).ForiegnKey == this.ForiegnKey)
                    {
                        return 0;
                    }
                }
            }

            return 1;
        }

        public override bool Equals(object obj)
        {
            return (CompareTo(obj) == 0);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public long LongKey
        {
            // Type fills the upper 32 bits and ForiegnKey is added below it, so a Type of 3 with
            // key 5 gives 12884901893.
            get { return (((long)this.Type << 32) + this.ForiegnKey); }
        }
    }
}
