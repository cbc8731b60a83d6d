using Rallato.Common;

namespace Rallato.Splash
{
    /// <summary>
    /// Parameter class for the Splash form use
    /// </summary>
    public class SplashThreadParam
    {
        /// <summary>
        /// Unknown until a module is given to the constructor.
        /// </summary>
        private EPelneroModule m_module = EPelneroModule.InvalidModule;

        /// <summary>
        /// Constructor for the Splash Form param object
        /// </summary>
        /// <param name="ModType">EPelneroModule type in use</param>
        public SplashThreadParam(EPelneroModule ModType)
        {
            m_module = ModType;
        }

        public EPelneroModule Module
        {
            get
            {
                return m_module;
            }
        }
    }
}
