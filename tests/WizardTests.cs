/*
 * Drives Wizard through TestWizard and TestStep, whose permission to leave a page and count of
 * activations the tests control. Each test finds child controls by name, presses buttons, and
 * asserts the current page, the label texts and which buttons are enabled. The test on the
 * window's size reads and writes the real UserPrefs file, so its values carry over into later
 * runs.
 */
using System.Drawing;
using System.Windows.Forms;
using SilentImageUtilities;
using WizardControl;
using Xunit;

// Windows Forms tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WizardControl.Tests
{
	public class TestStep : step
	{
		private readonly string name;
		public bool CanLeave = true;
		public int Activated;

		public TestStep(string name) { this.name = name; }
		public override string StepName { get { return name; } }
		public override string StepDescription { get { return name + " description"; } }
		/// <summary>
		/// Counting activations tells a test whether a page was really entered, and how often.
		/// </summary>
		public override bool OnSetActive() { Activated++; return true; }
		public override bool OnSetInActive(bool forward) { return CanLeave; }
	}

	public class TestWizard : Wizard
	{
		public bool KeepOpen;
		public int Processed;

		public TestWizard(params TestStep[] pages)
		{
			foreach (TestStep s in pages)
			{
				s.ParentWizard = this;
				AddStep(s);
			}
		}

		protected override bool ProcessWizard() { Processed++; return KeepOpen; }
		/// <summary>
		/// Searches all nested controls and takes the first match; with no match, indexing the
		/// empty array throws.
		/// </summary>
		public Control Find(string name) { return Controls.Find(name, true)[0]; }
		/// <summary>
		/// PerformClick only acts on a button that can be selected, so the wizard must be shown and
		/// the button enabled first.
		/// </summary>
		public void Press(string name) { ((Button)Find(name)).PerformClick(); }
		public string Page { get { return Find("StepNameLabel").Text; } }
	}

	public class WizardTests
	{
		private static TestWizard Shown(params TestStep[] pages)
		{
			TestWizard w = new TestWizard(pages);
			w.Show();
			return w;
		}

		[Fact]
		public void OpensOnTheFirstPage()
		{
			TestStep one = new TestStep("one");
			using (TestWizard w = Shown(one, new TestStep("two")))
			{
				Assert.Equal("one", w.Page);
				Assert.Equal("one description", w.Find("StepDescriptionLabel").Text);
				Assert.False(w.Find("Back").Enabled);
				Assert.Equal(1, one.Activated);
			}
		}

		[Fact]
		public void NextIsRefusedOrMovesOnAndTheLastPageReadsFinish()
		{
			// The first page refuses to be left, so the first Next must keep the wizard on it.
			TestStep one = new TestStep("one") { CanLeave = false }, two = new TestStep("two");
			using (TestWizard w = Shown(one, two, new TestStep("three")))
			{
				w.Press("NextFinish");
				Assert.Equal("one", w.Page);
				Assert.Equal(0, two.Activated);
				one.CanLeave = true;
				w.Press("NextFinish");
				Assert.Equal("two", w.Page);
				Assert.Equal("two description", w.Find("StepDescriptionLabel").Text);
				Assert.Equal(1, two.Activated);
				Assert.True(w.Find("Back").Enabled);
				Assert.Equal("Next >", w.FinishText);
				w.Press("NextFinish");
				Assert.Equal("three", w.Page);
				Assert.Equal("Finish", w.FinishText);
				// On the last page the button reads Finish but starts disabled, which is why later
				// tests enable it before pressing.
				Assert.False(w.Find("NextFinish").Enabled);
			}
		}

		[Fact]
		public void BackReturnsAPage()
		{
			TestStep two = new TestStep("two");
			using (TestWizard w = Shown(new TestStep("one"), two, new TestStep("three")))
			{
				w.Press("NextFinish");
				w.Press("NextFinish");
				w.Press("Back");
				Assert.Equal("two", w.Page);
				Assert.Equal(2, two.Activated);
				Assert.Equal("Next >", w.FinishText);
				Assert.True(w.Find("NextFinish").Enabled);
				w.Press("Back");
				Assert.Equal("one", w.Page);
				Assert.False(w.Find("Back").Enabled);
			}
		}

		[Fact]
		public void NextOnASingleStepSwitchesToFinishWithoutMoving()
		{
			using (TestWizard w = Shown(new TestStep("one")))
			{
				w.Press("NextFinish");
				Assert.Equal("one", w.Page);
				Assert.Equal("Finish", w.FinishText);
			}
		}

		[Fact]
		public void ChangeWindowTitleBuildsOnTheConstructorsTitle()
		{
			using (Wizard w = new Wizard("Import", "caption"))
			{
				Assert.Equal("Import", w.Text);
				w.ChangeWindowTitle("Source");
				Assert.Equal("Import - Source", w.Text);
				w.ChangeWindowTitle("");
				Assert.Equal("Import", w.Text);
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void FinishProcessesAndClosesUnlessProcessWizardSaysTrue(bool keepOpen)
		{
			// Trace: Next reaches two, and Finish must be re-enabled. The first Finish is refused
			// because two can't be left, so Processed stays 0. Once leaving is allowed, Processed
			// becomes 1, and the wizard is visible only when keepOpen is true.
			TestStep two = new TestStep("two") { CanLeave = false };
			using (TestWizard w = Shown(new TestStep("one"), two))
			{
				w.KeepOpen = keepOpen;
				w.Press("NextFinish");
				Assert.True(w.Find("Back").Enabled);
				w.EnableWizardButtons(1, true);
				w.Press("NextFinish");
				Assert.Equal(0, w.Processed);
				Assert.True(two.Visible);
				two.CanLeave = true;
				w.EnableWizardButtons(1, true);
				w.Press("NextFinish");
				Assert.Equal(1, w.Processed);
				Assert.Equal(keepOpen, w.Visible);
			}
		}

		[Fact]
		public void CancelGivesDialogResultCancel()
		{
			using (TestWizard w = new TestWizard(new TestStep("one")))
			{
				// ShowDialog blocks until the form closes, so Cancel is pressed from the Shown
				// handler.
				w.Shown += delegate { w.Press("Cancel"); };
				Assert.Equal(DialogResult.Cancel, w.ShowDialog());
			}
		}

		[Fact]
		public void CloseStoresTheSizeAndALaterLoadRestoresALargerOne()
		{
			// Not in a using block, because Close disposes a form shown without a dialog.
			TestWizard first = Shown(new TestStep("one"));
			Size larger = new Size(first.Width + 40, first.Height + 30);
			first.Size = larger;
			first.Close();
			Assert.Equal(larger.Width.ToString(), UserPrefs.GetInstance().Get("IMPORT_WIDTH", null));
			Assert.Equal("False", UserPrefs.GetInstance().Get("IMPORT_MAXIMIZED", null));
			using (TestWizard second = Shown(new TestStep("one")))
				Assert.Equal(larger, second.Size);
		}

		[Fact]
		public void EnableWizardButtonsSwitchesTheButtonOfEachIndex()
		{
			using (TestWizard w = Shown(new TestStep("one")))
			{
				// Indexes 0 to 3 map to these buttons in order; only index 0 is enabled.
				string[] buttons = { "Back", "NextFinish", "Cancel", "eraseCardButton" };
				for (int i = 0; i < buttons.Length; i++)
				{
					w.EnableWizardButtons(i, i == 0);
					Assert.Equal(i == 0, w.Find(buttons[i]).Enabled);
				}
				// No button is mapped to index 4 here; the check only confirms that Cancel stays
				// disabled.
				w.EnableWizardButtons(4, true);
				Assert.False(w.Find("Cancel").Enabled);
			}
		}
	}
}
