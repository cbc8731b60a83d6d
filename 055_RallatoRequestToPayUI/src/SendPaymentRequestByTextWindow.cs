using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.RequestToPay.UI {
	public partial class SendPaymentRequestByTextWindow : Window, ISendPaymentRequestByTextWindow {

		#region Properties
		private SendPaymentRequestByTextViewModel ViewModel =>
				( SendPaymentRequestByTextViewModel )DataContext;
		#endregion

		public SendPaymentRequestByTextWindow() {
			InitializeComponent();
		}

		private void Bind( SendPaymentRequestByTextViewModel vm ) {
			DataContext = vm;
		}

		public void View( SendPaymentRequestByTextViewModel vm ) {
			Bind( vm );
			// The first family entry is selected before the modal loop starts; ShowDialog blocks
			// until the window closes.
			ComboBoxFamily.SelectedIndex = 0;
			ShowDialog();
		}

		public void ViewModeless( SendPaymentRequestByTextViewModel vm ) {
			Bind( vm );
			Show();
		}

		public void CloseView() {
			Close();
		}

		public void ExecuteOrInvoke( System.Action method ) {
			// Check if we can access UI elements from current thread.
			if ( !Dispatcher.CheckAccess() ) {
				// UI elements cannot be accessed from current thread.
				// We ned to "Invoke" the specified method to use UI thread.
				Dispatcher.Invoke( method );
				return;
			}

			// Execute the method withit current thread.
			method.Invoke();
		}

		// event handler modelled from here:
		// https://stackoverflow.com/questions/12839897/trouble-formatting-tbox-as-currency
		private void TextBoxPaymentAmount_OnTextChanged( object sender, TextChangedEventArgs e ) {
			try {
				var txtBox = ( ( TextBox )sender );
				var currPos = txtBox.SelectionStart;
				var amt = txtBox.Text;

				// An empty box counts as a zero amount.
				if( string.IsNullOrEmpty( amt ) ) {
					ViewModel.PaymentAmount = 0.00M;
					return;
				}

				// Parsing uses a fixed "$" and "." rather than the machine culture, so the
				// currency text from NumericTextBox reads back the same on any locale.
				NumberFormatInfo customFormat = new NumberFormatInfo();
				customFormat.NumberDecimalSeparator = ".";
				customFormat.CurrencySymbol = "$";
				// On a parse failure PaymentAmount keeps its last good value, because the
				// exception is swallowed below.
				ViewModel.PaymentAmount = decimal.Parse( amt, System.Globalization.
						NumberStyles.Currency, customFormat );

				// need to save the position or the cursor will jump to the end each time
				txtBox.SelectionStart = currPos;
			} catch {
				// Dont really care if something got through that is not o the number format
			}
		}

		private void TextBoxMobileNumber_OnTextChanged( object sender, TextChangedEventArgs e ) {
			int currentLength = ( ( TextBox )sender ).Text.Length;
			ViewModel.PhoneNumberToSendTextTo = ( ( TextBox )sender ).Text;
			// The view model may reformat the number; when the length changes the caret moves to
			// the end.
			if( ViewModel.PhoneNumberToSendTextTo.Length != currentLength ) {
				( ( TextBox )sender ).CaretIndex = ViewModel.PhoneNumberToSendTextTo.Length;
			}
		}

		// These events (avove and below), handle the formatting of the csc phone number text box.
		// Taken from: https://stackoverflow.com/questions/4243572/how-to-mask-phone-numbers-in-a-wpf-textbox
		private void TextBoxMobileNumber_OnPreviewTextInput( object sender, TextCompositionEventArgs e ) {
			// Checks the text as it would be after the keystroke lands at the caret, before it is
			// applied.
			string futureText = textBoxPhoneNumber.Text.Insert( textBoxPhoneNumber.SelectionStart,
					e.Text );

			Regex regex = new Regex("[^0-9-()]+");  //regex that matches disallowed text
			if( regex.IsMatch( futureText ) ) {
				e.Handled = true;
				return;
			}

			string numberToRemove = futureText.Replace( "(", string.Empty ).Replace( ")", string.Empty )
					.Replace( "-", string.Empty ).Replace( " ", string.Empty );
			string selectedText = textBoxPhoneNumber.SelectedText
					.Replace( "(", string.Empty ).Replace( ")", string.Empty )
					.Replace( "-", string.Empty ).Replace( " ", string.Empty );
			// The 10-digit limit counts digits only. It is skipped while text is selected, since
			// typing then replaces the selection.
			e.Handled = selectedText.Length == 0 && numberToRemove.Length >
					10; //Don't allow enter more than 10 numbers
		}

		// In conjunction with the above, this cleans the input
		private void TextBoxMobileNumber_OnPreviewKeyDown( object sender, KeyEventArgs e ) {
			// don't allow space.
			e.Handled = e.Key == Key.Space;
		}

		// fill in a number for the user from the numbers we have
		private void SetPhoneText_OnMouseUp( object sender, MouseButtonEventArgs e ) {

			string numberToUse;
			try {
				// The label and the value next to it both pick that row's number.
				switch( ( ( Label )sender ).Name ) {
					case "labelMobile" :
					case "valueMobile" :
						numberToUse = valueMobile.Content.ToString();
						break;

					case "labelHome" :
					case "valueHome" :
						numberToUse = valueHome.Content.ToString();
						break;

					case "labelWork" :
					case "valueWork" :
						numberToUse = valueWork.Content.ToString();
						break;

					case "labelOther" :
					case "valueOther" :
						numberToUse = valueOther.Content.ToString();
						break;

					default :
						return;
				}
			} catch {
				// A label with no content makes ToString throw; the box is then cleared.
				numberToUse = string.Empty;
			}

			// Setting the text fires TextChanged, which copies the number into the view model.
			textBoxPhoneNumber.Text = numberToUse;
			ViewModel.ShowOtherNumbersGrid = false;
		}

		private void ButtonSendPaymentRequest_Click( object sender, RoutedEventArgs e ) {
			ViewModel.SendPaymentRequestCommand.Execute( this );
		}
	}

}
