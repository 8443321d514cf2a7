/*
 * Exercises the tree's context menu: select all, unselect all, selection by data type and by
 * nullability, and the check marks these items show. Type and nullability items add to the current
 * selection, and pressing a type item again removes the properties it added.
 */
using Autodesk.Gis.Map.Platform;
using Xunit;

namespace SplitMergeRulesUI.Tests
{
    public class TreeMenuTests
    {
        [Fact]
        public unsafe void MenuSelectsOnlyEditablePropertiesAndItsChecksFollow()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Menu("selectAllPropertiesToolStripMenuItem");
                // The read-only, auto-generated FeatId and the geometry are never selected.
                Assert.Equal(new[] { "Owner", "Area", "Floors", "Surveyed" }, driver.Selected);
                Assert.Equal("<varies>", driver.Find<System.Windows.Forms.Label>("attrNullableValueLabel").Text);
                // Select all includes the non-nullable Area and Floors, so the nullable item stays
                // unchecked.
                Assert.False(driver.Checked("selectNullablePropertiesToolStripMenuItem"));

                driver.Menu("unselectAllPropertiesToolStripMenuItem");
                Assert.Empty(driver.Selected);

                driver.Menu("floatingpointToolStripMenuItem");
                Assert.Equal(new[] { "Area" }, driver.Selected);
                Assert.True(driver.Checked("doubleToolStripMenuItem"));

                // Integer adds Floors to the Area already selected.
                driver.Menu("integerToolStripMenuItem");
                Assert.Equal(new[] { "Area", "Floors" }, driver.Selected);
                Assert.True(driver.Checked("integerToolStripMenuItem"));

                driver.Menu("stringToolStripMenuItem");
                Assert.Equal(new[] { "Owner", "Area", "Floors" }, driver.Selected);
                // The second press on string takes Owner back out.
                driver.Menu("stringToolStripMenuItem");
                Assert.Equal(new[] { "Area", "Floors" }, driver.Selected);

                driver.Menu("unselectAllPropertiesToolStripMenuItem");
                driver.Menu("selectNullablePropertiesToolStripMenuItem");
                Assert.Equal(new[] { "Owner", "Surveyed" }, driver.Selected);
                Assert.True(driver.Checked("selectNullablePropertiesToolStripMenuItem"));
                // With Owner selected, string is checked, and with Area unselected, double is not.
                Assert.True(driver.Checked("stringToolStripMenuItem"));
                Assert.False(driver.Checked("doubleToolStripMenuItem"));

                // Non-nullable adds Area and Floors, giving the same four properties as select
                // all.
                driver.Menu("selectNonnullablePropertiesToolStripMenuItem");
                Assert.Equal(new[] { "Owner", "Area", "Floors", "Surveyed" }, driver.Selected);
            }
        }
    }
}
