using System;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.ServiceModel;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Streaming
{
   /// <summary>
   /// Helper class used to send and receive a stream across endpoints.
   /// </summary>
   public class StreamBrokerClient : ClientBase<IStreamService>, IStreamService, IDisposable
   {
      #region Constructors

      /// <summary>
      /// Default constructor
      /// </summary>
      public StreamBrokerClient() : base("DigitalHighwayStreamClient") { }

      /// <summary>
      /// Constructor using an address.
      /// </summary>
      /// <param name="remoteAddress">Endpoint address</param>
      public StreamBrokerClient(EndpointAddress remoteAddress)
         : base("DigitalHighwayStreamClient", remoteAddress) { }

      #endregion

      #region Method

      /// <summary>
      /// Sends and recieves a stream from two different endpoints.
      /// </summary>
      /// <param name="streamInformation">Stream information to be passed from one endpoint to the next</param>
      /// <returns>Stream to be read</returns>
      public Stream GetStream(StreamInformation streamInformation)
      {

         // The call goes through the WCF channel, which opens on first use if not yet open.
         return Channel.GetStream(streamInformation);
      }

      void IDisposable.Dispose()
      {
         // Close is called only when Opened, because closing a faulted channel throws; this runs
         // only through an IDisposable reference, such as a using block.
         if (this.State == CommunicationState.Opened)
            Close();
      }
      #endregion
   }

}
