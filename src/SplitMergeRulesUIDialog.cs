/*
 * A Windows Forms dialog that lists the properties of one feature class in a tree and lets the
 * user pick split and merge rules, with their expressions, for one or more selected properties. A
 * caller hands in an MgClassDefinition or FdoClassDefinition pointer together with a feature
 * source id. The dialog resets its controls and adds one node per property, starting from
 * type-based default rules and applying any rules stored earlier in the current user's registry.
 * Selecting nodes folds their tags into one working tag, whose rules fill the combo boxes. Edits
 * are written into every selected node's tag and that working tag, and OK saves the changed nodes
 * back to the registry. A shared processing flag keeps the change handlers from writing while code
 * itself fills the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Data;

using System.Text;
using System.Windows.Forms;
using Autodesk.Gis.Map.Platform;
using Autodesk.Gis.Map.HiPPI;
using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.Gis.Map.AcDbLink.DatabaseServices;
using Autodesk.Gis.Map.ObjectData;
using MapSTableRecord = Autodesk.Gis.Map.ObjectData.TableRecord;
using MapSTable = Autodesk.Gis.Map.ObjectData.Table;

using Microsoft.Win32;

namespace SplitMergeRulesUI
{
	public partial class SplitMergeRulesUIDialog : Form
	{
		private System.Windows.Forms.SplitContainer rulesContainer;
		private SplitMergeMultiSelectTree featurePropertyTree;
		private System.Windows.Forms.Label featurePropertyLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button helpButton;
		private System.Windows.Forms.GroupBox rulesGroupBox;
		private System.Windows.Forms.GroupBox propertyGroupBox;
		private System.Windows.Forms.TableLayoutPanel attributePanel;
		private System.Windows.Forms.Label rulesInfoLabel1;
		private System.Windows.Forms.Label splitRuleLabel;
		private System.Windows.Forms.Label rulesInfoLabel2;
		private System.Windows.Forms.ComboBox splitRuleComboBox;
		private System.Windows.Forms.ComboBox mergeExpressionComboBox;
		private System.Windows.Forms.Label mergeExpressionLabel;
		private System.Windows.Forms.ComboBox splitExpressionComboBox;
		private System.Windows.Forms.Label splitExpressionLabel;
		private System.Windows.Forms.ComboBox mergeRuleComboBox;
		private System.Windows.Forms.Label MergeRuleLabel;
		private System.Windows.Forms.Label attrNullableValueLabel;
		private System.Windows.Forms.Label attrNullableLabel;
		private System.Windows.Forms.Label attrReadOnlyValueLabel;
		private System.Windows.Forms.LinkLabel linkLabelLearnAbout;
		private System.Windows.Forms.Label attrReadOnlyLabel;
		private System.Windows.Forms.Label attrAutoGenValueLabel;
		private System.Windows.Forms.Label attrAutoGenLabel;
		private System.Windows.Forms.Label attrDataTypeValueLabel;
		private System.Windows.Forms.Label attrDataTypeLabel;
		private System.Windows.Forms.Label attrIdValueLabel;
		private System.Windows.Forms.TextBox mergeExpressionTextBox;
		private System.Windows.Forms.TextBox splitExpressionTextBox;
		private SplitMergeExpression mergeExpressionCtl;
		private SplitMergeExpression splitExpressionCtl;
		private System.Windows.Forms.Label concatenateExampleLabel;
		private System.Windows.Forms.Label attrIdLabel;
		private System.Windows.Forms.Button learnMoreButton;
		private System.Windows.Forms.ImageList imageList;

		/// <summary>
		/// Factor from HiDpi used to scale the designer's pixel offsets, such as buttonGap and the
		/// 20, -10 and 66 offsets in resizeImp.
		/// </summary>
		private double dpiScaler;

		/// <summary>
		/// Wanted gap between the bottom of the rules group box and the top of the OK button,
		/// before DPI scaling.
		/// </summary>
		private int buttonGap;

		/// <summary>
		/// Set to true by ApplySettings once at least one property's rules have been written to the
		/// registry.
		/// </summary>
		protected bool _propertiesChanged;
		/// <summary>
		/// Only the last SetClassDefinitionImp call sets its own pointer; it nulls the other one,
		/// so at most one of these two is non-null.
		/// </summary>
		protected unsafe FdoClassDefinition* _fdoClassDefinition;
		protected unsafe MgClassDefinition* _mgClassDefinition;

		protected string defaultSplitString;
		protected string defaultNumericMergeString;
		protected string defaultOtherMergeString;

		/// <summary>
		/// While true, every change handler returns without writing, so code can fill combo boxes
		/// and text boxes without those writes landing in the selected tags.
		/// </summary>
		protected bool processing;
		/// <summary>
		/// Geometry-type bitmask of the last geometry property added, tested against
		/// MgFeatureGeometricType.Curve and Surface to decide whether Geometry ratio is offered.
		/// </summary>
		protected int geometryTypes;
		protected string geometryName;

		/// <summary>
		/// Working tag for the current selection: a copy of the first selected node's tag with the
		/// others folded in by UpdateTag. Every rule box is filled from it.
		/// </summary>
		protected SplitMergeRulesUINodeTag _tag;


		/// <summary>
		/// Names of properties that AddPropertyNode leaves out of the tree; null means nothing is
		/// left out.
		/// </summary>
		protected unsafe FdoIdentifierCollection* calculatedProperties;

		private System.ComponentModel.Container components = null;
		private string classNameString;
		
		
		/// <summary>
		/// Feature source id of the class being shown; RulesKeyName dereferences it, so it must be
		/// set by BeginClassDefinition before any registry access.
		/// </summary>
		private unsafe MgResourceIdentifier* _featureSourceID;

		/// <summary>
		/// Builds the controls, grows the form to fit the DPI-scaled button gap, and loads every
		/// caption from the resource manager. The learn-more link and its button start hidden.
		/// </summary>
		public unsafe SplitMergeRulesUIDialog()
		{
			_propertiesChanged = false;
			_fdoClassDefinition = null;
			_mgClassDefinition = null;
			_tag = null;

			this.InitializeComponent();
			
			this.buttonGap = 10;

			dpiScaler = HiDpi.GetDpiScalingValue();

			int heightDif;

			// With the designer positions at a scaler of 1, this is 10 - 303 = -293, then 297 -
			// 293 = 4, so the form grows by 4 pixels. Abs means the form only ever grows.
			heightDif = (int)(buttonGap * dpiScaler) - this.okButton.Top;

			heightDif = this.rulesGroupBox.Bottom + heightDif;
			heightDif = Math.Abs(heightDif);

		   
			this.Height += heightDif;


			// Reuses the expression control's image list, so image index 5 and the tree icons come
			// from that list.
			imageList = mergeExpressionCtl.imageList;
			
			this.ShowIcon = false;

			featurePropertyLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.FeaturePropertyLabel");

			rulesGroupBox.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.RulesGroupBoxLabel");
			mergeExpressionLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.MergeExpressionLabel");
			splitExpressionLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.SplitExpressionLabel");
			MergeRuleLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.MergeRuleLabel");
			rulesInfoLabel1.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.InfoLabel1");
			rulesInfoLabel2.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.InfoLabel2");
			splitRuleLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.SplitRuleLabel");
			
			
			
			propertyGroupBox.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.PropertyAttributesLabel");
			attrNullableLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.AttributeNullableLabel");
			attrReadOnlyLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.AttributeReadOnlyLabel");
			attrAutoGenLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.AttributeAutoGeneratedLabel");
			attrDataTypeLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.AttributeDataTypeLabel");
			attrIdLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.AttributeIdentifierLabel");
			
			
			this.okButton.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.OKButtonLabel");
			this.cancelButton.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.CancelButtonLabel");
			this.helpButton.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.HelpButtonLabel");
			this.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.Title");

			linkLabelLearnAbout.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.LearnMoreLabel");
			// Keeps a margin equal to the tree's left offset on both sides of the splitter: with
			// the designer's 158 and 4, the width is 150.
			featurePropertyTree.Width = rulesContainer.SplitterDistance - featurePropertyTree.Left * 2;

			learnMoreButton.Image = imageList.Images[5];
			linkLabelLearnAbout.Visible = false;
			learnMoreButton.Visible = false;
			// Reset here, so SetCalculatedProperties only has effect when called after
			// construction and before a SetClassDefinitionFrom call.
			calculatedProperties = null;

		}

		/// <summary>
		/// The void pointers are cast with no check, so the caller must pass an MgClassDefinition
		/// and an MgResourceIdentifier. Update repaints the refilled tree right away.
		/// </summary>
		public unsafe void SetClassDefinitionFromMgClassDefinition(void* classDef, void* featureSourceID)
		{
			SetClassDefinitionImp((MgClassDefinition*)classDef, (MgResourceIdentifier*)featureSourceID);
			this.Update();
		}
		public unsafe void SetClassDefinitionFromFdoClassDefinition(void* classDef, void* featureSourceID)
		{
			SetClassDefinitionImp((FdoClassDefinition*)classDef, (MgResourceIdentifier*)featureSourceID);
			this.Update();
		}
		/// <summary>
		/// Must come before SetClassDefinitionFrom...: AddPropertyNode consults this collection as
		/// each node is built, and it isn't applied to nodes that already exist.
		/// </summary>
		public unsafe void SetCalculatedProperties(FdoIdentifierCollection* setCalculatedProperties)
		{
			calculatedProperties = setCalculatedProperties;
		}

		/// <summary>
		/// MgPropertyDefinition.PropertyType is passed through unchanged, so it is taken to already
		/// use the tree's type codes (13 geometry, 14 raster, 9 string).
		/// </summary>
		protected unsafe void SetClassDefinitionImp(MgClassDefinition* classDef, MgResourceIdentifier* featureSourceID)
		{
			this._mgClassDefinition = classDef;
			this._fdoClassDefinition = null;
			this.BeginClassDefinition((*classDef).QualifiedName, featureSourceID);
			foreach (MgPropertyDefinition property in (*classDef).Properties)
			{
				this.AddPropertyNode(property.Name, property.PropertyType, property.GeometryTypes, property.Identity, property.Nullable, property.AutoGenerated, property.ReadOnly);
			}
			// Keeps this form reachable up to this point while the raw class definition pointer is
			// still being read.
			GC.KeepAlive(this);
		}

		protected unsafe void SetClassDefinitionImp(FdoClassDefinition* classDef, MgResourceIdentifier* featureSourceID)
		{
			// The FDO data types in enum order, as the tree's DataType codes.
			short[] dataTypes = { 1, 2, 3, 5, 6, 7, 8, 4, 9, 10, 11 };
			short type;

			this._fdoClassDefinition = classDef;
			this._mgClassDefinition = null;
			this.BeginClassDefinition((*classDef).QualifiedName, featureSourceID);
			foreach (FdoPropertyDefinition property in (*classDef).Properties)
			{
				// Geometry and raster are checked before the table, so their DataType is never
				// looked up. For other kinds the DataType ordinal indexes the table, so ordinal 7
				// gives 4, and an ordinal above 10 would throw IndexOutOfRangeException.
				if (property.Kind == FdoPropertyKind.Geometry)
					type = 13;
				else if (property.Kind == FdoPropertyKind.Raster)
					type = 14;
				else
					type = dataTypes[(int)property.DataType];
				this.AddPropertyNode(property.Name, type, property.GeometryTypes, property.Identity, property.Nullable, property.AutoGenerated, property.ReadOnly);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Empties the tree and the rule controls for a new class. The class name is
		/// schema-qualified; the tree shows only the part after the last colon.
		/// </summary>
		private unsafe void BeginClassDefinition(string qualifiedName, MgResourceIdentifier* featureSourceID)
		{
			this._featureSourceID = featureSourceID;
			this.classNameString = qualifiedName;
			this.featurePropertyTree.SetTopLevelNodeName(this.classNameString);
			this.featurePropertyTree.ClearChildren();
			// Clears the rule boxes, attribute labels and control tags so nothing from the
			// previous class stays visible.
			this.initializeRulesUI();
			// Reset so a class with no geometry property offers no Geometry ratio; AddPropertyNode
			// sets it again when it meets one.
			this.geometryTypes = 0;
			// The localized defaults have to be ready before any AddPropertyNode call, because
			// each new node's rules start from them.
			this.defaultSplitString = RuleText("Duplicate");
			this.defaultNumericMergeString = RuleText("Sum");
			this.defaultOtherMergeString = RuleText("DefaultValue");
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Adds one tree node for a property of the tree's type code (geometry 13, raster 14),
		/// with the default rules of its type and any rules stored for it. Calculated properties
		/// are left out.
		/// </summary>
		private unsafe void AddPropertyNode(string name, short type, int propertyGeometryTypes, bool isIdentity, bool isNullable, bool autoGenerated, bool isReadOnly)
		{
			// Calculated properties get no node, so they are never shown and never written to the
			// registry.
			if (this.calculatedProperties != null && (*this.calculatedProperties).Contains(name))
			{
				GC.KeepAlive(this);
				return;
			}
			// If a class has several geometry properties, the last one added sets geometryName and
			// geometryTypes.
			if (type == 13)
			{
				this.geometryName = name;
				this.geometryTypes = propertyGeometryTypes;
			}

			// The default goes in as the global string, with no local choice and an empty
			// expression. Numeric types merge by Sum, other types by DefaultValue, and split
			// always defaults to Duplicate.
			SplitMergeRulesUINodeRule splitRule = new SplitMergeRulesUINodeRule(this.defaultSplitString, null, "", false, false);
			SplitMergeRulesUINodeRule mergeRule = new SplitMergeRulesUINodeRule(IsNumericType(type) ? this.defaultNumericMergeString : this.defaultOtherMergeString, null, "", false, false);

			// Stored values replace the local choices and expressions. A missing value comes back
			// as null, and a null local choice then falls back to the default global string when
			// shown.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(this.RulesKeyName(name)))
			{
				if (key != null)
				{
					splitRule.LocalString = (string)key.GetValue("SplitRule");
					splitRule.Expression = (string)key.GetValue("SplitExpression");
					mergeRule.LocalString = (string)key.GetValue("MergeRule");
					mergeRule.Expression = (string)key.GetValue("MergeExpression");
				}
			}

			// Icon indices into the shared image list: 2 for geometry, 3 for raster, and 7 or 4
			// for other properties depending on read-only.
			SplitMergeTreeNode node = new SplitMergeTreeNode(name);
			if (type == 13)
				node.SetImageIndex(2);
			else if (type == 14)
				node.SetImageIndex(3);
			else
				node.SetImageIndex(isReadOnly ? 7 : 4);
			node.Tag = new SplitMergeRulesUINodeTag(type, isIdentity, isNullable, autoGenerated, isReadOnly, name, splitRule, mergeRule);
			// The type code goes to the tree along with the node.
			this.featurePropertyTree.AddChild(node, type);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A multi-selection of mixed types has the -999 marker, which is not numeric, so no
		/// numeric-only rule is offered for it.
		/// </summary>
		private static bool IsNumericType(short type)
		{
			// Byte, Single, Double, Int16, Int32 and Int64 in the tree's codes.
			return type == 2 || (type >= 4 && type <= 8);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			GC.KeepAlive(this);
		}


		/// <summary>
		/// Shows the editor that the merge rule needs: nothing when the rule uses no expression,
		/// the expression control for Calculation, or a separator text box with a sample line
		/// otherwise. A null tag leaves the controls as they are.
		/// </summary>
		protected void FillInMergeExpressionBox(SplitMergeRulesUINodeTag tag)
		{
			if (tag != null)
			{
				mergeExpressionComboBox.Tag = tag;
				mergeExpressionTextBox.Tag = tag;
				mergeExpressionCtl.Tag = tag;
				concatenateExampleLabel.Text = "";
				// Any value other than 1 takes this branch, including the -1 varies marker, so a
				// mixed selection shows no merge editor.
				if (tag.MergeRule.UsesExpression != 1)
				{
					// Raised while the controls are reset so the merge expression handlers don't
					// write into the selected tags.
					processing = true;
					mergeExpressionComboBox.Enabled = false;
					mergeExpressionComboBox.Visible = false;
					mergeExpressionComboBox.Items.Clear();
					mergeExpressionTextBox.Enabled = false;
					mergeExpressionTextBox.Visible = false;
					mergeExpressionLabel.Visible = false;
					mergeExpressionCtl.Enabled = false;
					mergeExpressionCtl.Visible = false;
					processing = false;
				}
				else
				{
					processing = true;
					// Calculation puts the stored expression into the expression control.
					if (tag.MergeRule.IsCalculation == 1)
					{
						mergeExpressionComboBox.Enabled = false;
						mergeExpressionComboBox.Visible = false;
						mergeExpressionComboBox.Items.Clear();
						mergeExpressionTextBox.Enabled = false;
						mergeExpressionTextBox.Visible = false;
						mergeExpressionLabel.Visible = true;
						mergeExpressionLabel.Text = UIRes.ResourceMgr.Instance.GetString("LabelText.Expression");
						mergeExpressionCtl.Enabled = true;
						mergeExpressionCtl.Visible = true;
						mergeExpressionCtl.SetText(tag.MergeRule.Expression);
					}
					else
					{

						// The remaining expression rule (Concatenate) takes a plain separator.
						// Setting the text box here fires no write because processing is still
						// true.
						mergeExpressionComboBox.Enabled = false;
						mergeExpressionComboBox.Visible = false;
						mergeExpressionComboBox.Items.Clear();
						mergeExpressionTextBox.Enabled = true;
						mergeExpressionTextBox.Visible = true;
						mergeExpressionTextBox.Text = tag.MergeRule.Expression;
						mergeExpressionLabel.Visible = true;
						mergeExpressionLabel.Text = UIRes.ResourceMgr.Instance.GetString("LabelText.Separator");

						mergeExpressionCtl.Enabled = false;
						mergeExpressionCtl.Visible = false;

						// For example, a separator of "," shows the Example.Start text, then ",",
						// then the Example.End text.
						StringBuilder example = new StringBuilder();
						example.Append(UIRes.ResourceMgr.Instance.GetString("Example.Start"));
						example.Append(mergeExpressionTextBox.Text);
						example.Append(UIRes.ResourceMgr.Instance.GetString("Example.End"));
						concatenateExampleLabel.Text = example.ToString();
					}

					processing = false;
				}

			}
		}

		/// <summary>
		/// Every control and the form share this handler. Marking the event handled stops it from
		/// bubbling up to a parent control's handler.
		/// </summary>
		private void SplitMergeRulesUIDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs e)
		{
			e.Handled = true;
			ShowHelp();
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rulesContainer = new System.Windows.Forms.SplitContainer();
			this.featurePropertyTree = new SplitMergeRulesUI.SplitMergeMultiSelectTree();
			this.featurePropertyLabel = new System.Windows.Forms.Label();
			this.rulesGroupBox = new System.Windows.Forms.GroupBox();
			this.concatenateExampleLabel = new System.Windows.Forms.Label();
			this.splitExpressionTextBox = new System.Windows.Forms.TextBox();
			this.mergeExpressionTextBox = new System.Windows.Forms.TextBox();
			this.mergeExpressionComboBox = new System.Windows.Forms.ComboBox();
			this.mergeExpressionLabel = new System.Windows.Forms.Label();
			this.splitExpressionComboBox = new System.Windows.Forms.ComboBox();
			this.splitExpressionLabel = new System.Windows.Forms.Label();
			this.mergeRuleComboBox = new System.Windows.Forms.ComboBox();
			this.MergeRuleLabel = new System.Windows.Forms.Label();
			this.splitRuleComboBox = new System.Windows.Forms.ComboBox();
			this.rulesInfoLabel2 = new System.Windows.Forms.Label();
			this.splitRuleLabel = new System.Windows.Forms.Label();
			this.rulesInfoLabel1 = new System.Windows.Forms.Label();
			this.splitExpressionCtl = new SplitMergeRulesUI.SplitMergeExpression();
			this.mergeExpressionCtl = new SplitMergeRulesUI.SplitMergeExpression();
			this.propertyGroupBox = new System.Windows.Forms.GroupBox();
			this.attributePanel = new System.Windows.Forms.TableLayoutPanel();
			this.attrNullableValueLabel = new System.Windows.Forms.Label();
			this.attrNullableLabel = new System.Windows.Forms.Label();
			this.attrReadOnlyValueLabel = new System.Windows.Forms.Label();
			this.attrReadOnlyLabel = new System.Windows.Forms.Label();
			this.attrAutoGenValueLabel = new System.Windows.Forms.Label();
			this.attrAutoGenLabel = new System.Windows.Forms.Label();
			this.attrDataTypeValueLabel = new System.Windows.Forms.Label();
			this.attrDataTypeLabel = new System.Windows.Forms.Label();
			this.attrIdValueLabel = new System.Windows.Forms.Label();
			this.attrIdLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.linkLabelLearnAbout = new System.Windows.Forms.LinkLabel();
			this.learnMoreButton = new System.Windows.Forms.Button();
			this.splitExpressionCtl.SuspendLayout();
			this.mergeExpressionCtl.SuspendLayout();
			this.rulesContainer.Panel1.SuspendLayout();
			this.rulesContainer.Panel2.SuspendLayout();
			this.rulesContainer.SuspendLayout();
			this.rulesGroupBox.SuspendLayout();
			this.propertyGroupBox.SuspendLayout();
			this.attributePanel.SuspendLayout();
			this.SuspendLayout();

			this.rulesContainer.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			// 
			// rulesContainer
			// 
			this.rulesContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rulesContainer.Location = new System.Drawing.Point(0, 0);
			this.rulesContainer.Name = "rulesContainer";
			// 
			// rulesContainer.Panel1
			// 
			this.rulesContainer.Panel1.Controls.Add(this.featurePropertyTree);
			this.rulesContainer.Panel1.Controls.Add(this.featurePropertyLabel);
			this.rulesContainer.Panel1.Controls.Add(this.linkLabelLearnAbout);
			this.rulesContainer.Panel1.Controls.Add(this.learnMoreButton);
			// 
			// rulesContainer.Panel2
			// 
			this.rulesContainer.Panel2.Controls.Add(this.rulesGroupBox);
			this.rulesContainer.Panel2.Controls.Add(this.propertyGroupBox);
			this.rulesContainer.Panel2.Controls.Add(this.okButton);
			this.rulesContainer.Panel2.Controls.Add(this.cancelButton);
			this.rulesContainer.Panel2.Controls.Add(this.helpButton);
			this.rulesContainer.Size = new System.Drawing.Size(544, 338);
			this.rulesContainer.SplitterDistance = 158;
			this.rulesContainer.TabIndex = 0;
			this.rulesContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.rulesContainer_SplitterMoved);
			// 
			// featurePropertyTree
			// 
			this.featurePropertyTree.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.featurePropertyTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.featurePropertyTree.Location = new System.Drawing.Point(4, 25);
			this.featurePropertyTree.Name = "featurePropertyTree";
			featurePropertyTree.Size = new System.Drawing.Size(155, 272);
			this.featurePropertyTree.TabIndex = 1;
			this.featurePropertyTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.featurePropertyTree_AfterSelect);
			// 
			// featurePropertyLabel
			// 
			this.featurePropertyLabel.AutoSize = true;
			this.featurePropertyLabel.Location = new System.Drawing.Point(3, 9);
			this.featurePropertyLabel.Name = "featurePropertyLabel";
			featurePropertyLabel.Size = new System.Drawing.Size(92, 13);
			this.featurePropertyLabel.TabIndex = 0;
			this.featurePropertyLabel.Text = "Feature properties";
			// 
			// rulesGroupBox
			// 
			this.rulesGroupBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.rulesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.rulesGroupBox.Controls.Add(this.concatenateExampleLabel);
			this.rulesGroupBox.Controls.Add(this.splitExpressionTextBox);
			this.rulesGroupBox.Controls.Add(this.mergeExpressionTextBox);
			this.rulesGroupBox.Controls.Add(this.mergeExpressionComboBox);
			this.rulesGroupBox.Controls.Add(this.mergeExpressionLabel);
			this.rulesGroupBox.Controls.Add(this.splitExpressionComboBox);
			this.rulesGroupBox.Controls.Add(this.splitExpressionLabel);
			this.rulesGroupBox.Controls.Add(this.mergeRuleComboBox);
			this.rulesGroupBox.Controls.Add(this.MergeRuleLabel);
			this.rulesGroupBox.Controls.Add(this.splitRuleComboBox);
			this.rulesGroupBox.Controls.Add(this.rulesInfoLabel2);
			this.rulesGroupBox.Controls.Add(this.splitRuleLabel);
			this.rulesGroupBox.Controls.Add(this.rulesInfoLabel1);
			this.rulesGroupBox.Controls.Add(this.splitExpressionCtl);
			this.rulesGroupBox.Controls.Add(this.mergeExpressionCtl);
			this.rulesGroupBox.Location = new System.Drawing.Point(14, 126);
			this.rulesGroupBox.Name = "rulesGroupBox";
			this.rulesGroupBox.Size = new System.Drawing.Size(356, 171);
			this.rulesGroupBox.TabIndex = 4;
			this.rulesGroupBox.TabStop = false;
			this.rulesGroupBox.Text = "Split and merge rules";
			// 
			// concatenateExampleLabel
			// 
			this.concatenateExampleLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.concatenateExampleLabel.AutoSize = true;
			this.concatenateExampleLabel.Location = new System.Drawing.Point(14, 152);
			this.concatenateExampleLabel.Name = "concatenateExampleLabel";
			this.concatenateExampleLabel.Size = new System.Drawing.Size(0, 13);
			this.concatenateExampleLabel.TabIndex = 14;

			// 
			// splitExpressionTextBox
			// 
			this.splitExpressionTextBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.splitExpressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.splitExpressionTextBox.Enabled = false;
			this.splitExpressionTextBox.Location = new System.Drawing.Point(178, 75);
			this.splitExpressionTextBox.Name = "splitExpressionTextBox";
			this.splitExpressionTextBox.Size = new System.Drawing.Size(165, 20);
			this.splitExpressionTextBox.TabIndex = 11;
			this.splitExpressionTextBox.Visible = false;
			this.splitExpressionTextBox.TextChanged += new System.EventHandler(this.splitExpressionTextBox_TextChanged);
			// 
			// mergeExpressionTextBox
			// 
			this.mergeExpressionTextBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.mergeExpressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mergeExpressionTextBox.Enabled = false;
			this.mergeExpressionTextBox.Location = new System.Drawing.Point(178, 124);
			this.mergeExpressionTextBox.Name = "mergeExpressionTextBox";
			this.mergeExpressionTextBox.Size = new System.Drawing.Size(165, 20);
			this.mergeExpressionTextBox.TabIndex = 10;
			this.mergeExpressionTextBox.Visible = false;
			this.mergeExpressionTextBox.TextChanged += new System.EventHandler(this.mergeExpressionTextBox_TextChanged);
			// 
			// mergeExpressionComboBox
			// 
			this.mergeExpressionComboBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.mergeExpressionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mergeExpressionComboBox.Enabled = false;
			this.mergeExpressionComboBox.FormattingEnabled = true;
			this.mergeExpressionComboBox.Location = new System.Drawing.Point(178, 124);
			this.mergeExpressionComboBox.Name = "mergeExpressionComboBox";
			this.mergeExpressionComboBox.Size = new System.Drawing.Size(165, 21);
			this.mergeExpressionComboBox.TabIndex = 9;
			this.mergeExpressionComboBox.Visible = false;
			this.mergeExpressionComboBox.SelectedIndexChanged += new System.EventHandler(this.mergeExpressionComboBox_SelectedIndexChanged);
			// 
			// mergeExpressionLabel
			// 
			this.mergeExpressionLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.mergeExpressionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mergeExpressionLabel.AutoSize = true;
			this.mergeExpressionLabel.Location = new System.Drawing.Point(175, 107);
			this.mergeExpressionLabel.Name = "mergeExpressionLabel";
			this.mergeExpressionLabel.Size = new System.Drawing.Size(59, 13);
			this.mergeExpressionLabel.TabIndex = 8;
			this.mergeExpressionLabel.Text = "Calculation";
			this.mergeExpressionLabel.Visible = false;
			// 
			// splitExpressionComboBox
			// 
			this.splitExpressionComboBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.splitExpressionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.splitExpressionComboBox.Enabled = false;
			this.splitExpressionComboBox.FormattingEnabled = true;
			this.splitExpressionComboBox.Location = new System.Drawing.Point(178, 74);
			this.splitExpressionComboBox.Name = "splitExpressionComboBox";
			this.splitExpressionComboBox.Size = new System.Drawing.Size(165, 21);
			this.splitExpressionComboBox.TabIndex = 7;
			this.splitExpressionComboBox.Visible = false;
			this.splitExpressionComboBox.SelectedIndexChanged += new System.EventHandler(this.splitExpressionComboBox_SelectedIndexChanged);
			// 
			// splitExpressionLabel
			// 
			this.splitExpressionLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.splitExpressionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.splitExpressionLabel.AutoSize = true;
			this.splitExpressionLabel.Location = new System.Drawing.Point(175, 57);
			this.splitExpressionLabel.Name = "splitExpressionLabel";
			this.splitExpressionLabel.Size = new System.Drawing.Size(52, 13);
			this.splitExpressionLabel.TabIndex = 6;
			this.splitExpressionLabel.Text = "based on";
			this.splitExpressionLabel.Visible = false;
			// 
			// mergeRuleComboBox
			// 
			this.mergeRuleComboBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.mergeRuleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mergeRuleComboBox.Enabled = false;
			this.mergeRuleComboBox.FormattingEnabled = true;
			this.mergeRuleComboBox.Location = new System.Drawing.Point(13, 124);
			this.mergeRuleComboBox.Name = "mergeRuleComboBox";
			this.mergeRuleComboBox.Size = new System.Drawing.Size(157, 21);
			this.mergeRuleComboBox.TabIndex = 5;
			this.mergeRuleComboBox.SelectedIndexChanged += new System.EventHandler(this.mergeRuleComboBox_SelectedIndexChanged);
			// 
			// MergeRuleLabel
			// 
			this.MergeRuleLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.MergeRuleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.MergeRuleLabel.AutoSize = true;
			this.MergeRuleLabel.Location = new System.Drawing.Point(10, 107);
			this.MergeRuleLabel.Name = "MergeRuleLabel";
			this.MergeRuleLabel.Size = new System.Drawing.Size(60, 13);
			this.MergeRuleLabel.TabIndex = 4;
			this.MergeRuleLabel.Text = "Merge rule:";
			// 
			// splitRuleComboBox
			// 
			this.splitRuleComboBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.splitRuleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.splitRuleComboBox.Enabled = false;
			this.splitRuleComboBox.FormattingEnabled = true;
			this.splitRuleComboBox.Location = new System.Drawing.Point(13, 74);
			this.splitRuleComboBox.Name = "splitRuleComboBox";
			this.splitRuleComboBox.Size = new System.Drawing.Size(157, 21);
			this.splitRuleComboBox.TabIndex = 3;
			this.splitRuleComboBox.SelectedIndexChanged += new System.EventHandler(this.splitRuleComboBox_SelectedIndexChanged);
			// 
			// rulesInfoLabel2
			// 
			this.rulesInfoLabel2.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.rulesInfoLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rulesInfoLabel2.AutoSize = true;
			this.rulesInfoLabel2.Location = new System.Drawing.Point(10, 35);
			this.rulesInfoLabel2.Name = "rulesInfoLabel2";
			this.rulesInfoLabel2.Size = new System.Drawing.Size(190, 13);
			this.rulesInfoLabel2.TabIndex = 2;
			this.rulesInfoLabel2.Text = "You can share them through layer or FSD files.";
			// 
			// splitRuleLabel
			// 
			this.splitRuleLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.splitRuleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.splitRuleLabel.AutoSize = true;
			this.splitRuleLabel.Location = new System.Drawing.Point(10, 57);
			this.splitRuleLabel.Name = "splitRuleLabel";
			this.splitRuleLabel.Size = new System.Drawing.Size(50, 13);
			this.splitRuleLabel.TabIndex = 1;
			this.splitRuleLabel.Text = "Split rule:";
			// 
			// rulesInfoLabel1
			// 
			this.rulesInfoLabel1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.rulesInfoLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rulesInfoLabel1.AutoSize = true;
			this.rulesInfoLabel1.Location = new System.Drawing.Point(10, 18);
			this.rulesInfoLabel1.MaximumSize = new System.Drawing.Size(0, 150);
			this.rulesInfoLabel1.Name = "rulesInfoLabel1";
			this.rulesInfoLabel1.Size = new System.Drawing.Size(183, 13);
			this.rulesInfoLabel1.TabIndex = 0;
			this.rulesInfoLabel1.Text = "The following rules are stored  locally.";
			// 
			// splitExpressionCtl
			// 
			this.splitExpressionCtl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.splitExpressionCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.splitExpressionCtl.Enabled = false;
			this.splitExpressionCtl.Location = new System.Drawing.Point(178, 74);
			this.splitExpressionCtl.Name = "splitExpressionCtl";
			this.splitExpressionCtl.Size = new System.Drawing.Size(165, 22);
			this.splitExpressionCtl.TabIndex = 12;
			this.splitExpressionCtl.Visible = false;
			this.splitExpressionCtl.Leave += new System.EventHandler(this.splitExpressionCtl_Leave);
			// 
			// mergeExpressionCtl
			// 
			this.mergeExpressionCtl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.mergeExpressionCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mergeExpressionCtl.Enabled = false;
			this.mergeExpressionCtl.Location = new System.Drawing.Point(178, 124);
			this.mergeExpressionCtl.Name = "mergeExpressionCtl";
			this.mergeExpressionCtl.Size = new System.Drawing.Size(165, 22);
			this.mergeExpressionCtl.TabIndex = 13;
			this.mergeExpressionCtl.Visible = false;
			this.mergeExpressionCtl.Leave += new System.EventHandler(this.mergeExpressionCtl_Leave);
			// 
			// propertyGroupBox
			// 
			this.propertyGroupBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.propertyGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.propertyGroupBox.Controls.Add(this.attributePanel);
			this.propertyGroupBox.Location = new System.Drawing.Point(14, 12);
			this.propertyGroupBox.MinimumSize = new System.Drawing.Size(200, 86);
			this.propertyGroupBox.Name = "propertyGroupBox";
			this.propertyGroupBox.Size = new System.Drawing.Size(356, 108);
			this.propertyGroupBox.TabIndex = 3;
			this.propertyGroupBox.TabStop = false;
			this.propertyGroupBox.Text = "Property attributes";
			// 
			// attributePanel
			// 
			this.attributePanel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attributePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.attributePanel.AutoScroll = true;
			this.attributePanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.attributePanel.ColumnCount = 2;
			this.attributePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.attributePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.attributePanel.Controls.Add(this.attrNullableValueLabel, 1, 4);
			this.attributePanel.Controls.Add(this.attrNullableLabel, 0, 4);
			this.attributePanel.Controls.Add(this.attrReadOnlyValueLabel, 1, 3);
			this.attributePanel.Controls.Add(this.attrReadOnlyLabel, 0, 3);
			this.attributePanel.Controls.Add(this.attrAutoGenValueLabel, 1, 2);
			this.attributePanel.Controls.Add(this.attrAutoGenLabel, 0, 2);
			this.attributePanel.Controls.Add(this.attrDataTypeValueLabel, 1, 1);
			this.attributePanel.Controls.Add(this.attrDataTypeLabel, 0, 1);
			this.attributePanel.Controls.Add(this.attrIdValueLabel, 1, 0);
			this.attributePanel.Controls.Add(this.attrIdLabel, 0, 0);
			this.attributePanel.Location = new System.Drawing.Point(6, 16);
			this.attributePanel.Name = "attributePanel";
			this.attributePanel.RowCount = 5;
			this.attributePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.attributePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.attributePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.attributePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.attributePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.attributePanel.Size = new System.Drawing.Size(343, 86);
			this.attributePanel.TabIndex = 0;
			// 
			// attrNullableValueLabel
			// 
			this.attrNullableValueLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrNullableValueLabel.AutoSize = true;
			this.attrNullableValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrNullableValueLabel.Location = new System.Drawing.Point(175, 69);
			this.attrNullableValueLabel.Name = "attrNullableValueLabel";
			this.attrNullableValueLabel.Size = new System.Drawing.Size(164, 16);
			this.attrNullableValueLabel.TabIndex = 9;
			// 
			// attrNullableLabel
			// 
			this.attrNullableLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrNullableLabel.AutoSize = true;
			this.attrNullableLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrNullableLabel.Location = new System.Drawing.Point(4, 69);
			this.attrNullableLabel.Name = "attrNullableLabel";
			this.attrNullableLabel.Size = new System.Drawing.Size(164, 16);
			this.attrNullableLabel.TabIndex = 8;
			this.attrNullableLabel.Text = "Nullable";
			// 
			// attrReadOnlyValueLabel
			// 
			this.attrReadOnlyValueLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrReadOnlyValueLabel.AutoSize = true;
			this.attrReadOnlyValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrReadOnlyValueLabel.Location = new System.Drawing.Point(175, 52);
			this.attrReadOnlyValueLabel.Name = "attrReadOnlyValueLabel";
			this.attrReadOnlyValueLabel.Size = new System.Drawing.Size(164, 16);
			this.attrReadOnlyValueLabel.TabIndex = 7;
			// 
			// attrReadOnlyLabel
			// 
			this.attrReadOnlyLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrReadOnlyLabel.AutoSize = true;
			this.attrReadOnlyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrReadOnlyLabel.Location = new System.Drawing.Point(4, 52);
			this.attrReadOnlyLabel.Name = "attrReadOnlyLabel";
			this.attrReadOnlyLabel.Size = new System.Drawing.Size(164, 16);
			this.attrReadOnlyLabel.TabIndex = 6;
			this.attrReadOnlyLabel.Text = "Read-only";
			// 
			// attrAutoGenValueLabel
			// 
			this.attrAutoGenValueLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrAutoGenValueLabel.AutoSize = true;
			this.attrAutoGenValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrAutoGenValueLabel.Location = new System.Drawing.Point(175, 35);
			this.attrAutoGenValueLabel.Name = "attrAutoGenValueLabel";
			this.attrAutoGenValueLabel.Size = new System.Drawing.Size(164, 16);
			this.attrAutoGenValueLabel.TabIndex = 5;
			// 
			// attrAutoGenLabel
			// 
			this.attrAutoGenLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrAutoGenLabel.AutoSize = true;
			this.attrAutoGenLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrAutoGenLabel.Location = new System.Drawing.Point(4, 35);
			this.attrAutoGenLabel.Name = "attrAutoGenLabel";
			this.attrAutoGenLabel.Size = new System.Drawing.Size(164, 16);
			this.attrAutoGenLabel.TabIndex = 4;
			this.attrAutoGenLabel.Text = "Auto generated";
			// 
			// attrDataTypeValueLabel
			// 
			this.attrDataTypeValueLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrDataTypeValueLabel.AutoSize = true;
			this.attrDataTypeValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrDataTypeValueLabel.Location = new System.Drawing.Point(175, 18);
			this.attrDataTypeValueLabel.Name = "attrDataTypeValueLabel";
			this.attrDataTypeValueLabel.Size = new System.Drawing.Size(164, 16);
			this.attrDataTypeValueLabel.TabIndex = 3;
			// 
			// attrDataTypeLabel
			// 
			this.attrDataTypeLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrDataTypeLabel.AutoSize = true;
			this.attrDataTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrDataTypeLabel.Location = new System.Drawing.Point(4, 18);
			this.attrDataTypeLabel.Name = "attrDataTypeLabel";
			this.attrDataTypeLabel.Size = new System.Drawing.Size(164, 16);
			this.attrDataTypeLabel.TabIndex = 2;
			this.attrDataTypeLabel.Text = "Data type";
			// 
			// attrIdValueLabel
			// 
			this.attrIdValueLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrIdValueLabel.AutoSize = true;
			this.attrIdValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrIdValueLabel.Location = new System.Drawing.Point(175, 1);
			this.attrIdValueLabel.Name = "attrIdValueLabel";
			this.attrIdValueLabel.Size = new System.Drawing.Size(164, 16);
			this.attrIdValueLabel.TabIndex = 1;
			// 
			// attrIdLabel
			// 
			this.attrIdLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.attrIdLabel.AutoSize = true;
			this.attrIdLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attrIdLabel.Location = new System.Drawing.Point(4, 1);
			this.attrIdLabel.Name = "attrIdLabel";
			this.attrIdLabel.Size = new System.Drawing.Size(164, 16);
			this.attrIdLabel.TabIndex = 0;
			this.attrIdLabel.Text = "Identifier";
			// 
			// okButton
			// 
			this.okButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(133, 303);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(214, 303);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// helpButton
			// 
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.helpButton.Location = new System.Drawing.Point(295, 303);
			this.helpButton.Name = "helpButton";
			this.helpButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.helpButton.Size = new System.Drawing.Size(75, 23);
			this.helpButton.TabIndex = 0;
			this.helpButton.Text = "Help";
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// linkLabelLearnAbout
			// 
			this.linkLabelLearnAbout.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.linkLabelLearnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.linkLabelLearnAbout.AutoSize = true;
			this.linkLabelLearnAbout.Location = new System.Drawing.Point(20, 310);
			this.linkLabelLearnAbout.LinkArea = new System.Windows.Forms.LinkArea(0, 23);
			this.linkLabelLearnAbout.Size = new System.Drawing.Size(80, 17);
			this.linkLabelLearnAbout.CausesValidation = false;
			this.linkLabelLearnAbout.Name = "linkLabelLearnAbout";
			this.linkLabelLearnAbout.TabStop = true;
			this.linkLabelLearnAbout.UseCompatibleTextRendering = true;
			this.linkLabelLearnAbout.UseMnemonic = false;
			this.linkLabelLearnAbout.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkLabelLearnAbout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLearnAbout_LinkClicked);
			// 
			// learnMoreButton
			// 
			this.learnMoreButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);
			this.learnMoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.learnMoreButton.Location = new System.Drawing.Point(3, 310);
			this.learnMoreButton.Name = "learnMoreButton";
			this.learnMoreButton.Size = new System.Drawing.Size(16, 16);
			this.learnMoreButton.UseVisualStyleBackColor = true;
			this.learnMoreButton.Click += new System.EventHandler(this.learnMoreButton_Click);

			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SplitMergeRulesUIDialog_HelpRequested);

			// 
			// SplitMergeRulesUIDialog
			this.Controls.Add(this.rulesContainer);
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			this.ClientSize = new System.Drawing.Size(544, 338);
			this.MinimumSize = new System.Drawing.Size(400, 365);
			this.Size = new System.Drawing.Size(540, 383);
			this.Name = "SplitMergeRulesUIDialog";
			this.Text = "Split and Merge Rules";
			this.Resize += new System.EventHandler(this.SplitMergeRulesUIDialog_Resize);
			this.splitExpressionCtl.ResumeLayout(false);
			this.splitExpressionCtl.PerformLayout();
			this.mergeExpressionCtl.ResumeLayout(false);
			this.mergeExpressionCtl.PerformLayout();
			this.rulesContainer.Panel1.ResumeLayout(false);
			this.rulesContainer.Panel1.PerformLayout();
			this.rulesContainer.Panel2.ResumeLayout(false);
			this.rulesContainer.Panel2.PerformLayout();
			this.rulesContainer.ResumeLayout(false);
			this.rulesContainer.PerformLayout();
			this.rulesGroupBox.ResumeLayout(false);
			this.rulesGroupBox.PerformLayout();
			this.propertyGroupBox.ResumeLayout(false);
			this.propertyGroupBox.PerformLayout();
			this.attributePanel.ResumeLayout(false);
			this.attributePanel.PerformLayout();
			this.ResumeLayout(false);

			// enable high DPI support
			float xScaling = (float)HiDpi.GetMonitorStandardDpiX();
			float yScaling = (float)HiDpi.GetMonitorStandardDpiY();
			this.AutoScaleDimensions = new System.Drawing.SizeF(xScaling, yScaling);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Writes the chosen split rule as the local choice of every selected node and of _tag,
		/// then refills the split controls from _tag.
		/// </summary>
		private void splitRuleComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				// The varies text is shown, not listed, for mixed selections, so finding it in the
				// box means no single rule was chosen and nothing is written.
				if (splitRuleComboBox.Text == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				//Apply to selected items
				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();
				SplitMergeTreeNode node;
				int i;
				// Null nodes and nodes without a tag are skipped.
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;
					
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;
					ltag.SplitRule.Changed = true;
					// Clearing the global string makes the local choice the one that ShowRule
					// displays and ApplySettings stores.
					ltag.SplitRule.GlobalString = null;
					ltag.SplitRule.LocalString = splitRuleComboBox.Text;
				}

				// _tag is a copy, so it is updated on its own so the refill below shows the new
				// rule.
				_tag.SplitRule.Changed = true;
				_tag.SplitRule.GlobalString = null;
				_tag.SplitRule.LocalString = splitRuleComboBox.Text;
				// Refilling from _tag brings the dependent expression controls in line with the
				// newly chosen rule; a chosen Geometry ratio takes the measure the box shows.
				FillInSplitRuleComboBox(_tag);
				if (this.splitExpressionComboBox.Enabled)
					this.splitExpressionComboBox_SelectedIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Same flow as the split handler: writes the merge rule as the local choice of every
		/// selected node and of _tag, then refills the merge rule box and its expression editor.
		/// </summary>
		private void mergeRuleComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				if (mergeRuleComboBox.Text == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				//Apply to selected items
				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();
				SplitMergeTreeNode node;
				int i;
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;
					
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;

					ltag.MergeRule.Changed = true;
					ltag.MergeRule.GlobalString = null;
					ltag.MergeRule.LocalString = mergeRuleComboBox.Text;
				}

				_tag.MergeRule.Changed = true;
				_tag.MergeRule.GlobalString = null;
				_tag.MergeRule.LocalString = mergeRuleComboBox.Text;
				// Refilling recomputes _tag's expression flags from the new rule, which decides
				// which merge expression editor appears.
				FillInMergeRuleComboBox(_tag);
			}
		}

		/// <summary>
		/// Like the other handlers, this one does nothing while the processing flag is raised, so
		/// filling the combo box in code writes nothing into the selected tags.
		/// </summary>
		private void splitExpressionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.processing)
			{
				GC.KeepAlive(this);
				return;
			}
			if (splitExpressionComboBox.Text == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
			{
				GC.KeepAlive(this);
				return;
			}

			//Apply to selected items
			ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();
			SplitMergeTreeNode node;
			int i;
			// Every selected node takes the measure shown in the box as its split expression.
			for (i = 0; i < items.Count; i = i + 1)
			{

				node = (SplitMergeTreeNode)items[i];
				if (node == null)
					continue;

				SplitMergeRulesUINodeTag ltag;
				
				ltag = (SplitMergeRulesUINodeTag)node.Tag;
				if (ltag == null)
					continue;
				ltag.SplitRule.Changed = true;
				ltag.SplitRule.Expression = splitExpressionComboBox.Text;
			}

			_tag.SplitRule.Changed = true;
			_tag.SplitRule.Expression = splitExpressionComboBox.Text;

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Copies the shown text as the merge expression of every selected node and of _tag, unless
		/// it is the varies text.
		/// </summary>
		private void mergeExpressionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				if (mergeExpressionComboBox.Text == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();

				SplitMergeTreeNode node;

				int i;
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;

					ltag.MergeRule.Changed = true;
					ltag.MergeRule.Expression = mergeExpressionComboBox.Text;
				}

				_tag.MergeRule.Changed = true;
				_tag.MergeRule.Expression = mergeExpressionComboBox.Text;

				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Settings are saved before the form closes. Cancel closes without saving, so edits held
		/// in the node tags are dropped.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			ApplySettings();
			this.Close();
		}

		/// <summary>
		/// Stores the split and merge rules, with their expressions, of every property whose
		/// split or merge rule was changed, in the current user's registry under the feature
		/// source, the class and the property. The names are escaped, since a feature source id
		/// holds characters that a key name can't carry.
		/// </summary>
		private void ApplySettings()
		{
			// Every node in the tree is expected to carry a SplitMergeRulesUINodeTag; nodes with
			// neither rule changed are skipped.
			foreach (SplitMergeTreeNode node in this.featurePropertyTree.GetItems())
			{
				SplitMergeRulesUINodeTag tag = (SplitMergeRulesUINodeTag)node.Tag;
				if (tag.SplitRule.Changed || tag.MergeRule.Changed)
				{
					// CreateSubKey opens the key, or creates it with its parents, so the first
					// save for a property needs no existing key.
					using (RegistryKey key = Registry.CurrentUser.CreateSubKey(this.RulesKeyName(tag.PropertyName)))
					{
						// Values are stored as strings, the local choice first, else the global
						// default, so what lands in the registry is the displayed rule text that
						// AddPropertyNode later reads back as the local choice.
						key.SetValue("SplitRule", tag.SplitRule.LocalString ?? tag.SplitRule.GlobalString);
						key.SetValue("SplitExpression", tag.SplitRule.Expression);
						key.SetValue("MergeRule", tag.MergeRule.LocalString ?? tag.MergeRule.GlobalString);
						key.SetValue("MergeExpression", tag.MergeRule.Expression);
					}
					this._propertiesChanged = true;
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Builds the per-property registry path. For example, source "a:b/c", class "S:C" and
		/// property "P" give Software\SplitMergeRulesUI\a%3Ab%2Fc\S%3AC\P. Escaping also turns any
		/// backslash in a name into %5C, so it can't add an extra key level.
		/// </summary>
		private unsafe string RulesKeyName(string propertyName)
		{
			GC.KeepAlive(this);
			return "Software\\SplitMergeRulesUI\\" + Uri.EscapeDataString((*this._featureSourceID).ToString()) + "\\" + Uri.EscapeDataString(this.classNameString)
				+ "\\" + Uri.EscapeDataString(propertyName);
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Opens the host application's help at the dialog's topic.
		/// </summary>
		internal void ShowHelp()
		{
			Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp("","split_and_merge_rules_dialog_box");

			GC.KeepAlive(this);
		}
		private void helpButton_Click(object sender, System.EventArgs e)
		{

			this.ShowHelp();
		}



		private void linkLabelLearnAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			learnMoreImp();
		}

		/// <summary>
		/// Opens a topic of a .chm file found next to the admin path.
		/// </summary>
		private unsafe void learnMoreImp()
		{
			string helpPath = new String(UserConfiguration.getAdminPath()); 
			int index;
			// The admin path is cut at its last backslash: "C:\x\y" becomes "C:\x\acad_NFW.chm". A
			// path without a backslash gives -1, and Remove(-1) throws
			// ArgumentOutOfRangeException.
			index = helpPath.LastIndexOf('\\');
			helpPath = helpPath.Remove(index);
			helpPath = helpPath + "\\acad_NFW.chm";

			System.Windows.Forms.Help.ShowHelp(this, helpPath, HelpNavigator.Topic, "go.html#mID=Split");



		}

		private void learnMoreButton_Click(object sender, System.EventArgs e)
		{
			learnMoreImp();
		}

		private void SplitMergeRulesUIDialog_Resize(object sender, System.EventArgs e)
		{
			resizeImp();
		}
		
		/// <summary>
		/// Lines up the rule column with the attribute panel's first column and the expression
		/// column just to its right. It also resizes the tree to fill its side of the splitter.
		/// </summary>
		private void resizeImp()
		{
			// Keeps the form at least 300 pixels wide.
			if (Width < 300)
				Width = 300;
			

			int[] widths;
			widths = attributePanel.GetColumnWidths();
			// Runs only once the panel reports at least two column widths.
			if(widths.Length > 1)
			{
				// With a first column of 171, a left of 13 and a scaler of 1, the rule boxes are
				// 171 + 13 - 20 = 164 wide.
				splitRuleComboBox.Width = widths[0] + splitRuleComboBox.Left - (int)(dpiScaler*20);
				mergeRuleComboBox.Width = splitRuleComboBox.Width;

				// Subtracting a negative offset adds a gap: with a right edge of 177 at a scaler
				// of 1, the expression column starts at 187.
				splitExpressionComboBox.Left = splitRuleComboBox.Right - (int)(dpiScaler*(-10));
				mergeExpressionComboBox.Left = splitExpressionComboBox.Left;
				splitExpressionLabel.Left = splitExpressionComboBox.Left;
				mergeExpressionLabel.Left = splitExpressionComboBox.Left;
				
				splitExpressionComboBox.Width = splitRuleComboBox.Width;
				mergeExpressionComboBox.Width = splitExpressionComboBox.Width;
				

				splitExpressionTextBox.Left = splitExpressionComboBox.Left;
				mergeExpressionTextBox.Left = mergeExpressionComboBox.Left;

				splitExpressionTextBox.Width = splitExpressionComboBox.Width;
				mergeExpressionTextBox.Width = mergeExpressionComboBox.Width;
				
				splitExpressionCtl.Left = splitExpressionComboBox.Left;
				mergeExpressionCtl.Left = mergeExpressionComboBox.Left;
				splitExpressionCtl.Width = splitExpressionComboBox.Width;
				mergeExpressionCtl.Width = mergeExpressionComboBox.Width;

				// Leaves 66 scaled pixels for the label above the tree and the learn-more row
				// below it.
				featurePropertyTree.Height = rulesContainer.Height - (int)(dpiScaler * 66);
				
				featurePropertyTree.Width = rulesContainer.SplitterDistance - featurePropertyTree.Left * 2;
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Rebuilds _tag from the selection and refreshes the attribute labels and both rule boxes.
		/// Attribute values and rules that differ across the selection show as varies.
		/// </summary>
		private void featurePropertyTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ListBox.SelectedObjectCollection items = this.featurePropertyTree.GetSelectedItems();
			// With nothing selected, the rule boxes and labels are cleared and every expression
			// editor is hidden, under processing so no handler writes.
			if (items.Count == 0)
			{
				this.processing = true;
				this.initializeRulesUI();
				this.splitExpressionCtl.Visible = false;
				this.splitExpressionComboBox.Visible = false;
				this.splitExpressionLabel.Visible = false;
				this.mergeExpressionCtl.Visible = false;
				this.mergeExpressionTextBox.Visible = false;
				this.mergeExpressionLabel.Visible = false;
				this.processing = false;
				GC.KeepAlive(this);
				return;
			}

			// _tag is a copy with its own rules, so folding the other selected tags into it
			// never changes a node.
			SplitMergeRulesUINodeTag first = (SplitMergeRulesUINodeTag)((SplitMergeTreeNode)items[0]).Tag;
			this._tag = new SplitMergeRulesUINodeTag(first.PropertyType, first.IsIdentity == 1, first.IsNullable == 1, first.AutoGenerated == 1, first.ReadOnly == 1,
				first.PropertyName, CopyRule(first.SplitRule), CopyRule(first.MergeRule));
			int i;
			// Folding starts at the second item, since the first one is already copied into _tag.
			for (i = 1; i < items.Count; i = i + 1)
			{
				this.UpdateTag((SplitMergeRulesUINodeTag)((SplitMergeTreeNode)items[i]).Tag);
			}

			this.attrIdValueLabel.Text = this.AttributeText(this._tag.IsIdentity);
			// The data type label uses the resource key "DataType." plus the code, for example
			// "DataType.9", or the varies text for the -999 marker.
			this.attrDataTypeValueLabel.Text = UIRes.ResourceMgr.Instance.GetString(this._tag.PropertyType == -999 ? "RuleType.Varies" : "DataType." + this._tag.PropertyType);
			this.attrAutoGenValueLabel.Text = this.AttributeText(this._tag.AutoGenerated);
			this.attrReadOnlyValueLabel.Text = this.AttributeText(this._tag.ReadOnly);
			this.attrNullableValueLabel.Text = this.AttributeText(this._tag.IsNullable);

			this.FillInSplitRuleComboBox(this._tag);
			this.FillInMergeRuleComboBox(this._tag);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Copies the strings and both expression flags. Changed starts false in the copy and is
		/// not carried over.
		/// </summary>
		private static SplitMergeRulesUINodeRule CopyRule(SplitMergeRulesUINodeRule rule)
		{
			return new SplitMergeRulesUINodeRule(rule.GlobalString, rule.LocalString, rule.Expression, rule.UsesExpression == 1, rule.IsCalculation == 1);
		}

		/// <summary>
		/// Yes or no for a flag of _tag, and the varies text for the -1 marker.
		/// </summary>
		private string AttributeText(int value)
		{
			string key = value == -1 ? "RuleType.Varies" : (value == 1 ? "LabelText.Yes" : "LabelText.No");
			GC.KeepAlive(this);
			return UIRes.ResourceMgr.Instance.GetString(key);
		}

		/// <summary>
		/// Rules are compared and stored by this localized text, not by a fixed identifier, so
		/// every comparison with a rule name must also go through RuleText.
		/// </summary>
		private static string RuleText(string rule)
		{
			return UIRes.ResourceMgr.Instance.GetString("RuleType." + rule);
		}

		/// <summary>
		/// Shows the rule's local choice, else its global one, in the box: its item where the box
		/// lists it, else as plain text, as for the varies text. The rule shown sets the rule's
		/// flags: Calculation uses an expression and is a calculation, the given expression rule
		/// only uses one. The box is enabled when the selection can take rules.
		/// </summary>
		private void ShowRule(ComboBox ruleBox, SplitMergeRulesUINodeRule rule, string expressionRule)
		{
			// The local choice wins over the global default whenever it is non-null.
			string shown = rule.LocalString ?? rule.GlobalString;
			string calculation = RuleText("Calculation");
			// IndexOf gives -1 for text the box doesn't list, such as the varies text or a stored
			// rule not offered for this type. The selection is then cleared, and the next line
			// still shows the text. Callers raise processing so neither setter fires a handler
			// write.
			ruleBox.SelectedIndex = ruleBox.Items.IndexOf(shown);
			ruleBox.Text = shown;
			// For example, Concatenate passed as expressionRule gives UsesExpression 1 and
			// IsCalculation 0, while Sum gives 0 and 0. These assignments replace any -1 varies
			// markers that UpdateTag put on the flags.
			rule.UsesExpression = (shown == calculation || shown == expressionRule) ? 1 : 0;
			rule.IsCalculation = shown == calculation ? 1 : 0;
			ruleBox.Enabled = this.SelectionTakesRules();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Rules can be chosen only when no selected property is geometry, read-only or auto
		/// generated, the properties that the tree's menu never selects.
		/// </summary>
		private bool SelectionTakesRules()
		{
			// One such property anywhere in the selection disables both rule boxes for the whole
			// selection. Raster and identity properties are not excluded here.
			foreach (SplitMergeTreeNode node in this.featurePropertyTree.GetSelectedItems())
			{
				SplitMergeRulesUINodeTag tag = (SplitMergeRulesUINodeTag)node.Tag;
				if (tag.PropertyType == 13 || tag.ReadOnly == 1 || tag.AutoGenerated == 1)
				{
					GC.KeepAlive(this);
					return false;
				}
			}
			GC.KeepAlive(this);
			return true;
		}

		/// <summary>
		/// Fills the split rule box with the rules of the tag's type and shows the tag's rule (its
		/// local choice where it has one). The rule shown sets the rule's expression flags and
		/// the split editor: the expression control for Calculation, the "based on" box of the
		/// class geometry's measures for Geometry ratio, none for the others. Geometry ratio is
		/// offered for numeric types when the class geometry has curves or surfaces.
		/// </summary>
		protected void FillInSplitRuleComboBox(SplitMergeRulesUINodeTag tag)
		{
			// Filled under processing, so clearing items and setting the selection write nothing.
			// A caller that wants the shown measure saved must call the expression handler
			// afterwards, as the split rule handler does.
			string ratio = RuleText("GeometryRatio");
			bool curves = (this.geometryTypes & MgFeatureGeometricType.Curve) != 0;
			bool surfaces = (this.geometryTypes & MgFeatureGeometricType.Surface) != 0;

			this.processing = true;
			this.splitRuleComboBox.Items.Clear();
			this.splitRuleComboBox.Items.Add(RuleText("DefaultValue"));
			this.splitRuleComboBox.Items.Add(RuleText("Duplicate"));
			// A mixed-type selection carries -999, so Geometry ratio is never offered for it.
			if (IsNumericType(tag.PropertyType) && (curves || surfaces))
				this.splitRuleComboBox.Items.Add(ratio);
			this.splitRuleComboBox.Items.Add(RuleText("Calculation"));

			this.ShowRule(this.splitRuleComboBox, tag.SplitRule, ratio);
			bool isCalculation = tag.SplitRule.IsCalculation == 1;
			// ShowRule only sets UsesExpression for Calculation or Geometry ratio, so an
			// expression rule that is not a calculation must be Geometry ratio.
			bool isRatio = tag.SplitRule.UsesExpression == 1 && !isCalculation;

			this.splitExpressionCtl.Enabled = this.splitExpressionCtl.Visible = isCalculation;
			this.splitExpressionComboBox.Enabled = this.splitExpressionComboBox.Visible = isRatio;
			this.splitExpressionLabel.Visible = tag.SplitRule.UsesExpression == 1;
			if (isCalculation)
			{
				this.splitExpressionLabel.Text = UIRes.ResourceMgr.Instance.GetString("LabelText.Expression");
				this.splitExpressionCtl.SetText(tag.SplitRule.Expression);
			}
			else if (isRatio)
			{
				this.splitExpressionLabel.Text = UIRes.ResourceMgr.Instance.GetString("Dialog.SplitExpressionLabel");
				this.splitExpressionComboBox.Items.Clear();
				if (curves)
					this.splitExpressionComboBox.Items.Add("Length2D(" + this.geometryName + ")");
				if (surfaces)
					this.splitExpressionComboBox.Items.Add("Area2D(" + this.geometryName + ")");
				// Falls back to the first measure when the stored expression is not listed. For
				// example, a geometry "GEOM" with curves only lists "Length2D(GEOM)", and an empty
				// expression selects it at index 0.
				this.splitExpressionComboBox.SelectedIndex = Math.Max(this.splitExpressionComboBox.Items.IndexOf(tag.SplitRule.Expression), 0);
			}
			this.processing = false;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Fills the merge rule box with the rules of the tag's type and shows the tag's rule (its
		/// local choice where it has one): Sum, Average, Minimum and Maximum for numeric types,
		/// Concatenate for strings. Calculation and Concatenate use an expression, which
		/// FillInMergeExpressionBox then shows.
		/// </summary>
		protected void FillInMergeRuleComboBox(SplitMergeRulesUINodeTag tag)
		{
			// Code 9 is the only type offered Concatenate, and numeric codes get the four
			// aggregate rules between DefaultValue and Calculation.
			string concatenate = RuleText("Concatenate");

			this.processing = true;
			this.mergeRuleComboBox.Items.Clear();
			this.mergeRuleComboBox.Items.Add(RuleText("DefaultValue"));
			if (IsNumericType(tag.PropertyType))
				this.mergeRuleComboBox.Items.AddRange(new object[] { RuleText("Sum"), RuleText("Average"), RuleText("Minimum"), RuleText("Maximum") });
			if (tag.PropertyType == 9)
				this.mergeRuleComboBox.Items.Add(concatenate);
			this.mergeRuleComboBox.Items.Add(RuleText("Calculation"));
			this.ShowRule(this.mergeRuleComboBox, tag.MergeRule, concatenate);
			// processing is lowered before FillInMergeExpressionBox, which raises and lowers it on
			// its own.
			this.processing = false;

			this.FillInMergeExpressionBox(tag);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Writes the box's text as the split expression of every selected node and of _tag, unless
		/// the box still shows the varies text.
		/// </summary>
		private void splitExpressionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				if (splitExpressionTextBox.Text == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();

				SplitMergeTreeNode node;

				int i;
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;

					
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;
					ltag.SplitRule.Changed = true;
					ltag.SplitRule.Expression = splitExpressionTextBox.Text;

				}

				_tag.SplitRule.Expression = splitExpressionTextBox.Text;


				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Runs on every keystroke: the separator goes into each selected node and _tag, and
		/// refilling the merge editor then updates the sample line.
		/// </summary>
		private void mergeExpressionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				if (mergeExpressionTextBox.Text == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();

				SplitMergeTreeNode node;

				int i;
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;
					
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;
					ltag.MergeRule.Changed = true;
					ltag.MergeRule.Expression = mergeExpressionTextBox.Text;

				}

				_tag.MergeRule.Expression = mergeExpressionTextBox.Text;

				// Refilling sets the text box to the same text under processing, so it doesn't
				// trigger this handler again.
				FillInMergeExpressionBox(_tag);
			}
		}

		/// <summary>
		/// Expressions from the expression control are written only when focus leaves it, not on
		/// each keystroke, so an edit reaches the tags only once focus moves elsewhere.
		/// </summary>
		private void splitExpressionCtl_Leave(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				if (splitExpressionCtl.GetText() == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();

				SplitMergeTreeNode node;

				int i;
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;
					
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;
					ltag.SplitRule.Changed = true;
					ltag.SplitRule.Expression = splitExpressionCtl.GetText();

				}

				_tag.SplitRule.Expression = splitExpressionCtl.GetText();

				GC.KeepAlive(this);
			}
		}

		private void mergeExpressionCtl_Leave(object sender, System.EventArgs e)
		{
			if (!processing)
			{

				if (mergeExpressionCtl.GetText() == UIRes.ResourceMgr.Instance.GetString("RuleType.Varies"))
				{
					GC.KeepAlive(this);
					return;
				}

				ListBox.SelectedObjectCollection items = featurePropertyTree.GetSelectedItems();

				SplitMergeTreeNode node;

				int i;
				for (i = 0; i < items.Count; i = i + 1)
				{

					node = (SplitMergeTreeNode)items[i];
					if (node == null)
						continue;

					SplitMergeRulesUINodeTag ltag;
					
					ltag = (SplitMergeRulesUINodeTag)node.Tag;
					if (ltag == null)
						continue;
					ltag.MergeRule.Changed = true;
					ltag.MergeRule.Expression = mergeExpressionCtl.GetText();

				}

				_tag.MergeRule.Expression = mergeExpressionCtl.GetText();

				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Keeps the splitter between 100 pixels and half the form width, for example at most 270
		/// for a 540-wide form, then lays the controls out again.
		/// </summary>
		private void rulesContainer_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			if (rulesContainer.SplitterDistance < 100)
			{
				rulesContainer.SplitterDistance = 100;
			}

			if (rulesContainer.SplitterDistance > Width / 2)
			{
				rulesContainer.SplitterDistance = Width / 2;
			}
			resizeImp();
		}

		/// <summary>
		/// Resets the rule boxes, attribute labels and control tags to empty. It does not hide the
		/// expression editors; the empty-selection branch of featurePropertyTree_AfterSelect does
		/// that.
		/// </summary>
		private void initializeRulesUI()
		{

			mergeRuleComboBox.Enabled = false;
			splitRuleComboBox.Enabled = false;

			mergeRuleComboBox.Items.Clear();
			splitRuleComboBox.Items.Clear();
            
            mergeRuleComboBox.Text = "";
            splitRuleComboBox.Text = "";
            
			mergeRuleComboBox.Enabled = false;
			splitRuleComboBox.Enabled = false;



			concatenateExampleLabel.Text="";

			attrAutoGenValueLabel.Text = "";
			attrDataTypeValueLabel.Text = "";
			attrIdValueLabel.Text = "";
			attrNullableValueLabel.Text = "";
			attrReadOnlyValueLabel.Text = "";
			

			splitRuleComboBox.Tag = null;
			mergeRuleComboBox.Tag = null;
			splitExpressionComboBox.Tag = null;
			mergeExpressionComboBox.Tag = null;
			splitExpressionTextBox.Tag = null;
			mergeExpressionTextBox.Tag = null;
	
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Folds one more selected tag into _tag: each field that differs becomes a marker (-999
		/// for the type, -1 for flags, "&lt;varies&gt;" for the name, the varies text for rules and
		/// expressions, and an empty string for the split global string). A field that has already
		/// become a marker stays one, since later tags differ from it too.
		/// </summary>
		private void UpdateTag(SplitMergeRulesUINodeTag tag)
		{

			// For example, with selected type codes 7, 7 and 9, the type stays 7 after the second
			// tag and becomes -999 at the third.
			if (tag.PropertyType != _tag.PropertyType)
				_tag.PropertyType = -999;
			if (tag.IsIdentity != _tag.IsIdentity)
				_tag.IsIdentity = -1;
			if (tag.IsNullable != _tag.IsNullable)
				_tag.IsNullable = -1;
			if (tag.AutoGenerated != _tag.AutoGenerated)
				_tag.AutoGenerated = -1;
			if (tag.ReadOnly != _tag.ReadOnly)
				_tag.ReadOnly = -1;
			if (tag.PropertyName != _tag.PropertyName)
				_tag.PropertyName = "<varies>";
			
			// Only a split local choice that is null on every selected node falls back to this
			// global string. If the globals differ, an empty rule is then shown.
			if (tag.SplitRule.GlobalString != _tag.SplitRule.GlobalString)
				_tag.SplitRule.GlobalString = "";
			if (tag.SplitRule.LocalString != _tag.SplitRule.LocalString)
			{

				_tag.SplitRule.LocalString = UIRes.ResourceMgr.Instance.GetString("RuleType.Varies");
			}
			if (tag.SplitRule.Expression != _tag.SplitRule.Expression)
			{

				_tag.SplitRule.Expression = UIRes.ResourceMgr.Instance.GetString("RuleType.Varies");
			}
			if (tag.SplitRule.UsesExpression != _tag.SplitRule.UsesExpression)
				_tag.SplitRule.UsesExpression = -1;
			if (tag.SplitRule.IsCalculation != _tag.SplitRule.IsCalculation)
				_tag.SplitRule.IsCalculation = -1;
			
			if (tag.MergeRule.GlobalString != _tag.MergeRule.GlobalString)
				_tag.MergeRule.GlobalString = UIRes.ResourceMgr.Instance.GetString("RuleType.Varies");
			if (tag.MergeRule.LocalString != _tag.MergeRule.LocalString)
				_tag.MergeRule.LocalString = UIRes.ResourceMgr.Instance.GetString("RuleType.Varies");
			if (tag.MergeRule.Expression != _tag.MergeRule.Expression)
				_tag.MergeRule.Expression = UIRes.ResourceMgr.Instance.GetString("RuleType.Varies");
			if (tag.MergeRule.UsesExpression != _tag.MergeRule.UsesExpression)
				_tag.MergeRule.UsesExpression = -1;
			if (tag.MergeRule.IsCalculation != _tag.MergeRule.IsCalculation)
				_tag.MergeRule.IsCalculation = -1;
		}

		/// <summary>
		/// One split or merge rule of a property: a global default, an optional local choice that
		/// takes precedence when shown, an expression, and flags that ShowRule derives from the
		/// shown rule.
		/// </summary>
		public class SplitMergeRulesUINodeRule
		{
			public string GlobalString;
			public string LocalString;
			public string Expression;
			/// <summary>
			/// Uses 1 for yes and 0 for no; in _tag, UpdateTag sets -1 when the selected nodes
			/// disagree.
			/// </summary>
			public int UsesExpression;
			public int IsCalculation;
			/// <summary>
			/// Set when the user changes the rule or its expression; ApplySettings writes only
			/// nodes where a split or merge rule has it set.
			/// </summary>
			public bool Changed;

			public SplitMergeRulesUINodeRule(string globalString, string localString, string expression, bool usesExp, bool isCalc)
			{
				Changed = false;
				UsesExpression = usesExp ? 1 : 0;
				IsCalculation = isCalc? 1 : 0;

				GlobalString = globalString;
				LocalString = localString;
				Expression = expression;
			}
		}
		/// <summary>
		/// The data one tree node carries: the property's type code, attribute flags, name and its
		/// two rules. Flags are ints so _tag can hold -1 for a mixed selection.
		/// </summary>
		public class SplitMergeRulesUINodeTag
		{
			public short PropertyType;
			/// <summary>
			/// 1 or 0 on a node's tag; a -1 marker appears only in _tag.
			/// </summary>
			public int IsIdentity;
			public int AutoGenerated;
			public int ReadOnly;
			public int IsNullable;
			public string PropertyName;
			
			public SplitMergeRulesUINodeRule SplitRule;
			public SplitMergeRulesUINodeRule MergeRule;

			public SplitMergeRulesUINodeTag(short propertyType, bool isIdentity, bool isNullable, bool autogenerated, bool isReadonly,
				string propertyName, SplitMergeRulesUINodeRule splitRule, SplitMergeRulesUINodeRule mergeRule)
			{
				PropertyType = propertyType;
				PropertyName = propertyName;
				SplitRule = splitRule;
				MergeRule = mergeRule;

				IsIdentity = isIdentity ? 1 : 0;
				IsNullable = isNullable ? 1 : 0;
				AutoGenerated = autogenerated ? 1 : 0;
				ReadOnly = isReadonly ? 1 : 0;
			}
		}
    }
}
