/*
 * Edits the two-dimensional lookup table of a single function block in a modal form. On load it
 * reads the first selected block's stored settings into a Map shown in a characteristic view. If
 * the settings are still default, it first asks for the table dimensions. Edits to cells, axes,
 * decimal places and the lookup method set DataChanged, and an axis edit is rejected when it
 * breaks strict monotony. OK checks the block's client against a per-client maximum read from the
 * client's device description, then saves if anything changed. ValidateConfig runs that limit
 * check for every client and also rejects blocks whose breakpoint column count is zero.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using NORREFEN.Ixdalin.Controls;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;


#endregion

namespace NORREFEN.SelraTor.Designer
{
  using Convert = System.Convert;
  /// <summary>
  /// Elements and SelectedFunctionBlocks must be set before the form loads, since Load and the OK
  /// check use them without null checks.
  /// </summary>
  public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
  {
    private const string FBNAME = "TwoDLookupTable";
    #region Members
    /// <summary>
    /// Catalogue names split from a semicolon-separated resource string. ValidateConfig and
    /// CheckMaxCountfor2DBlocks use them to pick the catalogues whose blocks count toward the
    /// per-client limit, and to name those blocks in messages.
    /// </summary>
    List<string> RelatedCatalogues = Properties.Resources.RelatedCatalogues.Split(';').ToList();
    Infragistics.Win.Misc.UltraLabel ultraLabel1;
    Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxLookupMethod;
    Infragistics.Win.Misc.UltraButton btnResizeTable;
    private System.Windows.Forms.Panel SelraTorFunctionBlockCatalogueWizard_Fill_Panel;
    private Infragistics.Win.Misc.UltraButton btnOK;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom;
    private NORREFEN.Ixdalin.Controls.CharacteristicView characteristicView;
    private NORREFEN.Ixdalin.Designer.DesignSurface designSurface1;
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// The block being edited, the first entry of SelectedFunctionBlocks, set in Load. Save, the OK
    /// limit check and the property write-back all act on it.
    /// </summary>
    private SelraTorFunctionBlock CurrentBlock = null;
    
    /// <summary>
    /// Parsed from CurrentBlock's setting table in Load and null before that; Save writes the map
    /// and the lookup method back through it.
    /// </summary>
    FunctionBlockSettings Settings = null;
    #endregion
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>

    public SelraTorFunctionBlockCatalogueWizard()
    {
      // Set on the type before InitializeComponent creates the characteristic view.
      CharacteristicView.LicenseCharts = true;

      InitializeComponent();

      // Places the view on the design surface, whose PropertyChanged event Load later wires to
      // CharacteristicView_PropertyChanged.
      this.designSurface1.AddControls(new[] { this.characteristicView }, false, false);
    }
    #endregion

    #region Methods
    #region IFunctionBlockCatalogueWizard Members

    #region Properties
    public string ConfigurationFileName { get; set; }

    /// <summary>
    /// Holt den aktuellen Namen des Wizards
    /// </summary>
    string IFunctionBlockCatalogueWizard.Name
    {
      // Returns the form's Name, which InitializeComponent sets to the class name.
      get { return this.Name; }
    }

    /// <summary>
    /// Set by the edit handlers, and by Load for a new table. ButtonOK_Click saves only when it is
    /// true, and FormClosing prompts on it.
    /// </summary>
    public bool DataChanged { get; set; }

    public string Description
    {
      get { return Properties.Resources.txt_WizardDescription; }
    }

    /// <summary>
    /// Read by CheckMaxCountfor2DBlocks when OK is pressed, so it must be set before then.
    /// </summary>
    public SelraTorElements Elements { get; set; }
    public Image Image
    {
      get {
        return null;
      }
    }

    /// <summary>
    /// Filled in Load with the file name of the module that holds this type.
    /// </summary>
    private string WizardDllName;

    /// <summary>
    /// Load closes the form when this list is empty and edits only its first block when it holds
    /// more.
    /// </summary>
    public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

    public bool VisibleInToolBar
    {
      // Keine Schaltflaeche in der Symbolleiste anzeigen.
      get { return false; }
    }

    #endregion

    #region Validate PST and FBs

    //Check all FBs related to this Catalogue count for all clients for maximum count
    public bool ValidateConfig(SelraTorElements input)
    {
      // Check related FBs
      var y = input.ElementFunctionBlockCatalogues
                        .Where(x => RelatedCatalogues.Contains(x.Name) && x.Namespace.StartsWith("Function"))
                        .ToArray();

      if (y == null)
      {
        return true;
      }
      // Collects every block of the related catalogues found above; these blocks are counted
      // against each client's limit.
      var z = input.GetFunctionBlocksByCatalogues(y);           

      Dictionary<SelraTorClient, List<SelraTorFunctionBlock>> ClientblockDict = new Dictionary<SelraTorClient, List<SelraTorFunctionBlock>>();


      if (z == null)
      {
        return true;
      }


      {
        List<string> FBMaxLimit = RelatedCatalogues;

        
        // Single function block catalogue
        IEnumerable<string> list = input.ElementFunctionBlockCatalogues.Select(x => x.Name).Distinct();
        List<string> builderList = new List<string>();
        // A related name goes into builderList when hs.Add fails, that is, when the name is
        // already among the project's catalogue names or repeats earlier in RelatedCatalogues.
        // With related names A;B and only A in the project, builderList holds just A, which then
        // names the blocks in the messages.
        var hs = new HashSet<string>(list);
        foreach (var item in FBMaxLimit)
        {
          if (!hs.Add(item))
          {
            builderList.Add(item);
          }
        }

        // Blocks without a client are left out of the per-client counts.
        var clientBlocks = z.Where(x => x.Client != null);

        // Groups the blocks by client, so ClientblockDict[client].Count is that client's number of
        // related blocks.
        foreach (var block in clientBlocks)
        {
          if (!ClientblockDict.ContainsKey(block.Client))
          {
            ClientblockDict.Add(block.Client, new List<SelraTorFunctionBlock>() { block });
          }
          else
          {
            ClientblockDict[block.Client].Add(block);
          }
        }


        // Get the related catalogues count for all clients
        Dictionary<SelraTorClient, int> countList = new Dictionary<SelraTorClient, int>();
        bool errorCnt = false;

        // Each client's maximum comes from its stored device description. A client without one
        // never enters countList and so is never limit-checked.
        ClientblockDict.Keys.ToList().ForEach(client =>
        {
          DeviceDescription wiz = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>("CanWizard$DeviceDescription", client);
          if (wiz == null)
            return;
          // Only the first ECU and its first Functionblocks entry are consulted.
          if (wiz.ECU[0].Functionblocks[0].TwoDLookupTable != null)
          {
            countList.Add(client, Convert.ToInt32(wiz.ECU[0].Functionblocks[0].TwoDLookupTable[0].Count));// multiple ecu handle
          }
          else
          {
            // Every client missing the table entry gets its own message box, and the method
            // returns false only after all clients have been visited.
            errorCnt = true;
            string musg = Environment.NewLine + "Client " + client.Name + Environment.NewLine
                 + "Missing information for " + string.Join(", ", builderList) + " FunctionBlocks." + Environment.NewLine + "Please load the pst file again.";

            CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Info, musg, null, false);
          }
        });

        if (errorCnt)
          return false;

        string clientMsg = Environment.NewLine + Environment.NewLine;
        bool exceededLimit = false;
        ClientblockDict.Keys.ToList().ForEach(client =>
        {
          // For example, a client with 7 related blocks and a maximum of 5 is listed as "Current
          // Count: 7 - Maximum Count: 5". All clients over their limit are gathered into one
          // message.
          if (countList.ContainsKey(client) && ClientblockDict[client].Count > countList[client])
          {
            exceededLimit = true;
            clientMsg += "Client " + client.Name + " - Current Count: " + ClientblockDict[client].Count.ToString() + " - Maximum Count: " +
              countList[client].ToString() + Environment.NewLine + Environment.NewLine;
          }
        });

        if (exceededLimit)
        {
          string msg = "The maximum number for " + string.Join(", ", builderList) + " FunctionBlocks for the following " +
          (ClientblockDict.Count == 1 ? "client" : "clients") + " has been reached. " +
            "Please reduce the number of the FunctionBlocks so that the PBX Suite Configuration can be saved." + clientMsg + "\r\n" +
            "Hint: Use \"Filter\"-Function to search all " + string.Join(", ", builderList) + " FunctionBlocks.";
          CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Info, msg, null, false);
          return false;
        }
        else
        {
          ushort notConfiguratedBlockCount = 0;
          string notConfiguratedBlocks = string.Empty;
          // Reached only when no client is over its limit. This pass looks at every block in the
          // project, not just those of the related catalogues.
          foreach (SelraTorFunctionBlock CurrentBlock in input.ElementFunctionBlocks)
          {
            // read the persisted configuration and check BreakpointsColumnCount. if count != 0 don't warn. 

            using (DataTable dt = SelraTorFunctionBlockConfiguration.GetSettingDataTable(CurrentBlock))
            {
              foreach (DataRow row in dt.Rows)               
              {
                // Name and Value are cast directly, so Value must hold a boxed long here or the
                // cast throws.
                if ((string)row["Name"] == "BreakpointsColumnCount")
                {
                  if ((long)row["Value"] == 0)
                  {
                    notConfiguratedBlocks += string.Format("- {0} (PBX {1})\r\n", CurrentBlock.Name, CurrentBlock.Client);
                    notConfiguratedBlockCount += 1;
                  }
                  else
                  {
                    // The first non-zero BreakpointsColumnCount row ends the scan of this block's
                    // table.
                    break;
                  }
                }
              }
            }


          }
          if (notConfiguratedBlockCount > 0)
          {
            // The wording follows the count: 1 gives "There is one ... FunctionBlock" and 3 gives
            // "There are 3 ... FunctionBlocks", followed by the listed names.
            string msg = "There " + ((notConfiguratedBlockCount == 1) ? "is one" : string.Format("are {0}", notConfiguratedBlockCount))
                + " not configured TwoDLookupTable " + ((notConfiguratedBlockCount == 1) ? "FunctionBlock" : "FunctionBlocks") + ".\r\n" +
              "Please review " + ((notConfiguratedBlockCount == 1) ? "the TwoDLookupTable FunctionBlock" : "the following TwoDLookupTable FunctionBlocks")
              + " that the PBX Suite Configuration can be saved.\r\n\r\n"
              + ((notConfiguratedBlockCount == 1) ? "Block" : "Blocks") + " not configured:\r\n"
              + notConfiguratedBlocks
              + "\r\nHint: Use \"Filter\"-Function to search all TwoDLookupTable FunctionBlocks.";
            CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Info, msg, null, false);
            return false;

          }

          // True only when no client is over its limit and no block has a zero breakpoint column
          // count.
          return true;
        }
      }
    }

    #endregion


    #region keydown Event Handler
    private void BtnCancel_Click(object sender, EventArgs e)
    {
      // InitializeComponent also gives the button the Cancel result. FormClosing then sees Cancel
      // and prompts if DataChanged is true.
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Asks for new dimensions, seeded with the current table size, and rebuilds axes, values and
    /// display text when the user confirms a different size.
    /// </summary>
    private void BtnResizeTable_Click(object sender, EventArgs e)
    {
      Map Map = characteristicView.Characteristics[0] as Map;
      if (Map == null)
        return;
      // Dimension 0 is taken as rows and dimension 1 as columns to seed the setup dialog.
      int Rows = Map.Value.GetLength(0);
      int Col = Map.Value.GetLength(1);
      TwoDLookupTableSetupMessageBox wizard = new TwoDLookupTableSetupMessageBox((uint)Rows, (uint)Col);
      wizard.ShowDialog();
      // Nothing changes when the dialog is not confirmed or when both axis lengths already match
      // the new size.
      if ( wizard.DialogResult==DialogResult.OK && (Map.XAxisValue.Length != wizard.Columns || Map.YAxisValue.Length != wizard.Rows))
      {

        // The axes are resized first, because the display text and the value table below are
        // rebuilt to the axis lengths.
        Map.XAxisValue = Conversion.Conversion.ResizeArrayAndFillAscending(Map.XAxisValue, wizard.Columns);
        Map.YAxisValue = Conversion.Conversion.ResizeArrayAndFillAscending(Map.YAxisValue, wizard.Rows);
        //filling displayvalue
        Map.XAxisDisplayValue = Array.ConvertAll<double, string>(Map.XAxisValue, xCell => xCell.ToString("F" + (Map.XAxisDecimalPlaces), System.Globalization.CultureInfo.CurrentCulture));
        Map.YAxisDisplayValue = Array.ConvertAll<double, string>(Map.YAxisValue, xCell => xCell.ToString("F" + (Map.YAxisDecimalPlaces), System.Globalization.CultureInfo.CurrentCulture));

        // The value table is resized to columns by rows, and its display text is rebuilt with the
        // table's decimal places.
        Map.Value = Conversion.Conversion.Resize2DArray<double>(Map.Value, wizard.Columns, wizard.Rows);
        Map.DisplayValue = Conversion.Conversion.Convert2DArrayType(Map.Value, wizard.Columns, wizard.Rows, Map.DecimalPlaces);

        // The same Map object is put back into slot 0 of the view.
        characteristicView.Characteristics[0] = Map;
              
        DataChanged = true;
      }
    }

    /// <summary>
    /// Limit check for the client of the block being edited, run when OK is pressed. It shows a
    /// warning and returns false when that client has more related blocks than allowed. With no
    /// device description it returns true. When the description lacks the table entry it shows a
    /// warning and returns false, so the dialog does not close.
    /// </summary>
    private bool CheckMaxCountfor2DBlocks()
    {

      var FBCatalogues = Elements.ElementFunctionBlockCatalogues
                      .Where(x => RelatedCatalogues.Contains(x.Name) && x.Namespace.StartsWith("Function")).ToArray();
      if (FBCatalogues == null)
      {
        return false;
      }

      var blocks = Elements.GetFunctionBlocksByCatalogues(FBCatalogues);

      Dictionary<SelraTorClient, List<SelraTorFunctionBlock>> ClientblockDict = new Dictionary<SelraTorClient, List<SelraTorFunctionBlock>>();


      if (blocks == null)
      {
        return false;
      }


      {
        List<string> FBMaxLimit = RelatedCatalogues;

        // Single function block catalogue
        IEnumerable<string> list = Elements.ElementFunctionBlockCatalogues.Select(x => x.Name).Distinct();
        List<string> builderList = new List<string>();
        var hs = new HashSet<string>(list);
        foreach (var item in FBMaxLimit)
        {
          if (!hs.Add(item))
          {
            builderList.Add(item);
          }
        }

        var clientBlocks = blocks.Where(x => x.Client != null);

        foreach (var item in clientBlocks)
        {
          if (!ClientblockDict.ContainsKey(item.Client))
          {
            ClientblockDict.Add(item.Client, new List<SelraTorFunctionBlock>() { item });
          }
          else
          {
            ClientblockDict[item.Client].Add(item);
          }
        }

        // Get the related catalogues count for the current client
        DeviceDescription wiz = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>("CanWizard$DeviceDescription", CurrentBlock.Client);
        if (wiz != null)
        {
          int fbCount = 0;

          if(wiz.ECU[0].Functionblocks[0].TwoDLookupTable != null)
          {
            fbCount = Convert.ToInt32(wiz.ECU[0].Functionblocks[0].TwoDLookupTable[0].Count);
          }
          else
          {
            string errorMsg = Environment.NewLine + "Client " + CurrentBlock.Client.Name + Environment.NewLine
                 + "Missing information for " + string.Join(", ", builderList) + " FunctionBlocks." + Environment.NewLine + "Please load the pst file again.";

            CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Warning, errorMsg, null, false);
            return false;
          }

          string clientMsg = Environment.NewLine + Environment.NewLine;



          // Only the edited block's client is compared. Its count covers every related block of
          // that client, the edited one included.
          if (ClientblockDict.ContainsKey(CurrentBlock.Client) &&
            ClientblockDict[CurrentBlock.Client].Count > fbCount)
          {
            clientMsg += "Client " + CurrentBlock.Client.Name + " - Current Count: " + ClientblockDict[CurrentBlock.Client].Count.ToString() + " - Maximum Count: " +
              fbCount.ToString() + Environment.NewLine + Environment.NewLine;

            string msg = "The maximum number for " + string.Join(", ", builderList) + " FunctionBlocks for the following " +
            ((ClientblockDict.Count == 1) ? "client" : "clients") + " has been reached. " +
              "You must delete either this or another function block of this type." + clientMsg + "\r\n" +
              "Hint: Use \"Filter\"-Function to search all " + string.Join(", ", builderList) + " FunctionBlocks.";
            CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Warning, msg, null, false);
            return false;
          }
          else
            return true;
        }
        else
          return true;
      }
    }


    private void ButtonOK_Click(object sender, EventArgs e)
    {
      // The limit check runs before saving, so a client over its maximum keeps the dialog open and
      // nothing is written.
      if (!CheckMaxCountfor2DBlocks())
        return;

      if (DataChanged)
      {
        Save();
      }

      // Setting OK closes the modal form, and FormClosing skips its prompt because the result is
      // no longer Cancel.
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Checks the monotony of the given values
    /// </summary>
    /// <param name="values"></param>
    /// <returns></returns>
    private bool CheckAxisMonotony(double[] values)
    {
      var list = values.Clone() as double[];
      bool asc = false;
      if (list != null && list.Length > 0)
      {

        // The first neighbouring pair sets the direction: ascending when the first value is less
        // than or equal to the second, otherwise descending.
        for (int index = 1; index < list.Length; index++)
        {

          if (list[index - 1] <= list[index])
          {

            asc = true;

            break;
          }
          else if (list[index - 1] >= list[index])
          {
            break;// dec

          }
        }
      }
      // Every pair must then move strictly in that direction. [1,2,3] and [3,2,1] pass; [1,1,2] is
      // read as ascending but fails on the equal pair; arrays of zero or one element pass.
      for (int index = 1; index < list.Length; index++)
      {
        if (asc)
        {
          if (list[index - 1] >= list[index])
            return false;
        }
        else 
        { 
          if (list[index - 1] <= list[index])
            return false;
        }
      
      }
      return true;
    }

    /// <summary>
    /// Handles axis edits from the view and acts only on the last event of a change.
    /// </summary>
    private void CharacteristicView_AxisChanged(object sender, AxisChangedEventArgs e)
    {
      if (e.LastEvent)
      {
        Map map = characteristicView.Characteristics[0] as Map;
        if (map == null)
        {
          // Cancelling tells the view to discard the edit when slot 0 is not a Map.
          e.Cancel = true;
          return;
        }
        if (e.Type == Ixdalin.Controls.AxisTypes.X)
        {
          // The edit goes into a copy, so the map stays untouched when the check fails. For
          // example, X axis 0,10,20 with column 2 set to 25 gives 0,25,20, which fails and reports
          // column 2.
          var rowValue = map.XAxisValue.Clone() as double[];
          if (rowValue != null)
          {
            rowValue[e.Index] = (double)e.Value;
            if (!CheckAxisMonotony(rowValue))
            {
              CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Info, string.Format(" Changing axis value in column {0} would violate monotony for X - Axis", e.Index + 1), null, false);
              e.Cancel = true;
              return;
            }
            // Only a copy that passes replaces the axis, and its display text is rebuilt with the
            // axis decimal places.
            map.XAxisValue = rowValue;
            map.XAxisDisplayValue = Array.ConvertAll<double, string>(rowValue, xCell => xCell.ToString("F" + (map.XAxisDecimalPlaces), System.Globalization.CultureInfo.CurrentCulture));
          }
        }
        else if (e.Type == Ixdalin.Controls.AxisTypes.Y)
        {
          // The Y axis follows the same copy, check and replace steps and reports the row number.
          var columnValue = map.YAxisValue.Clone() as double[];
          if (columnValue != null)
          {
            columnValue[e.Index] = (double)e.Value;
            if (!CheckAxisMonotony(columnValue))
            {
              CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Info, string.Format(" Changing axis value in row {0} would violate monotony for Y - Axis", e.Index + 1), null, false);
              e.Cancel = true;
              return;
            }
            map.YAxisValue = columnValue;
            map.YAxisDisplayValue = Array.ConvertAll<double, string>(columnValue, yCell => yCell.ToString("F" + (map.YAxisDecimalPlaces), System.Globalization.CultureInfo.CurrentCulture));
          }
        }

        // The table values are copied and assigned back, and the display text is rebuilt with the
        // current axis lengths.
        var temp = map?.Value.Clone() as double[,];
        if (temp != null)
        {
          map.Value = temp;
          map.DisplayValue = Conversion.Conversion.Convert2DArrayType(map.Value, map.XAxisValue.Length, map.YAxisValue.Length, map.DecimalPlaces);
        }

        // Set after any last event that gets this far.
        DataChanged = true;
      }
    }
    protected void MessageBoxEvent(object sender, NORREFEN.Ixdalin.Designer.MessageBoxEventArgs e)
    {
      // Forwards message requests from the view to the custom dialog, mapping the icon to both a
      // window type and a header image. e.Result receives whatever ShowAsync returns.
      e.Result = NORREFEN.Ixdalin.CustomMessageBox.ShowAsync(
                                          this.GetTaskDialogWindow(e.Icon),
                                          this.GetSysIcons(e.Icon),
                                          e.MainInstruction,
                                          e.Content,
                                          true,
                                          true);
    }

    private NORREFEN.Ixdalin.HeaderImages GetSysIcons(System.Windows.Forms.MessageBoxIcon icon)
    {
      // Error, Stop, Warning and Information share values with Hand, Exclamation and Asterisk, so
      // they land in those cases; any other value throws.
      switch (icon)
      {
        case MessageBoxIcon.None: return NORREFEN.Ixdalin.HeaderImages.Info;
        case MessageBoxIcon.Hand: return NORREFEN.Ixdalin.HeaderImages.Error;
        case MessageBoxIcon.Question: return NORREFEN.Ixdalin.HeaderImages.UserInput;
        case MessageBoxIcon.Exclamation: return NORREFEN.Ixdalin.HeaderImages.Warning;
        case MessageBoxIcon.Asterisk: return NORREFEN.Ixdalin.HeaderImages.Info;
        default: throw new ArgumentOutOfRangeException("icon", icon, null);
      }
    }

    private NORREFEN.Ixdalin.WindowTypes GetTaskDialogWindow(System.Windows.Forms.MessageBoxIcon icon)
    {
      // Question and Exclamation give yes/no dialogs, Hand gives retry/cancel, and None and
      // Asterisk give OK only.
      switch (icon)
      {
        case MessageBoxIcon.None: return NORREFEN.Ixdalin.WindowTypes.OKOnly;
        case MessageBoxIcon.Asterisk: return NORREFEN.Ixdalin.WindowTypes.OKOnly;
        case MessageBoxIcon.Question: return NORREFEN.Ixdalin.WindowTypes.YesNo;
        case MessageBoxIcon.Exclamation: return NORREFEN.Ixdalin.WindowTypes.YesNo;
        case MessageBoxIcon.Hand: return NORREFEN.Ixdalin.WindowTypes.RetryCancel;
        default: throw new ArgumentOutOfRangeException("icon", icon, null);
      }
    }

    /// <summary>
    /// Fires when the text in map is edited. All edits are done with this function adjusts
    /// </summary>
    private void CharacteristicView_EditTextValidating(object sender, EditTextEventArgs e)
    {
      // float.Parse uses the current culture and throws FormatException on text it cannot read.
      // The parsed float is widened to double, so "0.1" is stored as 0.100000001490116.
      double val = float.Parse(e.EditedText);

      // The same number is reported as the display, physical and raw value.
      e.ParsedValue = val;
      e.ParsedPhysicalValue = val;
      e.ParsedRawValue = val;
      e.ParseSuccessful = true;

    }

    private void CharacteristicView_MapChanged(object sender, MapValueChangedEventArgs e)
    {
      // Cell edits act only on the last event of a change.
      if (e.LastEvent)
      {
        DataChanged = true;
        Map map = characteristicView.Characteristics[0] as Map;
        // The table is copied, the edited cell set, and the copy assigned back as a new array. The
        // display text is then rebuilt for the current axis lengths.
        var temp = map?.Value.Clone() as double[,];
        if (temp != null)
        {
          temp[e.X, e.Y] = (double)e.Value;
          map.Value = temp;
          map.DisplayValue = Conversion.Conversion.Convert2DArrayType(map.Value, map.XAxisValue.Length, map.YAxisValue.Length, map.DecimalPlaces);
        }
      }
    }

    private void ComboBoxLookupMethod_SelectionChanged(object sender, EventArgs e)
    {
      // Marks a change only when the selection differs from the stored method; choosing the stored
      // one again does not clear DataChanged. Settings must already exist, which Load ensures by
      // building it before setting SelectedIndex.
      if (Settings.LookupMethod != comboBoxLookupMethod.SelectedIndex)
      {
        DataChanged = true;
      }
    }


    private void Save()
    {
      // The map contents go into Settings first, then the lookup method. Only then is the setting
      // table built and written to CurrentBlock as a pipe string.
      Settings.ApplyChangesFromMap((Map)characteristicView.Characteristics[0]);
      Settings.LookupMethod = comboBoxLookupMethod.SelectedIndex;
      SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.CurrentBlock, Settings.ApplyChangesToDataTable(), true);
    }
    

    private void SelraTorFunctionBlockCatalogueWizard_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Runs on every close. The prompt appears only when there are changes and the result is
      // still Cancel, as with the Cancel button or the close box of a modal dialog.
      if (DataChanged && DialogResult == DialogResult.Cancel)
      {
        DialogResult result = MessageBox.Show(this, "There are unsaved changes." + Environment.NewLine + "Do you want to save these changes?",
          "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (result == DialogResult.Cancel)
        {
          // Choosing Cancel in the prompt keeps the wizard open.
          e.Cancel = true;
        }
        else
        {
          if (result == DialogResult.Yes)
          {
            // Yes saves and turns the result into OK.
            Save();
            DialogResult = DialogResult.OK;
          }
          else // No
          {
            // No drops the pending-change flag.
            DataChanged = false;
          }
        }
      }
    }

    private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
    {

      WizardDllName = System.IO.Path.GetFileName(this.GetType().Module.ScopeName);

      // An empty selection closes the wizard at once.
      if (SelectedFunctionBlocks.Count == 0)
      {
        Close();
        return;
      }

      if (SelectedFunctionBlocks.Count > 1)
      {
        CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Warning, "This wizard is designed for configuring only one FunctionBlock at the same time. You selected more than one FunctionBlock." + Environment.NewLine + "Only the first one will be configured.", null, false);
      }
      // With several blocks selected, only the first is edited, after the warning above.
      CurrentBlock = SelectedFunctionBlocks[0];
      using (DataTable settingsTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(CurrentBlock))
      {
        try { 
        // A setting table that FunctionBlockSettings cannot parse ends the wizard with a warning.
        Settings = new FunctionBlockSettings(settingsTable);
        }catch
        {
          CustomMessageBox.Show(WindowType.OKOnly, HeaderImage.Warning, "An error occurred while reading current configuration of FunctionBlock." + Environment.NewLine + "Please create a new Function Block.", null, false);
          Close();
          return;
        }
      }

      // Default settings mean no saved table exists yet, so a size dialog seeded with 10 by 10
      // asks for the dimensions.
      if (FunctionBlockSettings.CheckIfDefault(Settings))
      {
        // The settings contain unusable data, which means that this is a new FunctionBlock
        // and not a modification of an existing one.
        // We have to deal with that, otherwise the program crashes
        // Also pop up the 'new' Wizard, to let the user define the misures for the map

        TwoDLookupTableSetupMessageBox newMap = new TwoDLookupTableSetupMessageBox(10, 10);

        newMap.ShowDialog();
        if (newMap.DialogResult != DialogResult.OK)
        {
          DialogResult = DialogResult.Cancel;
          Close();
        }
        // The new map is built from the chosen columns and rows. Lookup method index 1 is
        // preselected and DataChanged is set so that OK saves the new table.
        this.map = Settings.CreateNewMap(newMap.Columns, newMap.Rows, "", "");

        comboBoxLookupMethod.SelectedIndex = 1;

        DataChanged = true;
      }
      else
      {
        // For existing settings, the map is rebuilt and the saved view properties are applied to
        // it before the combo gets the stored lookup method.
        this.map = Settings.CreateMap("", "");
        Settings.InitializeSavedSettingsOnMap(this.CurrentBlock, this.map, this.characteristicView);

        comboBoxLookupMethod.SelectedIndex = (int)Settings.LookupMethod; 
      }

      characteristicView.ChartVisible = true;
      characteristicView.DataGridViewVisible = true;
      // The map becomes Characteristics[0], the slot every edit handler reads.
      characteristicView.Characteristics.Add(this.map);

      // These handlers are wired only after the map is in place; Dispose removes the four view
      // handlers again.
      characteristicView.EditTextValidating += new EventHandler<EditTextEventArgs>(CharacteristicView_EditTextValidating);
      characteristicView.MessageBoxEvent += new EventHandler<NORREFEN.Ixdalin.Designer.MessageBoxEventArgs>(MessageBoxEvent);
      characteristicView.MapChanged += new EventHandler<MapValueChangedEventArgs>(CharacteristicView_MapChanged);
      characteristicView.AxisChanged += new EventHandler<AxisChangedEventArgs>(CharacteristicView_AxisChanged);

      designSurface1.PropertyChanged += new EventHandler<NORREFEN.Ixdalin.Designer.ObjectPropertyChangedEventArgs>(CharacteristicView_PropertyChanged);
    }

    /// <summary>
    /// The same Map as Characteristics[0] after Load. CharacteristicView_PropertyChanged works on
    /// this field, while the other handlers read the view slot.
    /// </summary>
    private Map map = null;

    /// <summary>
    /// Persists map and view properties changed on the design surface.
    /// </summary>
    private void CharacteristicView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // While Settings.SettingProperties is true, nothing is handled.
      if (Settings.SettingProperties)
        return;
      // Only names listed in Settings.SaveProperties are written back.
      if (Settings.SaveProperties.Contains(e.PropertyName))
      {
        if (this.map == null)
          return;

        object obj = map;
        // The property is looked up by reflection on the map first and, if the map has none, on
        // the view.
        var pro = map.GetType().GetProperty(e.PropertyName);
        if (pro == null)
        {
          obj = characteristicView;
          pro = characteristicView.GetType().GetProperty(e.PropertyName);
        }
        if (pro != null)
        {
          var val = pro.GetValue(obj, null);
          switch (e.PropertyName)
          {
            // A change of decimal places rebuilds the matching display text at once; for example,
            // XAxisDecimalPlaces set to 2 shows an axis value 5 as "5.00" in an English culture.
            case "DecimalPlaces":
              this.map.DisplayValue = Conversion.Conversion.Convert2DArrayType(this.map.Value, Convert.ToInt32(map.XAxisValue.Length), Convert.ToInt32(map.YAxisValue.Length), (int)val);
              break;
            case "YAxisDecimalPlaces":
              this.map.YAxisDisplayValue = Array.ConvertAll<double, string>(this.map.YAxisValue, yCell => yCell.ToString("F" + (int)val, System.Globalization.CultureInfo.CurrentCulture));
              break;
            case "XAxisDecimalPlaces":
              this.map.XAxisDisplayValue = Array.ConvertAll<double, string>(this.map.XAxisValue, xCell => xCell.ToString("F" + (int)val, System.Globalization.CultureInfo.CurrentCulture));
              break;
          }
          // Without a current block, the display is updated but nothing is stored.
          if (this.CurrentBlock == null)
            return;
          DataChanged = true;

          // Stored on the block under "Wizard2D$" plus the property name, such as
          // "Wizard2D$DecimalPlaces".
          NORREFEN.SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.WritePropertyToFB("Wizard2D$" + e.PropertyName, val, this.CurrentBlock);
        }
      }
    }

    #endregion

    #endregion
    #endregion
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        // Removing with a new delegate instance works because delegates compare equal by target
        // and method.
        this.characteristicView.EditTextValidating -= new EventHandler<EditTextEventArgs>(CharacteristicView_EditTextValidating);
        this.characteristicView.MessageBoxEvent -= new EventHandler<NORREFEN.Ixdalin.Designer.MessageBoxEventArgs>(MessageBoxEvent);
        this.characteristicView.MapChanged -= new EventHandler<MapValueChangedEventArgs>(CharacteristicView_MapChanged);
        this.characteristicView.AxisChanged -= new EventHandler<AxisChangedEventArgs>(CharacteristicView_AxisChanged);
        
      }
      base.Dispose(disposing);
    }


    #region InitializeComponent
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel = new System.Windows.Forms.Panel();
      this.btnResizeTable = new Infragistics.Win.Misc.UltraButton();
      this.comboBoxLookupMethod = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.btnOK = new Infragistics.Win.Misc.UltraButton();
      this.characteristicView = new NORREFEN.Ixdalin.Controls.CharacteristicView();
      this.designSurface1 = new NORREFEN.Ixdalin.Designer.DesignSurface();
      this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxLookupMethod)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
      this.SuspendLayout();
      // 
      // SelraTorFunctionBlockCatalogueWizard_Fill_Panel
      // 
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.btnResizeTable);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.comboBoxLookupMethod);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.ultraLabel1);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.btnCancel);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.btnOK);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.characteristicView);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.designSurface1);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel, "SelraTorFunctionBlockCatalogueWizard_Fill_Panel");
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Name = "SelraTorFunctionBlockCatalogueWizard_Fill_Panel";
      // 
      // btnResizeTable
      // 
      resources.ApplyResources(this.btnResizeTable, "btnResizeTable");
      this.btnResizeTable.Name = "btnResizeTable";
      this.btnResizeTable.Click += new System.EventHandler(this.BtnResizeTable_Click);
      // 
      // comboBoxLookupMethod
      // 
      this.comboBoxLookupMethod.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      valueListItem1.DataValue = "ValueListItem0";
      resources.ApplyResources(valueListItem1, "valueListItem1");
      valueListItem1.ForceApplyResources = "";
      valueListItem2.DataValue = "ValueListItem1";
      resources.ApplyResources(valueListItem2, "valueListItem2");
      valueListItem2.ForceApplyResources = "";
      valueListItem3.DataValue = "ValueListItem2";
      resources.ApplyResources(valueListItem3, "valueListItem3");
      valueListItem3.ForceApplyResources = "";
      valueListItem4.DataValue = "ValueListItem3";
      resources.ApplyResources(valueListItem4, "valueListItem4");
      valueListItem4.ForceApplyResources = "";
      valueListItem5.DataValue = "ValueListItem4";
      resources.ApplyResources(valueListItem5, "valueListItem5");
      valueListItem5.ForceApplyResources = "";
      this.comboBoxLookupMethod.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
      resources.ApplyResources(this.comboBoxLookupMethod, "comboBoxLookupMethod");
      this.comboBoxLookupMethod.Name = "comboBoxLookupMethod";
      this.comboBoxLookupMethod.SelectionChanged += new System.EventHandler(this.ComboBoxLookupMethod_SelectionChanged);
      // 
      // ultraLabel1
      // 
      resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
      this.ultraLabel1.Name = "ultraLabel1";
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.Name = "btnOK";
      this.btnOK.Click += new System.EventHandler(this.ButtonOK_Click);
      // 
      // characteristicView
      // 
      this.characteristicView.AllowDrop = true;
      this.characteristicView.AllowRemove = false;
      this.characteristicView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.characteristicView.ChartMapXAxisColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(139)))), ((int)(((byte)(87)))));
      this.characteristicView.ChartMapYAxisColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
      this.characteristicView.ChartMapZAxisColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
      this.characteristicView.ChartVisible = false;
      this.characteristicView.DataGridViewVisible = true;
      resources.ApplyResources(this.characteristicView, "characteristicView");
      this.characteristicView.Name = "characteristicView";
      this.characteristicView.SelectedIndex = -1;
      this.characteristicView.SplitterDistanceMap1 = 350;
      this.characteristicView.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.characteristicView.TitleVisible = false;
      this.characteristicView.ViewControlVisible = false;
      // 
      // designSurface1
      // 
      resources.ApplyResources(this.designSurface1, "designSurface1");
      this.designSurface1.Name = "designSurface1";
      this.designSurface1.PropertyGridService = null;
      this.designSurface1.ReadOnly = false;
      // 
      // ultraFormManager
      // 
      this.ultraFormManager.Form = this;
      // 
      // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left
      // 
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
      resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left");
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left";
      // 
      // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right
      // 
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
      resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right");
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right";
      // 
      // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top
      // 
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
      resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top");
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top";
      // 
      // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom
      // 
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom");
      this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom";
      // 
      // SelraTorFunctionBlockCatalogueWizard
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel);
      this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelraTorFunctionBlockCatalogueWizard";
      this.ShowIcon = false;
      this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelraTorFunctionBlockCatalogueWizard_FormClosing);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.ResumeLayout(false);
      this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxLookupMethod)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
