/*
 * Puts each described field into edit mode and works with the editor control it adds as a child.
 * Typing into that editor and then ending or cancelling the edit decides what lands in Value or
 * Description. Editor finds that child, so it only works between a BeginEdit call and the end of
 * the edit, when the editor is removed again. The limit and alarm tests hook LimitViolation and
 * AlarmCalling and check the raised events. The last test checks how MeasurementList stacks and
 * aligns the fields in its panel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // Described fields edited in place: the editor appears over the value and commits into it.
    [Collection("WinForms")]
    public class B_DescribedFieldTests
    {
        private static T Editor<T>(Control field) where T : Control
        {
            // Single throws if no editor of type T is present or more than one is, which also
            // catches an editor left behind by an earlier edit.
            return field.Controls.OfType<T>().Single();
        }

        [Fact]
        public void NumericBoxAndTextBoxCommitTypedValuesAndReadOnlyRefusesEditing()
        {
            var number = new DescribedNumericBox { Description = "Speed", Unit = "km/h", DecimalPlaces = 1 };
            var text = new DescribedTextBox { Location = new Point(0, 30), MaxLength = 4 };
            using (B_DisplayTests.Host(number, text))
            {
                Assert.True(number.BeginEditValue());
                // ToString uses the current culture, so the typed text parses whatever the decimal
                // separator is.
                Editor<NumericBoxEx>(number).Text = (12.5).ToString();
                Assert.True(number.EndEdit());
                Assert.Equal(12.5, number.Value);
                Assert.False(number.EditMode);
                // After EndEdit the editor must be gone from Controls, not just hidden.
                Assert.Empty(number.Controls.OfType<NumericBoxEx>());

                Assert.True(text.BeginEditValue());
                // MaxLength set on the field must carry over to its editor.
                Assert.Equal(4, Editor<TextBoxNoBeep>(text).MaxLength);
                Editor<TextBoxNoBeep>(text).Text = "gear";
                text.EndEdit();
                Assert.Equal("gear", text.Value);

                Assert.True(text.BeginEditDescription());
                Editor<System.Windows.Forms.TextBox>(text).Text = "Mode";
                text.CancelEdit();
                // Cancelling discards "Mode" and leaves the default description text in place.
                Assert.Equal("Description", text.Description);

                number.ReadOnly = true;
                // A read-only field refuses to start editing and returns false instead.
                Assert.False(number.BeginEditValue());
            }
        }

        [Fact]
        public void ComboBoxPicksAnItemAndNumericUpDownRefusesValuesOutsideItsLimits()
        {
            var combo = new DescribedComboBox { Items = new object[] { "Off", "On" } };
            var updown = new DescribedNumericUpDown { Location = new Point(0, 30), Minimum = 0, Maximum = 10, Value = 5 };
            using (B_DisplayTests.Host(combo, updown))
            {
                Assert.True(combo.BeginEditValue());
                var list = Editor<System.Windows.Forms.ComboBox>(combo);
                Assert.Equal(2, list.Items.Count);
                list.SelectedIndex = 1;
                // Picking an item commits straight away, without an EndEdit call, and Value then
                // reports the selected index as a double.
                Assert.False(combo.EditMode);
                Assert.Equal(1, combo.SelectedIndex);
                Assert.Equal(1d, combo.Value);

                var violations = new List<LimitEventArgs>();
                updown.LimitViolation += (s, e) => violations.Add(e);
                Assert.True(updown.BeginEditValue());
                // 20 is above Maximum 10, so ValidateLimits reports false. EndEdit then keeps the
                // old value of 5 and raises one high-side violation.
                Editor<NumericUpDownEx>(updown).Value = 20;
                Assert.False(updown.ValidateLimits(false));
                updown.EndEdit();
                Assert.Equal(5, updown.Value);
                Assert.True(violations.Single().HighViolation);

                updown.BeginEditValue();
                Editor<NumericUpDownEx>(updown).Value = 7;
                updown.EndEdit();
                Assert.Equal(7, updown.Value);
            }
        }

        [Fact]
        public void NumericBoxAlarmColoursTheValueAndCallsOncePerValue()
        {
            var number = new DescribedNumericBox { AlarmHigh = 100, AlarmLow = 0, Size = new Size(250, 22) };
            using (B_DisplayTests.Host(number))
            {
                var alarms = new List<LimitEventArgs>();
                number.AlarmCalling += (s, e) => alarms.Add(e);
                number.Value = 50;
                // 50 lies inside the range 0 to 100 and raises nothing; -3 raises a single
                // low-side alarm.
                number.Value = -3;
                Assert.False(alarms.Single().HighViolation);
                // Counts pixels in the alarm colour range. More than 50 means the value is drawn
                // in that colour, and none may remain once the low alarm is disabled.
                Assert.True(B_DisplayTests.Count(number, c => c.R > 240 && c.G > 140 && c.G < 180 && c.B < 30) > 50);
                number.AlarmLowEnabled = false;
                Assert.Equal(0, B_DisplayTests.Count(number, c => c.R > 240 && c.G > 140 && c.G < 180 && c.B < 30));
            }
        }

        [Fact]
        public void MeasurementListStacksItsFieldsAndSetsTheirAlignment()
        {
            var list = new MeasurementList { Size = new Size(300, 200) };
            using (B_DisplayTests.Host(list))
            {
                var a = new DescribedNumericBox();
                var b = new DescribedTextBox();
                list.Panel.Controls.Add(a);
                list.Panel.Controls.Add(b);
                Assert.Equal(0, a.Top);
                // Fields stack in insertion order: b starts where a ends and takes the panel's
                // full client width.
                Assert.Equal(a.Height, b.Top);
                Assert.Equal(list.Panel.ClientSize.Width, b.Width);

                list.TextAlignment = HorizontalAlignment.Left;
                Assert.Equal(HorizontalAlignment.Left, a.TextAlignment);
                b.TextAlignment = HorizontalAlignment.Center;
                // The list's alignment overrides the child's own setting, which stays Left.
                Assert.Equal(HorizontalAlignment.Left, b.TextAlignment);

                ((NORREFEN.Ixdalin.Designer.IParentControlDesigner)list.Panel).OnControlsDragDrop(new Control[] { b }, new Point(5, 1));
                // Dropping b at a point near the top moves it in front of a, so their order and
                // positions swap.
                Assert.Equal(0, b.Top);
                Assert.Equal(b.Height, a.Top);
            }
        }
    }
}
