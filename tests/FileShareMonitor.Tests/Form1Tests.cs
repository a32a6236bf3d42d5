/*
 * Opens the monitor form on a temporary random file and reaches its private controls by
 * reflection. Runs are started with a button click and stopped from within once a rate appears.
 * The tests check the rate boxes, the saved settings, unchanged file contents after writing, and
 * which buttons the access mode and file name enable.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace FileShareMonitor.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class Form1Tests
    {
        private string file;

        [SetUp]
        public void SetUp()
        {
            this.file = Path.Combine(Path.GetTempPath(), "fsm-" + Guid.NewGuid().ToString("N") + ".bin");
            // 3 × 256 × 1024 + 100 = 786,532 bytes of data.
            var data = new byte[3 * 256 * 1024 + 100];
            // A fixed seed of 7 gives every run the same contents.
            new Random(7).NextBytes(data);
            File.WriteAllBytes(this.file, data);
        }

        [TearDown]
        public void TearDown()
        {
            File.Delete(this.file);
        }

        private static T Get<T>(Form1 form, string name)
        {
            // Reads a private instance field of Form1 by name; a missing name makes GetField
            // return null, and GetValue then throws.
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private Form1 Open(string access)
        {
            var form = new Form1();
            form.Show();
            Get<TextBox>(form, "FileName").Text = this.file;
            Get<ComboBox>(form, "AccessMode").SelectedItem = access;
            // Chosen by item text, so these strings must match the combo box items exactly.
            Get<ComboBox>(form, "ShareMode").SelectedItem = "ReadWrite";
            return form;
        }

        private static void RunUntil(Form1 form, Button start, string rateBox)
        {
            var rate = Get<TextBox>(form, rateBox);
            // The first rate shown stops the run from within: a worker that reports faster than the form draws
            // would keep DoEvents from returning.
            rate.TextChanged += (sender, e) =>
            {
                if (rate.Text != "")
                    start.PerformClick();
            };
            // The first click starts the run; the handler above clicks again to stop it once a
            // rate appears.
            start.PerformClick();
            var until = DateTime.Now.AddSeconds(20);
            // The run counts as stopped once the button's text starts with "Start" again; after 20
            // seconds the loop gives up.
            while (!start.Text.StartsWith("Start") && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Test]
        public void ContinuousReadingShowsRatesAndKeepsTheSettings()
        {
            using (var form = this.Open("Read"))
            {
                RunUntil(form, Get<Button>(form, "StartContRead"), "ReadRate");

                foreach (var box in new[] { "MinRead", "ReadRate", "MaxRead" })
                {
                    Assert.That(double.Parse(Get<TextBox>(form, box).Text), Is.GreaterThan(0), box);
                }
                Assert.That(Get<TextBox>(form, "WriteRate").Text, Is.Empty);
                Assert.That(Get<Button>(form, "StartContRead").Text, Does.StartWith("Start"));
            }

            // Reload reads the stored settings back, so the checks see what was saved rather than
            // the values held in memory.
            Properties.Settings.Default.Reload();
            Assert.That(Properties.Settings.Default.FileName, Is.EqualTo(this.file));
            Assert.That(Properties.Settings.Default.AccessMode, Is.EqualTo("Read"));
            // A new form has to load the saved file name into its box.
            using (var again = new Form1())
            {
                Assert.That(Get<TextBox>(again, "FileName").Text, Is.EqualTo(this.file));
            }
        }

        [Test]
        public void ContinuousWritingRewritesTheSameBytes()
        {
            var before = File.ReadAllBytes(this.file);
            using (var form = this.Open("ReadWrite"))
            {
                RunUntil(form, Get<Button>(form, "StartContWrite"), "WriteRate");
                Assert.That(Get<TextBox>(form, "WriteRate").Text, Is.Not.Empty);
                Assert.That(Get<TextBox>(form, "ReadRate").Text, Is.Not.Empty);
            }
            // Writing must leave every byte of the file as it was.
            Assert.That(File.ReadAllBytes(this.file), Is.EqualTo(before));
        }

        [Test]
        public void AccessModeDecidesWhichButtonsAreEnabled()
        {
            using (var form = this.Open("Write"))
            {
                Assert.That(Get<Button>(form, "StartContRead").Enabled, Is.False);
                Assert.That(Get<Button>(form, "StartContWrite").Enabled, Is.False);

                Get<ComboBox>(form, "AccessMode").SelectedItem = "Read";
                Assert.That(Get<Button>(form, "StartContRead").Enabled, Is.True);
                Assert.That(Get<Button>(form, "WriteOne").Enabled, Is.False);

                // A file name that does not exist disables the start button and the access mode
                // box.
                Get<TextBox>(form, "FileName").Text = this.file + ".missing";
                Assert.That(Get<Button>(form, "StartContRead").Enabled, Is.False);
                Assert.That(Get<ComboBox>(form, "AccessMode").Enabled, Is.False);
            }
        }
    }
}
