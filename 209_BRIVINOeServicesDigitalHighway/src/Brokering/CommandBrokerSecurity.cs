/*
 * Wraps the shared Security helpers with one fixed key so command requests and responses become
 * cipher text, and checks callers against one fixed authentication token. Request and response
 * objects are serialized to XML first, so the receiver must decrypt and then deserialize the
 * matching type.
 */
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
   public class CommandBrokerSecurity
   {
      private const string encryptionToken = "<ENCRYPTION_TOKEN>";
      private const string authenticationToken = "<AUTHENTICATION_TOKEN>";
      
      public string AuthenticationToken
      {
         get { return authenticationToken; }
      }

      /// <summary>
      /// Decrypt the the Command Request.
      /// </summary>
      /// <param name="encryptedCommandRequest"></param>
      /// <returns></returns>
      public string DecryptCommandRequest( string encryptedCommandRequest )
      {
         // Uses the same key as the Encrypt methods here, so text they produce round-trips through
         // this call.
         return Security.Decrypt(encryptedCommandRequest, encryptionToken); 
      }

      /// <summary>
      /// Encrypt the Command Request.
      /// </summary>
      /// <param name="request">Request serialized into XML.</param>
      /// <returns></returns>
      public string EncryptCommandRequest(string request)  
      {
         
         return Security.Encrypt(request, encryptionToken); 
      }

      public string EncryptCommandRequest(CommandRequest request)
      {
          return Security.Encrypt(Serialization.XmlSerialize<CommandRequest>(request), encryptionToken);
      }



      public string EncryptCommandResponse(CommandResponse response)
      {
          return Security.Encrypt(Serialization.XmlSerialize<CommandResponse>(response), encryptionToken);
      }

      public bool ValidAuthenticationToken(string token)
      {
         // Plain string equality: a null token never matches, and any difference in case or
         // spacing fails.
         return authenticationToken == token; 
      }
   }
}
