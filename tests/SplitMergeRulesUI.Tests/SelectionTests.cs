/*
 * Checks how the rules dialog responds to the properties selected in its tree. The tests cover
 * which attribute values it shows, which split and merge rules it offers for the selected types,
 * and which editor appears for each rule. They also check that a picked rule or an edited
 * expression reaches every selected node's tag and no other. Each test opens the dialog on the
 * Parcels class and a new source, selects with Select, chooses with Pick, and reads back labels,
 * list items and tags.
 */
using System.Windows.Forms;
using Autodesk.Gis.Map.Platform;
using Xunit;

namespace SplitMergeRulesUI.Tests
{
    public class SelectionTests
    {
        [Fact]
        public unsafe void SelectingOnePropertyShowsItsAttributesAndTheRulesOfItsType()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Select("Area");

                Assert.Equal(new[] { "No", "Double", "No", "No", "No" }, new[] {
                    driver.Find<Label>("attrIdValueLabel").Text, driver.Find<Label>("attrDataTypeValueLabel").Text, driver.Find<Label>("attrAutoGenValueLabel").Text,
                    driver.Find<Label>("attrReadOnlyValueLabel").Text, driver.Find<Label>("attrNullableValueLabel").Text });
                // For Area, a double, Geometry ratio is among the split rules, and Duplicate and
                // Sum are the rules shown.
                Assert.Equal(new[] { "Default value", "Duplicate", "Geometry ratio", "Calculation" }, driver.Items("splitRuleComboBox"));
                Assert.Equal("Duplicate", driver.Find<ComboBox>("splitRuleComboBox").Text);
                Assert.Equal(new[] { "Default value", "Sum", "Average", "Minimum", "Maximum", "Calculation" }, driver.Items("mergeRuleComboBox"));
                Assert.Equal("Sum", driver.Find<ComboBox>("mergeRuleComboBox").Text);
                Assert.True(driver.Find<ComboBox>("splitRuleComboBox").Enabled && driver.Find<ComboBox>("mergeRuleComboBox").Enabled);
            }
        }

        [Fact]
        public unsafe void SeveralSelectedShowSharedValuesAndVariesAndTakeTheRuleTogether()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Select("Area", "Owner");

                // Area and Owner agree only on read-only, so nullability, type and merge rule read
                // <varies>. The merge list shrinks to the two rules both types share.
                Assert.Equal("No", driver.Find<Label>("attrReadOnlyValueLabel").Text);
                Assert.Equal("<varies>", driver.Find<Label>("attrNullableValueLabel").Text);
                Assert.Equal("<varies>", driver.Find<Label>("attrDataTypeValueLabel").Text);
                Assert.Equal("<varies>", driver.Find<ComboBox>("mergeRuleComboBox").Text);
                Assert.Equal(new[] { "Default value", "Calculation" }, driver.Items("mergeRuleComboBox"));
                // The fold works on a copy: the nodes keep their own values.
                Assert.Equal(0, driver.Tag("Area").IsNullable);
                Assert.Equal("Sum", driver.Tag("Area").MergeRule.GlobalString);

                // Picking on a mixed selection writes the rule into each selected tag and marks it
                // Changed, while the unselected Floors stays unchanged.
                driver.Pick("mergeRuleComboBox", "Default value");

                foreach (string property in new[] { "Area", "Owner" })
                {
                    Assert.True(driver.Tag(property).MergeRule.Changed);
                    Assert.Equal("Default value", driver.Tag(property).MergeRule.LocalString);
                }
                Assert.False(driver.Tag("Floors").MergeRule.Changed);
            }
        }

        [Fact]
        public unsafe void ChoosingASplitRuleShowsTheEditorItNeeds()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Select("Area", "Floors");
                // Geometry ratio is not offered when the types vary.
                Assert.Equal(new[] { "Default value", "Duplicate", "Calculation" }, driver.Items("splitRuleComboBox"));

                // The rule is written to both selected tags, and Calculation shows the expression
                // editor under the label Expression.
                driver.Pick("splitRuleComboBox", "Calculation");

                Assert.Equal("Calculation", driver.Tag("Area").SplitRule.LocalString);
                Assert.Equal("Calculation", driver.Tag("Floors").SplitRule.LocalString);
                Assert.True(driver.Find<Control>("splitExpressionCtl").Visible);
                Assert.Equal("Expression", driver.Find<Label>("splitExpressionLabel").Text);

                driver.Select("Area");
                // Geometry ratio swaps the expression editor for a measure list labelled "based
                // on", and it stores the list's only item, Area2D(Geometry), as Area's expression.
                // Floors, no longer selected, keeps Calculation.
                driver.Pick("splitRuleComboBox", "Geometry ratio");

                Assert.False(driver.Find<Control>("splitExpressionCtl").Visible);
                Assert.True(driver.Find<ComboBox>("splitExpressionComboBox").Visible);
                Assert.Equal("based on", driver.Find<Label>("splitExpressionLabel").Text);
                Assert.Equal(new[] { "Area2D(Geometry)" }, driver.Items("splitExpressionComboBox"));
                Assert.Equal("Area2D(Geometry)", driver.Tag("Area").SplitRule.Expression);
                Assert.Equal("Calculation", driver.Tag("Floors").SplitRule.LocalString);
            }
        }

        [Fact]
        public unsafe void ChoosingAMergeRuleShowsTheSeparatorOrTheExpression()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                // Owner's list has Concatenate, which neither Area nor Surveyed is offered.
                driver.Select("Owner");
                Assert.Equal(new[] { "Default value", "Concatenate", "Calculation" }, driver.Items("mergeRuleComboBox"));

                driver.Pick("mergeRuleComboBox", "Concatenate");

                Assert.Equal("Concatenate", driver.Tag("Owner").MergeRule.LocalString);
                Assert.True(driver.Find<TextBox>("mergeExpressionTextBox").Visible);
                Assert.Equal("Separator", driver.Find<Label>("mergeExpressionLabel").Text);
                // With the separator still empty, the example joins First and Second directly.
                Assert.Equal("Example: FirstSecond", driver.Find<Label>("concatenateExampleLabel").Text);

                driver.Pick("mergeRuleComboBox", "Calculation");

                // Calculation hides the separator box and shows the expression control in its
                // place.
                Assert.False(driver.Find<TextBox>("mergeExpressionTextBox").Visible);
                Assert.True(driver.Find<Control>("mergeExpressionCtl").Visible);
                Assert.Equal("Calculation", driver.Tag("Owner").MergeRule.LocalString);
            }
        }

        [Fact]
        public unsafe void EditingTheSeparatorOrTheExpressionReachesTheSelectedProperties()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Select("Owner");
                driver.Pick("mergeRuleComboBox", "Concatenate");
                // The separator reaches the tag as soon as the text changes, and the example
                // becomes First + ", " + Second.
                driver.Find<TextBox>("mergeExpressionTextBox").Text = ", ";

                Assert.Equal(", ", driver.Tag("Owner").MergeRule.Expression);
                Assert.Equal("Example: First, Second", driver.Find<Label>("concatenateExampleLabel").Text);

                driver.Select("Area", "Floors");
                driver.Pick("splitRuleComboBox", "Calculation");
                TextBox expression = (TextBox)driver.Find<Control>("splitExpressionCtl").Controls["expressionText"];
                // The expression is checked only after focus moves to the tree and pending
                // messages are handled. Then it must appear in both selected tags.
                expression.Focus();
                expression.Text = "Area / 2";
                driver.Nodes.Focus();
                Application.DoEvents();

                Assert.Equal("Area / 2", driver.Tag("Area").SplitRule.Expression);
                Assert.Equal("Area / 2", driver.Tag("Floors").SplitRule.Expression);
            }
        }

        [Fact]
        public unsafe void RulesFollowTheTypeAndAreLockedForGeometryReadOnlyOrNothing()
        {
            MgClassDefinition parcels = DialogDriver.Parcels();
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                // Surveyed is offered no Geometry ratio and none of the numeric merge rules, and
                // its merge rule starts at Default value.
                driver.Select("Surveyed");
                Assert.Equal(new[] { "Default value", "Duplicate", "Calculation" }, driver.Items("splitRuleComboBox"));
                Assert.Equal(new[] { "Default value", "Calculation" }, driver.Items("mergeRuleComboBox"));
                Assert.Equal("Default value", driver.Find<ComboBox>("mergeRuleComboBox").Text);

                // FeatId, the geometry, and a selection that merely includes the geometry each
                // disable both rule lists.
                foreach (string[] selection in new[] { new[] { "FeatId" }, new[] { "Geometry" }, new[] { "Area", "Geometry" } })
                {
                    driver.Select(selection);
                    Assert.False(driver.Find<ComboBox>("splitRuleComboBox").Enabled);
                    Assert.False(driver.Find<ComboBox>("mergeRuleComboBox").Enabled);
                }

                driver.Select("Owner");
                driver.Pick("mergeRuleComboBox", "Concatenate");
                // Selecting nothing empties the merge list, hides the separator box that
                // Concatenate had shown, and blanks the type label.
                driver.Select();
                Assert.Empty(driver.Items("mergeRuleComboBox"));
                Assert.False(driver.Find<TextBox>("mergeExpressionTextBox").Visible);
                Assert.Equal("", driver.Find<Label>("attrDataTypeValueLabel").Text);
            }
        }

        /// <summary>
        /// Point geometry gets no Geometry ratio. Curves plus surfaces get both measures, length
        /// first, given as a |-separated list of the expected items.
        /// </summary>
        [Theory]
        [InlineData(MgFeatureGeometricType.Point, null)]
        [InlineData(MgFeatureGeometricType.Curve | MgFeatureGeometricType.Surface, "Length2D(Geometry)|Area2D(Geometry)")]
        public unsafe void GeometryRatioIsOfferedOnlyForCurvesOrSurfaces(int geometryTypes, string measures)
        {
            MgClassDefinition parcels = DialogDriver.Parcels(geometryTypes);
            MgResourceIdentifier source = DialogDriver.NewSource();
            using (DialogDriver driver = DialogDriver.Open(&parcels, &source))
            {
                driver.Select("Floors");
                Assert.Equal(measures != null, System.Array.IndexOf(driver.Items("splitRuleComboBox"), "Geometry ratio") >= 0);
                if (measures != null)
                {
                    // Picking Geometry ratio for Floors stores the first measure,
                    // Length2D(Geometry), which the last assertion reads back.
                    driver.Pick("splitRuleComboBox", "Geometry ratio");
                    Assert.Equal(measures.Split('|'), driver.Items("splitExpressionComboBox"));

                    // Selecting properties with other measures changes neither of them.
                    driver.Select("Area");
                    driver.Pick("splitRuleComboBox", "Geometry ratio");
                    driver.Pick("splitExpressionComboBox", "Area2D(Geometry)");
                    // Selecting both properties, whose stored measures differ, must not copy
                    // either measure onto the other.
                    driver.Select("Area", "Floors");
                    Assert.Equal("Area2D(Geometry)", driver.Tag("Area").SplitRule.Expression);
                    Assert.Equal("Length2D(Geometry)", driver.Tag("Floors").SplitRule.Expression);
                }
            }
        }
    }
}
