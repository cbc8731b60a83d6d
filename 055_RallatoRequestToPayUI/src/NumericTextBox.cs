using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.RequestToPay.UI {
	/// <summary>
	/// Text box that keeps its contents to an optional "$", digits and at most two decimal places,
	/// and shows the value as currency once focus leaves.
	/// </summary>
	public class NumericTextBox : TextBox {

		#region Values and Constructors

		public NumericTextBox() {
			this.TextChanged += new TextChangedEventHandler( OnTextChanged );
			this.KeyDown += new KeyEventHandler( OnKeyDown );
			this.LostFocus += new RoutedEventHandler( OnLostFocus );
			this.GotFocus += new RoutedEventHandler( OnGotFocus );
			this.MouseDoubleClick += new MouseButtonEventHandler( OnMouseDoubleClick );
		}
		#endregion

		// This prevents the mouse from deselecting the text that was selected in
		// OnGotFocus().  It will do nothing if the user clicks in an unselected location
		// in the box after it receives focus.
		private void OnMouseDoubleClick( object sender, RoutedEventArgs e ) {
			// SelectAll is queued on the dispatcher so it runs after the mouse has finished
			// placing the caret.
			SelectAllText( sender );
		}

		// This selects all the text in the textbox after it receives focus.
		private void OnGotFocus( object sender, RoutedEventArgs e ) {
			SelectAllText( sender );
		}

		// We weren't able to get SelectAll to work. This is a workaround.
		private static void SelectAllText( object sender ) {
			TextBox textBox = ( TextBox )sender;
			textBox.Dispatcher.BeginInvoke(
					new Action( delegate {
						textBox.SelectAll();
					} ) );
		}

		// If there is a valid decimal, format it.  Else, do nothing and let them
		// try again.
		private void OnLostFocus( object sender, RoutedEventArgs e ) {
			// Text that does not parse is left as typed, so the user can correct it in place.
			decimal d;
			if ( Decimal.TryParse( base.Text, out d ) == true ) {
				base.Text = d.ToString( "C" );
			}
		}

		#region Regex and Value Methods

		/// <summary>
		/// Hides TextBox.Text rather than overriding it, so the filter runs only when the box is
		/// used as NumericTextBox; a TextBox reference writes the base value unfiltered.
		/// </summary>
		public new string Text {
			get { return base.Text; }
			set { base.Text = LeaveOnlyValidNumberFormats( value ); }
		}

		// Check for all key button values that we care about - 0-9, key pad 0-9, and
		// decimal for floats
		private bool IsNumberKey( Key inKey ) {
			if ( ( inKey < Key.D0 || inKey > Key.D9 ) &&
					( inKey < Key.NumPad0 || inKey > Key.NumPad9 ) ) {
				return false;
			}
			return true;
		}

		// Keypad decimal or the period button should be checked via this method
		private bool IsDecimalOrPeriodKey( Key inKey ) {
			return inKey == Key.Decimal || inKey == Key.OemPeriod;
		}

		// Some special keys we don't want to disallow just because they aren't digits or
		// numbers, so we ignore them here.
		private bool IsDelOrBackspaceOrTabKey( Key inKey ) {
			return inKey == Key.Delete || inKey == Key.Back || inKey == Key.Tab;
		}

		// Run a regex and only get the valid characters in the textbox.
		private string LeaveOnlyValidNumberFormats( string inString ) {

			// First remove all characters that aren't numbers or $/.
			string workingString = RemoveCharactersNotInRegexSet( inString, @"^[0-9.$]*$" );

			// Allow only certain formats.
			if ( Regex.IsMatch( workingString, @"^[$]?[0-9]*\.?[0-9]?[0-9]?$" ) ) {
				return workingString;
			}

			// Remove anything that isn't just a number.
			decimal resultDecimal;
			// Fallback for text with too many decimals: it is truncated, not rounded, to two
			// places, so "12.349" becomes "12.34". The result is formatted with "n2" and keeps no
			// "$".
			if ( Decimal.TryParse( workingString.Replace( "$", "" ), out resultDecimal ) ) {
				return ( 0.01m * Math.Floor( resultDecimal * 100 ) ).ToString( "n2" );
			}

			// Unparseable text, such as two periods, keeps only its digits, so "1.2.3" becomes
			// "123".
			return RemoveCharactersNotInRegexSet( workingString, @"^[0-9]*$" );
		}

		// Run the given string through the regex pattern and remove any unmatched chars.
		private string RemoveCharactersNotInRegexSet( string inString, string pattern ) {
			string result = inString;
			foreach ( char c in inString ) {
				if ( !Regex.IsMatch( c.ToString(), pattern ) ) {
					// Replace drops every copy of the character, so a character appearing twice is
					// removed once for both.
					result = result.Replace( c.ToString(), "" );
				}
			}
			return result;
		}
		#endregion


		#region Key and text events
		protected void OnKeyDown( object sender, KeyEventArgs e ) {
			// Unlisted keys are swallowed here, so letters, "$" and shifted digit keys never reach
			// the text. Pasted text still goes through OnTextChanged.
			e.Handled = !IsNumberKey( e.Key ) && !IsDecimalOrPeriodKey( e.Key ) &&
					!IsDelOrBackspaceOrTabKey( e.Key );
		}

		// This will always force the Text values to be valid numbers as they are being typed
		protected void OnTextChanged( object sender, TextChangedEventArgs e ) {
			int oldPosition = SelectionStart;
			// Setting base.Text raises TextChanged again; the second pass finds the text already
			// valid and changes nothing.
			base.Text = LeaveOnlyValidNumberFormats( Text );
			// The caret is put back by index, so it may shift when filtering shortened the text
			// ahead of it.
			SelectionStart = oldPosition;
		}

		#endregion
	}
} // namespace
