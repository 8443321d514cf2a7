/*
 * Checks what the dialog stores when it closes. OK keeps the changed rules, so a new dialog on the
 * same class and source shows them, and Cancel keeps none. Stored rules stay with their class and
 * source. Forget runs on each source in finally, even when an assertion fails.
 */
using System.Windows.Forms;
using Autodesk.Gis.Map.Platform;
using Xunit;

namespace SplitMergeRulesUI.Tests
{
    public class StoringTests
    {
        [Fact]
        public unsafe void OkStoresTheChangedRulesAndTheDialogShowsThemWhenOpenedAgain()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            try
            {
                using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
                {
                    driver.Select("Owner");
                    driver.Pick("mergeRuleComboBox", "Concatenate");
                    driver.Find<TextBox>("mergeExpressionTextBox").Text = ", ";
                    // OK closes and disposes the dialog. The next Open on the same class and
                    // source must show Concatenate with its separator, and the untouched split
                    // rule must still show its default Duplicate.
                    driver.Find<Button>("okButton").PerformClick();
                    Assert.True(driver.Dialog.IsDisposed);
                }
                using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
                {
                    driver.Select("Owner");
                    Assert.Equal("Concatenate", driver.Find<ComboBox>("mergeRuleComboBox").Text);
                    Assert.Equal(", ", driver.Find<TextBox>("mergeExpressionTextBox").Text);
                    Assert.Equal("Duplicate", driver.Find<ComboBox>("splitRuleComboBox").Text);
                }
            }
            finally
            {
                DialogDriver.Forget(source);
            }
        }

        [Fact]
        public unsafe void CancelStoresNothingAndOkOnlyTheChangedPropertyOfThatClassAndSource()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgClassDefinition lots = DialogDriver.Parcels(MgFeatureGeometricType.Surface, "Cadastre:Lots");
            MgResourceIdentifier source = DialogDriver.NewSource();
            MgResourceIdentifier otherSource = DialogDriver.NewSource();
            try
            {
                using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
                {
                    driver.Select("Area");
                    driver.Pick("mergeRuleComboBox", "Maximum");
                    // The next dialog must show no local merge rule for Area, proving Cancel
                    // stored nothing.
                    driver.Find<Button>("cancelButton").PerformClick();
                }
                using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
                {
                    Assert.Null(driver.Tag("Area").MergeRule.LocalString);
                    driver.Select("Area");
                    driver.Pick("mergeRuleComboBox", "Maximum");
                    driver.Find<Button>("okButton").PerformClick();
                }
                // Only Area's merge rule was changed, so Floors has neither rule stored.
                using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
                {
                    Assert.Equal("Maximum", driver.Tag("Area").MergeRule.LocalString);
                    Assert.Null(driver.Tag("Floors").MergeRule.LocalString);
                    Assert.Null(driver.Tag("Floors").SplitRule.LocalString);
                }
                // The same source with another class name, and the same class with another source,
                // each see nothing of the stored rule.
                using (DialogDriver driver = DialogDriver.Open(&lots, &source))
                {
                    Assert.Null(driver.Tag("Area").MergeRule.LocalString);
                }
                using (DialogDriver driver = DialogDriver.Open(&parcels, &otherSource))
                {
                    Assert.Null(driver.Tag("Area").MergeRule.LocalString);
                }
            }
            finally
            {
                DialogDriver.Forget(source);
                DialogDriver.Forget(otherSource);
            }
        }
    }
}
