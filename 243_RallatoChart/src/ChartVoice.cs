/*
 * Builds voice-command vocabularies for the chart form, switches between them as panes and
 * patients change, and carries out the recognized commands. The constructor fills the fixed lists:
 * global commands, main-chart tooth and zoom commands, and charting toolbar commands. Tooth
 * phrases are international or letter/number, depending on the practice's numbering system.
 * InjectChartForm must supply the form and voice provider before anything else runs. Pane
 * activation and patient changes call SendVocab, which uses SetCurVocab to pick or rebuild the
 * list for the current view and registers it with the provider. Each Command names its Voice_*
 * handler as a string, and sub-panel commands are forwarded by reflection through CBObj wrappers
 * or method-name strings.
 */
using Pelnero.Common.Helpers;
using System;
using System.Collections.Generic;
using BRIVINO.Interfaces.Voice;
using System.Collections;

using Infragistics.Win.UltraWinDock;

using Rallato.Controls;
using Rallato.Chart.Properties;

namespace Rallato.Chart
{
    /// <summary>
    /// Receives provider control codes in ReceiveCommand, and exposes one public handler per
    /// command; each handler takes the command, its context and the recognized text.
    /// </summary>
    public class ChartVoice: BRIVINO.Interfaces.Voice.IReceiveFromVoice
    {
        /// <summary>
        /// Progress-notes panel commands are renumbered from 2 * panelBaseRetCode + 100 = 2100,
        /// above every fixed code; the fixed codes end at 1212, the last zoom command.
        /// </summary>
        public const long panelBaseRetCode = 1000;
        /// <summary>
        /// Start for dynamic codes, dynamicVocabRetCode + 100 = 2100, used for clinical-note
        /// templates and post-procedure commands. It equals the progress-notes start, but each
        /// range goes into a different list.
        /// </summary>
        public const long dynamicVocabRetCode = 2000;
        /// <summary>
        /// Wraps a sub-panel command for Voice_GenericPanelCallBack. cbLocation is the object whose
        /// public method is invoked and cbFunction is that method's name. cbBaseObj is the
        /// sub-panel command's own user object, handed back to it in place of this wrapper.
        /// </summary>
        class CBObj
        {
            public object cbLocation;
            public string cbFunction;
            public object cbBaseObj;
            public CBObj(object theLocation, string theFunction, object theBaseObj )
            {
                cbLocation = theLocation;
                cbFunction = theFunction;
                cbBaseObj = theBaseObj;
            }
        }
        /// <summary>
        /// Control of the active dock pane, set by DockManager_PaneActivate. Null selects the main
        /// chart (teeth) vocabulary in SetCurVocab; a non-null control of an unrecognized type
        /// selects the bare global list.
        /// </summary>
        System.Windows.Forms.Control CurControl = null;
        /// <summary>
        /// True only when a provider is given, it supports interface 01, and the practice numbers
        /// teeth internationally. Fixed in the constructor; it decides which tooth-selection
        /// commands exist in _MainCmdLst and how SetCurVocab sets their Show flags.
        /// </summary>
        bool bDoInternational = false;

        /// <summary>
        /// Index of the View Image command in _GlobalCmdLst, taken from the return value of Add;
        /// SetCurVocab sets its Show flag from the form's CanDoImaging on every call.
        /// </summary>
        int eViewImage = -1;                

        // For Special Teeth Positions
        int eSelect_A_T = -1;
        /// <summary>
        /// Indices into _MainCmdLst of the lettered single-tooth and range commands. They are set
        /// only in non-international mode, and SetCurVocab shows those commands only for patients
        /// with primary teeth.
        /// </summary>
        int eSelectRange_A_T = -1;

        /// <summary>
        /// Indices into _MainCmdLst of the international commands, set only when bDoInternational
        /// is true. They stay -1 otherwise, and SetCurVocab reads them only in international mode.
        /// Each pair is a permanent-teeth command (11–48) and a primary-teeth command (51–85).
        /// </summary>
        int eSelectTooth_International = -1;
        int eSelectTooth_InternationalPrimary = -1;

        /// <summary>
        /// Digit variants expect the tooth number spoken digit by digit, as "1 1". SetCurVocab
        /// shows either these or the plain two-digit variants, never both, according to
        /// UsingToothDigitRecognition.
        /// </summary>
        int eSelectTooth_InternationalDigit = -1;
        int eSelectTooth_InternationalPrimaryDigit = -1;

        /// <summary>
        /// Range commands for two spoken tooth numbers, in the same plain/primary and
        /// digit/non-digit combinations as the single-tooth indices above.
        /// </summary>
        int eSelectTeethRange_International = -1;
        int eSelectTeethRange_InternationalPrimary = -1;

        int eSelectTeethRange_InternationalDigit = -1;
        int eSelectTeethRange_InternationalPrimaryDigit = -1;



        /// <summary>
        /// Base return codes; each is registered as value + 100. Values repeat across groups (1000
        /// names Select_1_32, the clinical-notes base and Auto-State) because each group fills its
        /// own list. Where SetCurVocab joins groups, they fall in different hundreds: global
        /// 100–206, toolbar 1100–1104, dynamic from 2100.
        /// </summary>
        enum VoiceRC : long
        {   // Global
            ExitChart = 0,
            SelectPatient = 1,
            ClearPatient = 2,
            MoreInfo = 3,
            SelectProvider = 4,
            PrintPatientChart = 5,

            // Chart Views
            ViewMainChart = 100,
            ViewPerio = 101,
            ViewClinicalNotes = 102,
            ViewProgressNotes = 103,
            ViewImage = 104,
            ViewProcButtons = 105,
            ViewProcCodes = 106,

            // Main Chart View
            Select_1_32 = 1000,
            Select_A_T = 1001,
            SelectRange_1_32 = 1002,
            SelectRange_A_T = 1003,
            UnselectAllTeeth = 1004,

            // Zoom
            ViewFullMouth = 1100,

            // Generic Control handlers
            ClinicalNotesControlGeneric = 1000,

            // Chart Charting Toolbar
            ChartingAutoState = 1000,
            ChartingExistingOther = 1001,
            ChartingExisting = 1002,
            ChartingTreatmentPlan = 1003,
            ChartingCompleted = 1004,
        }

        /// <summary>
        /// vp may be null; then international numbering is never used. All fixed lists are built
        /// here once; afterwards only Show flags change, and the per-view lists are rebuilt in
        /// SetCurVocab.
        /// </summary>
        public ChartVoice(BRIVINO.Interfaces.Voice.IVoiceProvider01 vp)
        {
            bDoInternational = false;
            // The provider check comes first, so a missing or older provider keeps letter/number
            // tooth commands even in an international practice.
            if ((vp != null) && vp.SupportVoiceProInterface01())
            {
                if (Rallato.POAssist.RallatoSysCache.Practice.ToothNumberingSystem == Rallato.Common.Mouth.EToothNumberingSystem.International)
                {
                    bDoInternational = true;
                }
            }


            // Global Vocab

            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ExitChart + 100, "Exit Chart"), "Voice_ExitChart"));
            // Each global command registers base + 100, for example ExitChart 0 → 100 and
            // ViewProcCodes 106 → 206, with its spoken phrase and the name of the handler that
            // runs it.
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.SelectPatient + 100, "Select Patient"), "Voice_SelectPatient"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ClearPatient + 100, "Clear Patient"), "Voice_ClearPatient"));

            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.MoreInfo + 100, "More Info"), "Voice_MoreInfo"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.SelectProvider + 100, "Select Provider"), "Voice_SelectProvider"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.PrintPatientChart + 100, "Print Patient Chart"), "Voice_PrintPatientChart"));

            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewMainChart + 100,    "View Main Chart", "View Main Chart"),      "Voice_ViewMainChart"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewPerio + 100,        "View Perio",      "View Perio"),           "Voice_ViewPerio"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewClinicalNotes + 100,"View Clinical Notes", "View Clinical Notes"), "Voice_ViewClinicalNotes"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewProgressNotes + 100,"View Progress Notes", "View Progress Notes"), "Voice_ViewProgressNotes"));
            // The index returned by Add is kept so SetCurVocab can hide View Image when the form
            // cannot do imaging.
            eViewImage = _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewImage + 100,        "View Image",          "View Image"),          "Voice_ViewImage"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewProcButtons + 100,  "View Procedure Buttons", "View Procedure Buttons"), "Voice_ViewProcButtons"));
            _GlobalCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ViewProcCodes + 100,    "View Procedure Codes", "View Procedure Codes"),     "Voice_ViewProcCodes"));

            // The main chart list starts with every global command except View Main Chart, which
            // would switch to the view already showing; that is 12 of the 13 global commands.
            foreach (Command gc in _GlobalCmdLst)
            {
                if (gc.TItm.RetCode != (long)VoiceRC.ViewMainChart + 100)
                {
                    _MainCmdLst.Add(gc);
                }
            }

            // Special Dynamic Teeth Positions
            long ThisRC;
            // International mode adds eight commands with consecutive codes 1105 to 1112, starting
            // one above Unselect All Teeth's 1104 so the two never collide. All eight stay in the
            // list; SetCurVocab hides those that do not fit the recognition style or the patient.
            if (bDoInternational)
            {
                ThisRC = (long)VoiceRC.UnselectAllTeeth + 100 + 1;
                // All four international single-tooth commands share
                // Voice_SelectToothInternational, which works out from the spoken text which tooth
                // and which dentition was meant. The alternative phrases cover one quadrant's
                // range each.
                eSelectTooth_International = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select \\<11~48>",
                        new string[] {   "Select <11-18>", "SElect <21-28>", "SELect <31-38>","SELEct <41-48>" }), "Voice_SelectToothInternational"));
                eSelectTooth_InternationalPrimary = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select \\<51~85>",
                        new string[] {   "select <51-55>", "sElect <61-65>", "sELect <71-75>","sELEct <81-85>" }), "Voice_SelectToothInternational"));

                eSelectTooth_InternationalDigit = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select \\<1 1 ~ 4 8>",
                        new string[] { "SelecT <1 1 - 1 8>", "SElecT <2 1 - 2 8>", "SELecT <3 1 - 3 8>", "SELEcT <4 1 - 4 8>" }), "Voice_SelectToothInternational"));
                eSelectTooth_InternationalPrimaryDigit = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select \\<5 1 ~ 8 5>",
                    new string[] { "selecT <5 1 - 5 5>", "sElecT <6 1 - 6 5>", "sELecT <7 1 - 7 5>", "sELEcT <8 1 - 8 5>" }), "Voice_SelectToothInternational"));

                // The phrase list pairs each of the four quadrant ranges with each other (16
                // phrases), so a range may cross quadrants. All four range commands go to
                // Voice_SelectTeethRangeInternational.
                eSelectTeethRange_International = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select Teeth <11~48> Through <11~48>",
                            new string[] { "Select teeth <11-18> through <11-18>", "Select Teeth <11-18> through <21-28>", "Select TEeth <11-18> through <31-38>", "Select TEEth <11-18> through <41-48>",
                                    "SElect teeth <21-28> through <11-18>", "SElect Teeth <21-28> through <21-28>", "SElect TEeth <21-28> through <31-38>", "SElect TEEth <21-28> through <41-48>",
                                    "SELect teeth <31-38> through <11-18>", "SELect Teeth <31-38> through <21-28>", "SELect TEeth <31-38> through <31-38>", "SELect TEEth <31-38> through <41-48>",
                                    "SELEct teeth <41-48> through <11-18>", "SELEct Teeth <41-48> through <21-28>", "SELEct TEeth <41-48> through <31-38>", "SELEct TEEth <41-48> through <41-48>" }),
                                      "Voice_SelectTeethRangeInternational"));

            
                eSelectTeethRange_InternationalPrimary = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select Teeth <51~85> Through <51~85>",
                            new string[] { "select teeth <51-55> through <51-55>", "select Teeth <51-55> through <61-65>", "select TEeth <51-55> through <71-75>", "select TEEth <51-55> through <81-85>",
                                    "sElect teeth <61-65> through <51-55>", "sElect Teeth <61-65> through <61-65>", "sElect TEeth <61-65> through <71-75>", "sElect TEEth <61-65> through <81-85>",
                                    "sELect teeth <71-75> through <51-55>", "sELect Teeth <71-75> through <61-65>", "sELect TEeth <71-75> through <71-75>", "sELect TEEth <71-75> through <81-85>",
                                    "sELEct teeth <81-85> through <51-55>", "sELEct Teeth <81-85> through <61-65>", "sELEct TEeth <81-85> through <71-75>", "sELEct TEEth <81-85> through <81-85>" }),
                                      "Voice_SelectTeethRangeInternational"));
                // In the digit range phrases the tokens split further, for example "Select Teeth 1
                // 1 Through 2 8", which the handler rejoins into "11" and "28".
                eSelectTeethRange_InternationalDigit = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select Teeth <1 1 ~ 4 8> Through <1 1 ~ 4 8>",
                                 new string[] {   "SelecT teeth <1 1-1 8> through <1 1 - 1 8>", "SelecT Teeth <1 1 - 1 8> through <2 1 - 2 8>", "SelecT TEeth <1 1 - 1 8> through <3 1 - 3 8>", "SelecT TEEth <1 1 - 1 8> through <4 1 - 4 8>",
                                                  "SElecT teeth <2 1-2 8> through <1 1 - 1 8>", "SElecT Teeth <2 1 - 2 8> through <2 1 - 2 8>", "SElecT TEeth <2 1 - 2 8> through <3 1 - 3 8>", "SElecT TEEth <2 1 - 2 8> through <4 1 - 4 8>",
                                                  "SELecT teeth <3 1-3 8> through <1 1 - 1 8>", "SELecT Teeth <3 1 - 3 8> through <2 1 - 2 8>", "SELecT TEeth <3 1 - 3 8> through <3 1 - 3 8>", "SELecT TEEth <3 1 - 3 8> through <4 1 - 4 8>",
                                                  "SELEcT teeth <4 1-4 8> through <1 1 - 1 8>", "SELEcT Teeth <4 1 - 4 8> through <2 1 - 2 8>", "SELEcT TEeth <4 1 - 4 8> through <3 1 - 3 8>", "SELEcT TEEth <4 1 - 4 8> through <4 1 - 4 8>" }),
                                  "Voice_SelectTeethRangeInternational"));
                eSelectTeethRange_InternationalPrimaryDigit = _MainCmdLst.Add(new Command(new VocabItem(ThisRC++, "Select Teeth <5 1 ~ 8 5> Through <5 1 ~ 8 5>",
                                        new string[] {  "selecT teeth <5 1-5 5> through <5 1 - 5 5>", "selecT Teeth <5 1 - 5 5> through <6 1 - 6 5>", "selecT TEeth <5 1 - 5 5> through <7 1 - 7 5>", "selecT TEEth <5 1 - 5 5> through <8 1 - 8 5>",
                                                        "sElecT teeth <6 1-6 5> through <5 1 - 5 5>", "sElecT Teeth <6 1 - 6 5> through <6 1 - 6 5>", "sElecT TEeth <6 1 - 6 5> through <7 1 - 7 5>", "sElecT TEEth <6 1 - 6 5> through <8 1 - 8 5>",
                                                        "sELecT teeth <7 1-7 5> through <5 1 - 5 5>", "sELecT Teeth <7 1 - 7 5> through <6 1 - 6 5>", "sELecT TEeth <7 1 - 7 5> through <7 1 - 7 5>", "sELecT TEEth <7 1 - 7 5> through <8 1 - 8 5>",
                                                        "sELEcT teeth <8 1-8 5> through <5 1 - 5 5>", "sELEcT Teeth <8 1 - 8 5> through <6 1 - 6 5>", "sELEcT TEeth <8 1 - 8 5> through <7 1 - 7 5>", "sELEcT TEEth <8 1 - 8 5> through <8 1 - 8 5>" }),
                                          "Voice_SelectTeethRangeInternational"));


            }
            else
            {
                // Non-international mode adds numbered teeth 1–32 and lettered teeth A–T with
                // codes 1100–1103. Only the letter commands' indices are kept, for hiding them
                // when the patient has no primary teeth.
                _MainCmdLst.Add(new Command(new VocabItem((long)VoiceRC.Select_1_32 + 100, "Select <1-32>",
                    "SELECT <1-32>"), "Voice_SelectMultiTooth"));
                eSelect_A_T = _MainCmdLst.Add(new Command(new VocabItem((long)VoiceRC.Select_A_T + 100, "Select <A-T>",
                        "select <A-T>"), "Voice_SelectMultiTooth"));
                _MainCmdLst.Add(new Command(new VocabItem((long)VoiceRC.SelectRange_1_32 + 100, "Select Teeth <1-32> Through <1-32>",
                    "SELECT TEETH <1-32> THROUGH <1-32>"), "Voice_SelectMultiTeeth"));
                eSelectRange_A_T = _MainCmdLst.Add(new Command(new VocabItem((long)VoiceRC.SelectRange_A_T + 100, "Select Teeth <A-T> Through <A-T>",
                            "select teeth <A-T> through <A-T>"), "Voice_SelectMultiTeeth"));
            }


            // Added in both modes with code 1104, after the tooth commands.
            _MainCmdLst.Add(new Command(new VocabItem((long)VoiceRC.UnselectAllTeeth + 100, "Unselect All Teeth"), "Voice_UnselectAllTeeth"));

            // Zoom commands take consecutive codes from 1200; 13 are added, so the last is 1212.
            // The quadrant-number phrases, such as "View Quad 20", share handlers with the named
            // quadrants: 1 upper right, 2 upper left, 3 lower left, 4 lower right.
            ThisRC = (long)VoiceRC.ViewFullMouth + 100;
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Full Mouth",             "View Full Mouth"),     "Voice_ViewFullMouth"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Upper Arch",             "View Upper Arch"),     "Voice_ViewUpperArch"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Lower Arch",             "View Lower Arch"),     "Voice_ViewLowerArch"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Left Side of Mouth",     "View Left Side of Mouth"),     "Voice_ViewLeftSideOfMouth"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Right Side of Mouth",    "View Right Side of Mouth"),     "Voice_ViewRightSideOfMouth"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Upper Left Quadrant",    "View Upper Left Quadrant"),    "Voice_ViewUpperLeftQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Quadrant 2", 
                new string[] {"View Quadrant 2", "View Quadrant 20", "View Quadrant 2 0", "View Quad 2", "View Quad 20", "View Quad 2 0"}),    "Voice_ViewUpperLeftQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Lower Left Quadrant",    "View Lower Left Quadrant"),    "Voice_ViewLowerLeftQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Quadrant 3",             
                new string[] {"View Quadrant 3", "View Quadrant 30", "View Quadrant 3 0", "View Quad 3", "View Quad 30", "View Quad 3 0"}
                ),    "Voice_ViewLowerLeftQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Upper Right Quadrant",   "View Upper Right Quadrant"),   "Voice_ViewUpperRightQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Quadrant 1",
                new string[] {"View Quadrant 1", "View Quadrant 10", "View Quadrant 1 0", "View Quad 1", "View Quad 10", "View Quad 1 0"}
                                ),   "Voice_ViewUpperRightQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Lower Right Quadrant",   "View Lower Right Quadrant"),   "Voice_ViewLowerRightQuadrant"));
            _MainCmdLst.Add(new Command(new VocabItem(ThisRC++,             "View Mouth...", "View Quadrant 4", 
                new string[] {"View Quadrant 4", "View Quadrant 40", "View Quadrant 4 0", "View Quad 4", "View Quad 40", "View Quad 4 0"}
                                ), "Voice_ViewLowerRightQuadrant"));

            // Charting toolbar commands, codes 1100–1104, are not part of the main or global list;
            // SetCurVocab appends them for the procedure buttons and procedure codes views.
            _ChartingTbarCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ChartingAutoState + 100, "Auto-State"),                 "Voice_ChartingAutoState"));
            _ChartingTbarCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ChartingExistingOther + 100, "Existing Other"),         "Voice_ChartingExistingOther"));
            _ChartingTbarCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ChartingExisting + 100, "Existing"),                    "Voice_ChartingExisting"));
            _ChartingTbarCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ChartingTreatmentPlan + 100, "Treatment Plan"),        "Voice_ChartingTreatmentPlan"));
            _ChartingTbarCmdLst.Add(new Command(new VocabItem((long)VoiceRC.ChartingCompleted + 100, "Completed"),                  "Voice_ChartingCompleted"));
        }

        /// <summary>
        /// Both stay null until InjectChartForm runs; SetCurVocab and every handler dereference
        /// them.
        /// </summary>
        ChartForm _ViewForm = null;
        BRIVINO.Interfaces.Voice.IVoiceProvider _voiceSender = null;

        /// <summary>
        /// Must run before any vocabulary is sent or any handler runs. It also builds the
        /// PostProcedureVoice whose sub-vocabulary SetCurVocab adds to the procedure buttons view.
        /// </summary>
        public void InjectChartForm(ChartForm form, BRIVINO.Interfaces.Voice.IVoiceProvider vp)
        {
            _ViewForm = form;
            _voiceSender = vp;
            // Instantiate the Post-Procedure voice object
            m_ProcPost = new PostProcedureVoice(form.ProcButtons, vp);
        }

        /// <summary>
        /// The constructor fills _GlobalCmdLst, _MainCmdLst and _ChartingTbarCmdLst. The
        /// no-patient, progress notes, clinical notes, image, procedure buttons and procedure codes
        /// lists are cleared and rebuilt on each SetCurVocab call, so they follow the current panel
        /// state.
        /// </summary>
        CommandList _GlobalCmdLst = new CommandList();
        CommandList _NoPatientCmdLst = new CommandList();
        CommandList _MainCmdLst = new CommandList();
        internal CommandList _ProgressNotesCmdLst = new CommandList();
        CommandList _ClinicalNotesCmdLst = new CommandList();
        CommandList _ImageCmdLst = new CommandList();
        CommandList _ChartingTbarCmdLst = new CommandList();
        CommandList _ProcButtonsCmdLst = new CommandList();
        CommandList _ProcCodesCmdLst = new CommandList();

        /// <summary>
        /// One character per tooth position 1–32, with the position equal to index + 1. Letters A–J
        /// sit at positions 4–13 and K–T at 20–29; dashes mark positions with no primary tooth.
        /// Example: 'A' at index 3 gives position 4, 'T' at index 28 gives 29.
        /// </summary>
        private const string Alphabet = "---ABCDEFGHIJ------KLMNOPQRST---";
        /// <summary>
        /// When true, a newly selected single tooth replaces the whole selection instead of joining
        /// it.
        /// </summary>
        private bool bSingleTooth = false;

        private PostProcedureVoice m_ProcPost;
        /// <summary>
        /// Tests the state in this order and returns on the first match: no valid patient (unless a
        /// patient selection is in progress), then the pane type in CurControl, then any other
        /// pane, then the main chart. Example: no patient and no selection under way gives "No
        /// Patient Selected" with 8 of the 13 global commands.
        /// </summary>
        private void SetCurVocab(out CommandList outCmdLst, out string outName)
        {
            // Refreshed on every call, before any list is built from _GlobalCmdLst.
            _GlobalCmdLst[eViewImage].Show = _ViewForm.CanDoImaging;
            if ((_ViewForm.m_selectedPatient == null) || !_ViewForm.m_selectedPatient.IsValid)
            {
                // While a patient selection is under way, control falls through to the pane
                // checks, so the current view's commands stay available.
                if (!_ViewForm.DoingPatientSelect)
                {
                    outCmdLst = _NoPatientCmdLst;
                    outName = "No Patient Selected";
                    outCmdLst.Clear();
                    foreach (Command c in _GlobalCmdLst)
                    {
                        // Drops the commands that need a patient: Clear Patient, More Info, Select
                        // Provider, View Perio and Print Patient Chart.
                        if ((c.TItm.RetCode != (long)VoiceRC.ClearPatient + 100) &&
                            (c.TItm.RetCode != (long)VoiceRC.MoreInfo + 100) &&
                            (c.TItm.RetCode != (long)VoiceRC.SelectProvider + 100) &&
                            (c.TItm.RetCode != (long)VoiceRC.ViewPerio + 100) &&
                            (c.TItm.RetCode != (long)VoiceRC.PrintPatientChart + 100))
                        {
                            outCmdLst.Add(c);
                        }
                    }
                    return;
                }
            }

            // VIEWS

            if (CurControl is Rallato.Controls.ProgressNotes.ProgressNotes)
            {
                outCmdLst = _ProgressNotesCmdLst;
                outName = "Progress Notes";
                outCmdLst.Clear();
                foreach (Command c in _GlobalCmdLst)
                {
                    // Each view list leaves out its own View command, since that view is already
                    // showing.
                    if (c.TItm.RetCode != (long)VoiceRC.ViewProgressNotes + 100)
                        _ProgressNotesCmdLst.Add(c);
                }
                // Progress-notes panel commands are renumbered from 2100 and routed through
                // Voice_GenericPanelCallBack. The CBObj keeps the panel's voice object, the
                // command's own handler name and its user object, so the call can be forwarded as
                // the panel expects.
                CommandList pnCmds = _ViewForm.ProgressNotes.pnVoice.GetSubVocab();
                long ThisOnly = 2 * panelBaseRetCode + 100;
                foreach (Command c in pnCmds)
                {
                    outCmdLst.Add(new Command(new VocabItem(ThisOnly++, c.TItm.ParentText, c.TItm.DisplayText, c.TItm.ArrRecogText), c.Show, "Voice_GenericPanelCallBack", c.TtsText, (new CBObj(_ViewForm.ProgressNotes.pnVoice, c.CallBackFunc, c.UserDefObj))));
                }
                return;
            }

            if ((CurControl is Rallato.Controls.ClinicalNotes.ClinicalNotesControl) ||
                (CurControl is Rallato.Controls.ClinicalNotes.DelayedClinicalNotesControl))
            {
                outCmdLst = _ClinicalNotesCmdLst;
                outName = "Clinical Notes";
                outCmdLst.Clear();
                foreach (Command c in _GlobalCmdLst)
                {
                    if (c.TItm.RetCode != (long)VoiceRC.ViewClinicalNotes + 100)
                        outCmdLst.Add(c);
                }
                // The control's vocabulary is activated before its sub-vocabulary is read. Its
                // commands get codes from 1100 and carry their handler name as the user object;
                // Voice_ClinicalNotesControlGeneric passes that name to CallSubVocab.
                _ViewForm.clinicalNotesControl1.cncVoice.ActivateCurVocab();
                CommandList pnCmds = _ViewForm.clinicalNotesControl1.cncVoice.GetSubVocab();
                long ThisOnly = (long)VoiceRC.ClinicalNotesControlGeneric + 100;
                foreach (Command c in pnCmds)
                {
                    outCmdLst.Add(new Command(new VocabItem(ThisOnly++, c.TItm.ParentText, c.TItm.DisplayText, c.TItm.ArrRecogText), c.Show, "Voice_ClinicalNotesControlGeneric", c.TtsText, (object)(c.CallBackFunc)));
                }

                ThisOnly = dynamicVocabRetCode + 100;
                // Each template with a non-empty voice command becomes a command from 2100 that
                // carries the template itself for Voice_ClinicalNotesTemplateGenericScreens.
                // Templates with an empty command are skipped and use no code.
                foreach (Rallato.POAssist.CNSupport.CNTemplate t in Rallato.POAssist.RallatoSysCache.ClinicalNoteTemplates.Templates)
                {
                    if (t.VoiceCommand != "")
                    {
                        outCmdLst.Add(new Command(new VocabItem(ThisOnly++, t.VoiceCommand), "Voice_ClinicalNotesTemplateGenericScreens", (object)(t)));
                    }
                }
                return;
            }

            if (CurControl is Img.Control.ImagePane)
            {
                outCmdLst = _ImageCmdLst;
                outName = "Image";
                outCmdLst.Clear();
                foreach (Command c in _GlobalCmdLst)
                {
                    if (c.TItm.RetCode != (long)VoiceRC.ViewImage + 100)
                        outCmdLst.Add(c);
                }
                // Image pane commands start at 1100, the ClinicalNotesControlGeneric base, and
                // take the same CBObj route as progress notes.
                CommandList pnCmds = _ViewForm.ImagePane.ipVoice.GetSubVocab();
                long ThisOnly = (long)VoiceRC.ClinicalNotesControlGeneric + 100;
                foreach (Command c in pnCmds)
                {
                    outCmdLst.Add(new Command(new VocabItem(ThisOnly++, c.TItm.ParentText, c.TItm.DisplayText, c.TItm.ArrRecogText), c.Show, "Voice_GenericPanelCallBack", c.TtsText, (new CBObj(_ViewForm.ImagePane.ipVoice, c.CallBackFunc, c.UserDefObj))));
                }
                return;
            }

            if (CurControl is Rallato.Controls.ProcButtons.ProcButtons)
            {
                outCmdLst = _ProcButtonsCmdLst;
                outName = "Procedure Buttons";
                outCmdLst.Clear();
                foreach (Command c in _GlobalCmdLst)
                {
                    if (c.TItm.RetCode != (long)VoiceRC.ViewProcButtons + 100)
                        outCmdLst.Add(c);
                }

                // The procedure buttons view gets the global commands minus its own, then the five
                // charting toolbar commands (1100–1104), then post-procedure commands from 2100
                // via CBObj.
                foreach (Command c in _ChartingTbarCmdLst)
                {
                    outCmdLst.Add(c);
                }

                CommandList pnCmds = m_ProcPost.GetSubVocab();
                long ThisOnly = dynamicVocabRetCode + 100;
                foreach (Command c in pnCmds)
                {

                    outCmdLst.Add(new Command(new VocabItem(ThisOnly++, c.TItm.ParentText, c.TItm.DisplayText, c.TItm.ArrRecogText), c.Show, "Voice_GenericPanelCallBack", c.TtsText, (new CBObj(m_ProcPost, c.CallBackFunc, c.UserDefObj))));
                }

                return;
            }
            // The procedure codes view gets the global and charting toolbar commands, but no
            // sub-panel commands.
            if (CurControl is Rallato.Controls.ProcCodeList.ProcCodeList)
            {
                outCmdLst = _ProcCodesCmdLst;
                outName = "Procedure Codes";
                outCmdLst.Clear();
                foreach (Command c in _GlobalCmdLst)
                {
                    if (c.TItm.RetCode != (long)VoiceRC.ViewProcCodes + 100)
                        outCmdLst.Add(c);
                }

                foreach (Command c in _ChartingTbarCmdLst)
                {
                    outCmdLst.Add(c);
                }
                return;
            }

            // Any other pane gets the full global list, so View Main Chart is offered as a way
            // back.
            if (CurControl != null)
            {
                outCmdLst = _GlobalCmdLst;
                outName = "Chart";
                return;
            }

            // Up to here, all the selected views have defined their own voice support.

            // ELSE, THE MAIN CHART VIEW HAS BEEN SELECTED
            //
            // Main Chart View

            outName = "Teeth";
            // Main chart view, reached with CurControl null. The fixed _MainCmdLst is reused and
            // only its Show flags change here.
            outCmdLst = _MainCmdLst;

            // Primary-tooth commands are offered only when the patient's dentition has primary
            // teeth; no patient counts as none.
            bool bHasPrimaryTeeth = (_ViewForm.m_selectedPatient != null) && _ViewForm.m_selectedPatient.Progress.Dentition.HasPrimaryTeeth();
            if (bDoInternational)
            {
                bool bDigit = false;
                // Example: with digit recognition on and a patient who has primary teeth, the four
                // Digit commands show and the four plain ones hide. With no primary teeth, only
                // the two permanent Digit commands remain.
                if (Rallato.Shared.Nondb.VoiceDynLoad.UsingToothDigitRecognition())
                    bDigit = true;

                _MainCmdLst[eSelectTooth_International].Show = !bDigit;
                _MainCmdLst[eSelectTooth_InternationalPrimary].Show = !bDigit & bHasPrimaryTeeth;
                _MainCmdLst[eSelectTooth_InternationalDigit].Show = bDigit;
                _MainCmdLst[eSelectTooth_InternationalPrimaryDigit].Show = bDigit & bHasPrimaryTeeth;

                _MainCmdLst[eSelectTeethRange_International].Show = !bDigit;
                _MainCmdLst[eSelectTeethRange_InternationalPrimary].Show = !bDigit & bHasPrimaryTeeth;
                _MainCmdLst[eSelectTeethRange_InternationalDigit].Show = bDigit;
                _MainCmdLst[eSelectTeethRange_InternationalPrimaryDigit].Show = bDigit & bHasPrimaryTeeth;
            }
            else
            {
                // Lettered A–T commands show only when the patient has primary teeth; the numbered
                // 1–32 commands always stay visible.
                _MainCmdLst[eSelect_A_T].Show = bHasPrimaryTeeth;
                _MainCmdLst[eSelectRange_A_T].Show = bHasPrimaryTeeth;
            }
        }

        /// <summary>
        /// Provider control codes: 3 resends the current vocabulary (3 is also the code SendVocab
        /// passes), and 7 asks the provider to activate the chart window. Other codes are ignored.
        /// </summary>
        public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
        {
            switch (RetCode)
            {
                case 3:
                    SendVocab(this, null);
                    break;
                case 7:
                    _voiceSender.ActivateWindow(_ViewForm.Handle);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Speaks the recognized text, then closes the form only if the user confirms Yes in the
        /// message box.
        /// </summary>
        public bool Voice_ExitChart(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            if (RallatoMessageBox.Show("Are you sure you want to close the Pelnero Chart Module?",
                Resources.PelneroDentalSystems, System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                _ViewForm.Close();
            }
            return false;
        }

        /// <summary>
        /// Speaks a fixed phrase before opening patient selection through the toolbar item.
        /// </summary>
        public bool Voice_SelectPatient(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak("Select Patient");
            _ViewForm.DoToolbarButton("SelectPatMenuItem", ChartForm.CalledContext.Voice);
            return false;
        }
        /// <summary>
        /// Clears the patient first and speaks only afterwards.
        /// </summary>
        public bool Voice_ClearPatient(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ClearPatMenuItem", ChartForm.CalledContext.Voice);
            _voiceSender.Voice.Speak("Patient has been cleared");
            return false;
        }

        /// <summary>
        /// Opens the more-information view without spoken feedback.
        /// </summary>
        public bool Voice_MoreInfo(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("SwitchToMoreInformation", ChartForm.CalledContext.Voice);
            return false;
        }
        
        public bool Voice_SelectProvider(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            _ViewForm.DoToolbarButton("ChangeProvMenuItem", ChartForm.CalledContext.Voice);
            return false;
        }
        public bool Voice_PrintPatientChart(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            _ViewForm.DoToolbarButton("PrintProgNotesWithChartMenuItem", ChartForm.CalledContext.Voice);
            return false;
        }

        /// <summary>
        /// Toggles one tooth in the control's selection. If the position is already selected it is
        /// removed ("Tooth 5 Unselected"); otherwise it is added ("Tooth 5 Selected"). The whole
        /// array is written back at the end, and the spoken text is returned.
        /// </summary>
        private string SelectMultiTooth(string szVoiceTooth, short nVoiceTooth)
        {
            ArrayList arList = new ArrayList(_ViewForm.m_teeth2dControl.SelectedToothPositions);

            string szRetSpeak = "Tooth " + szVoiceTooth + " ";
            bool bFound = false;
            foreach (short nTooth in arList)
            {
                if (nTooth == nVoiceTooth)
                {
                    // The value is cast to EToothPosition so Remove finds the equal boxed element
                    // stored in the list.
                    arList.Remove((Common.Mouth.EToothPosition)nTooth);
                    szRetSpeak += "Unselected";
                    bFound = true;
                    break;
                }
            }
            if (bFound == false)
            {
                if (bSingleTooth)
                {
                    arList.Clear();
                }
                arList.Add((Common.Mouth.EToothPosition)nVoiceTooth);
                szRetSpeak += "Selected";
            }
            // Assigns a new array; the control's selection changes only through this setter.
            _ViewForm.m_teeth2dControl.SelectedToothPositions = (Common.Mouth.EToothPosition[])arList.ToArray(typeof(Common.Mouth.EToothPosition));
            return szRetSpeak;
        }
        /// <summary>
        /// Adds every position from the lower to the higher tooth to the current selection. When a
        /// primary tooth was spoken, positions with a dash in Alphabet are skipped.
        /// </summary>
        private void SelectMultiTeeth(bool bPrimaryToothSpoken, short nFirstTooth, short nLastTooth)
        {
            if (nFirstTooth > nLastTooth)
            {   // Swap if needed
                short nSwap = nFirstTooth;
                nFirstTooth = nLastTooth;
                nLastTooth = nSwap;
            }

            ArrayList arList = new ArrayList(_ViewForm.m_teeth2dControl.SelectedToothPositions);
            for (short ii = nFirstTooth; ii <= nLastTooth; ii++)
            {
                // Example: A through J (positions 4–13) adds all ten, while J through K (13–20)
                // adds only 13 and 20, because positions 14–19 hold dashes.
                if (!bPrimaryToothSpoken || (Alphabet[ii - 1] != '-'))
                {
                    arList.Add((Common.Mouth.EToothPosition)ii);
                }
            }
            _ViewForm.m_teeth2dControl.SelectedToothPositions = (Common.Mouth.EToothPosition[])arList.ToArray(typeof(Common.Mouth.EToothPosition));
        }
        /// <summary>
        /// Expects RecogTxt to start with "Select " (7 characters). A letter maps through Alphabet:
        /// "Select C" finds 'C' at index 5, giving position 6. A character not in Alphabet gives 0,
        /// and the text is parsed as a number instead: "Select 12" gives 12.
        /// </summary>
        public bool Voice_SelectMultiTooth(Command vri, string Context, string RecogTxt)
        {
            string szVoiceTooth = RecogTxt.Substring("Select ".Length);
            short nVoiceTooth = (short)(Alphabet.IndexOf(szVoiceTooth[0]) + 1);
            if (0 == nVoiceTooth)
            {
                nVoiceTooth = Convert.ToInt16(RecogTxt.Substring("Select ".Length));
            }

            string szRetSpeak = SelectMultiTooth(szVoiceTooth, nVoiceTooth);

            _voiceSender.Voice.Speak(szRetSpeak);
            return false;
        }
        /// <summary>
        /// Expects at least five space-separated tokens, "Select Teeth X Through Y"; fewer throws.
        /// Example: "Select Teeth T Through K" gives 29 and 20, which SelectMultiTeeth swaps to add
        /// positions 20–29.
        /// </summary>
        public bool Voice_SelectMultiTeeth(Command vri, string Context, string RecogTxt)
        {
            // Select_Teeth "Select Teeth " (Alphabet range) " = " (Alphabet range) ;
            string[] Strings = RecogTxt.Split(' ');
            if (Strings.Length < 5)
            {
                throw new Exception("Invalid length for 'Select Teeth <1-32> Through <1-32>'");
            }
            short nFirstTooth = (short)(Alphabet.IndexOf(Strings[2][0]) + 1);
            // Only the first tooth decides whether the range counts as primary; the last tooth is
            // converted the same way but does not change the flag.
            bool bPrimaryToothSpoken = true;
            if (0 == nFirstTooth)
            {   // The char was not found, so it must be a number
                bPrimaryToothSpoken = false;
                nFirstTooth = Convert.ToInt16(Strings[2]);
            }
            short nLastTooth = (short)(Alphabet.IndexOf(Strings[4][0]) + 1);
            if (0 == nLastTooth)
            {   // The char was not found, so it must be a number
                nLastTooth = Convert.ToInt16(Strings[4]);
            }

            SelectMultiTeeth(bPrimaryToothSpoken, nFirstTooth, nLastTooth);
            _voiceSender.Voice.Speak(RecogTxt);

            return false;
        }

        /// <summary>
        /// Three characters per slot. Slots 0–31 hold permanent teeth in position order; slots
        /// 32–63 hold primary teeth, with "--" where no primary tooth exists. A match at index 3k
        /// gives IndexOf + 1 = 3k + 1; dividing by 3 gives k, modulo 32 folds primary slots onto
        /// 0–31, and + 1 gives position 1–32.
        /// </summary>
        private const string InternationalTooth = "18 17 16 15 14 13 12 11 21 22 23 24 25 26 27 28 38 37 36 35 34 33 32 31 41 42 43 44 45 46 47 48 -- -- -- 55 54 53 52 51 61 62 63 64 65 -- -- -- -- -- -- 75 74 73 72 71 81 82 83 84 85 -- -- -- ";
        /// <summary>
        /// Example: "Select 1 1" gives "11" at index 21, so 22 / 3 = 7 → position 8. "Select 55"
        /// gives index 105, so 106 / 3 = 35, % 32 = 3 → position 4, the same position as 'A' in
        /// Alphabet. A number not in the table throws.
        /// </summary>
        public bool Voice_SelectToothInternational(Command vri, string Context, string RecogText)
        {
            string szVoiceTooth = RecogText.Substring("Select ".Length);
            string szFindTooth = szVoiceTooth.Replace(" ", "");
            short nVoiceTooth = (short)(InternationalTooth.IndexOf(szFindTooth) + 1);
            if (0 == nVoiceTooth)
            {
                throw new Exception("Invalid Tooth 'Select <11~48>' or 'Select <51~85>' with \"" + RecogText + "\"");
            }
            // Convert it into EToothPosition.[1 to 32]
            nVoiceTooth = (short)(((nVoiceTooth / 3) % 32) + 1);

            string szRetSpeak = SelectMultiTooth(szFindTooth, nVoiceTooth);

            // The table lookup and SelectMultiTooth use the joined digits; the spoken reply puts
            // back the form the user said, for example "Tooth 1 1 Selected".
            _voiceSender.Voice.Speak(szRetSpeak.Replace(szFindTooth, szVoiceTooth));
            return false;
        }
        /// <summary>
        /// Accepts exactly 5 tokens for two-digit numbers or 7 for digit-by-digit numbers; any
        /// other count throws. In the 7-token form, "Select Teeth 1 1 Through 2 8" is joined into
        /// "11" and "28".
        /// </summary>
        public bool Voice_SelectTeethRangeInternational(Command vri, string Context, string RecogText)
        {
            // Select_Teeth "select teeth <11~81> through <11~81>
            // 0         1     2     3       4
            // 0         1     2  3  4  5   6  7
            string[] Strings = RecogText.Split(' ');
            if ((Strings.Length != 5) && (Strings.Length != 7))
            {
                throw new Exception("Invalid string length for 'Select Teeth <11-48> Through <11-48>' or " +
                                        "'Select Teeth <51-85> Through <51-85>'");
            }
            string szFirstTooth = Strings[2];
            string szLastTooth = Strings[4];
            if (Strings.Length == 7)
            {
                szFirstTooth = Strings[2] + Strings[3];
                szLastTooth = Strings[5] + Strings[6];
            }
            bool bPrimaryToothSpoken = true;
            short nFirstTooth = (short)(InternationalTooth.IndexOf(szFirstTooth) + 1);
            if (0 == nFirstTooth)
            {
                throw new Exception("Invalid First Tooth Number String of \"" + szFirstTooth + "\"");
            }
            // A first-tooth match below 96, the 32 permanent slots times 3, means a permanent
            // tooth. For example "48" gives 94 and "55" gives 106.
            if (nFirstTooth < 32 * 3)
            {   // Its not a primary tooth
                bPrimaryToothSpoken = false;
            }
            nFirstTooth = (short)(((nFirstTooth / 3) % 32) + 1);
            short nLastTooth = (short)(InternationalTooth.IndexOf(szLastTooth) + 1);
            if (0 == nLastTooth)
            {
                throw new Exception("Invalid Last Tooth Number String of \"" + szLastTooth + "\"");
            }
            nLastTooth = (short)(((nLastTooth / 3) % 32) + 1);

            SelectMultiTeeth(bPrimaryToothSpoken, nFirstTooth, nLastTooth);
            // Speaks back the whole recognized phrase in lower case.
            _voiceSender.Voice.Speak(RecogText.ToLower());

            return false;
        }

        /// <summary>
        /// Clears the selection by assigning an empty array.
        /// </summary>
        public bool Voice_UnselectAllTeeth(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.m_teeth2dControl.SelectedToothPositions = new Common.Mouth.EToothPosition[0];
            return true;
        }

        /// <summary>
        /// Switches to the main chart by making the teeth control the form's active control.
        /// </summary>
        public bool Voice_ViewMainChart(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.ActiveControl = _ViewForm.m_teeth2dControl as System.Windows.Forms.UserControl;
            return true;
        }
        /// <summary>
        /// Each view and zoom handler presses the matching toolbar item with CalledContext.Voice
        /// and returns true, without speaking.
        /// </summary>
        public bool Voice_ViewPerio(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("PerioMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewClinicalNotes(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewClinNotesWindowMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewProgressNotes(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewProgNotesWindowMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewImage(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewImageWindowMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewProcButtons(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewProcBtnsWindowMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewProcCodes(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewProcCodesWindowMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        /// <summary>
        /// Zoom handlers; the named and numbered quadrant commands for one quadrant reach the same
        /// handler.
        /// </summary>
        public bool Voice_ViewFullMouth(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ZoomAllMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewUpperLeftQuadrant(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ULQuadZoomMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewLowerLeftQuadrant(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("LLQuadZoomMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewUpperRightQuadrant(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("URQuadZoomMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewLowerRightQuadrant(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("LRQuadZoomMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }

        public bool Voice_ViewUpperArch(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("UpperArchZoomMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewLowerArch(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("LowerArchZoomMenuItem", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewLeftSideOfMouth(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewGraphicChartLeftZoom", ChartForm.CalledContext.Voice);
            return true;
        }
        public bool Voice_ViewRightSideOfMouth(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.DoToolbarButton("ViewGraphicChartRightZoom", ChartForm.CalledContext.Voice);
            return true;
        }

        /// <summary>
        /// DoToolbarButton's return reports the new toggle state: 0 is spoken as "Auto-State Off"
        /// and any other value as "Auto-State On".
        /// </summary>
        public bool Voice_ChartingAutoState(Command vri, string Context, string RecogTxt)
        {
            int IsOn = _ViewForm.DoToolbarButton("AutoStateButton", ChartForm.CalledContext.Voice);
            string szTheCmd = " On";
            if (IsOn == 0) szTheCmd = " Off";
            _voiceSender.Voice.Speak(RecogTxt + szTheCmd);
            return false;
        }
        /// <summary>
        /// The remaining charting-state handlers speak the recognized text before pressing their
        /// state button.
        /// </summary>
        public bool Voice_ChartingExistingOther(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            _ViewForm.DoToolbarButton("ExistingOtherStateButton", ChartForm.CalledContext.Voice);
            return false;
        }
        public bool Voice_ChartingExisting(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            _ViewForm.DoToolbarButton("ExistingStateButton", ChartForm.CalledContext.Voice);
            return false;
        }
        public bool Voice_ChartingTreatmentPlan(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            _ViewForm.DoToolbarButton("TreatmentPlanStateButton", ChartForm.CalledContext.Voice);
            return false;
        }
        public bool Voice_ChartingCompleted(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(RecogTxt);
            _ViewForm.DoToolbarButton("CompletedStateButton", ChartForm.CalledContext.Voice);
            return false;
        }

        
        /// <summary>
        /// Returns false without calling anything unless the command's user object is a string.
        /// That string must name a public instance method declared directly on the target's type,
        /// which is invoked with the command, context and text; its result must be a bool.
        /// Exceptions from the call are rethrown.
        /// </summary>
        private bool CallSubVocab(object TargetToCall, Command vri, string Context, string RecogTxt)
        {
            if ((vri.UserDefObj == null) || !(vri.UserDefObj is System.String))
                return false;

            bool ret;
            try
            {
                ret = (bool)(TargetToCall.GetType().InvokeMember(
                    (vri.UserDefObj as string),
                    System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    TargetToCall,
                    new object[] { vri, Context, RecogTxt }));
            }
            catch (System.Exception e)
            {
                throw (e);
            }
            return ret;
        }
        /// <summary>
        /// Clinical notes commands were built with their handler name as the user object, so
        /// CallSubVocab can find that method on the control's voice object.
        /// </summary>
        public bool Voice_ClinicalNotesControlGeneric(Command vri, string Context, string RecogTxt)
        {
            return CallSubVocab(_ViewForm.clinicalNotesControl1.cncVoice, vri, Context, RecogTxt);
        }
        /// <summary>
        /// The template comes from the user object set when the clinical notes vocabulary was
        /// built. It is appended by its description; success speaks the display text plus ", Done"
        /// and failure speaks "Error finding, " with the recognized text.
        /// </summary>
        public bool Voice_ClinicalNotesTemplateGenericScreens(Command vri, string Context, string RecogTxt)
        {
            Rallato.POAssist.CNSupport.CNTemplate rhTemplate = null;
            if (vri.UserDefObj is Rallato.POAssist.CNSupport.CNTemplate)
                rhTemplate = vri.UserDefObj as Rallato.POAssist.CNSupport.CNTemplate;

            bool bSuccess = _ViewForm.clinicalNotesControl1.AppendendTemplateByDiscription(rhTemplate.Description, Rallato.Controls.ClinicalNotes.CalledContext.Voice);
            string szTTS = vri.TItm.DisplayText + ", Done";
            if (!bSuccess)
            {
                szTTS = "Error finding, " + RecogTxt;
            }

            _voiceSender.Voice.Speak(szTTS);
            return false;
        }

        /// <summary>
        /// Returns false unless the user object is a CBObj. The named method is then invoked by
        /// reflection on cbLocation, with the same binding rules as CallSubVocab, and its bool
        /// result is returned.
        /// </summary>
        public bool Voice_GenericPanelCallBack(Command vri, string Context, string RecogTxt)
        {
            if (!(vri.UserDefObj is CBObj))
                return false;

            CBObj cbHandler = vri.UserDefObj as CBObj;
            bool ret;
            try
            {
                Type t = cbHandler.cbLocation.GetType();
                // A fresh Command carries the sub-panel's own handler name and user object in
                // place of the wrapper, so the panel's handler sees the command as it built it.
                Command ANewCmd = new Command(vri.TItm, vri.Show, cbHandler.cbFunction, vri.TtsText, cbHandler.cbBaseObj);
                ret = (bool)(t.InvokeMember(
                    cbHandler.cbFunction,
                    System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    cbHandler.cbLocation,
                    new object[] { ANewCmd, Context, RecogTxt }));
            }
            catch (System.Exception e)
            {
                throw (e);
            }
            return ret;
        }


        /// <summary>
        /// The patient decides between the no-patient list and the views, and which primary-tooth
        /// commands show, so any patient change resends the vocabulary.
        /// </summary>
        internal void OnPatientInfoChanged(object sender, Rallato.POAssist.POAEventArgs e)
        {
            SendVocab(sender, null);
        }


        /// <summary>
        /// Rebuilds the current list and sends it with code 3. The context name with spaces removed
        /// is also passed, for example "No Patient Selected" becomes "NoPatientSelected".
        /// </summary>
        public void SendVocab(object sender, EventArgs e)
        {
            string szContext;
            CommandList CurCmdLst;
            SetCurVocab(out CurCmdLst, out szContext);
            _voiceSender.Voice.SendCommand(
                szContext, this,
                szContext.Replace(" ", ""), 3L, CurCmdLst);
        }
        /// <summary>
        /// Same list and context as SendVocab, sent with code 8 instead of 3.
        /// </summary>
        public void UnloadVocab(object sender, EventArgs e)
        {
            string szContext;
            CommandList CurCmdLst;
            SetCurVocab(out CurCmdLst, out szContext);
            _voiceSender.Voice.SendCommand(
                szContext, this,
                szContext.Replace(" ", ""), 8L, CurCmdLst);
        }

        /// <summary>
        /// If the form's active control is still the pane's control, the current vocabulary is
        /// unloaded. Otherwise CurControl is cleared and the vocabulary resent, which gives the
        /// main chart list when a patient is present.
        /// </summary>
        public void DockManager_PaneDeactivate(object sender, ControlPaneEventArgs e)
        {
            if (_ViewForm.ActiveControl == e.Pane.Control)
            {
                UnloadVocab(null, null);
            }
            else
            {
                CurControl = null;
                SendVocab(null, null);
            }
        }
        /// <summary>
        /// Records the newly active pane's control before sending, since SetCurVocab picks the list
        /// from CurControl.
        /// </summary>
        public void DockManager_PaneActivate(object sender, ControlPaneEventArgs e)
        {
            CurControl = e.Pane.Control;
            SendVocab(null, null);
        }
    }
}
