/*
 * Represents one selectable list entry by integer id and display name, with optional selection and
 * change flags, serialized under lowercase data-contract names. Two items are equal when their ids
 * match and their names match after trimming and ignoring case in the current culture, so id 4 "
 * Blue" equals id 4 "blue".
 */
using System;
using System.Runtime.Serialization;

namespace Rallato.Questionnaire.Questions
{
    [DataContractAttribute()]
    public class ListItem
    {
        public ListItem() { }

        /// <summary>
        /// Starts the item as unchanged and leaves IsSelected null, which the serializer omits
        /// because EmitDefaultValue is false on that member.
        /// </summary>
        public ListItem(string name, int id)
        {
            Name = name;
            Id = id;
            HasChanged = false;
        }

        /// <summary>
        /// Copies all four values, including IsSelected and HasChanged, from the given item, which
        /// must not be null.
        /// </summary>
        public ListItem(ListItem item)
        {
            Name = item.Name;
            Id = item.Id;
            HasChanged = item.HasChanged;
            IsSelected = item.IsSelected;
        }
        [DataMemberAttribute(Name="id")]
        public int Id {get;set;}
        [DataMemberAttribute(Name="name")]
        public string Name { get; set; }
        [DataMemberAttribute(Name = "isSelected", EmitDefaultValue=false)]
        public bool? IsSelected { get; set; }
        [DataMemberAttribute(Name = "hasChanged", EmitDefaultValue=true)]
        public bool HasChanged { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            ListItem objAsList = obj as ListItem;

            if (objAsList == null)
                return false;

            if(this.Id == objAsList.Id){
                //if they are both null return true
                if(Name == null
                    && objAsList.Name == null){
                    return true;
                }else // one or the other is only null but not both
                    if (Name == null || objAsList.Name == null) {
                        //only one is null, so it's false
                        return false;
                    } else {
                        return Name.Trim().Equals(objAsList.Name.Trim(), StringComparison.CurrentCultureIgnoreCase);
                    }
            }

            return false;
        }

        /// <summary>
        /// Hashes the name alone, so items with different ids but the same name share a hash; a
        /// null name gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if(Name != null){
                return Name.GetHashCode();
            }

            return 0;
        }
    }
}
