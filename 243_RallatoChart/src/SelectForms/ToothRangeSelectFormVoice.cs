/*
 * Voice-command support for the tooth range selection form. The constructor builds a command list,
 * choosing international-numbering phrases or number/letter phrases from the practice's numbering
 * system. Each recognized phrase is bound to a Voice_* handler by name. SendVocab pushes the list
 * to the provider and UnloadVocab withdraws it; both first adjust which commands are shown.
 * Handlers turn speech into form actions: accepting, cancelling or closing the dialog, or writing
 * tooth numbers, letters, commas and dashes into the form's range selector box, which may be one
 * textbox or a left/right split pair. InjectVoiceSend and InjectToothRangeSelectForm must both run
 * before any vocabulary is sent or any handler fires.
 */
using System;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Shared.Nondb;

using BRIVINO.Interfaces.Voice;

namespace Rallato.Chart.SelectForms
{
  /// <summary>
  /// Implements IReceiveFromVoice, so the provider reports status codes to ReceiveCommand and
  /// routes recognized phrases to the public Voice_* methods named in each Command.
  /// </summary>
  public class ToothRangeSelectFormVoice : IReceiveFromVoice
  {
    #region Private Data Members
    
    /// <summary>
    /// Holds every registered command; the e* fields below are the indices that Add returned for
    /// each one.
    /// </summary>
    private CommandList _CmdLst = null;

    /// <summary>
    /// True only when a provider was passed that supports interface 01 and the practice uses
    /// international tooth numbering; it chooses which command set the constructor registers.
    /// </summary>
    bool bDoInternational = false;
    /// <summary>
    /// Set only in international mode, from the digit recognition setting; ActivateCurVocab uses it
    /// to show either the whole-number or the spoken-digit phrases.
    /// </summary>
    bool bSayDigits = false;

    /// <summary>
    /// Indices into _CmdLst. Commands never registered keep 0, the index of the OK command, so the
    /// international indices are used only under bDoInternational and the number/letter indices are
    /// never touched in international mode.
    /// </summary>
    int eOK = 0;
    int eCancel = 0;
    int eUseForAll = 0;
    int eClear = 0;
    int eAnd = 0;
    int eComma = 0;
    int eDash = 0;
    int eThrough = 0;
    int eSelectToothNum = 0;
    int eSelectToothAlpha = 0;
    int eSelectRangeNum = 0;
    int eSelectRangeAlpha = 0;
    int eSelectTooth_International = 0;
    int eSelectTooth_InternationalPrimary = 0;
    int eSelectTooth_InternationalDigit = 0;
    int eSelectTooth_InternationalPrimaryDigit = 0;
    int eSelectTeethRange_International = 0;
    int eSelectTeethRange_InternationalPrimary = 0;
    int eSelectTeethRange_InternationalDigit = 0;
    int eSelectTeethRange_InternationalPrimaryDigit = 0;


    private ToothRangeSelectForm _ViewForm;
    /// <summary>
    /// Assigned only by InjectVoiceSend, not by the constructor, whose vp argument is used just for
    /// the international check.
    /// </summary>
    private IVoiceProvider01 _vp = null;

    #endregion  Private Data Members

    #region Constructors & Destructors

    public ToothRangeSelectFormVoice(IVoiceProvider01 vp)
    {
      // All three conditions must hold; with a null provider the code stays in number/letter mode
      // even for an international practice.
      if (null		!= vp &&
        vp.SupportVoiceProInterface01() &&
        Rallato.POAssist.RallatoSysCache.Practice.ToothNumberingSystem == Rallato.Common.Mouth.EToothNumberingSystem.International)
      {
        bDoInternational = true;
      }

      if (bDoInternational)
      {
        if (Rallato.Shared.Nondb.VoiceDynLoad.UsingToothDigitRecognition())
        {
          bSayDigits = true;
        }
      }

      // Each Add takes the next CmdID, starting at 100, so every vocabulary item gets its own ID
      // in registration order.
      _CmdLst = new CommandList();
      long CmdID = 100;

      eOK = _CmdLst.Add(new Command(new VocabItem(CmdID++, "OK"), "Voice_OK"));
      eCancel = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Cancel"), "Voice_Cancel"));
      eUseForAll = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Use For All"), "Voice_UseForAll"));
      eClear = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Clear"), "Voice_Clear"));
      // And and Comma share the Voice_Comma handler, just as Dash and Through share Voice_Dash, so
      // either word gives the same result.
      eAnd = _CmdLst.Add(new Command(new VocabItem(CmdID++, "And (,)", "And"), "Voice_Comma", "And"));
      eComma = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Comma (,)", "Comma"), "Voice_Comma", "Comma"));
      eDash = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Dash (-)", "Dash"), "Voice_Dash", "Dash"));
      eThrough = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Through (-)","Through"), "Voice_Dash","Through"));


      if (bDoInternational)
      {
        // Each alternative phrase covers one quadrant's range, so the four together span 11-18,
        // 21-28, 31-38 and 41-48; all four international single-tooth commands go to
        // Voice_SelectToothInternational.
        eSelectTooth_International = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select \\<11~48>", new string[]{
          "Select <11-18>", "SElect <21-28>", "SELect <31-38>", "SELEct <41-48>"}),
          "Voice_SelectToothInternational"));
      
          eSelectTooth_InternationalPrimary = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select \\<51~85>",new string[]{
          "select <51-55>", "sElect <61-65>", "sELect <71-75>", "sELEct <81-85>"}),
          "Voice_SelectToothInternational"));

          eSelectTooth_InternationalDigit = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select \\<1 1 ~ 4 8>",new string[]{
          "SelecT <1 1 - 1 8>", "SElecT <2 1 - 2 8>", "SELecT <3 1 - 3 8>", "SELEcT <4 1 - 4 8>"}),
          "Voice_SelectToothInternational"));

          eSelectTooth_InternationalPrimaryDigit = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select \\<5 1 ~ 8 5>", new string[]{
          "selecT <5 1 - 5 5>", "sElecT <6 1 - 6 5>", "sELecT <7 1 - 7 5>", "sELEcT <8 1 - 8 5>"}),
          "Voice_SelectToothInternational"));

 
        // Sixteen alternatives, one for every pairing of a start quadrant with an end quadrant,
        // let a range cross quadrants, for example 14 through 26.
        eSelectTeethRange_International = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select Teeth <11~48> Through <11~48>",new string[]{
          "Select teeth <11-18> through <11-18>",
          "Select Teeth <11-18> through <21-28>",
          "Select TEeth <11-18> through <31-38>",
          "Select TEEth <11-18> through <41-48>",
          "SElect teeth <21-28> through <11-18>",
          "SElect Teeth <21-28> through <21-28>",
          "SElect TEeth <21-28> through <31-38>",
          "SElect TEEth <21-28> through <41-48>",
          "SELect teeth <31-38> through <11-18>",
          "SELect Teeth <31-38> through <21-28>",
          "SELect TEeth <31-38> through <31-38>",
          "SELect TEEth <31-38> through <41-48>",
          "SELEct teeth <41-48> through <11-18>",
          "SELEct Teeth <41-48> through <21-28>",
          "SELEct TEeth <41-48> through <31-38>",
          "SELEct TEEth <41-48> through <41-48>",}),
          "Voice_SelectTeethRangeInternational"));

          eSelectTeethRange_InternationalPrimary = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select Teeth <51~85> Through <51~85>",new string[]{
          "select teeth <51-55> through <51-55>",
          "select Teeth <51-55> through <61-65>",
          "select TEeth <51-55> through <71-75>",
          "select TEEth <51-55> through <81-85>",
          "sElect teeth <61-65> through <51-55>",
          "sElect Teeth <61-65> through <61-65>",
          "sElect TEeth <61-65> through <71-75>",
          "sElect TEEth <61-65> through <81-85>",
          "sELect teeth <71-75> through <51-55>",
          "sELect Teeth <71-75> through <61-65>",
          "sELect TEeth <71-75> through <71-75>",
          "sELect TEEth <71-75> through <81-85>",
          "sELEct teeth <81-85> through <51-55>",
          "sELEct Teeth <81-85> through <61-65>",
          "sELEct TEeth <81-85> through <71-75>",
          "sELEct TEEth <81-85> through <81-85>",}),
          "Voice_SelectTeethRangeInternational"));


            // Digit versions expect each tooth spoken as two separate digits, such as "1 4";
            // Voice_SelectTeethRangeInternational joins them again.
            eSelectTeethRange_InternationalDigit = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select Teeth <1 1 ~ 4 8> Through <1 1 ~ 4 8>",new string[]{
              "SelecT teeth <1 1-1 8> through <1 1 - 1 8>",
              "SelecT Teeth <1 1 - 1 8> through <2 1 - 2 8>",
              "SelecT TEeth <1 1 - 1 8> through <3 1 - 3 8>",
              "SelecT TEEth <1 1 - 1 8> through <4 1 - 4 8>",
              "SElecT teeth <2 1-2 8> through <1 1 - 1 8>",
              "SElecT Teeth <2 1 - 2 8> through <2 1 - 2 8>",
              "SElecT TEeth <2 1 - 2 8> through <3 1 - 3 8>",
              "SElecT TEEth <2 1 - 2 8> through <4 1 - 4 8>",
              "SELecT teeth <3 1-3 8> through <1 1 - 1 8>",
              "SELecT Teeth <3 1 - 3 8> through <2 1 - 2 8>",
              "SELecT TEeth <3 1 - 3 8> through <3 1 - 3 8>",
              "SELecT TEEth <3 1 - 3 8> through <4 1 - 4 8>",
              "SELEcT teeth <4 1-4 8> through <1 1 - 1 8>",
              "SELEcT Teeth <4 1 - 4 8> through <2 1 - 2 8>",
              "SELEcT TEeth <4 1 - 4 8> through <3 1 - 3 8>",
              "SELEcT TEEth <4 1 - 4 8> through <4 1 - 4 8>",}),
              "Voice_SelectTeethRangeInternational"));

              eSelectTeethRange_InternationalPrimaryDigit = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select Teeth <5 1 ~ 8 5> Through <5 1 ~ 8 5>",new string[]{
              "selecT teeth <5 1-5 5> through <5 1 - 5 5>",
              "selecT Teeth <5 1 - 5 5> through <6 1 - 6 5>",
              "selecT TEeth <5 1 - 5 5> through <7 1 - 7 5>",
              "selecT TEEth <5 1 - 5 5> through <8 1 - 8 5>",
              "sElecT teeth <6 1-6 5> through <5 1 - 5 5>",
              "sElecT Teeth <6 1 - 6 5> through <6 1 - 6 5>",
              "sElecT TEeth <6 1 - 6 5> through <7 1 - 7 5>",
              "sElecT TEEth <6 1 - 6 5> through <8 1 - 8 5>",
              "sELecT teeth <7 1-7 5> through <5 1 - 5 5>",
              "sELecT Teeth <7 1 - 7 5> through <6 1 - 6 5>",
              "sELecT TEeth <7 1 - 7 5> through <7 1 - 7 5>",
              "sELecT TEEth <7 1 - 7 5> through <8 1 - 8 5>",
              "sELEcT teeth <8 1-8 5> through <5 1 - 5 5>",
              "sELEcT Teeth <8 1 - 8 5> through <6 1 - 6 5>",
              "sELEcT TEeth <8 1 - 8 5> through <7 1 - 7 5>",
              "sELEcT TEEth <8 1 - 8 5> through <8 1 - 8 5>",}),
              "Voice_SelectTeethRangeInternational"));

        // The early return leaves the number/letter commands unregistered, so their index fields
        // stay 0 in international mode.
        return;
      }



      // Used only when the practice does not use international numbering: numbered teeth 1-32 and
      // lettered teeth A-T, one tooth or a range each.
      eSelectToothNum = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select <1-32>", "select <1-32>"),
        "Voice_SelectTooth"));
      eSelectToothAlpha = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select <A-T>", "SELECT <A-T>"),
        "Voice_SelectTooth"));

      eSelectRangeNum = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select Teeth <1-32> Through <1-32>",
        "select teeth <1-32> through <1-32>"),
        "Voice_SelectRange"));
      eSelectRangeAlpha = _CmdLst.Add(new Command(new VocabItem(CmdID++, "Select Teeth <A-T> Through <A-T>",
        "SELECT TEETH <A-T> THROUGH <A-T>"),
        "Voice_SelectRange"));

    }
    #endregion Constructors & Destructors

    #region Methods

    internal void InjectVoiceSend(IVoiceProvider01 vp)
    {
      _vp = vp;
    }

    internal void InjectToothRangeSelectForm(ToothRangeSelectForm trsf)
    {
      _ViewForm = trsf;
    }

    /// <summary>
    /// SENDCMD resends the vocabulary and SHOW_WIN brings the form's window forward through the
    /// provider; other codes are ignored.
    /// </summary>
    public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
    {
      switch ((VoiceErrorCode)RetCode)
      {
        case VoiceErrorCode.VOICEERR_SENDCMD:
          SendVocab(_ViewForm, null);
          break;
        case VoiceErrorCode.VOICEERR_SHOW_WIN:
          _vp.ActivateWindow(_ViewForm.Handle);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Runs before each send or unload so the Show flags match the form's current layout and digit
    /// setting. In international mode exactly one of each pair of variants is shown: the
    /// whole-number phrases when digits are off, the spoken-digit phrases when they are on.
    /// </summary>
    void ActivateCurVocab()
    {
      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // they don't need a comma, so switch them off.
        _CmdLst[eAnd].Show = false;
        _CmdLst[eComma].Show = false;
      }

      if (bDoInternational)
      {
        _CmdLst[eSelectTooth_International].Show = !bSayDigits;
        _CmdLst[eSelectTooth_InternationalPrimary].Show = !bSayDigits;
        _CmdLst[eSelectTooth_InternationalDigit].Show = bSayDigits;
        _CmdLst[eSelectTooth_InternationalPrimaryDigit].Show = bSayDigits;

        _CmdLst[eSelectTeethRange_International].Show = !bSayDigits;
        _CmdLst[eSelectTeethRange_InternationalPrimary].Show = !bSayDigits;
        _CmdLst[eSelectTeethRange_InternationalDigit].Show = bSayDigits;
        _CmdLst[eSelectTeethRange_InternationalPrimaryDigit].Show = bSayDigits;

      }
    }

    /// <summary>
    /// Has the EventHandler signature so it can be wired to a form event; it needs _vp and
    /// _ViewForm to have been injected.
    /// </summary>
    public void SendVocab(object sender, EventArgs e)
    {
      ActivateCurVocab();
      _vp.Voice.SendCommand("Tooth Range", this, "ToothRange",
        (long)VoiceErrorCode.VOICEERR_SENDCMD, this._CmdLst);
    }

    /// <summary>
    /// Same as SendVocab except for the UNLOAD code, so the provider gets the same updated list it
    /// was sent.
    /// </summary>
    public void UnloadVocab(object sender, EventArgs e)
    {
      ActivateCurVocab();
      _vp.Voice.SendCommand("Tooth Range", this, "ToothRange",
        (long)VoiceErrorCode.VOICEERR_UNLOAD, this._CmdLst);
    }

    /// <summary>
    /// Simulate Accept because Voice won't send mouse and keyboard events.
    /// </summary>
    public bool Voice_OK(Command vri, string Context, string RecogTxt)
    {
      // The form's accept handler runs before DialogResult is set and the form is closed, so it
      // acts on the selection while the form is still open.
      _ViewForm.Accept_Click(_ViewForm, null);
      _ViewForm.DialogResult = System.Windows.Forms.DialogResult.OK;
      _ViewForm.Close();
      return true;
    }

    /// <summary>
    /// Simulate Cancel because Voice won't send mouse and keyboard events.
    /// </summary>
    public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
    {
      // Unlike Voice_OK, no click handler runs; the dialog just closes with Cancel.
      _ViewForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      _ViewForm.Close();
      return true;
    }

    /// <summary>
    /// Simulate Accept because Voice won't send mouse and keyboard events.
    /// </summary>
    public bool Voice_UseForAll(Command vri, string Context, string RecogTxt)
    {
      // Same order as Voice_OK, but through the Use For All handler; the dialog still returns OK.
      _ViewForm.UseForAllButton_Click(_ViewForm, null);
      _ViewForm.DialogResult = System.Windows.Forms.DialogResult.OK;
      _ViewForm.Close();
      return true;
    }

    /// <summary>
    /// Indicate sending a clear operation to the form.
    /// </summary>
    public bool Voice_Clear(Command vri, string Context, string RecogTxt)
    {
      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // clear out split textboxes
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftText = String.Empty;
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitRightText = String.Empty;
        // Puts the caret back in the left box, the same call Voice_Dash uses to return to it, so
        // dictation resumes at the start of the range.
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftCarrot(-1);
      }
      else
      { // clear out single textbox
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText = String.Empty;
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxCarrot(-1);
      }
      return true;
    }

    /// <summary>
    /// Indicate sending a command context string to the form.
    /// </summary>
    public bool Voice_Comma(Command vri, string Context, string RecogTxt)
    {
      // Always appends to the single textbox text; in split mode ActivateCurVocab has already
      // hidden the And and Comma commands.
      _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText += ",";

      return true;
    }
    /// <summary>
    /// Indicate sending a command context string to the form.
    /// </summary>
    public bool Voice_Dash(Command vri, string Context, string RecogTxt)
    {
      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // if the second box was not active, jump to it
        // In split mode a dash moves input to the other box instead of adding a character. With no
        // active box, the left box is activated.
        RichTextBox First = _ViewForm.FromRangeSelectorBox.ToothSelectionActiveTextbox();
        if (null == First)
        {
          _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftCarrot(-1);
          return true;
        }


        // Tries to move to the right box and compares which box is active afterwards; if it is
        // unchanged, the move did not take and the left box is activated again.
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitRightCarrot(-1);
        RichTextBox Second = _ViewForm.FromRangeSelectorBox.ToothSelectionActiveTextbox();
        if (First == Second)
        { // rightbox was null, so still the same, set focus back
          _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftCarrot(-1);
        }
        return true;
      }

      _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText += "-";

      return true;
    }

    public bool Voice_SelectTooth(Command vri, string Context, string RecogTxt)
    {
      // Expects at least one character after "Select "; a shorter result makes the Substring or
      // the [0] access throw.
      string curCmdContext = RecogTxt.Substring("Select ".Length);
      // IndexOf returns -1 for characters not in Alphabet, so AlphaIndex is 0 for digits and the
      // whole number stays: "Select 12" keeps "12", while "Select B" gives index 4, AlphaIndex 5,
      // and the text becomes "B".
      short AlphaIndex = (short)(Alphabet.IndexOf(curCmdContext[0]) + 1);
      if (0 != AlphaIndex)
        curCmdContext = curCmdContext[0].ToString(); // trim the garbage to single letter

      // In split mode the tooth replaces the active box's text; if no box is active the tooth is
      // dropped, but it is still spoken back.
      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // paste to active textbox
        RichTextBox rtb = _ViewForm.FromRangeSelectorBox.ToothSelectionActiveTextbox();
        if (rtb != null)
          rtb.Text = curCmdContext;
      }
      else
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText += curCmdContext;

      // Speaks the recognized text back as confirmation. The select handlers return false, while
      // the dialog and editing handlers return true.
      _vp.Voice.Speak(RecogTxt);

      return false;
    }

    public bool Voice_SelectRange(Command vri, string Context, string RecogTxt)
    {
      // Fewer than five tokens throws; extra tokens after the fifth are ignored.
      string[] strs = RecogTxt.Split(new char[] { ' ' }); // "Select Teeth 1 Through 32" -> Items = {"Select", "Teeth, "1", "through" ,"32"}
      if (strs.Length < 5)
        throw new Exception("Invalid length for 'Select Teeth <1-32> Through <1-32>'");
      string FromToothSelection = strs[2];
      // Each end of the range is trimmed to one letter only when it starts with a letter from
      // Alphabet, so "Select Teeth A Through J" gives "A" and "J".
      short AlphaIndex = (short)(Alphabet.IndexOf(FromToothSelection[0]) + 1);
      if (0 != AlphaIndex)
        FromToothSelection = FromToothSelection[0].ToString(); // trim the garbage to single letter

      string ThruToothSelection = strs[4];
      AlphaIndex = (short)(Alphabet.IndexOf(ThruToothSelection[0]) + 1);
      if (0 != AlphaIndex)
        ThruToothSelection = ThruToothSelection[0].ToString(); // trim the garbage to single letter

      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // paste both parts
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftText = FromToothSelection;
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitRightText = ThruToothSelection;
        // With both halves filled, the caret moves to the right box using Int32.MaxValue.
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitRightCarrot(Int32.MaxValue);
      }
      else
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText += FromToothSelection + "-" + ThruToothSelection;

      _vp.Voice.Speak(RecogTxt);

      return false;
    }

    public bool Voice_SelectToothInternational(Command vri, string Context, string RecogText)
    {
      // Works for both whole-number and digit phrases: "Select 1 4" leaves "1 4" and removing
      // spaces gives "14", the same as "Select 14".
      string curCmdContext = RecogText.Substring("Select ".Length);
      curCmdContext = curCmdContext.Replace(" ", "");

      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // paste to active textbox
        RichTextBox rtb = _ViewForm.FromRangeSelectorBox.ToothSelectionActiveTextbox();
        if (rtb != null)
          rtb.Text = curCmdContext;
      }
      else
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText += curCmdContext;

      // Lowercases the echo, perhaps because the alternatives differ only in the letter case of
      // their leading words.
      _vp.Voice.Speak(RecogText.ToLower());

      return false;
    }

    public bool Voice_SelectTeethRangeInternational(Command vri, string Context, string RecogText)
    {
      // Whole-number phrases give five tokens ("Select Teeth 14 Through 26") and digit phrases
      // give seven ("Select Teeth 1 4 Through 2 6"); any other count, such as six from mixing
      // styles, throws.
      string[] strs = RecogText.Split(new char[] { ' ' });

      if (strs.Length != 5 && strs.Length != 7)
        throw new Exception("Invalid length for 'Select Teeth <11~48> Through <11-48>'");

      if (strs.Length == 7)
      {
        // For seven tokens, strs[2] "1" plus strs[3] "4" gives "14", and strs[5] "2" plus strs[6]
        // "6" gives "26" in strs[4], where the through word was; the later code reads only indices
        // 2 and 4.
        strs[2] += strs[3]; // merge split tooth into one token
        strs[4] = strs[5] + strs[6];
      }

      if (_ViewForm.FromRangeSelectorBox.SplitTextBox == true)
      { // paste both parts
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitLeftText = strs[2];
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitRightText = strs[4];
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxSplitRightCarrot(Int32.MaxValue);
      }
      else
        _ViewForm.FromRangeSelectorBox.ToothSelectionTextboxText += strs[2] + "-" + strs[4];

      _vp.Voice.Speak(RecogText.ToLower());

      return false;
    }


    #endregion Methods

		/////////////////////////////////////////////////////////////////////////

		#region Data
    /// <summary>
    /// Primary tooth letters; a letter found here marks the spoken tooth as a letter tooth.
    /// </summary>
    const string Alphabet = "---ABCDEFGHIJ------KLMNOPQRST---";
		#endregion Data
  }
}
