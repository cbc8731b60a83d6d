/*
 * A Windows Forms user control that lists patient education topics in an Infragistics explorer bar
 * and drives topic actions from a toolbar. The explorer bar has one group per category and a last
 * group, keyed "100", for uncategorized topics. buildPresentationList rebuilds every group from
 * the database, makes the first topic it can the active one and stores its id in TopicID, which
 * the Edit, Delete and Add-to-case actions then use. ControlFlavor picks the mode: EFile loads the
 * list on Load and raises the control's own events, while TxPlanner fills the list only when
 * CurrentCase has a positive id and opens the presenter window directly for Show Selected Topic.
 * The topic buttons are switched on and off as items are clicked and groups are collapsed or
 * expanded.
 */
namespace Rallato.Controls.Presenter
{
  using Rallato.POAssist;
  using Rallato.POAssist.Progress.TxCases;
  using Rallato.PORep.PatientEd;
  using Rallato.Shared.Nondb;
  using Infragistics.Win.UltraWinExplorerBar;
  using Infragistics.Win.UltraWinToolbars;
  using System;
  using System.ComponentModel;
  using System.IO;
  using System.Reflection;
  using System.Resources;
  using System.Windows.Forms;



  /// <summary>
  /// Picks between the two modes that SetControlFlavor, patientedu_Load and ToolbarManagerClick
  /// check; EFile is the default value of the backing field.
  /// </summary>
  public enum EControlFlavor
  {
    EFile = 0,
    TxPlanner = 1
  }

  public class patientedu : UserControl
  {
    /// <summary>
    /// Raised on item double-click only when a handler is attached, by Show Selected Topic in EFile
    /// mode, and by ExecuteItemDoubleClickEvent, carrying the topic's file path, item text, group
    /// text and item index.
    /// </summary>
    public event ItemDoubleClicked ItemDoubleClickedEvent;

    /// <summary>
    /// Raised by Delete Topic in EFile mode, before the topic record itself is deleted, with the
    /// same pe_args fields except PatEdFolder.
    /// </summary>
    public event RemoveItem removeItemEvent;

    /// <summary>
    /// The setter only stores the value; SetControlFlavor must be used if the menus and list should
    /// follow the change.
    /// </summary>
    [Description("This determines what will happen when the xxx or yyy button is pressed")]
    public EControlFlavor ControlFlavor
    {
      get
      {
        return _flavor;
      }
      set
      {
        if (_flavor != value)
        {
          _flavor = value;
        }
      }
    }


    /// <summary>
    /// Built on first use and cached in m_PatEdFolder, creating the directory if it is missing.
    /// When creation fails with an access or IO error it shows a message and returns an empty
    /// string, but the cached path is already set, so the next call skips the check and returns the
    /// path.
    /// </summary>
    private string PatientEducationFolder
    {
      get
      {
        if (m_PatEdFolder == null)
        {
          // Plain concatenation: a database path of "C:\data\" gives "C:\data\pated\".
          m_PatEdFolder = RegFuncs.GetDatabasePath() + "pated\\";
          if (!Directory.Exists(m_PatEdFolder))
          {
            try
            {
              Directory.CreateDirectory(m_PatEdFolder);
            }
            catch (UnauthorizedAccessException err)
            {
              Console.WriteLine("Error" + err.Message);
              MessageBox.Show("Not authorized to create the directory " + m_PatEdFolder + ".", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return string.Empty;
            }
            catch (IOException err)
            {
              Console.WriteLine("Error" + err.Message);
              MessageBox.Show(err.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return string.Empty;
            }
            catch
            {
              // Any other exception is only written to the console, and the getter goes on to
              // return the path.
              Console.WriteLine("Something bad and unexpected happened in PatientEducationFolder");
            }
          }
        }

        return m_PatEdFolder;
      }
    }

    /// <summary>
    /// The list that AddToCasePresenter appends to; its Count gives each new item's
    /// VisiblePosition. It must be set before that action runs, because the append goes through the
    /// field directly.
    /// </summary>
    public PlayerItemArray PlayerItems
    {
      get
      {
        return m_PlayerItemArray;
      }
      set
      {
        if (m_PlayerItemArray != value)
        {
          m_PlayerItemArray = value;
        }
      }
    }

    /// <summary>
    /// The stored patient is read only when Show Selected Topic builds the presenter command line
    /// in TxPlanner mode.
    /// </summary>
    public void SetSelectedPatient(Patient inPatient)
    {
      m_selectedPatient = inPatient;
    }

    /// <summary>
    /// In TxPlanner mode a case with a CaseId above zero is what allows the list to be built; its
    /// id also ends the presenter command line.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TxCase CurrentCase
    {
      get
      {
        return m_case;
      }
      set
      {
        if (m_case != value)
        {
          m_case = value;
        }
      }
    }

    /// <summary>
    /// Id of the selected topic, -1 before any selection. Edit and Delete Topic act on this value
    /// rather than on the explorer bar's active item, so it has to be kept in step by the click
    /// handlers, buildPresentationList and SetTopicID.
    /// </summary>
    public int TopicID
    {
      get
      {
        return m_topicId;
      }
      set
      {
        m_topicId = value;
      }
    }

    /// <summary>
    /// In EFile mode this only stores the flavor. In TxPlanner mode it either fills the list and
    /// enables the menus, or clears the list and disables them, depending on CurrentCase.
    /// </summary>
    public void SetControlFlavor(EControlFlavor flavor)
    {
      ControlFlavor = flavor;
      if (ControlFlavor == EControlFlavor.TxPlanner)
      {
        if (CurrentCase != null && CurrentCase.CaseId > 0)
        {
          ActivateMenuAndBuildList();
        }
        else
        {
          DeActivateMenuAndClearList();
        }
      }
    }

    /// <summary>
    /// Contructor
    /// </summary>
    public patientedu()
    {
      /* This call is required by the Windows.Forms Designer. */
      this.InitializeComponent();

      // The images come from the resource named for PresenterCaseOutline in this assembly;
      // m_Images is later indexed by position 6 for picture topics.
      ResourceManager rm = new ResourceManager("Rallato.Controls.Presenter.PresenterCaseOutline", Assembly.GetExecutingAssembly());

      m_Images.Load(rm);
    }


    /// <summary>
    /// ActivateMenuAndBuildList
    /// </summary>
    public void ActivateMenuAndBuildList()
    {
      this.ultraToolbarsManager1.Tools["New Topic"].SharedProps.Enabled = true;
      this.ultraToolbarsManager1.Tools["ExpandAll"].SharedProps.Enabled = true;
      this.ultraToolbarsManager1.Tools["CollapseAll"].SharedProps.Enabled = true;

      // The list is rebuilt before SetTopicID, so that TopicID is read from the item the rebuild
      // made active.
      this.buildPresentationList("");

      SetTopicID();

      if (TopicID > 0)
      {
        EnableMenuItems(true);
      }
    }


    /// <summary>
    /// DeActivateMenuAndClearList
    /// </summary>
    public void DeActivateMenuAndClearList()
    {
      // ExpandAll and CollapseAll are left as they are, unlike the topic buttons.
      this.ultraToolbarsManager1.Tools["New Topic"].SharedProps.Enabled = false;
      ClearPresentationList();
      this.EnableMenuItems(false);
    }

    /// <summary>
    /// CaseSelectedInTreatmentPlanner
    /// </summary>
    public void CaseSelectedInTreatmentPlanner()
    {
      // Unlike ActivateMenuAndBuildList, this does not touch ExpandAll or CollapseAll and does not
      // re-read TopicID.
      this.ultraToolbarsManager1.Tools["New Topic"].SharedProps.Enabled = true;
      this.buildPresentationList("");
    }

    /// <summary>
    /// Clears all groups and adds one group per category, sorted and keyed by the category DefId as
    /// a string, each holding its sorted topics keyed by TopicId as a string. Those keys are what
    /// later Load calls and Items[...] lookups rely on. The first topic that can be made active
    /// sets TopicID and enables the topic buttons.
    /// </summary>
    internal void buildPresentationList(string filetypes)
    {
      Rallato.Persist.EntityCollection<PETopicRecord> patEdTopics;

      Rallato.Persist.EntityCollection<DefPatEdCatRecord> tmpDefPatEdCats = Rallato.Persist.EntityCollection<DefPatEdCatRecord>.LoadAll();
      this.patEduExplore.Groups.Clear();
      int index = 0;
      tmpDefPatEdCats.Sort();

      foreach (DefPatEdCatRecord defPatEdCat in tmpDefPatEdCats)
      {
        this.patEduExplore.Groups.Add(defPatEdCat.DefId.ToString(),
        defPatEdCat.Description);

        patEdTopics = PETopicRecord.LoadByCategory(defPatEdCat.DefId);
        if (patEdTopics.Count > 0)
        {
          patEdTopics.Sort();
          foreach (PETopicRecord petr in patEdTopics)
          {
            // Every topic gets an item; only those with a multimedia file name are checked for a picture.
            if (petr.MultimediaFileName != null)
            {
              string Extension = Path.GetExtension(petr.MultimediaFileName);

              // The match ignores case because of ToUpper, so "scan.Png" gives ".PNG" and gets
              // image 6, while "intro.avi" keeps the explorer bar's default item image.
              if (Extension.ToUpper().CompareTo(".JPG") == 0 ||
                Extension.ToUpper().CompareTo(".BMP") == 0 ||
                Extension.ToUpper().CompareTo(".PNG") == 0 ||
                Extension.ToUpper().CompareTo(".GIF") == 0)
              {
                this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Items.Add(petr.TopicId.ToString(), petr.Title).Settings.AppearancesSmall.Appearance.Image = this.m_Images[6];
              }
              else
              {
                this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Items.Add(petr.TopicId.ToString(), petr.Title);
              }
            }
            else
            {
              this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Items.Add(petr.TopicId.ToString(), petr.Title);
            }

            // index stays 0 until a topic has been made active, so only the first topic in the
            // list is selected; if activating it throws, the next topic is tried instead.
            if (index == 0)
            {
              TopicID = petr.TopicId;

              try
              {
                this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Active = true;
                this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Items[petr.TopicId.ToString()].Active = true;
                this.patEduExplore.ActiveItem = this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Items[petr.TopicId.ToString()];
                index++;
              }
              catch
              {
              }

              if (TopicID > 0)
              {
                this.EnableMenuItems(true);
              }
            }

            // Every item is shown in button style, whatever branch added it.
            this.patEduExplore.Groups[defPatEdCat.DefId.ToString()].Items[petr.TopicId.ToString()].Settings.Style = ItemStyle.Button;


          }
        }
      }


      // The uncategorized group is always added, even when empty, and its topics are not sorted.
      this.patEduExplore.Groups.Add("100", "Uncategorized");
      Rallato.Persist.EntityCollection<PETopicRecord> pessedPatEdTopics = PETopicRecord.LoadByCategory(100);

      if (pessedPatEdTopics.Count > 0)
      {
        foreach (PETopicRecord petr in pessedPatEdTopics)
        {
          this.patEduExplore.Groups["100"].Items.Add(petr.TopicId.ToString(), petr.Title);

          if (index == 0)
          {
            TopicID = petr.TopicId;

            try
            {
              this.patEduExplore.Groups["100"].Active = true;
              this.patEduExplore.Groups["100"].Items[petr.TopicId.ToString()].Active = true;
              this.patEduExplore.ActiveItem = this.patEduExplore.Groups["100"].Items[petr.TopicId.ToString()];
            }
            catch
            {
            }

            if (TopicID > 0)
            {
              this.EnableMenuItems(true);
            }
          }

          // Here index grows for every uncategorized topic, whether or not activating it
          // succeeded.
          index++;
        }
      }

      // index is still 0 only when no category topic was activated and the uncategorized group is
      // empty, so nothing is selectable.
      if (index == 0)
      {
        this.EnableMenuItems(false);
      }
    }

    public void invalidatePresentationList()
    {
      patEduExplore.EndUpdate(true);
    }

    public void EnableAddMenuItem(bool enable)
    {
      this.ultraToolbarsManager1.Tools["AddToCasePresenter"].SharedProps.Enabled = enable;
    }

    public void ClearPresentationList()
    {
      this.patEduExplore.Groups.Clear();
    }

    /// <summary>
    /// The four tools that act on a single selected topic.
    /// </summary>
    private void EnableMenuItems(bool enable)
    {
      this.ultraToolbarsManager1.Tools["Edit Topic"].SharedProps.Enabled = enable;
      this.ultraToolbarsManager1.Tools["Delete Topic"].SharedProps.Enabled = enable;
      this.ultraToolbarsManager1.Tools["AddToCasePresenter"].SharedProps.Enabled = enable;
      this.ultraToolbarsManager1.Tools["ShowSelectedTopic"].SharedProps.Enabled = enable;
    }

    public void EnableExpandCollapseMenuItems(bool enable)
    {
      this.ultraToolbarsManager1.Tools["ExpandAll"].SharedProps.Enabled = enable;
      this.ultraToolbarsManager1.Tools["CollapseAll"].SharedProps.Enabled = enable;
    }

    /// <summary>
    /// A group header click is not a topic selection, so the topic buttons are switched off until
    /// an item is clicked.
    /// </summary>
    private void patEduExplore_GroupClick(object sender, GroupEventArgs e)
    {
      this.EnableMenuItems(false);
    }

    /// <summary>
    /// Loads the record by the item key and takes TopicID from it. This handler only ever enables
    /// the buttons, and only when the id is positive.
    /// </summary>
    private void patEduExplore_ItemClick(object sender, ItemEventArgs e)
    {
      this.patEduExplore.ActiveItem = e.Item;
      PETopicRecord petr = new PETopicRecord();
      petr.Load<PETopicRecord>(this.patEduExplore.ActiveItem.Key);

      TopicID = petr.TopicId;
      if (TopicID > 0)
      {
        this.EnableMenuItems(true);
      }
    }

    /// <summary>
    /// The URL is the folder plus the stored file name, so "C:\db\pated\" and "brush.jpg" give
    /// "C:\db\pated\brush.jpg". PatEdFolder, by contrast, is the exe-based folder set in
    /// patientedu_Load.
    /// </summary>
    private void patEduExplore_ItemDoubleClick(object sender, ItemEventArgs e)
    {
      this.patEduExplore.ActiveItem = e.Item;

      if (ItemDoubleClickedEvent != null)
      {
        pe_args args = new pe_args();

        args.PatEdFolder = patedfolder;
        PETopicRecord petr = new PETopicRecord();
        petr.Load<PETopicRecord>(this.patEduExplore.ActiveItem.Key);
        TopicID = petr.TopicId;
        args.URL = PatientEducationFolder + petr.MultimediaFileName;
        args.Name = this.patEduExplore.ActiveItem.ToString();
        args.Group = this.patEduExplore.ActiveItem.Group.ToString();
        args.Index = this.patEduExplore.ActiveItem.Index;
        ItemDoubleClickedEvent(this, args);
      }
    }


    void ToolbarManagerClick(object sender, ToolClickEventArgs e)
    {
      // Cases match the tool keys given to the buttons in InitializeComponent; a renamed key falls
      // through silently.
      switch (e.Tool.Key)
      {
        case "New Topic":
          // -1 opens the setup form for a new topic. After the modal dialog closes, the list is
          // rebuilt whatever the user chose.
          PatEdTopicSetupForm patedform = new PatEdTopicSetupForm(-1);
          patedform.ShowDialog();
          buildPresentationList(string.Empty);
          break;
        case "Edit Topic":
          PatEdTopicSetupForm patedform2 = new PatEdTopicSetupForm(TopicID);
          patedform2.ShowDialog();
          buildPresentationList(string.Empty);
          break;
        case "Delete Topic":
          if (this.patEduExplore.ActiveItem == null)
          {
            MessageBox.Show("Please select a Topic to delete.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else
          {
            if (MessageBox.Show(this, "This topic will be deleted, and all related content files will remain in the content directory.  Proceed with deleting this topic?", "Pelnero Dental Systems", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              // Link records are removed first, then the topic record. The content files are left
              // on disk, as the prompt tells the user.
              Rallato.Persist.EntityCollection<PELinkRecord> peRecords = PELinkRecord.LoadAllByTopic(TopicID);
              foreach (PELinkRecord v in peRecords)
              {
                v.Delete();
              }
              PETopicRecord petr = new PETopicRecord(TopicID);

              if (petr != null)
              {
                pe_args args = new pe_args();

                args.URL = PatientEducationFolder + petr.MultimediaFileName;
                args.Name = this.patEduExplore.ActiveItem.ToString();
                args.Group = this.patEduExplore.ActiveItem.Group.ToString();
                args.Index = this.patEduExplore.ActiveItem.Index;

                if (_flavor == EControlFlavor.EFile)
                {
                  removeItemEvent(args);
                }

                petr.Delete();
              }

              this.buildPresentationList(string.Empty);
            }
          }
          break;
        case "AddToCasePresenter":

          // Nothing is added when the active item's group is collapsed; the break leaves the
          // switch. VisiblePosition is the current count, so with three items already present the
          // new one gets 3.
          PlayerItem pitem = new PlayerItem();
          pitem.PlayerItemOrigin = EPlayerItemOrigin.PatEducation;
          if (patEduExplore.ActiveItem != null)
          {
            if (!this.patEduExplore.ActiveItem.Group.Expanded)
            {
              break;
            }

            pitem.Description = this.patEduExplore.ActiveItem.ToString();
            pitem.PlayerItemType = EPlayerItemType.IndTopic;
            // The topic id comes from the item key, while the extension below is read from the
            // record for TopicID.
            pitem.TopicID = int.Parse(this.patEduExplore.ActiveItem.Key);
            pitem.VisiblePosition = this.PlayerItems != null ? this.PlayerItems.Count : 0;

            // Path.GetExtension returns null for a null file name, so the fallback keeps ToUpper
            // from throwing.
            string extension = Path.GetExtension(new Rallato.PORep.PatientEd.PETopicRecord(TopicID).MultimediaFileName) ?? string.Empty;

            if (extension.ToUpper().CompareTo(".JPG") == 0 ||
              extension.ToUpper().CompareTo(".BMP") == 0 ||
              extension.ToUpper().CompareTo(".PNG") == 0 ||
              extension.ToUpper().CompareTo(".GIF") == 0)
            {
              // 6 marks picture files and 8 everything else, indexes into the image list of the
              // control that uses PlayerItems.
              pitem.ImageIndex = 6;
            }
            else
            {
              pitem.ImageIndex = 8;
            }

            this.m_PlayerItemArray.Add(pitem);
          }
          else
          {
            MessageBox.Show("Please select a topic from the list.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          break;
        case "ExpandAll":
          // Each group is expanded one by one, while collapsing uses the collection's CollapseAll.
          foreach (UltraExplorerBarGroup group in this.patEduExplore.Groups)
          {
            group.Expanded = true;
          }
          break;
        case "CollapseAll":
          this.patEduExplore.Groups.CollapseAll();
          break;
        case "ShowSelectedTopic":
          if (this.patEduExplore.ActiveItem != null)
          {

            pe_args args = new pe_args();
            args.PatEdFolder = patedfolder;
            PETopicRecord petr = new PETopicRecord();
            petr.Load<PETopicRecord>(this.patEduExplore.ActiveItem.Key);

            if (petr != null)
            {
              TopicID = petr.TopicId;
              // Topics with a null or blank file name get an information message instead of being
              // shown.
              if (petr.MultimediaFileName != null && petr.MultimediaFileName.Trim().Length > 0)
              {
                args.URL = PatientEducationFolder + petr.MultimediaFileName;
                args.Name = this.patEduExplore.ActiveItem.ToString();
                args.Group = this.patEduExplore.ActiveItem.Group.ToString();
                args.Index = this.patEduExplore.ActiveItem.Index;
                if (ControlFlavor == EControlFlavor.TxPlanner)
                {
                  string commandlineargs = string.Empty;
                  if (m_selectedPatient != null)
                  {
                    // With patient 42, handle 1234 and case 7, the text becomes "/ID42
                    // /CHND1234/DATE0 /CASEID7". Without a patient, only the case id digits are
                    // added.
                    commandlineargs = "/ID" + m_selectedPatient.PatientId + " /CHND" + this.Handle + "/DATE0 /CASEID";
                  }
                  if (CurrentCase != null)
                  {
                    commandlineargs += CurrentCase.CaseId;
                  }
                  PresenterMainForm.LaunchPresenterWindowWithTopicSelected(args, commandlineargs);
                }
                else
                {
                  ItemDoubleClickedEvent(this, args);
                }
              }
              else
              {
                MessageBox.Show(this, "No multimedia presentation content has been associated with this topic.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
            }
          }
          else
          {
            MessageBox.Show("Please select a topic from the list.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          break;
      }
    }

    /// <summary>
    /// Lets outside code raise the double-click event with arguments it has built itself.
    /// </summary>
    public void ExecuteItemDoubleClickEvent(pe_args info)
    {
      ItemDoubleClickedEvent(this, info);
    }

    /// <summary>
    /// Runs on GroupCollapsed and disables the topic buttons only when the collapsed group holds
    /// the active item.
    /// </summary>
    private void disableMenuItems(object sender, GroupEventArgs e)
    {
      if (this.patEduExplore.ActiveItem != null && this.patEduExplore.ActiveItem.Group.Key == e.Group.Key)
      {
        this.EnableMenuItems(false);
      }
    }

    /// <summary>
    /// Runs on GroupExpanding and re-enables the topic buttons when the group of the active item
    /// opens again and TopicID is positive. It pairs with disableMenuItems and with the Expanded
    /// check in AddToCasePresenter.
    /// </summary>
    private void enableMenuItems(object sender, CancelableGroupEventArgs e)
    {
      if (this.patEduExplore.ActiveItem != null && this.patEduExplore.ActiveItem.Group.Key == e.Group.Key)
      {
        if (TopicID > 0)
        {
          EnableMenuItems(true);
        }
      }
    }

    /// <summary>
    /// Runs when an item is dropped into a group, saving that group as the topic's category. The
    /// group key is converted to a byte, so "100" gives 100, while a key above 255 makes
    /// Convert.ToByte throw OverflowException.
    /// </summary>
    private void ChangeItemCategory(object sender, ItemDroppedEventArgs e)
    {
      if (e.Item != null)
      {
        PETopicRecord petr = new PETopicRecord();
        petr.Load<PETopicRecord>(e.Item.Key);
        petr.CategoryId = Convert.ToByte(e.Item.Group.Key);
        petr.Update();
      }
    }

    /// <summary>
    /// Re-reads TopicID from the active item. With no active item, or when loading throws, the
    /// exception is swallowed and TopicID keeps its previous value.
    /// </summary>
    public void SetTopicID()
    {
      try
      {
        if (this.patEduExplore.ActiveItem != null)
        {
          PETopicRecord petr = new Rallato.PORep.PatientEd.PETopicRecord();
          petr.Load<PETopicRecord>(this.patEduExplore.ActiveItem.Key);
          TopicID = petr.TopicId;
        }
      }
      catch
      {

      }
    }

    private Patient m_selectedPatient = new Patient();
    /// <summary>
    /// -1 means no topic is selected; the positive checks throughout treat it as nothing to act on.
    /// </summary>
    private int m_topicId = -1;
    private PlayerItemArray m_PlayerItemArray;
    /// <summary>
    /// Set in patientedu_Load and passed as PatEdFolder; it is separate from the database-based
    /// PatientEducationFolder.
    /// </summary>
    private string patedfolder;
    private RallatoImageList m_Images = new RallatoImageList();


    #region Component Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    private string m_PatEdFolder;
    private Rallato.POAssist.Progress.TxCases.TxCase m_case;
    private EControlFlavor _flavor;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxCaseSetup_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxCaseSetup_Toolbars_Dock_Area_Bottom;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxCaseSetup_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxCaseSetup_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar patEduExplore;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Topic");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Topic");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Topic");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddToCasePresenter");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowSelectedTopic");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1002 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Topic");
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1003 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Case");
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Up");
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Down");
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1004 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Case Presentation");
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CaseStatusMenu");
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1005 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Created");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1006 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printed");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1007 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreAuth (Prim)");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1008 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreAuth (Sec)");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1009 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Follow-Up Made");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1010 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fees Updated");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1011 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Referred");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1012 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Proposed");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1013 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Accepted");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1014 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rejected");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1015 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Completed");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1016 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Created");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1017 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printed");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1018 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreAuth (Prim)");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1019 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreAuth (Sec)");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1020 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fees Updated");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1021 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Case Expired");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1022 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Accepted");
      Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1023 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rejected");
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1024 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Completed");
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1025 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Proposed");
      Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Set Case Priority");
      Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1026 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Immediate");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1027 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Eventual");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1028 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Optional");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1029 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NONE");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1030 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Immediate");
      Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1031 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Eventual");
      Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1032 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Optional");
      Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1033 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NONE");
      Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Link Cases");
      Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1034 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Link Selected Cases");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1035 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Set as Recommended Case");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1036 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear Selected Link");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1037 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Link Selected Cases");
      Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1038 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Clear Selected Link");
      Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1039 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Set as Recommended Case");
      Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1040 = new Infragistics.Win.UltraWinToolbars.ButtonTool("E-mailed");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1041 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Follow-Up Made");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1042 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Referred");
      Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Case");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1043 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Topic");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CaseStatusMenu");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Set Case Priority");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Up");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Down");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1044 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1045 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Topic");
      Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1046 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Topic");
      Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1047 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddToCasePresenter");
      Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1048 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowSelectedTopic");
      Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1049 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
      Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1050 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
      Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(patientedu));
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
      this._TxCaseSetup_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._TxCaseSetup_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._TxCaseSetup_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.patEduExplore = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
      ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.patEduExplore)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraToolbarsManager1
      // 
      appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
      appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
      appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      this.ultraToolbarsManager1.Appearance = appearance1;
      this.ultraToolbarsManager1.DesignerFlags = 1;
      this.ultraToolbarsManager1.DockWithinContainer = this;
      this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
      this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
      this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
      ultraToolbar1.DockedColumn = 0;
      ultraToolbar1.DockedRow = 0;
      buttonTool10.InstanceProps.IsFirstInGroup = true;
      buttonTool14.InstanceProps.IsFirstInGroup = true;
      ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool10,
            buttonTool11,
            buttonTool14,
            buttonTool16});
      ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Text = "Case Setup";
      this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
      appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
      buttonTool1002.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
      appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
      buttonTool1002.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
      buttonTool1002.SharedPropsInternal.Caption = "New Topic";
      appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
      buttonTool1003.SharedPropsInternal.AppearancesLarge.Appearance = appearance8;
      appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
      buttonTool1003.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
      buttonTool1003.SharedPropsInternal.Caption = "Delete Topic";
      appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
      buttonTool13.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
      appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
      buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
      buttonTool13.SharedPropsInternal.Caption = "Move Up";
      appearance12.Image = ((object)(resources.GetObject("appearance12.Image")));
      buttonTool15.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
      appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
      buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
      buttonTool15.SharedPropsInternal.Caption = "Move Down";
      appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
      buttonTool1004.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
      appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
      buttonTool1004.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
      buttonTool1004.SharedPropsInternal.Caption = "Case Presentation";
      popupMenuTool2.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
      popupMenuTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
      popupMenuTool2.SharedPropsInternal.Caption = "Update Case Status";
      popupMenuTool2.SharedPropsInternal.Category = "Case Status";
      popupMenuTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      buttonTool1011.InstanceProps.IsFirstInGroup = true;
      popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1005,
            buttonTool1006,
            buttonTool1007,
            buttonTool1008,
            buttonTool1009,
            buttonTool1010,
            buttonTool1011,
            buttonTool1012,
            buttonTool1013,
            buttonTool1014,
            buttonTool1015});
      buttonTool1016.SharedPropsInternal.Caption = "Created";
      buttonTool1016.SharedPropsInternal.Category = "Case Status";
      buttonTool1017.SharedPropsInternal.Caption = "Printed";
      buttonTool1017.SharedPropsInternal.Category = "Case Status";
      buttonTool1018.SharedPropsInternal.Caption = "PreAuth (Prim)";
      buttonTool1018.SharedPropsInternal.Category = "Case Status";
      buttonTool1019.SharedPropsInternal.Caption = "PreAuth (Sec)";
      buttonTool1019.SharedPropsInternal.Category = "Case Status";
      buttonTool1020.SharedPropsInternal.Caption = "Fees Updated";
      buttonTool1020.SharedPropsInternal.Category = "Case Status";
      buttonTool1021.SharedPropsInternal.Caption = "Case Expired";
      buttonTool1021.SharedPropsInternal.Category = "Case Status";
      appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
      buttonTool1022.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
      appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
      buttonTool1022.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
      buttonTool1022.SharedPropsInternal.Caption = "Accepted";
      buttonTool1022.SharedPropsInternal.Category = "Case Status";
      appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
      buttonTool1023.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
      appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
      buttonTool1023.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
      buttonTool1023.SharedPropsInternal.Caption = "Rejected";
      buttonTool1023.SharedPropsInternal.Category = "Case Status";
      appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
      buttonTool1024.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
      appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
      buttonTool1024.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
      buttonTool1024.SharedPropsInternal.Caption = "Completed";
      buttonTool1024.SharedPropsInternal.Category = "Case Status";
      appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
      buttonTool1025.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
      appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
      buttonTool1025.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
      buttonTool1025.SharedPropsInternal.Caption = "Proposed";
      buttonTool1025.SharedPropsInternal.Category = "Case Status";
      popupMenuTool3.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
      popupMenuTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
      popupMenuTool3.SharedPropsInternal.Caption = "Set Case Priority";
      popupMenuTool3.SharedPropsInternal.Category = "Case Priority";
      popupMenuTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      buttonTool1029.InstanceProps.IsFirstInGroup = true;
      popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1026,
            buttonTool1027,
            buttonTool1028,
            buttonTool1029});
      appearance26.Image = ((object)(resources.GetObject("appearance26.Image")));
      buttonTool1030.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
      buttonTool1030.SharedPropsInternal.Caption = "Immediate";
      buttonTool1030.SharedPropsInternal.Category = "Case Priority";
      appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
      buttonTool1031.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
      buttonTool1031.SharedPropsInternal.Caption = "Eventual (Future)";
      buttonTool1031.SharedPropsInternal.Category = "Case Priority";
      appearance28.Image = ((object)(resources.GetObject("appearance28.Image")));
      buttonTool1032.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
      buttonTool1032.SharedPropsInternal.Caption = "Optional";
      buttonTool1032.SharedPropsInternal.Category = "Case Priority";
      appearance29.Image = ((object)(resources.GetObject("appearance29.Image")));
      buttonTool1033.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
      buttonTool1033.SharedPropsInternal.Caption = "NONE";
      buttonTool1033.SharedPropsInternal.Category = "Case Priority";
      popupMenuTool4.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      appearance30.Image = ((object)(resources.GetObject("appearance30.Image")));
      popupMenuTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance30;
      appearance31.Image = ((object)(resources.GetObject("appearance31.Image")));
      popupMenuTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
      popupMenuTool4.SharedPropsInternal.Caption = "Link Cases";
      popupMenuTool4.SharedPropsInternal.Category = "Link Cases";
      popupMenuTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1034,
            buttonTool1035,
            buttonTool1036});
      appearance32.Image = ((object)(resources.GetObject("appearance32.Image")));
      buttonTool1037.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
      appearance33.Image = ((object)(resources.GetObject("appearance33.Image")));
      buttonTool1037.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
      buttonTool1037.SharedPropsInternal.Caption = "Linked Cases...";
      buttonTool1037.SharedPropsInternal.Category = "Link Cases";
      appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
      buttonTool1038.SharedPropsInternal.AppearancesLarge.Appearance = appearance34;
      appearance35.Image = ((object)(resources.GetObject("appearance35.Image")));
      buttonTool1038.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
      buttonTool1038.SharedPropsInternal.Caption = "Clear Selected Link";
      buttonTool1038.SharedPropsInternal.Category = "Link Cases";
      appearance36.Image = ((object)(resources.GetObject("appearance36.Image")));
      buttonTool1039.SharedPropsInternal.AppearancesLarge.Appearance = appearance36;
      appearance37.Image = ((object)(resources.GetObject("appearance37.Image")));
      buttonTool1039.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
      buttonTool1039.SharedPropsInternal.Caption = "Set as Recommended Case";
      buttonTool1039.SharedPropsInternal.Category = "Link Cases";
      buttonTool1040.SharedPropsInternal.Caption = "E-mailed";
      buttonTool1040.SharedPropsInternal.Category = "Case Status";
      buttonTool1041.SharedPropsInternal.Caption = "Follow-Up Made";
      buttonTool1041.SharedPropsInternal.Category = "Case Status";
      appearance38.Image = ((object)(resources.GetObject("appearance38.Image")));
      buttonTool1042.SharedPropsInternal.AppearancesLarge.Appearance = appearance38;
      appearance39.Image = ((object)(resources.GetObject("appearance39.Image")));
      buttonTool1042.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
      buttonTool1042.SharedPropsInternal.Caption = "Referred";
      buttonTool1042.SharedPropsInternal.Category = "Case Status";
      popupMenuTool5.SharedPropsInternal.Caption = "Case";
      popupMenuTool5.SharedPropsInternal.Category = "Case Menu";
      popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1043,
            popupMenuTool6,
            popupMenuTool7,
            buttonTool41,
            buttonTool42});
      buttonTool1044.SharedPropsInternal.Caption = "ButtonTool1";
      appearance40.Image = ((object)(resources.GetObject("appearance40.Image")));
      buttonTool1045.SharedPropsInternal.AppearancesLarge.Appearance = appearance40;
      appearance41.Image = ((object)(resources.GetObject("appearance41.Image")));
      buttonTool1045.SharedPropsInternal.AppearancesSmall.Appearance = appearance41;
      buttonTool1045.SharedPropsInternal.Enabled = false;
      buttonTool1045.SharedPropsInternal.ToolTipText = "Edit Topic";
      appearance42.Image = ((object)(resources.GetObject("appearance42.Image")));
      buttonTool1046.SharedPropsInternal.AppearancesLarge.Appearance = appearance42;
      appearance43.Image = ((object)(resources.GetObject("appearance43.Image")));
      buttonTool1046.SharedPropsInternal.AppearancesSmall.Appearance = appearance43;
      buttonTool1046.SharedPropsInternal.Enabled = false;
      buttonTool1046.SharedPropsInternal.ToolTipText = "Delete Topic";
      appearance44.Image = ((object)(resources.GetObject("appearance44.Image")));
      buttonTool1047.SharedPropsInternal.AppearancesLarge.Appearance = appearance44;
      appearance45.Image = ((object)(resources.GetObject("appearance45.Image")));
      buttonTool1047.SharedPropsInternal.AppearancesSmall.Appearance = appearance45;
      buttonTool1047.SharedPropsInternal.Caption = "Add to Case Presentation Outline";
      buttonTool1047.SharedPropsInternal.Enabled = false;
      appearance46.Image = ((object)(resources.GetObject("appearance46.Image")));
      buttonTool1048.SharedPropsInternal.AppearancesLarge.Appearance = appearance46;
      appearance47.Image = ((object)(resources.GetObject("appearance47.Image")));
      buttonTool1048.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
      buttonTool1048.SharedPropsInternal.Caption = "Show Selected Topic";
      buttonTool1048.SharedPropsInternal.Enabled = false;
      appearance48.Image = ((object)(resources.GetObject("appearance48.Image")));
      buttonTool1049.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
      buttonTool1049.SharedPropsInternal.Caption = "Expand All";
      appearance49.Image = ((object)(resources.GetObject("appearance49.Image")));
      buttonTool1050.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
      buttonTool1050.SharedPropsInternal.Caption = "Collapse All";
      this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1002,
            buttonTool1003,
            buttonTool13,
            buttonTool15,
            buttonTool1004,
            popupMenuTool2,
            buttonTool1016,
            buttonTool1017,
            buttonTool1018,
            buttonTool1019,
            buttonTool1020,
            buttonTool1021,
            buttonTool1022,
            buttonTool1023,
            buttonTool1024,
            buttonTool1025,
            popupMenuTool3,
            buttonTool1030,
            buttonTool1031,
            buttonTool1032,
            buttonTool1033,
            popupMenuTool4,
            buttonTool1037,
            buttonTool1038,
            buttonTool1039,
            buttonTool1040,
            buttonTool1041,
            buttonTool1042,
            popupMenuTool5,
            buttonTool1044,
            buttonTool1045,
            buttonTool1046,
            buttonTool1047,
            buttonTool1048,
            buttonTool1049,
            buttonTool1050});
      this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarManagerClick);
      // 
      // _TxCaseSetup_Toolbars_Dock_Area_Top
      // 
      this._TxCaseSetup_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._TxCaseSetup_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
      this._TxCaseSetup_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._TxCaseSetup_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._TxCaseSetup_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._TxCaseSetup_Toolbars_Dock_Area_Top.Name = "_TxCaseSetup_Toolbars_Dock_Area_Top";
      this._TxCaseSetup_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(318, 29);
      this._TxCaseSetup_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // _TxCaseSetup_Toolbars_Dock_Area_Bottom
      // 
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 664);
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.Name = "_TxCaseSetup_Toolbars_Dock_Area_Bottom";
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(318, 0);
      this._TxCaseSetup_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // _TxCaseSetup_Toolbars_Dock_Area_Left
      // 
      this._TxCaseSetup_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._TxCaseSetup_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
      this._TxCaseSetup_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._TxCaseSetup_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._TxCaseSetup_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 29);
      this._TxCaseSetup_Toolbars_Dock_Area_Left.Name = "_TxCaseSetup_Toolbars_Dock_Area_Left";
      this._TxCaseSetup_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 635);
      this._TxCaseSetup_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // _TxCaseSetup_Toolbars_Dock_Area_Right
      // 
      this._TxCaseSetup_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._TxCaseSetup_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
      this._TxCaseSetup_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._TxCaseSetup_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._TxCaseSetup_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(318, 29);
      this._TxCaseSetup_Toolbars_Dock_Area_Right.Name = "_TxCaseSetup_Toolbars_Dock_Area_Right";
      this._TxCaseSetup_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 635);
      this._TxCaseSetup_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // patEduExplore
      // 
      appearance51.BackColor = System.Drawing.Color.White;
      this.patEduExplore.Appearance = appearance51;
      this.patEduExplore.Dock = System.Windows.Forms.DockStyle.Fill;
      this.patEduExplore.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LargeImagesWithText;
      appearance52.BackColor = System.Drawing.Color.Khaki;
      appearance52.BackColor2 = System.Drawing.Color.Orange;
      this.patEduExplore.ItemSettings.AppearancesLarge.ActiveAppearance = appearance52;
      appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
      this.patEduExplore.ItemSettings.AppearancesLarge.Appearance = appearance3;
      appearance50.BackColor = System.Drawing.Color.Khaki;
      appearance50.BackColor2 = System.Drawing.Color.Orange;
      appearance50.Image = ((object)(resources.GetObject("appearance4.Image")));
      this.patEduExplore.ItemSettings.AppearancesSmall.ActiveAppearance = appearance50;
      appearance4.Image = ((object)(resources.GetObject("appearance5.Image")));
      this.patEduExplore.ItemSettings.AppearancesSmall.Appearance = appearance4;
      this.patEduExplore.ItemSettings.Indent = 10;
      this.patEduExplore.Location = new System.Drawing.Point(0, 29);
      this.patEduExplore.Name = "patEduExplore";
      this.patEduExplore.ShowDefaultContextMenu = false;
      this.patEduExplore.Size = new System.Drawing.Size(318, 635);
      this.patEduExplore.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
      this.patEduExplore.TabIndex = 0;
      this.patEduExplore.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.VisualStudio2005;
      this.patEduExplore.GroupClick += new Infragistics.Win.UltraWinExplorerBar.GroupClickEventHandler(this.patEduExplore_GroupClick);
      this.patEduExplore.GroupCollapsed += new Infragistics.Win.UltraWinExplorerBar.GroupCollapsedEventHandler(this.disableMenuItems);
      this.patEduExplore.GroupExpanding += new Infragistics.Win.UltraWinExplorerBar.GroupExpandingEventHandler(this.enableMenuItems);
      this.patEduExplore.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.patEduExplore_ItemClick);
      this.patEduExplore.ItemDoubleClick += new Infragistics.Win.UltraWinExplorerBar.ItemDoubleClickEventHandler(this.patEduExplore_ItemDoubleClick);
      this.patEduExplore.ItemDropped += new Infragistics.Win.UltraWinExplorerBar.ItemDroppedEventHandler(this.ChangeItemCategory);
      // 
      // patientedu
      // 
      this.Controls.Add(this.patEduExplore);
      this.Controls.Add(this._TxCaseSetup_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._TxCaseSetup_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._TxCaseSetup_Toolbars_Dock_Area_Top);
      this.Controls.Add(this._TxCaseSetup_Toolbars_Dock_Area_Bottom);
      this.Name = "patientedu";
      this.Size = new System.Drawing.Size(318, 664);
      this.Load += new System.EventHandler(this.patientedu_Load);
      ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.patEduExplore)).EndInit();
      this.ResumeLayout(false);
      Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(ultraToolbarsManager1);
    }
    #endregion

    private void patientedu_Load(object sender, EventArgs e)
    {
      // Skipped in the designer, so no database calls happen at design time.
      if (this.DesignMode == false)
      {
        // No separator is added, so an exe path of "C:\App\" gives "C:\App\Patient Education".
        patedfolder = RegFuncs.GetPelneroExePath() + "Patient Education";

        if (ControlFlavor == EControlFlavor.EFile)
        {
          buildPresentationList(string.Empty);
          SetTopicID();
        }
        else
        {
          // In TxPlanner mode without a case, the list stays empty until SetControlFlavor or
          // ActivateMenuAndBuildList is called.
          if (CurrentCase != null && CurrentCase.CaseId > 0)
          {
            ActivateMenuAndBuildList();
          }
        }
      }
    }
  }
}
