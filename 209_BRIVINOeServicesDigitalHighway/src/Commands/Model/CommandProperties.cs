using System;

namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
   /// <summary>
   /// Describes a command to other Digital Highways.
   /// </summary>
   public class CommandProperties
   {
      private string className = string.Empty;
      private string assembly = string.Empty;
      private string assemblyVersion = string.Empty;
      private string fileVersion = string.Empty;
      private string assemblyPath = string.Empty;
      private string publicKeyToken = string.Empty;
      private string streamURL = string.Empty;

      /// <summary>
      /// The name of the commmand class.
      /// </summary>
      public string ClassName
      {
         get { return this.className; }
         set { this.className = value; }
      }

      /// <summary>
      /// The assembly
      /// </summary>
      public string Assembly
      {
         get { return this.assembly; }
         set { this.assembly = value; }
      }

      /// <summary>
      /// The assembly version.
      /// </summary>
      public string AssemblyVersion
      {
         get { return this.assemblyVersion; }
         set { this.assemblyVersion = value; }
      }

      /// <summary>
      /// The assembly file version (e.g. Major.Minor.Build.Revision)
      /// </summary>
      public string FileVersion
      {
         get { return this.fileVersion; }
         set { this.fileVersion = value; }
      }

      /// <summary>
      /// File system path to the assembly.
      /// </summary>
      public string AssemblyPath
      {
         get { return this.assemblyPath; }
         set { this.assemblyPath = value; }
      }

      /// <summary>
      /// Used as is in AssemblyQualifiedName.
      /// </summary>
      public string PublicKeyToken
      {
         get { return this.publicKeyToken; }
         set { this.publicKeyToken = value; }
      }

      public string StreamURL
      {
         get { return this.streamURL; }
         set { this.streamURL = value; }
      }

      /// <summary>
      /// Qualified name of the command.
      /// </summary>
      public string AssemblyQualifiedName
      {
         get { return ClassName + ", " + Assembly + ", Version=" + AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyToken; }            
      }

      /// <summary>
      /// Returns a string representation of the command.
      /// </summary>
      /// <returns>String</returns>
      public override string ToString()
      {
         // Omits path, token and stream URL.
         return "Assembly Version: " + this.AssemblyVersion + ", File Version: " + this.FileVersion + ", Command: " + this.ClassName + ", " + this.Assembly;
      }
   }
}
