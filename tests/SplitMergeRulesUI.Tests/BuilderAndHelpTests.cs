/*
 * Drives the rules dialog through its expression builder and its help entry points. The builder
 * test arms AnswerBuilder before each click on the expression button, so a timer can find the
 * modal ExpressionBuilderDialog from inside its message loop, record the text it opened on, and
 * close it with OK or Cancel. The help test sends Console output to a StringWriter and counts the
 * help requests that Application.InvokeHelp writes there.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Gis.Map.Platform;
using Xunit;

namespace SplitMergeRulesUI.Tests
{
    public class BuilderAndHelpTests
    {
        [Fact]
        public unsafe void ExpressionButtonOpensTheBuilderOnTheTextAndPutsItsResultBack()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            // Open takes the addresses of the two locals, which is why each test here is unsafe.
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Select("Area");
                driver.Pick("mergeRuleComboBox", "Calculation");
                Control expression = driver.Find<Control>("mergeExpressionCtl");
                Button button = (Button)expression.Controls["expressionButton"];
                button.Focus();

                // The builder should open on the empty expression of a freshly chosen Calculation
                // rule, and its OK answer should land in the text box. The Cancel that follows
                // must leave "Area * 2" in place.
                AnswerBuilder("Area * 2", "okButton");
                button.PerformClick();
                Assert.Equal("", openedOn);
                AnswerBuilder("Area * 3", "cancelButton");
                button.PerformClick();
                Assert.Equal("Area * 2", expression.Controls["expressionText"].Text);

                // Moving to Floors and back to Area proves the expression was kept in Area's tag
                // and shown again, not merely left in the text box.
                driver.Nodes.Focus();
                driver.Select("Floors");
                driver.Select("Area");
                Assert.Equal("Area * 2", driver.Tag("Area").MergeRule.Expression);
                Assert.Equal("Area * 2", expression.Controls["expressionText"].Text);
            }
        }

        private static string openedOn;

        /// <summary>Answers the builder, once it shows, as a user would, and keeps the text it opened on.</summary>
        private static void AnswerBuilder(string text, string button)
        {
            // The builder is not open yet when this is armed, so the timer polls every 50 ms. A
            // tick that finds no builder just waits for the next one.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                ExpressionBuilderDialog builder = Application.OpenForms.OfType<ExpressionBuilderDialog>().FirstOrDefault();
                if (builder == null)
                    return;
                // Disposing the timer stops further ticks, so each arming answers exactly one
                // builder.
                timer.Dispose();
                openedOn = builder.Controls["expressionText"].Text;
                builder.Controls["expressionText"].Text = text;
                ((Button)builder.Controls[button]).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public unsafe void HelpButtonAndF1AskTheHostsHelpForTheDialogsTopicOncePerPress()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
                {
                    driver.Find<Button>("helpButton").PerformClick();
                    Assert.Equal(1, HelpAsked(output));

                    // F1 raises HelpRequested on the focused control (Mono's Windows Forms does not).
                    Control focused = driver.Find<Control>("splitRuleComboBox");
                    // OnHelpRequested is protected, so reflection calls it on the combo box as F1
                    // would, with an empty point.
                    typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(focused, new object[] { new HelpEventArgs(System.Drawing.Point.Empty) });
                    Assert.Equal(2, HelpAsked(output));
                }
            }
            finally
            {
                // Restoring in finally means a failed assertion cannot leave Console writing into
                // this StringWriter.
                Console.SetOut(console);
            }
        }

        private static int HelpAsked(StringWriter output)
        {
            // Each request adds one line with this topic, so the count grows by one per press.
            return Regex.Matches(output.ToString(), "topic 'split_and_merge_rules_dialog_box'").Count;
        }
    }
}
