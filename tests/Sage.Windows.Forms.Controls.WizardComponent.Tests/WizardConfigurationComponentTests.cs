/*
 * Drives a configuration-driven wizard hosted on a real form through its buttons, and checks page
 * order, visibility, titles, button states, deactivation directions and stored status. WizardForm
 * wires the component in a fixed order: host set, layout added, then handlers for the
 * configuration file, the wizard id and optionally status storage, then the form shown.
 * BeginInit/EndInit runs last and loads the pages. The wizards "TWOPAGES" and "HIDDENMIDDLE" come
 * from Wizards.xml beside the test binaries, and each test gets its own temporary status folder,
 * deleted in teardown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Windows.Forms.CommonLayoutControls;

namespace Sage.Windows.Forms.Controls.WizardComponent.Tests
{
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class WizardConfigurationComponentTests
	{
		/// <summary>
		/// Resolved against the test directory; every wizard id the tests use must be defined in
		/// this file.
		/// </summary>
		private static readonly string ConfigFile = Path.Combine(TestContext.CurrentContext.TestDirectory, "Wizards.xml");
		private string _statusFolder;

		[SetUp]
		public void SetUp()
		{
			// The GUID suffix keeps each test's status file apart, so the resume test cannot read
			// a page saved by another test.
			_statusFolder = Path.Combine(Path.GetTempPath(), "wizard-status-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_statusFolder);
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(_statusFolder, true);
		}

		/// <summary>A form hosting a wizard in a frame layout, configured from Wizards.xml.</summary>
		private sealed class WizardForm : Form
		{
			public readonly WizardConfigurationComponent Wizard = new WizardConfigurationComponent();
			public bool Finished;

			public WizardForm(string wizardId, string statusFolder)
			{
				Width = 800;
				Height = 560;
				FrameLayoutControl layout = new FrameLayoutControl();
				layout.Dock = DockStyle.Fill;
				// As a designer's InitializeComponent does: the host is set before the layout joins the form.
				Wizard.WizardHost = layout;
				Controls.Add(layout);
				Wizard.ApplicationTitle = "Company Setup";
				Wizard.InitializationInformationRequested += (s, e) =>
				{
					e.WizardConfigurationFile = ConfigFile;
					e.WizardId = wizardId;
				};
				// Passing null leaves the status-storing event without a handler, as most tests
				// here do.
				if (statusFolder != null)
				{
					Wizard.InformationRequestedForStoringStatus += (s, e) =>
					{
						e.WizardId = wizardId;
						e.WizardStatusStoragePath = statusFolder;
					};
				}
				Wizard.FinishClicked += (s, e) => Finished = true;
				// CloseParent closes this form, which the finish test checks as disposed or
				// hidden.
				Wizard.CloseParent += (s, e) => Close();
				Show();
				// Initialisation comes after every handler is attached and the form is shown, so
				// any requests it raises find their handlers.
				Wizard.BeginInit();
				Wizard.EndInit();
			}

			public CompanyPage Page(int index)
			{
				// The cast fails for a page that is not a CompanyPage or subclass, so only call
				// this for such indexes.
				return (CompanyPage)Wizard.ElementPropertyCollection[index].ElementReference;
			}

			public void Click(Button button)
			{
				button.PerformClick();
				// PerformClick only raises Click; DoEvents lets the resulting page switch and
				// layout messages run before the assertions.
				Application.DoEvents();
			}
		}

		[Test]
		public void TwoPageWizardMovesNextAndBackThenFinishes()
		{
			using (WizardForm form = new WizardForm("TWOPAGES", null))
			{
				WizardCommandButtonsFrame buttons = form.Wizard.FrameControls;
				Assert.That(form.Wizard.ElementPropertyCollection, Has.Count.EqualTo(2));
				Assert.That(form.Page(0), Is.InstanceOf<CompanyPage>().And.Not.InstanceOf<ReviewPage>());
				Assert.That(form.Page(1), Is.InstanceOf<ReviewPage>());
				Assert.That(form.Page(0).Visible, Is.True);
				Assert.That(form.Wizard.ContentDescription.ContentTitle, Is.EqualTo("Company"));
				// On the first page Back is disabled, and Finish stays disabled until the last
				// page.
				Assert.That(buttons.BackButtonContainer.Enabled, Is.False);
				Assert.That(buttons.FinishButtonContainer.Enabled, Is.False);

				form.Click(buttons.NextButton);
				Assert.That(form.Wizard.CurrentElementIndex, Is.EqualTo(1));
				Assert.That(form.Page(1).Visible, Is.True);
				Assert.That(form.Page(0).Visible, Is.False);
				Assert.That(form.Wizard.ContentDescription.ContentTitle, Is.EqualTo("Review"));
				// On a later page the header joins the application title and the page title with "
				// - "; on the first page it shows the bare application title.
				Assert.That(form.Wizard.ApplicationHeader.ApplicationTitle, Is.EqualTo("Company Setup - Review"));
				Assert.That(buttons.NextButtonContainer.Enabled, Is.False);
				Assert.That(buttons.FinishButtonContainer.Enabled, Is.True);

				form.Click(buttons.BackButton);
				Assert.That(form.Wizard.CurrentElementIndex, Is.EqualTo(0));
				Assert.That(form.Page(0).Visible, Is.True);
				Assert.That(form.Wizard.ApplicationHeader.ApplicationTitle, Is.EqualTo("Company Setup"));

				form.Click(buttons.NextButton);
				form.Click(buttons.FinishButton);
				Assert.That(form.Finished, Is.True);
				Assert.That(form.IsDisposed || !form.Visible, Is.True);
				// Page 0 was left forward twice (Next, then Next again after Back); page 1 was
				// left backward once, then by Finish as the final deactivation.
				Assert.That(form.Page(0).Departures, Is.EqualTo(new[] { ElementDeactivationDirection.Forward, ElementDeactivationDirection.Forward }));
				Assert.That(form.Page(1).Departures, Is.EqualTo(new[] { ElementDeactivationDirection.Backward, ElementDeactivationDirection.FinalDeactivation }));
			}
		}

		[Test]
		public void WizardResumesAtTheUsersLastPage()
		{
			using (WizardForm form = new WizardForm("TWOPAGES", _statusFolder))
			{
				form.Click(form.Wizard.FrameControls.NextButton);
				// Cancelling with a status folder must leave WizardStatus.xml recording page 1,
				// where the second form resumes.
				form.Click(form.Wizard.FrameControls.CancelButton);
			}
			Assert.That(File.Exists(Path.Combine(_statusFolder, "WizardStatus.xml")), Is.True);

			using (WizardForm again = new WizardForm("TWOPAGES", _statusFolder))
			{
				Assert.That(again.Wizard.CurrentElementIndex, Is.EqualTo(1));
				Assert.That(again.Page(1).Visible, Is.True);
			}
		}

		[Test]
		public void PageThatRefusesToLeaveKeepsTheWizardOnItAndStopsFinish()
		{
			using (WizardForm form = new WizardForm("TWOPAGES", null))
			{
				form.Page(0).RefuseToLeave = true;
				form.Click(form.Wizard.FrameControls.NextButton);
				Assert.That(form.Wizard.CurrentElementIndex, Is.EqualTo(0));
				Assert.That(form.Page(0).Visible, Is.True);

				form.Page(0).RefuseToLeave = false;
				form.Click(form.Wizard.FrameControls.NextButton);
				form.Page(1).RefuseToLeave = true;
				CancelEventArgs finish = new CancelEventArgs();
				// The CancelEventArgs is passed in directly, so the test can see a refusing last
				// page set Cancel while FinishClicked is never raised.
				form.Wizard.FrameControls.SimulateClickFinish(finish);
				Assert.That(finish.Cancel, Is.True);
				Assert.That(form.Finished, Is.False);
				Assert.That(form.Visible, Is.True);
			}
		}

		[Test]
		public void PageNotAllowedToExistIsLeftOutOfTheSequence()
		{
			using (WizardForm form = new WizardForm("HIDDENMIDDLE", null))
			{
				// The middle page's IsElementAllowedToExist returns false, so it is marked
				// NotAvailable and gets no navigation link (2 of 3). Next and Back then jump
				// between indexes 0 and 2.
				Assert.That(form.Wizard.ElementPropertyCollection[1].ActiveElement, Is.EqualTo(GlobalEnums.ActiveElementEnum.NotAvailable));
				Assert.That(form.Wizard.NavigationBar.NavigationLinks, Has.Count.EqualTo(2));

				form.Click(form.Wizard.FrameControls.NextButton);
				Assert.That(form.Wizard.CurrentElementIndex, Is.EqualTo(2));
				form.Click(form.Wizard.FrameControls.BackButton);
				Assert.That(form.Wizard.CurrentElementIndex, Is.EqualTo(0));
			}
		}

		[Test]
		public void DisabledPageIsSkippedAndItsLinkGreyed()
		{
			using (WizardForm form = new WizardForm("HIDDENMIDDLE", null))
			{
				WizardElementProperties review = form.Wizard.ElementPropertyCollection[2];
				review.ActiveElement = GlobalEnums.ActiveElementEnum.Disabled;
				// Changing ActiveElement is followed by UpdateFrameButtons so the link and buttons
				// reflect it; with the last page disabled, Next turns off and Finish stays on.
				form.Wizard.UpdateFrameButtons();
				Assert.That(review.NavigationLinkObject.LinkEnabled, Is.False);
				Assert.That(form.Wizard.FrameControls.NextButtonContainer.Enabled, Is.False);
				Assert.That(form.Wizard.FrameControls.FinishButtonContainer.Enabled, Is.True);
			}
		}

		[Test]
		public void ReaderTakesOnlyTheNamedWizard()
		{
			Assert.That(new WizardConfigFileReader(ConfigFile, "HIDDENMIDDLE").GetPropertiesCollection(), Has.Count.EqualTo(3));
			// An unknown wizard id yields an empty collection rather than an error.
			Assert.That(new WizardConfigFileReader(ConfigFile, "NOSUCH").GetPropertiesCollection(), Is.Empty);
		}
	}
}
