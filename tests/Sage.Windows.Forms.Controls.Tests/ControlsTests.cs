/*
 * Three independent tests of standalone controls, each disposed by its using block: a nullable
 * date picker, a numeric box's character filter and negative colouring, and a panel extender that
 * ties a panel's width to its parent's.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NUnit.Framework;

namespace Sage.Windows.Forms.Controls.Tests
{
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class ControlsTests
	{
		[Test]
		public void DatePickerHoldsNoDateUntilOneIsGiven()
		{
			using (DateTimePickerNullable picker = new DateTimePickerNullable())
			{
				picker.Format = DateTimePickerFormat.Short;
				// Null must set IsNullDate; assigning a real date afterwards clears it and must
				// leave the Short format set earlier unchanged.
				picker.Value = null;
				Assert.That(picker.IsNullDate, Is.True);
				Assert.That(picker.Value, Is.Null);

				DateTime received = new DateTime(2024, 3, 15);
				picker.Value = received;
				Assert.That(picker.IsNullDate, Is.False);
				Assert.That(picker.Value, Is.EqualTo(received));
				Assert.That(picker.Format, Is.EqualTo(DateTimePickerFormat.Short));
			}
		}

		[Test]
		public void NumericBoxRefusesCharactersItDoesNotAllow()
		{
			using (BindableNumericTextBox box = new BindableNumericTextBox())
			{
				box.AllowDecimal = false;
				box.AllowNegative = false;
				box.AllowGroupSeparator = false;
				Assert.That(box.IsAllowedChar('7'), Is.True);
				Assert.That(box.IsAllowedChar('a'), Is.False);
				Assert.That(box.IsAllowedChar('-'), Is.False);
				Assert.That(box.IsAllowedChar('.'), Is.False);

				// AllowNegative is switched on before the negative text is assigned, so '-'
				// becomes allowed and a value below zero is expected to take NegativeColor as its
				// fore colour.
				box.AllowNegative = true;
				box.Text = "-250";
				Assert.That(box.IsAllowedChar('-'), Is.True);
				Assert.That(box.ForeColor, Is.EqualTo(box.NegativeColor));
			}
		}

		[Test]
		public void ExtendedPanelFollowsItsContainerUpToItsMaximumWidth()
		{
			using (Container components = new Container())
			using (Panel page = new Panel { Width = 800 })
			{
				Panel paragraph = new Panel { Left = 10 };
				page.Controls.Add(paragraph);
				new PanelExtender(components).SetMaxWidth(paragraph, 450);
				// The parent is 800 wide and the panel sits at Left 10, so the width is capped at
				// 450; once the parent shrinks to 300 the panel takes 300 - 10 = 290, under the
				// cap.
				Assert.That(paragraph.Width, Is.EqualTo(450));

				page.Width = 300;
				Assert.That(paragraph.Width, Is.EqualTo(290));
			}
		}
	}
}
