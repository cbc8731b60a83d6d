/*
 * A definition record of a type number, an id and a description behind IFullDefDto; the backing
 * fields add no checks, so Descript is null and both ints are zero until set.
 */
using FamilyEdit.Interfaces;

namespace FamilyEdit.DTO
{
    public class FullDefRecDto : IFullDefDto
    {
        private int _Deftype;
        public int Deftype
        {
            get { return _Deftype; }
            set { _Deftype = value; }
        }
        private int _Defid;
        public int Defid
        {
            get { return _Defid; }
            set { _Defid = value; }
        }
        private string _Descript;
        public string Descript
        {
            get { return _Descript; }
            set { _Descript = value; }
        }

        public FullDefRecDto()
        {
        }
    }
}
