namespace UpdateManager.Close.Shell.View
{
   using System.Windows.Controls;

   /// <summary>
   /// This is not an Update Manager Thing...This is just a progress notification for OnClose
   /// </summary>
   public partial class FinalizingNotification : UserControl
   {
      /// <summary>
      /// Parameterless constructor leaves the text empty; the message constructor is the one that
      /// fills it.
      /// </summary>
      public FinalizingNotification()
      {
         this.InitializeComponent();
      }

      public FinalizingNotification(string message)
      {
         this.InitializeComponent();

         this.DisplayText.Text = message;
      }
   }
}
