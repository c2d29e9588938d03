/*
 * Builds a three-page wizard in which each page holds one text box, shows it as a dialog, then
 * prints the collected entries to the console. ExampleWizard creates the TextStep pages in order,
 * links each one back to itself through ParentWizard, and adds it. Processing appends each page's
 * name and text to Parameters, which CreateSummary joins one per line. Main reads that summary
 * after ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using WizardControl;

namespace WizardExample
{
	/// <summary>
	/// A page with one text field: it can't be left forward while the field is empty.
	/// </summary>
	public class TextStep : step
	{
		private readonly string name;
		private readonly bool last;
		public readonly TextBox Field = new TextBox();

		public TextStep(string name, bool last)
		{
			this.name = name;
			this.last = last;
			Dock = DockStyle.Fill;
			Field.SetBounds(16, 16, 300, 20);
			Field.TextChanged += Field_TextChanged;
			Controls.Add(Field);
		}

		public override string StepName { get { return name; } }

		public override string StepDescription { get { return "Type the " + name.ToLower() + "."; } }

		public override bool OnSetInActive(bool forward)
		{
			// Going back always succeeds; going forward fails only while the field is empty.
			return !forward || Field.Text.Length > 0;
		}

		private void Field_TextChanged(object sender, EventArgs e)
		{
			// Finish is disabled when the last page is reached; the last step enables it once filled.
			if (last && Field.Text.Length > 0)
				ParentWizard.EnableWizardButtons(1, true);
		}
	}

	public class ExampleWizard : Wizard
	{
		public ExampleWizard() : base("Example wizard", "Three steps")
		{
			string[] names = { "Name", "Email", "City" };
			for (int i = 0; i < names.Length; i++)
			{
				// Only the third page, City, gets last set to true.
				TextStep s = new TextStep(names[i], i == names.Length - 1);
				s.ParentWizard = this;
				AddStep(s);
			}
		}

		protected override bool ProcessWizard()
		{
			foreach (TextStep s in Steps)
				Parameters.Add(s.StepName + ": " + s.Field.Text);
			// Returning false lets the wizard close after processing; the tests show that true
			// keeps it open.
			return false;
		}

		public override string CreateSummary()
		{
			return string.Join(Environment.NewLine, (string[])Parameters.ToArray(typeof(string)));
		}
	}

	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			ExampleWizard wizard = new ExampleWizard();
			wizard.ShowDialog();
			Console.WriteLine(wizard.CreateSummary());
		}
	}
}
