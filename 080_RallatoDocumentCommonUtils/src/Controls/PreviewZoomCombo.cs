/*
 * Wraps a sorted combo box in which the user picks a preview zoom, either a fixed mode (an
 * optional none, document width, whole document, document height) or a percentage. Populate
 * refills the list and selects the remembered choice from DCSettingsManager.Zoom. When the stored
 * default type is None but the list cannot show none, it uses UseIfNone instead, and Dispose
 * writes the current pick back to UseIfNone under the same condition. Each key press goes through
 * ValidateZoomParameters, which rewrites the text into a mode name or at most three digits. On
 * Validated or Enter, free text is parsed into a clamped percentage and selected through
 * SelectedPreviewZoom, and every selection change is forwarded as ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.Controls
{
  public partial class PreviewZoomCombo : UserControl
  {
    /// <summary>
    /// Backing field for IncludeNone; Dispose in the designer part also reads it to decide whether
    /// to save the selection into UseIfNone.
    /// </summary>
    bool m_includeNone = false;

    public PreviewZoomCombo()
    {
      this.InitializeComponent();
      this.Populate( this.IncludeNone );
    }

    #region Properties

    [Category( "Data" )]
    [Description( "State indicates whether or not '<none>' should be included in the list of items" )]
    public bool IncludeNone
    {
      get
      {
        return m_includeNone;
      }
      set
      {
        // Repopulates only on a real change, because Populate clears the items and reselects the
        // stored default, which discards whatever the user had picked.
        if (m_includeNone != value)
        {
          m_includeNone = value;
          this.Populate( value );
        }
      }
    }
    #endregion  //Properties

    #region Public methods

    /// <summary>
    /// Populates the combo box control with items, and selects the last remembered one.
    /// </summary>
    /// <param name="includeNone">True means combobox items must include '&lt;none&gt;'</param>
    public void Populate(bool includeNone)
    {
      comboBox1.Items.Clear();
      if ( includeNone )
      {
        comboBox1.Items.Add( new ZoomPreviewFactor( EZoomPreviewType.None ) );
      }
      comboBox1.Items.Add( new ZoomPreviewFactor( EZoomPreviewType.DocumentWidth ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( EZoomPreviewType.WholeDocument ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( EZoomPreviewType.DocumentHeight ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( 200, false ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( 150, false ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( 100, false ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( 75, false ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( 50, false ) );
      comboBox1.Items.Add( new ZoomPreviewFactor( 25, false ) );
      // A stored None that the list cannot display falls back to the separate UseIfNone setting.
      if ( DCSettingsManager.Zoom.ZoomPreviewDefault.PreviewType == EZoomPreviewType.None && !includeNone )
      {
        this.SelectedPreviewZoom = DCSettingsManager.Zoom.UseIfNone;
      }
      else
      {
        this.SelectedPreviewZoom = DCSettingsManager.Zoom.ZoomPreviewDefault;
      }
    }

    #endregion

    /// <summary>
    /// The listed keys move the caret or are bare modifiers, so the text is left alone; KeyValue
    /// 16, 17 and 18 are the Shift, Control and Alt keys themselves.
    /// </summary>
    private void comboBox1_KeyUp( object sender, KeyEventArgs e )
    {
      //reasons to bypass validation and restructuring of text
      if ( e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
      || e.KeyCode == Keys.Left || e.KeyCode == Keys.Enter
      || e.KeyCode == Keys.End || e.KeyCode == Keys.Home || (e.Alt && e.KeyCode == Keys.P)
      || e.KeyValue == 18 || ( e.Shift && e.KeyCode == Keys.End ) || ( e.Shift && e.KeyCode == Keys.Home )
      || e.KeyValue == 16 || e.KeyValue == 17 )
      {
        e.Handled = false;
      }
      else
      {
        ValidateZoomParameters( e );
      }
      // Enter commits typed text the same way leaving the control does, so a typed percentage
      // takes effect without a focus change.
      if ( e.KeyCode == Keys.Enter )
      {
        comboBox1_Validated( this, new EventArgs() );
      }
    }

    private void ValidateZoomParameters( KeyEventArgs e )
    {
      int SelectionStart = comboBox1.SelectionStart;
      // Mode names also match with their last letter missing, as do '%' text, empty text and
      // single mode letters; in that case the whole text is replaced, based on the key just
      // released.
      if ( comboBox1.Text.Contains( "<None" )
      || comboBox1.Text.Contains( "Whole Documen" )
      || comboBox1.Text.Contains( "Document Widt" )
      || comboBox1.Text.Contains( "Document Heigh" )
      || comboBox1.Text.Contains( "%" )
      || comboBox1.Text == string.Empty
      || comboBox1.Text == "D"
      || comboBox1.Text == "d"
      || comboBox1.Text == "N"
      || comboBox1.Text == "n"
      || comboBox1.Text == "W"
      || comboBox1.Text == "w"
      || comboBox1.Text == "H"
      || comboBox1.Text == "h" )
      {
        // Without IncludeNone, N is not matched here; it falls through to the final branch and
        // empties the text.
        if ( e.KeyCode == Keys.N && this.IncludeNone )
          comboBox1.Text = "<None>";
        else if ( e.KeyCode == Keys.W )
          comboBox1.Text = "Whole Document";
        else if ( e.KeyCode == Keys.D )
          comboBox1.Text = "Document Width";
        else if ( e.KeyCode == Keys.H )
          comboBox1.Text = "Document Height";
        else if ( ( e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D9 ) || ( e.KeyCode >= Keys.NumPad1 && e.KeyCode <= Keys.NumPad9 ) )
        {
          int keyValue = e.KeyValue;
          // Numpad key values sit a fixed distance above the digit row, so subtracting that
          // distance gives the digit character; for example NumPad5 becomes '5'. The 0 keys are
          // excluded, so the text never starts with zero here.
          if ( e.KeyCode >= Keys.NumPad1 )
            keyValue -= (int)Keys.NumPad0 - (int)Keys.D0;
          comboBox1.Text = ( (char)keyValue ).ToString();
        }
        else
        {
          comboBox1.Text = string.Empty;
        }
        comboBox1.SelectionStart = comboBox1.Text.Length;
      }
      else
      {
        //Get rid of the non-number characters
        for ( int i = 0; i < comboBox1.Text.Length; i++ )
        {
          // Only the first non-digit is removed on each key press, and the caret moves back one
          // place; for example "1a5" with the caret at 2 becomes "15" with the caret at 1.
          if ( comboBox1.Text[i] < '0' || comboBox1.Text[i] > '9' )
          {
            comboBox1.Text = comboBox1.Text.Remove( i, 1 );
            if ( SelectionStart > 0 )
              SelectionStart--;
            // Keeps the caret if it still lies inside the shortened text; otherwise it is moved to
            // the end.
            if ( SelectionStart <= comboBox1.Text.Length )
              break;
            SelectionStart = comboBox1.Text.Length;
            break;
          }
        }
        // Strips one leading zero and puts the caret at the start; otherwise text longer than
        // three digits loses its fourth character, so "1500" becomes "150".
        if ( comboBox1.Text.Length > 0 && comboBox1.Text[0] == '0' )
        {
          comboBox1.Text = comboBox1.Text.Remove( 0, 1 );
          SelectionStart = 0;
        }
        else if ( comboBox1.Text.Length > 3 ) //They are typing too many number characters
        {
          comboBox1.Text = comboBox1.Text.Remove( 3, 1 );
        }
        comboBox1.SelectionStart = SelectionStart;
      }
      return;
    }
    /// <summary>
    /// Gets/Sets the zoom value of the combobox
    /// </summary>
    public ZoomPreviewFactor SelectedPreviewZoom
    {
      // An empty selection reports the stored default instead of the combo box's null.
      get
      {
        ZoomPreviewFactor preview;
        if ( comboBox1.SelectedItem == null )
        {
          preview = DCSettingsManager.Zoom.ZoomPreviewDefault;
        }
        else
          preview = (ZoomPreviewFactor)( comboBox1.SelectedItem );
        return ( preview );
      }
      set
      {
        // A null value clears the selection and adds nothing.
        if ( value == null )
        {
          comboBox1.SelectedItem = null;
          return;
        }
        //If this is a percent, then the incoming value may not be within the range of 
        //legitimage percentageagevalues
        if ( value.PreviewType == EZoomPreviewType.Percent )
        {
          // Clamps the incoming object's own Percent before it is matched or added.
          value.Percent = ZoomPreviewFactor.ForceIntoLegitmateRange( value.Percent );
        }
        //If this is a temporary preview factor(like used by the imaging toolstrip), then we must
        //remove all previously added temporary preview factors
        if ( value.IsTemporary && !comboBox1.Items.Contains( value ) )
        {
          // A new temporary factor removes every other temporary item first, so repeated temporary
          // zooms do not pile up in the list.
          List<ZoomPreviewFactor> toRemove = new List<ZoomPreviewFactor>();
          foreach ( ZoomPreviewFactor factor in comboBox1.Items )
          {
            if ( factor.IsTemporary && value != factor )
              toRemove.Add( factor );
          }
          foreach ( ZoomPreviewFactor factor in toRemove )
          {
            comboBox1.Items.Remove( factor );
          }
        }

        //Now if something already matches this, select the item, otherwise add it and select it
        foreach ( ZoomPreviewFactor factor in comboBox1.Items )
        {
          // An existing equal item is selected; otherwise the value is added, and the index that
          // Add returns in the sorted list is selected.
          if ( factor == value )
          {
            comboBox1.SelectedItem = factor;
            return;
          }
        }
        comboBox1.SelectedIndex = comboBox1.Items.Add( value );
      }

    }

    /// <summary>
    /// Acts only when the text matches no list item. Unparsable text, including empty text, becomes
    /// 100 before clamping, and the result is added and selected as a new factor.
    /// </summary>
    private void comboBox1_Validated( object sender, EventArgs e )
    {
      if ( comboBox1.SelectedItem == null )
      {
        int percent = 100;
        try
        {
          percent = int.Parse( comboBox1.Text );
        }
        catch ( Exception ex )
        {
          System.Console.WriteLine( "Error parsing combobox text, defaultingin to 100 : " + ex.Message );
        }
        percent = ZoomPreviewFactor.ForceIntoLegitmateRange( percent );
        ZoomPreviewFactor factor = new ZoomPreviewFactor( percent );
        this.SelectedPreviewZoom = factor;
      }
    }

    /// <summary>
    /// Raised for every index change, including changes made by Populate and by the
    /// SelectedPreviewZoom setter, not only by user picks.
    /// </summary>
    public event EventHandler ValueChanged;

    private void comboBox1_SelectedIndexChanged( object sender, EventArgs e )
    {
      if ( ValueChanged != null )
      {
        // Passes on the inner combo box as the sender, not this control.
        ValueChanged( sender, e );
      }
    }
  }
}
