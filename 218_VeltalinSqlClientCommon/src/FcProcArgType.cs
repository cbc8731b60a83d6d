/*
 * Holds a procedure argument type limited to 0 or 1 and serializes it to an FcStream. The property
 * setter maps any other value to 0, while Read stores the received value directly and bypasses
 * that check.
 */
namespace Veltalin.SqlClient.Common
{
    using Veltalin.SqlClient;
    internal class FcProcArgType
    {
        private short m_procArgType;

        public FcProcArgType(int paramType)
        {
            // The int is narrowed to short before the check, so 65537 becomes 1 and is kept, while
            // 2 becomes 0.
            ProcArgType = (short)paramType;
        }

        public FcProcArgType()
        {
            ProcArgType = 0;
        }

        public short ProcArgType
        {
            get { return m_procArgType; }
            set
            {
                switch (value)
                {
                    case 0:
                    case 1:
                        m_procArgType = value; break;
                    default:
                        m_procArgType = 0; break;
                }
            }
        }

        public void Write(FcStream outSt)
        {
            outSt.Write(m_procArgType);
        }

        public void Read(FcStream inSt)
        {
            m_procArgType = (short)inSt.ReadInt32();
        }
    }
}
