/*
 * Loads and saves one boolean server option, whether encryption is required, kept in the
 * admin.options table under key 'Security' and section 'General'. EncryptionRequired reads the
 * database lazily on its first get, and a set that changes the value marks the editor dirty. Save
 * writes the value back only when the editor is dirty and the user holds the ManageServer
 * permission. It inserts the row if none exists and updates it otherwise. Turning encryption on
 * first asks for confirmation in a message box.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;


namespace ServerAdmin
{
   /// <summary>
   /// This class is responsible for updating the UI bound fields for the encryption mode editor in server admin,
   /// querying/saving the current state of those fields, and keeping track of IsDirty state.
   /// </summary>
   public class EncryptionModeEditor : INotifyPropertyChanged
   {
      #region Variables

      /// <summary>
      /// Each using block assigns and disposes con, so no connection stays open between calls.
      /// </summary>
      private Manager _man = new Manager();
      private Connection con;

      private bool _encryptionRequired;
      private bool _encryptionModeLoaded;
      private bool _isDirty;

      #endregion

      #region Propertychanged handling

      public event PropertyChangedEventHandler PropertyChanged;
      public virtual void RaisePropertyChanged( string propertyName )
      {
         if( this.PropertyChanged != null )
         {
            PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
         }
      }
      #endregion

      #region Properties

      public bool IsDirty
      {
         get { return this._isDirty; }
         private set { this._isDirty = value; }
      }

      public bool EncryptionRequired
      {
         get
         {
            // The first get loads from the database. If no row exists, the value defaults to false
            // and IsDirty is set, so a later Save inserts the row even if the user never changes
            // the setting.
            if( !this._encryptionModeLoaded )
            {
               bool? retVal = GetCurrentSetting();
               if( retVal == null )
               {
                  IsDirty = true;
                  this._encryptionModeLoaded = true;
                  this._encryptionRequired = false;
               }
               else
               {
                  this._encryptionRequired = (bool)retVal;
                  this._encryptionModeLoaded = true;
               }
            }
            return this._encryptionRequired;
         }
         set
         {
            // Assigning the current value does nothing. A real change also marks the value as
            // loaded, so a later get won't overwrite the user's choice with the database value.
            if( this._encryptionRequired != value )
            {
               this.IsDirty = true;
               this._encryptionRequired = value;
               if( !this._encryptionModeLoaded )
                  this._encryptionModeLoaded = true;
               this.RaisePropertyChanged( "EncryptionRequired" );
            }
         }
      }

      #endregion

      #region Methods

      // Returns null if there's no value in admin.options for encryptionmode
      public bool? GetCurrentSetting()
      {
         // Null means no matching row. Otherwise the stored optionvalue is cast to BIT, so 1 reads
         // as true and 0 as false.
         bool? retVal = null;

         using( con = this._man.CreateConnection() )
         {
            string qry = "SELECT EncryptionRequired = CAST(optionvalue AS BIT) from admin.options where optionkey = 'Security' and optionsection = 'General'";

            var data = con.ExecuteSQLQuerySelect( qry );
            // Only the first returned value is used, even if several rows share the key and
            // section.
            if( data.Count > 0 )
               retVal = (bool)data[ 0 ];
         }

         return retVal;
      }

      public bool Save()
      {
         bool retVal = false;

         // Returns false without touching the database when nothing changed or the permission
         // check fails.
         if( this._isDirty && Password.CheckRights( EPermission.ManageServer ) )
         {
            try
            {
               // First check to see if current option exists yet in admin.options
               // If there's no option there at all, the query above will return null
               bool? curValue = this.GetCurrentSetting();

               // A missing row (null) never equals a bool, so it always leads to an insert. If the
               // stored value already matches, nothing is written, Save returns false and IsDirty
               // stays true.
               if( curValue != this._encryptionRequired )
               {
                  // let user know about negative consequences if encryption mode is turned on.
                  string msgBoxText = string.Empty;

                  if( this._encryptionRequired )
                  {
                     msgBoxText = "Enabling EDA access protocol may prevent eServices or other third party applications from properly integrating with your Pelnero software if they are not configured to use this protocol.  It is strongly recommended that you contact eServices or the manufacturer of any third party products that may integrate with your Pelnero software to ensure that their product uses the EDA access protocol before enabling this setting.\n\nTo find out if your eServices products are configured to use the EDA access protocol, call 800-555-0199 and then press the option for Technical Support.\n\nProceed with enabling EDA access protocol?";
                  }

                  // Only enabling shows the warning, and a disabling write goes straight through.
                  // Answering No returns false and leaves IsDirty true.
                  if( msgBoxText == string.Empty || MessageBox.Show( msgBoxText, App.AppTitle,
                                                               MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.Yes ) == MessageBoxResult.Yes )
                  {
                     using( con = this._man.CreateConnection() )
                     {
                        // The placeholders are positional '?' marks. This one array serves both
                        // statements because value, key and section appear in that order in the
                        // INSERT columns and in the UPDATE SET/WHERE clauses.
                        SPParamTuple[] parms = new SPParamTuple[3] 
                        {
                           new SPParamTuple( "optionvalue", (this._encryptionRequired) ? 1 : 0 ),
                           new SPParamTuple( "optionkey", "Security" ),
                           new SPParamTuple( "optionsection", "General" )
                        };

                        // Option doesn't exist. Insert it.
                        if( !curValue.HasValue )
                        {
                           string qry = "INSERT INTO admin.options (optionvalue, optionkey, optionsection) VALUES (?, ?, ?)";
                           con.ExecuteSQLNonQuery( qry, parms );
                           this.IsDirty = false;
                        }
                        else
                        {
                           // Option exists. Update it.
                           string qry = "UPDATE admin.options SET optionvalue = ? WHERE optionkey = ? and optionsection = ?";

                           con.ExecuteSQLNonQuery( qry, parms );
                           this.IsDirty = false;
                        }
                     }
                     retVal = true;
                  }
               }
            }
            catch(Exception e)
            {
               // Errors are only written to the console, so Save returns false. IsDirty stays true
               // unless the write had already completed.
               Console.WriteLine( "Error encountered saving encryption mode setting: " + e.Message );
            }
         }
         return retVal;
      }

      #endregion

   }
}
