using System.Collections.Generic;
using System.Drawing;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;

namespace eDex.BoxsAndLines
{
    /// <summary>
    /// A sample directory entry drawn in a category's colour and icon, so that the category setup
    /// shows how its entries will look in the list.
    /// </summary>
    public class Previewable : IRoloListDisplayable
    {
        public Previewable(Color color, int imageIndex)
        {
            CType = new PreviewCategory(color, imageIndex);
        }

        public string Name => "Sample Contact";

        public List<IPhoneDisplayable> PhoneNumbers { get; } = new List<IPhoneDisplayable>();

        public IAddressDisplayable Address { get; } = new AddressData("123 Main Street", string.Empty, "Anytown", "ST", "12345");

        public IContactCategoryDisplayable CType { get; set; }

        public string SearchNameString { get; set; } = string.Empty;

        public object DBID { get; set; } = 0;

        private class PreviewCategory : IContactCategoryDisplayable
        {
            public PreviewCategory(Color color, int imageIndex)
            {
                Color = color;
                ImageIndex = imageIndex;
            }

            public int ImageIndex { get; }

            public Color Color { get; }

            public ECategoryReservedType ReserveType => ECategoryReservedType.CustomContact;
        }
    }
}
