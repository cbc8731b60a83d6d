/*
 * Holds one permission row with its name, description and category, and marks itself Dirty only
 * when a mapped property actually changes value. Identity rests on Permission alone: Equals,
 * GetHashCode and Clone all treat the permission as the entry's key.
 */
using Rallato.Common.Security;
using Rallato.Persist;

namespace Rallato.PORep.Practice
{
    public class UserRightEntry : PersistData, IUserRightEntry
    {
        private EPermission _ePermission;
        private string _description;
        private string _category;
        private string _name;

        /// <summary>
        /// Permission doubles as the Id column and as the sole basis of equality and hashing.
        /// </summary>
        [ColumnMapping("Id")]
        public EPermission Permission 
        { 
            get{return _ePermission;}
            set { 
                if (_ePermission == value) { return; }
                _ePermission = value;
                Dirty = true;
            } }

        [ColumnMapping("Description")]
        public string Description
        {
            get { return _description;  }
            set { 
                if (_description == value) { return; }
                _description = value;
                Dirty = true;
            } 
        }
      
        [ColumnMapping("Category")]
        public string Category
        {
            get { return _category;}
            set { 
                if (_category == value) { return; }
                _category = value;
                Dirty = true;
            }
        }

        [ColumnMapping("Name")]
        public string Name 
        {
            get { return _name; }
            set { 
                if (_name == value) {  return;  }
                _name = value;
                this.Dirty = true;
            } 
        }

        /// <summary>
        /// Checked is not column-mapped and does not touch Dirty, so ticking an entry never makes
        /// it look modified.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Copies the four mapped properties but not Checked, so the copy starts unchecked; because
        /// each setter compares against the new instance's default, the copy is flagged Dirty
        /// whenever any copied value differs from that default.
        /// </summary>
        public IUserRightEntry Clone()
        {
            IUserRightEntry ure = new UserRightEntry();
            ure.Category = this.Category;
            ure.Description = this.Description;
            ure.Name = this.Name;
            ure.Permission = this.Permission;

            return ure;
        }

        /// <summary>
        /// Two entries with the same Permission are equal even if Name, Description, Category or
        /// Checked differ, so a hash set keeps only one of them.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserRightEntry ure = obj as UserRightEntry;
            return ure != null && ure.Permission == this.Permission;
        }

        public override int GetHashCode()
        {
            return this.Permission.GetHashCode();
        }
    }
}
