/*
 * Holds one client connection's application name, IP address, computer name and task id for
 * display, and raises change notifications when the application or computer name is set. Equality
 * and hashing use only the application name, IP address and task id. Two entries that differ only
 * by computer name therefore compare equal and hash alike.
 */
using System;
using System.ComponentModel;

namespace ServerAdmin
{
   /// <summary>
   /// Stores information about a connected client, such as computer name, application name, and thread id.
   /// </summary>
   public class ConnectionInfo : INotifyPropertyChanged, IEquatable<ConnectionInfo>
   {
      private string _applicationName;
      private string _computerName;

      /// <summary>
      /// Values go through the property setters. No handler can be attached before construction, so
      /// the notifications raised here reach no one.
      /// </summary>
      public ConnectionInfo( string applicationName, string ipaddr, string computerName, int taskId ) 
      {
         ApplicationName = applicationName;
         ComputerName = computerName;
         IPAddress = ipaddr;
         TaskId = taskId;
      }

      public ConnectionInfo() 
      {
      }

      #region UI bound properties

      public string ApplicationName
      {
         get { return this._applicationName; }
         set 
         { 
            this._applicationName = value; 
            RaisePropertyChanged( "ApplicationName" );
         }
      }

      public string ComputerName
      {
         get { return this._computerName; }
         set
         {
            this._computerName = value;
            RaisePropertyChanged( "ComputerName" );
         }
      }

      /// <summary>
      /// IPAddress and TaskId are auto-properties that raise no PropertyChanged, so bound views
      /// won't refresh if they change after binding.
      /// </summary>
      public string IPAddress
      {
         get; set;
      }

      public int TaskId
      {
         get; set;
      }

      #endregion

      public event PropertyChangedEventHandler PropertyChanged;

      protected virtual void RaisePropertyChanged( string propertyName )
      {
         if( PropertyChanged != null )
         {
            PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
         }
      }

      public bool Equals( ConnectionInfo other )
      {
         if( other == null )
            return false;

         // ComputerName takes no part in equality. The first field that differs ends the check
         // with false.
         if( this.ApplicationName.CompareTo( other.ApplicationName ) != 0 )
            return false;

         if( this.IPAddress.CompareTo( other.IPAddress ) != 0 )
            return false;

         if( this.TaskId != other.TaskId )
            return false;

         return true;
      }

      public override bool Equals( Object obj )
      {
         return this.Equals( obj as ConnectionInfo );
      }

      public override int GetHashCode()
      {
         return String.Concat( this.ApplicationName, ',', this.IPAddress, ',', this.TaskId.ToString() ).GetHashCode();
      }
   }
}
