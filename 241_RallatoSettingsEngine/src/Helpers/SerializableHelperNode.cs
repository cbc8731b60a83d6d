using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Rallato.SettingsEngine.Helpers;
using Infragistics.Win.UltraWinToolbars;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// A custon serializable node, not supported by the default settings
    /// </summary>
    /// <remarks>
    /// Do not use without real need to not support XMLSerialization
    /// </remarks>
    public class SerializableHelperNode : SettingsNode
    {
        /// <summary>
        /// used to determine the current state of the object (value array vs  .net object)
        /// </summary>
        private bool? liquified;

        /// <summary>
        /// liquefies the data into a node.
        /// </summary>
        /// <param name="o">an object that fully supports serialization</param>
        /// <returns>the encoded object</returns>
        internal byte[] Liquefy( object o )
        {
            if ( null != o )
            {
                try
                {
                    var bf = new BinaryFormatter();
                    var ms = new MemoryStream();
                    bf.Serialize(ms, o);
                    ms.Seek(0, SeekOrigin.Begin);
                    Value = ms.GetBuffer();
                    ms.Close();
                    liquified = true;
                }
                catch (Exception ex)
                {
                    log.Error("error trying get get byte array form object : ", ex);
                    Value = null;
                }

            }
            return (byte[])Value;
        }

        /// <summary>
        /// returns the retore-ed state based on .net code
        /// </summary>
        /// <typeparam name="T">object type to be returned</typeparam>
        /// <returns>the retored object with correct state</returns>
        internal T Reconstitute<T>()
        {
            return (T)Reconstitute();
        }

        /// <summary>
        /// reconstitutes to an un-typed object with its correct state
        /// </summary>
        /// <returns></returns>
        internal object Reconstitute()
        {
            if ( liquified != null && false == liquified )
            {
                //Already reconstituted, return the object as is.
                return Value;
            }
            try 
            {
                var bf = new BinaryFormatter();
                var ms = new MemoryStream((byte[])Value);
                Value = bf.Deserialize( ms );
                ms.Close();
                liquified = false;
            }
            catch (Exception ex)
            {
                log.Error("Error reconstituting binary node :", ex);
                throw ex;
            }
            return Value;
        }
    }
}
