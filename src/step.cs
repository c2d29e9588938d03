using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WizardControl
{
	/// <summary>
	/// Summary description for step.
	/// </summary>
	public class step : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Base page for a Wizard. Subclasses override the virtual members; the defaults here
		/// return null or false.
		/// </summary>
		public step()
		{
			// This call is required by the Windows.Forms Designer.
			if ( !this.DesignMode )
				InitializeComponent();

		}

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

		public virtual string StepName
		{
			get
			{
				return null;
			}
		}

		public virtual string StepDescription
		{
			get
			{
				return null;
			}
		}

		public virtual bool ValidateStep()
		{
			return false;
		}

		/// <summary>
		/// Called by the Wizard after this step is shown. Its return value is never read by the
		/// shown Wizard.
		/// </summary>
		public virtual bool OnSetActive()
		{
			return false;
		}

		/// <summary>
		/// forward is true when leaving by Next or Finish and false when leaving by Back.
		/// Returning false keeps the wizard on this step, so this default blocks all navigation
		/// until overridden.
		/// </summary>
		public virtual bool OnSetInActive(bool forward)
		{
			return false;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// step
			// 
			this.Name = "step";
			this.Size = new System.Drawing.Size(336, 232);

		}
		#endregion

		/// <summary>
		/// Never set by AddStep; whoever adds the step must assign ParentWizard.
		/// </summary>
		protected Wizard parentWizard;

		public Wizard ParentWizard
		{
			get
			{
				return this.parentWizard;
			}
			set
			{
				this.parentWizard = value;
			}
		}
	}
}
