/*
 * Runs a multi-page wizard: step controls added through AddStep are stacked in the main panel, and
 * Next and Back show one of them at a time by index while the header labels show the visible
 * step's name and description. Three indices (previousPage, currentPage and nextPage) move
 * together, and a step must return true from OnSetInActive before the wizard leaves it. When
 * nextPage reaches the step count, the Next button's text becomes "Finish", and that text is the
 * state the click handlers test. On load the window size is restored from user preferences, and on
 * close it is saved and every step is disposed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SilentImageUtilities;

namespace WizardControl
{
 /// <summary>
 /// Summary description for Wizard.
 /// </summary>
 public class Wizard : System.Windows.Forms.Form
 {
  #region Private Member Variables

  /// <summary>
  /// Index into steps of the visible page; starts at 0, so Load needs at least one step added
  /// first.
  /// </summary>
  private int currentPage;
  private System.Collections.ArrayList steps = new System.Collections.ArrayList();
  /// <summary>
  /// After every move these stay at currentPage - 1 and currentPage + 1, so -1 here means the first
  /// page is showing.
  /// </summary>
  private int previousPage = -1;
  private int nextPage = 1;
  private System.Collections.ArrayList parameters = new System.Collections.ArrayList();
  private System.Windows.Forms.Panel titleStatus;
  private System.Windows.Forms.Button NextFinish;
  private System.Windows.Forms.Button Back;
  private System.Windows.Forms.Panel navPanel;
  private System.Windows.Forms.Panel mainPanel;
  private System.Windows.Forms.Button Cancel;
  private System.Windows.Forms.Label label1;
  protected System.Windows.Forms.Label StepNameLabel;
  protected System.Windows.Forms.Label StepDescriptionLabel;
  protected System.Windows.Forms.PictureBox WizardPicture;
  /// <summary>
  /// Button to erase memory card
  /// </summary>
  protected System.Windows.Forms.Button eraseCardButton;

  /// <summary>
  /// Base title that ChangeWindowTitle rebuilds the caption from.
  /// </summary>
  protected string userInputWndTitle;

  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.Container components = null;

  private object sharedObject;

  #endregion


  #region Protected Members

  protected System.Collections.ArrayList Steps
  {
   get { return steps; }
   set { steps = value; }
  }

  #endregion


  #region Constructer's

  /// <summary>
  /// Default Constructor
  /// </summary>
  public Wizard()
  {
   // This call is required by the Windows.Forms Designer.
   if ( !this.DesignMode )
    InitializeComponent();
  }

  /// <summary>
  /// Overloaded Constructor
  /// </summary>
  /// <param name="title">Form Title</param>
  /// <param name="caption">Wizard Title</param>
  public Wizard( string title,string caption)
  {
   // This call is required by the Windows.Forms Designer.
   if ( !this.DesignMode )
    InitializeComponent();
   userInputWndTitle = title;
   this.Text = title;
  }

  #endregion


  #region Public Members

  /// <summary>
  /// Add a step/page to the wizard
  /// </summary>
  /// <param name="s">The Step to be added to the Wizard</param>
  public void AddStep(step s)
  {
   // The order of AddStep calls is the page order, and the panel membership lets the handlers find
   // each step with IndexOf.
   steps.Add ( s );
   mainPanel.Controls.Add ( s );
  }

  /// <summary>
  /// The summary generated from the last steps in this wizard.
  /// </summary>
  public virtual string CreateSummary()
  {
   // Default gives null; subclasses override it to build a summary.
   return null;
  }

  /// <summary>
  /// Change the title Status of this wizard
  /// </summary>
  /// <param name="str">The new title status</param>
  public void ChangeWindowTitle( string str )
  {
   // For example, base "Import" with str "Photos" gives "Import - Photos", and an empty str leaves
   // just "Import"; a null str throws on Length.
   this.Text = userInputWndTitle;
   if ( str.Length > 0 )
   {
    this.Text += " - ";
    this.Text+= str;
   }
  }

  /// <summary>
  /// An arraylist of parameters that will be passed outside the wizard
  /// </summary>
  public virtual System.Collections.ArrayList Parameters
  {
   get { return this.parameters; }
   set { this.parameters = value; }
  }

  public virtual object SharedObject
  {
   get { return sharedObject; }
   set { sharedObject = value; }
  } 

  #endregion


  /// <summary> 
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
   if( disposing )
   {
    if(components != null)
    {
     components.Dispose();
    }
   }
   base.Dispose( disposing );
  }

  #region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
   this.titleStatus = new System.Windows.Forms.Panel();
   this.WizardPicture = new System.Windows.Forms.PictureBox();
   this.StepDescriptionLabel = new System.Windows.Forms.Label();
   this.StepNameLabel = new System.Windows.Forms.Label();
   this.navPanel = new System.Windows.Forms.Panel();
   this.eraseCardButton = new System.Windows.Forms.Button();
   this.label1 = new System.Windows.Forms.Label();
   this.NextFinish = new System.Windows.Forms.Button();
   this.Back = new System.Windows.Forms.Button();
   this.Cancel = new System.Windows.Forms.Button();
   this.mainPanel = new System.Windows.Forms.Panel();
   this.titleStatus.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.WizardPicture)).BeginInit();
   this.navPanel.SuspendLayout();
   this.SuspendLayout();

   // titleStatus

   this.titleStatus.BackColor = System.Drawing.Color.White;
   this.titleStatus.Controls.Add(this.WizardPicture);
   this.titleStatus.Controls.Add(this.StepDescriptionLabel);
   this.titleStatus.Controls.Add(this.StepNameLabel);
   this.titleStatus.Dock = System.Windows.Forms.DockStyle.Top;
   this.titleStatus.Location = new System.Drawing.Point(0, 0);
   this.titleStatus.Name = "titleStatus";
   this.titleStatus.Size = new System.Drawing.Size(578, 72);
   this.titleStatus.TabIndex = 4;

   // WizardPicture

   this.WizardPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
   this.WizardPicture.Location = new System.Drawing.Point(512, 16);
   this.WizardPicture.Name = "WizardPicture";
   this.WizardPicture.Size = new System.Drawing.Size(56, 48);
   this.WizardPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
   this.WizardPicture.TabIndex = 2;
   this.WizardPicture.TabStop = false;

   // StepDescriptionLabel

   this.StepDescriptionLabel.Location = new System.Drawing.Point(16, 32);
   this.StepDescriptionLabel.Name = "StepDescriptionLabel";
   this.StepDescriptionLabel.Size = new System.Drawing.Size(432, 32);
   this.StepDescriptionLabel.TabIndex = 1;
   this.StepDescriptionLabel.Text = "label2";

   // StepNameLabel

   this.StepNameLabel.AutoSize = true;
   this.StepNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
   this.StepNameLabel.Location = new System.Drawing.Point(16, 8);
   this.StepNameLabel.Name = "StepNameLabel";
   this.StepNameLabel.Size = new System.Drawing.Size(57, 20);
   this.StepNameLabel.TabIndex = 0;
   this.StepNameLabel.Text = "label1";

   // navPanel

   this.navPanel.Controls.Add(this.eraseCardButton);
   this.navPanel.Controls.Add(this.label1);
   this.navPanel.Controls.Add(this.NextFinish);
   this.navPanel.Controls.Add(this.Back);
   this.navPanel.Controls.Add(this.Cancel);
   this.navPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
   this.navPanel.Location = new System.Drawing.Point(0, 424);
   this.navPanel.Name = "navPanel";
   this.navPanel.Size = new System.Drawing.Size(578, 56);
   this.navPanel.TabIndex = 6;

   // eraseCardButton

   this.eraseCardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
   this.eraseCardButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
   this.eraseCardButton.Location = new System.Drawing.Point(16, 24);
   this.eraseCardButton.Name = "eraseCardButton";
   this.eraseCardButton.Size = new System.Drawing.Size(120, 23);
   this.eraseCardButton.TabIndex = 9;
   this.eraseCardButton.Text = "Erase Memory Card";
   this.eraseCardButton.Visible = false;

   // label1

   this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
    | System.Windows.Forms.AnchorStyles.Right)));
   this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
   this.label1.Location = new System.Drawing.Point(16, 8);
   this.label1.Name = "label1";
   this.label1.Size = new System.Drawing.Size(544, 2);
   this.label1.TabIndex = 8;
   this.label1.Text = "label1";

   // NextFinish

   this.NextFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.NextFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
   this.NextFinish.Location = new System.Drawing.Point(408, 24);
   this.NextFinish.Name = "NextFinish";
   this.NextFinish.Size = new System.Drawing.Size(75, 23);
   this.NextFinish.TabIndex = 7;
   this.NextFinish.Text = "Next >";
   this.NextFinish.Click += new System.EventHandler(this.NextFinish_Click);

   // Back

   this.Back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.Back.FlatStyle = System.Windows.Forms.FlatStyle.System;
   this.Back.Location = new System.Drawing.Point(328, 24);
   this.Back.Name = "Back";
   this.Back.Size = new System.Drawing.Size(75, 23);
   this.Back.TabIndex = 6;
   this.Back.Text = "< Back";
   this.Back.Click += new System.EventHandler(this.Back_Click);

   // Cancel

   this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
   this.Cancel.Location = new System.Drawing.Point(488, 24);
   this.Cancel.Name = "Cancel";
   this.Cancel.Size = new System.Drawing.Size(75, 23);
   this.Cancel.TabIndex = 5;
   this.Cancel.Text = "Cancel";

   // mainPanel

   this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
   this.mainPanel.Location = new System.Drawing.Point(0, 72);
   this.mainPanel.Name = "mainPanel";
   this.mainPanel.Size = new System.Drawing.Size(578, 352);
   this.mainPanel.TabIndex = 9;

   // Wizard

   this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
   this.CancelButton = this.Cancel;
   this.ClientSize = new System.Drawing.Size(578, 480);
   this.Controls.Add(this.mainPanel);
   this.Controls.Add(this.navPanel);
   this.Controls.Add(this.titleStatus);
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
   this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
   this.MinimizeBox = false;
   this.Name = "Wizard";
   this.ShowInTaskbar = false;
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
   this.Text = "Form1";
   this.Load += new System.EventHandler(this.Wizard_Load);
   this.Closed += new System.EventHandler(this.Wizard_Closed);
   this.titleStatus.ResumeLayout(false);
   this.titleStatus.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.WizardPicture)).EndInit();
   this.navPanel.ResumeLayout(false);
   this.ResumeLayout(false);
  }

  public void EnableWizardButtons(int btnIndex, bool state)
  {
   // 0 is Back, 1 is Next/Finish, 2 is Cancel, 3 is the erase button; any other index changes
   // nothing.
   switch(btnIndex)
   {
    case 0:
     Back.Enabled = state;
     break;
    case 1:
     NextFinish.Enabled = state;
     break;
    case 2:
     Cancel.Enabled = state;
     break;
    case 3:
     eraseCardButton.Enabled = state;
     break;
   }
  }

  public string FinishText
  {
   get { return NextFinish.Text;}
   set { NextFinish.Text = value; }
  }

  #endregion

  private void Wizard_Load(object sender, System.EventArgs e)
  {
   if ( !this.DesignMode )
   {
    this.EnableWizardButtons(0,false);
    step s = (step)steps[currentPage];
    StepNameLabel.Text = s.StepName;
    StepDescriptionLabel.Text = s.StepDescription;
    // restore maximized or restore dimmensions
    bool maximize = Convert.ToBoolean(SilentImageUtilities.UserPrefs.GetInstance().Get("IMPORT_MAXIMIZED", Convert.ToString(false)));
    // Saved size is applied only when both saved width and height exceed the current ones, so a
    // smaller saved size never shrinks the form.
    if(maximize) 
     this.WindowState = FormWindowState.Maximized;
    if(!maximize) {
     // only do this if we're not maximized
     int width = Convert.ToInt32(SilentImageUtilities.UserPrefs.GetInstance().Get("IMPORT_WIDTH", Convert.ToString(this.Width)));
     int height = Convert.ToInt32(SilentImageUtilities.UserPrefs.GetInstance().Get("IMPORT_HEIGHT", Convert.ToString(this.Height)));
     if(width > this.Width && height > this.Height)
      this.Size = new Size(width, height);
    }
    s.OnSetActive();
   }
  }

  private void NextFinish_Click(object sender, System.EventArgs e)
  {
   // Disabled while the page changes, then set again at the end of the handler.
   NextFinish.Enabled = false;
   if ( steps.Count > 0 )
   {
    step currentStep = (step)steps[currentPage];

    if ( "Finish" == FinishText )
    {
     if ( currentStep.OnSetInActive(true) )
     {
      mainPanel.Controls[mainPanel.Controls.IndexOf(currentStep)].Hide( );
      // A true result keeps the form open and false closes it; the base version returns true.
      if ( !ProcessWizard( ) )
       Close();
     }
    }
    else if ( nextPage < steps.Count )
    {
     step nextStep = (step)steps[nextPage];

     // A false result leaves the indices and display unchanged.
     if ( currentStep.OnSetInActive(true))
     {
      mainPanel.Controls[mainPanel.Controls.IndexOf(currentStep)].Hide( );
      StepNameLabel.Text = nextStep.StepName;
      StepDescriptionLabel.Text = nextStep.StepDescription;
      mainPanel.Controls[mainPanel.Controls.IndexOf(nextStep)].Show( );
      StepNameLabel.Refresh( );
      StepDescriptionLabel.Refresh( );
      nextStep.OnSetActive();

      previousPage = currentPage;
      currentPage = nextPage;
      nextPage++;
     }
    }
    // With three steps, moving to page 2 makes nextPage 3, which equals the count, so the button
    // reads "Finish"; with one step the first click only sets this text.
    if ( nextPage == steps.Count )
    {
     FinishText = "Finish";
    }
    if ( previousPage >= 0 && Back.Enabled == false )
     this.EnableWizardButtons(0,true);
   }
   // Once the text is "Finish" the button stays disabled until something calls
   // EnableWizardButtons(1, true).
   if(FinishText == "Finish")
    this.NextFinish.Enabled = false;
   else
    this.NextFinish.Enabled = true;
   // A focus failure is swallowed and focus falls back to Cancel, with that failure also ignored.
   try {
    NextFinish.Focus();
   }
   catch {
    try {
     Cancel.Focus();
    }
    catch {}
   }
  }

  private void Back_Click(object sender, System.EventArgs e)
  {
   Back.Enabled = false;
   // previousPage of -1 means the first page is showing, so nothing moves.
   if ( steps.Count > 0 && previousPage != -1 )
   {
    step currentStep = (step)steps[currentPage];
    step previousStep = (step)steps[previousPage];

    if ( currentStep.OnSetInActive(false))
    {
     // Leaving the last page backward turns Finish back into Next.
     if ( FinishText == "Finish" )
     {
      FinishText = "Next >";
      NextFinish.Enabled = true;
     }
     mainPanel.Controls[mainPanel.Controls.IndexOf(currentStep)].Hide( );
     mainPanel.Controls[mainPanel.Controls.IndexOf(previousStep)].Show( );
     StepNameLabel.Text = previousStep.StepName;
     StepDescriptionLabel.Text = previousStep.StepDescription;
     StepNameLabel.Refresh( );
     StepDescriptionLabel.Refresh( );
     previousStep.OnSetActive();

     nextPage = currentPage;
     currentPage = previousPage;
     previousPage--;
    }
   }
   // Back ends enabled unless the first page is showing, even when the step refused to be left.
   Back.Enabled = previousPage != -1;
  }
  /// <summary>
  /// Override point run when Finish is accepted.
  /// </summary>
  protected virtual bool ProcessWizard()
  {
   return true;
  }

  private void Wizard_Closed(object sender, System.EventArgs e)
  {
   // Steps are disposed and the list emptied, so this form instance has no pages afterward.
   foreach(step step in steps) {
    step.Dispose();
   }
   steps.Clear();
   // save window states
   SilentImageUtilities.UserPrefs.GetInstance().Set("IMPORT_MAXIMIZED", Convert.ToString(this.WindowState == FormWindowState.Maximized) );
   // Size is saved only in the normal state, so maximized or minimized dimensions never overwrite
   // the stored ones.
   if(this.WindowState == FormWindowState.Normal) {
    SilentImageUtilities.UserPrefs.GetInstance().Set("IMPORT_WIDTH", Convert.ToString(this.Width));
    SilentImageUtilities.UserPrefs.GetInstance().Set("IMPORT_HEIGHT", Convert.ToString(this.Height));
   }
  }
 }
}
