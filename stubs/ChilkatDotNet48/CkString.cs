// Stand-in for Chilkat's CkString: a growing string that can URL-encode itself in a given charset.
using System.Text;
using System.Web;

namespace Chilkat
{
    public class CkString
    {
        private string value = string.Empty;

        public void append(string str)
        {
            value += str;
        }

        public void urlEncode(string charset)
        {
            value = HttpUtility.UrlEncode(value, Encoding.GetEncoding(charset));
        }

        public override string ToString()
        {
            return value;
        }
    }
}
