/*
 * Shows a flat list of property nodes under a labelled top-level heading and lets the user select
 * them one by one or in groups through a context menu. The owning code sets the heading with
 * SetTopLevelNodeName and fills the list with AddChild, which also shows only the data-type menu
 * entries that some node carries. GetItems and GetSelectedItems hand back the list box's own
 * collections, and AfterSelect reports each selection change. Menu clicks go through
 * selectProperties, which changes the selection of editable rows that match a type code or a
 * nullability flag. setChecks then recomputes the menu check marks from the selection, and
 * owner-draw handlers paint each row from its node's icon and label positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Gis.Map.HiPPI;

/// <summary> Provides the interactive check-off tree dialog without using the Windows Forms treeview object. </summary>
namespace SplitMergeRulesUI
{
    /// <summary> A custom Windows Forms control that draws the multi-select tree. </summary>
    public partial class SplitMergeMultiSelectTree : UserControl
    {

        /////////////////////////////////////////////////////////////////////////
        //constructor
        /////////////////////////////////////////////////////////////////////////


        /// <summary> Constructor.  Sets up the control. </summary>
        public SplitMergeMultiSelectTree()
            : base()
        {
            // _isExtended starts true to match the list, which the designer leaves visible, and
            // the "-" text it gives PlusMinusButton.
            _isExtended = true;
            // ok becomes true only once setup finishes, so the finally block disposes the
            // half-built control if InitializeComponent or the DPI lookup throws; the exception
            // still reaches the caller.
            bool ok = false;

            try
            {
                // This must run before the next line, because NodesListBox and every menu item are
                // created here.
                InitializeComponent();

                //set high dpi aware font for list height
                // Rows are at least 16 pixels scaled by the DPI factor and never shorter than the
                // menu font. For example, a factor of 1.5 gives 24 pixels, and a 26-pixel font
                // gives 26.
                NodesListBox.ItemHeight = Math.Max((int)(HiDpi.GetDpiScalingValue() * 16.0), SystemFonts.MenuFont.Height);

                ok = true;
            }
            finally
            { if (!ok) { base.Dispose(true); } }
        }


        /// <summary> sets the text displayed at the top of the tree.</summary>
        /// <param name="name"> The new top label.</param>
        /// <remarks> The entire macro:value string will be offered, but only the value portion (after the final colon character) will be displayed.</remarks>
        internal void SetTopLevelNodeName(string name)
        {
            //find the label portion of the supplied name if any
            int colonIndex = name.LastIndexOf(':');
            // Only the text after the last colon is shown: "a:b:c" shows "c", a name ending in a
            // colon leaves an empty label, and a null name throws before the label changes.
            if (colonIndex < 0)
            { TopLevelLabel.Text = name; }//no colon
            else
            { TopLevelLabel.Text = name.Substring(colonIndex + 1); }

        }


        /// <summary> Clears all children.</summary>
        internal void ClearChildren()
        {
            // Emptying the list re-arms the first-add branch in AddChild, so the next child hides
            // every data-type entry before showing its own; nothing else in this class hides those
            // entries.
            NodesListBox.Items.Clear();
        }


        /// <summary> Adds a child node with the given name. </summary>
        /// <param name="child">A SplitMergeTreeNode representing a tree node object.</param>
        internal void AddChild(object child, int propertyType)
        {
            // The count is read before the add, so this branch runs only for the first child after
            // construction or ClearChildren; later children can only make entries visible.
            if (NodesListBox.Items.Count == 0)
            {
                //one-time set up on first add.
                //set context menu visibility based on property type of first item
                byteToolStripMenuItem.Visible = false;//must exist if any numeric types exist
                int16ToolStripMenuItem.Visible = false;
                int32ToolStripMenuItem.Visible = false;
                int64ToolStripMenuItem.Visible = false;
                doubleToolStripMenuItem.Visible = false;
                singleToolStripMenuItem.Visible = false;
                bLOBToolStripMenuItem.Visible = false;//must exist if BLOB exists
                cLOBToolStripMenuItem.Visible = false;//must exist if CLOB exists
                booleanToolStripMenuItem.Visible = false;//must exist if boolean exists
                dateTimeToolStripMenuItem.Visible = false;//must exist if datetime exists
                rasterToolStripMenuItem.Visible = false;//must exist if raster exists
                stringToolStripMenuItem.Visible = false;//must exist if string exists
                integerToolStripMenuItem.Visible = false;//must exist if any integer exists
                floatingpointToolStripMenuItem.Visible = false;//must exist if either double or float exists
            }

            // The child must be a SplitMergeTreeNode, since the drawing, measuring and selection
            // code all cast list items to that type.
            NodesListBox.Items.Add(child);
            NodesListBox.Refresh();

            // The cases follow the DataType enum, like the switch in setChecks. The integer
            // and floating-point parents are shown whenever any of their subtypes is present.
            switch (propertyType)
            {
                case (int)DataType.Boolean:
                    booleanToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.Int8:
                    byteToolStripMenuItem.Visible = true;//must exist if any numeric types exist
                    integerToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.DateTime:
                    dateTimeToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.Single:
                    singleToolStripMenuItem.Visible = true;
                    floatingpointToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.Double:
                    doubleToolStripMenuItem.Visible = true;
                    floatingpointToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.Int16:
                    int16ToolStripMenuItem.Visible = true;
                    integerToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.Int32:
                    int32ToolStripMenuItem.Visible = true;
                    integerToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.Int64:
                    int64ToolStripMenuItem.Visible = true;
                    integerToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.String:
                    stringToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.BLOB:
                    bLOBToolStripMenuItem.Visible = true;
                    break;
                case (int)DataType.CLOB:
                    cLOBToolStripMenuItem.Visible = true;
                    break;
                // Codes 12 and 15 have no DataType member; they, Unknown and any unlisted value
                // add the row without showing a menu entry.
                case 12://unknown
                    break;
                case (int)DataType.Unknown:
                    break;
                case (int)DataType.Raster:
                    rasterToolStripMenuItem.Visible = true;
                    break;
                case 15://unknown
                    break;
            }
        }


        /// <summary> returns a Collection object containing the selected object nodes.</summary>
        /// <returns>a Collection containing all currently checked object nodes.</returns>
        internal ListBox.SelectedObjectCollection GetSelectedItems()
        {
            // The collection belongs to the list box and is not a snapshot, so it follows later
            // selection changes; it holds the node objects passed to AddChild.
            return NodesListBox.SelectedItems;
        }


        /// <summary> returns a Collection object containing all object nodes.</summary>
        /// <returns>a Collection containing all defined object nodes.</returns>
        internal ListBox.ObjectCollection GetItems()
        {
            // Rows added or removed through this collection bypass AddChild, so no data-type menu
            // entry is shown or hidden for them.
            return NodesListBox.Items;
        }

        /////////////////////////////////////////////////////////////////////////
        //private definitions
        /////////////////////////////////////////////////////////////////////////


        /// <summary> Property type codes carried by the node tags.</summary>
        private enum DataType : short
        {
            /// <summary>
            /// These values are compared with the short PropertyType of each node tag and, cast to
            /// int, with the type codes passed to AddChild and selectProperties; 12 and 15 are not
            /// members.
            /// </summary>
            Boolean = 1,
            Int8 = 2,
            DateTime = 3,
            Single = 4,
            Double = 5,
            Int16 = 6,
            Int32 = 7,
            Int64 = 8,
            String = 9,
            BLOB = 10,
            CLOB = 11,
            /// <summary>
            /// Rows tagged Unknown are never selected by selectProperties or Select All, but
            /// Deselect All clears them and the nullability pass of setChecks still counts them.
            /// </summary>
            Unknown = 13,
            Raster = 14
        }


        /// <summary> sets checks on the given property type and optionally nullability.</summary>
        /// <param name="usePropertyType">true to filter on property types, false to filter on nullability characteristic.</param>
        /// <param name="propertyType">A property type used to identify the nodes to select.  Used only when usePropertyType is true.</param>
        /// <param name="nullable">A flag inticating whether to select nullable types (true) or non-nullable types (false).  Used only when usePropertyType is false.</param>
        /// <param name="addToSelection">A flag indicating whether to add to the existing selection (true) or clear the selection first (false).</param>
        protected void selectProperties(bool usePropertyType, int propertyType, bool nullable, bool addToSelection)
        {
            SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag tag;
            short type;
            SplitMergeTreeNode child;
            int childCount;

            // The loop walks the rows by index because SetSelected takes an index; the null checks
            // skip missing rows or tags, while a row of another type fails the cast.
            ListBox.ObjectCollection items = this.GetItems();
            childCount = items.Count;

            for (int childIndex = 0; childIndex < childCount; childIndex++)
            {
                child = (SplitMergeTreeNode)items[childIndex];
                if (child != null)
                {
                    tag = (SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag)child.Tag;

                    if (tag != null)
                    {
                        type = tag.PropertyType;

                        if (type != (short)DataType.Unknown && tag.ReadOnly == 0 && tag.AutoGenerated == 0)
                        {
                            // addToSelection goes straight to SetSelected, so true selects each
                            // matching row and false deselects it, and rows that do not match keep
                            // their state. For example, rows Int32, String, Int32 with code 7 and
                            // false deselect the first and third rows only.
                            if (usePropertyType)
                            {
                                if (type == propertyType)
                                { NodesListBox.SetSelected(childIndex, addToSelection); } //select this node
                            }
                            else
                            {
                                if (nullable)
                                {
                                    // IsNullable is compared exactly with 1 and 0, so a tag
                                    // holding any other value matches neither filter.
                                    if (tag.IsNullable == 1)
                                    { NodesListBox.SetSelected(childIndex, addToSelection); }//select this node
                                }
                                else
                                {
                                    if (tag.IsNullable == 0)
                                    { NodesListBox.SetSelected(childIndex, addToSelection); }//select this node
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>sets the checks present on the sub-menus based on selected items.</summary>
        /// <param name="propertyTypeSelected">true to set checks based on data type of selected properties, false to set checks based on nullability of selected properties.</param>
        protected void setChecks(bool propertyTypeSelected)
        {
            SplitMergeTreeNode child;
            int childCount;
            SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag tag;
            ListBox.ObjectCollection items;
            // A row counts as selected by its index, not by the node object.
            ListBox.SelectedIndexCollection selItems = NodesListBox.SelectedIndices;

            // true refreshes only the two nullability checks and false refreshes only the twelve
            // type checks; the Integer and Floating-point parents are recomputed after either
            // branch.
            if (propertyTypeSelected == true) //set the checks in the Nullability menu based on selected data types
            {
                // Both checks start set and are cleared by counter-examples, so with no rows, or
                // no tagged rows, both stay checked.
                selectNonnullablePropertiesToolStripMenuItem.Checked = true;
                selectNullablePropertiesToolStripMenuItem.Checked = true;
                items = this.GetItems();
                childCount = items.Count;

                for (int childIndex = 0; childIndex < childCount; childIndex++)
                {
                    //early getout when nothing more to do
                    if (!selectNullablePropertiesToolStripMenuItem.Checked && !selectNonnullablePropertiesToolStripMenuItem.Checked) { /*everything clear*/ break; }

                    bool isSelected = selItems.Contains(childIndex);
                    child = (SplitMergeTreeNode)items[childIndex];
                    if (child != null)
                    {
                        tag = (SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag)child.Tag;

                        if (tag != null)
                        {
                            // Nullable stays checked only when the selection is exactly the
                            // nullable rows. For example, row A nullable and selected with row B
                            // non-nullable and unselected keeps Nullable, while Non-Nullable is
                            // cleared because A is selected and nullable.
                            if (selectNullablePropertiesToolStripMenuItem.Checked)
                            {
                                //clear nullables checkmark if any of the selected properties are non-nullable
                                if (((isSelected) && (tag.IsNullable == 0)) || ((!isSelected) && (tag.IsNullable == 1)))
                                { selectNullablePropertiesToolStripMenuItem.Checked = false; }
                            }

                            // The mirror rule: Non-Nullable survives only when the selection is
                            // exactly the non-nullable rows, so a selected nullable row or an
                            // unselected non-nullable row clears it.
                            if (selectNonnullablePropertiesToolStripMenuItem.Checked)
                            {
                                //clear non-nullables checkmark if any of the selected properties are nullable
                                if (((!isSelected) && (tag.IsNullable == 0)) || ((isSelected) && (tag.IsNullable == 1)))
                                { selectNonnullablePropertiesToolStripMenuItem.Checked = false; }
                            }
                        }
                    }
                } //next
            }
            else  //set the checks in the Data Type menu based on selected nullability
            {
                // Each type starts checked and is cleared by any unselected row of that type, so
                // it stays checked only when all its rows are selected; a type with no rows, even
                // one whose entry AddChild hid, also stays checked.
                byteToolStripMenuItem.Checked = true;
                int16ToolStripMenuItem.Checked = true;
                int32ToolStripMenuItem.Checked = true;
                int64ToolStripMenuItem.Checked = true;
                doubleToolStripMenuItem.Checked = true;
                singleToolStripMenuItem.Checked = true;
                bLOBToolStripMenuItem.Checked = true;
                cLOBToolStripMenuItem.Checked = true;
                booleanToolStripMenuItem.Checked = true;
                dateTimeToolStripMenuItem.Checked = true;
                rasterToolStripMenuItem.Checked = true;
                stringToolStripMenuItem.Checked = true;

                items = GetItems();
                childCount = items.Count;
                for (int childIndex = 0; childIndex < childCount; childIndex++)
                {
                    // Selected rows are skipped, so only unselected rows can clear a check. For
                    // example, two Int32 rows with one selected clear Int32; with both selected it
                    // stays checked.
                    if (!selItems.Contains(childIndex))
                    {
                        child = (SplitMergeTreeNode)items[childIndex];
                        if (child != null)
                        {
                            tag = (SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag)child.Tag;

                            if (tag != null)
                            {
                                switch (tag.PropertyType)
                                {
                                    case (short)DataType.Boolean:
                                        booleanToolStripMenuItem.Checked = false;//non-selected is boolean, clear checked state of boolean
                                        break;
                                    case (short)DataType.Int8:
                                        byteToolStripMenuItem.Checked = false;//non-selected is byte, clear checked state of byte
                                        break;
                                    case (short)DataType.DateTime:
                                        dateTimeToolStripMenuItem.Checked = false;//non-selected is datetime, clear checked state of datetime
                                        break;
                                    case (short)DataType.Single:
                                        singleToolStripMenuItem.Checked = false;//non-selected is float, clear checked state of float
                                        break;
                                    case (short)DataType.Double:
                                        doubleToolStripMenuItem.Checked = false;//non-selected is double, clear checked state of double
                                        break;
                                    case (short)DataType.Int16:
                                        int16ToolStripMenuItem.Checked = false;//non-selected is short, clear checked state of short
                                        break;
                                    case (short)DataType.Int32:
                                        int32ToolStripMenuItem.Checked = false;//non-selected is int32, clear checked state of int32
                                        break;
                                    case (short)DataType.Int64:
                                        int64ToolStripMenuItem.Checked = false;//non-selected is long, clear checked state of long
                                        break;
                                    case (short)DataType.String:
                                        stringToolStripMenuItem.Checked = false;//non-selected is string, clear checked state of string
                                        break;
                                    case (short)DataType.BLOB:
                                        bLOBToolStripMenuItem.Checked = false;//non-selected is blob, clear checked state of blob
                                        break;
                                    case (short)DataType.CLOB:
                                        cLOBToolStripMenuItem.Checked = false;//non-selected is clob, clear checked state of clob
                                        break;
                                    // Codes 12 and 15, Unknown and any unlisted value clear
                                    // nothing.
                                    case 12://unknown
                                        break;
                                    case (short)DataType.Unknown://unknown
                                        break;
                                    case (short)DataType.Raster:
                                        rasterToolStripMenuItem.Checked = false;//non-selected is raster
                                        break;
                                    case 15://unknown
                                        break;
                                }
                            }
                        }
                    }
                } //next
            }

            // The parents are derived and never set on their own here: Integer needs all four
            // integer checks and Floating-point both of its checks. After the false branch, with
            // only Int32 rows and all of them selected, Byte, Int16 and Int64 keep the check from
            // the reset, so Integer ends checked.
            integerToolStripMenuItem.Checked = byteToolStripMenuItem.Checked && int16ToolStripMenuItem.Checked && int32ToolStripMenuItem.Checked && int64ToolStripMenuItem.Checked;
            floatingpointToolStripMenuItem.Checked = doubleToolStripMenuItem.Checked && singleToolStripMenuItem.Checked;
        }


        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Records whether the node list is shown; PlusMinusButton_Click flips it together with the
        /// list's visibility and the button text.
        /// </summary>
        protected bool _isExtended = true;
        /// <summary>
        /// Owner-drawn with variable row height and extended multi-selection, so
        /// NodesListBox_DrawItem paints the rows, NodesListBox_MeasureItem sizes them, and the user
        /// can select ranges.
        /// </summary>
        private System.Windows.Forms.ListBox NodesListBox;
        /// <summary>
        /// The designer creates this button disabled and hidden; its text is kept in step with
        /// _isExtended.
        /// </summary>
        private System.Windows.Forms.Button PlusMinusButton;
        private System.Windows.Forms.Label TopLevelLabel;
        private System.Windows.Forms.PictureBox TopLevelIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem unselectAllPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem selectByPropertyTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bLOBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem booleanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cLOBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dateTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rasterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stringToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem selectNullablePropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectNonnullablePropertiesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem selectAllPropertiesToolStripMenuItem;
        private Panel TreePanel;
        private ToolStripMenuItem integerToolStripMenuItem;
        private ToolStripMenuItem floatingpointToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem byteToolStripMenuItem;
        private ToolStripMenuItem int16ToolStripMenuItem;
        private ToolStripMenuItem int32ToolStripMenuItem;
        private ToolStripMenuItem int64ToolStripMenuItem;
        private ToolStripMenuItem doubleToolStripMenuItem;
        private ToolStripMenuItem singleToolStripMenuItem;



        /// <summary> Required method for Designer support.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitMergeMultiSelectTree));
            this.NodesListBox = new System.Windows.Forms.ListBox();
            this.PlusMinusButton = new System.Windows.Forms.Button();
            this.TopLevelLabel = new System.Windows.Forms.Label();
            this.TopLevelIcon = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unselectAllPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectByPropertyTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.integerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.int16ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.int32ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.int64ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.floatingpointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doubleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.singleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.bLOBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.booleanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cLOBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rasterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selectNullablePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNonnullablePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TreePanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.TopLevelIcon)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.TreePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NodesListBox
            // 
            this.NodesListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NodesListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.NodesListBox.FormattingEnabled = true;
            this.NodesListBox.Location = new System.Drawing.Point(23, 25);
            this.NodesListBox.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.NodesListBox.Name = "NodesListBox";
            this.NodesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.NodesListBox.Size = new System.Drawing.Size(193, 68);
            this.NodesListBox.TabIndex = 1;
            this.NodesListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.NodesListBox_DrawItem);
            this.NodesListBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.NodesListBox_MeasureItem);
            this.NodesListBox.SelectedIndexChanged += new System.EventHandler(this.NodesListBox_SelectedIndexChanged);
            // 
            // PlusMinusButton
            // 
            this.PlusMinusButton.Enabled = false;
            this.PlusMinusButton.Location = new System.Drawing.Point(4, 25);
            this.PlusMinusButton.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.PlusMinusButton.Name = "PlusMinusButton";
            this.PlusMinusButton.Size = new System.Drawing.Size(16, 16);
            this.PlusMinusButton.TabIndex = 2;
            this.PlusMinusButton.Text = "-";
            this.PlusMinusButton.UseVisualStyleBackColor = true;
            this.PlusMinusButton.Visible = false;
            this.PlusMinusButton.Click += new System.EventHandler(this.PlusMinusButton_Click);
            // 
            // TopLevelLabel
            // 
            this.TopLevelLabel.AutoSize = true;
            this.TopLevelLabel.Location = new System.Drawing.Point(26, 6);
            this.TopLevelLabel.Name = "TopLevelLabel";
            this.TopLevelLabel.Size = new System.Drawing.Size(161, 13);
            this.TopLevelLabel.TabIndex = 4;
            this.TopLevelLabel.Text = "PlaceHolderTextToFillTheSpace";
            // 
            // TopLevelIcon
            // 
            this.TopLevelIcon.Image = Autodesk.Gis.Map.HiPPI.HiDpi.LoadBitmapResourceDPIAware("toplevelicon", resources);
            this.TopLevelIcon.Location = new System.Drawing.Point(4, 3);
            this.TopLevelIcon.Name = "TopLevelIcon";
            this.TopLevelIcon.Size = new System.Drawing.Size(16, 16);
            this.TopLevelIcon.TabIndex = 5;
            this.TopLevelIcon.TabStop = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllPropertiesToolStripMenuItem,
            this.unselectAllPropertiesToolStripMenuItem,
            this.toolStripSeparator1,
            this.selectByPropertyTypeToolStripMenuItem,
            this.toolStripSeparator2,
            this.selectNullablePropertiesToolStripMenuItem,
            this.selectNonnullablePropertiesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowCheckMargin = true;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(219, 126);
            // 
            // selectAllPropertiesToolStripMenuItem
            // 
            this.selectAllPropertiesToolStripMenuItem.Name = "selectAllPropertiesToolStripMenuItem";
            this.selectAllPropertiesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.selectAllPropertiesToolStripMenuItem.Text = "Select &All Properties";
            this.selectAllPropertiesToolStripMenuItem.Click += new System.EventHandler(this.selectAllPropertiesToolStripMenuItem_Click);
            // 
            // unselectAllPropertiesToolStripMenuItem
            // 
            this.unselectAllPropertiesToolStripMenuItem.Name = "unselectAllPropertiesToolStripMenuItem";
            this.unselectAllPropertiesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.unselectAllPropertiesToolStripMenuItem.Text = "&Deselect All Properties";
            this.unselectAllPropertiesToolStripMenuItem.Click += new System.EventHandler(this.unselectAllPropertiesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(215, 6);
            // 
            // selectByPropertyTypeToolStripMenuItem
            // 
            this.selectByPropertyTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.integerToolStripMenuItem,
            this.floatingpointToolStripMenuItem,
            this.toolStripSeparator4,
            this.bLOBToolStripMenuItem,
            this.booleanToolStripMenuItem,
            this.cLOBToolStripMenuItem,
            this.dateTimeToolStripMenuItem,
            this.rasterToolStripMenuItem,
            this.stringToolStripMenuItem});
            this.selectByPropertyTypeToolStripMenuItem.Name = "selectByPropertyTypeToolStripMenuItem";
            this.selectByPropertyTypeToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.selectByPropertyTypeToolStripMenuItem.Text = "Select by Data &Type";
            // 
            // integerToolStripMenuItem
            // 
            this.integerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.byteToolStripMenuItem,
            this.int16ToolStripMenuItem,
            this.int32ToolStripMenuItem,
            this.int64ToolStripMenuItem});
            this.integerToolStripMenuItem.Name = "integerToolStripMenuItem";
            this.integerToolStripMenuItem.ShowShortcutKeys = false;
            this.integerToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.integerToolStripMenuItem.Text = "&Integer";
            this.integerToolStripMenuItem.Click += new System.EventHandler(this.integerToolStripMenuItem_Click);
            // 
            // byteToolStripMenuItem
            // 
            this.byteToolStripMenuItem.CheckOnClick = true;
            this.byteToolStripMenuItem.Name = "byteToolStripMenuItem";
            this.byteToolStripMenuItem.ShowShortcutKeys = false;
            this.byteToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.byteToolStripMenuItem.Text = "&Byte";
            this.byteToolStripMenuItem.Click += new System.EventHandler(this.byteToolStripMenuItem_Click);
            // 
            // int16ToolStripMenuItem
            // 
            this.int16ToolStripMenuItem.CheckOnClick = true;
            this.int16ToolStripMenuItem.Name = "int16ToolStripMenuItem";
            this.int16ToolStripMenuItem.ShowShortcutKeys = false;
            this.int16ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.int16ToolStripMenuItem.Text = "Int&16";
            this.int16ToolStripMenuItem.Click += new System.EventHandler(this.int16ToolStripMenuItem_Click);
            // 
            // int32ToolStripMenuItem
            // 
            this.int32ToolStripMenuItem.CheckOnClick = true;
            this.int32ToolStripMenuItem.Name = "int32ToolStripMenuItem";
            this.int32ToolStripMenuItem.ShowShortcutKeys = false;
            this.int32ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.int32ToolStripMenuItem.Text = "Int&32";
            this.int32ToolStripMenuItem.Click += new System.EventHandler(this.int32ToolStripMenuItem_Click);
            // 
            // int64ToolStripMenuItem
            // 
            this.int64ToolStripMenuItem.CheckOnClick = true;
            this.int64ToolStripMenuItem.Name = "int64ToolStripMenuItem";
            this.int64ToolStripMenuItem.ShowShortcutKeys = false;
            this.int64ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.int64ToolStripMenuItem.Text = "Int&64";
            this.int64ToolStripMenuItem.Click += new System.EventHandler(this.int64ToolStripMenuItem_Click);
            // 
            // floatingpointToolStripMenuItem
            // 
            this.floatingpointToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.doubleToolStripMenuItem,
            this.singleToolStripMenuItem});
            this.floatingpointToolStripMenuItem.Name = "floatingpointToolStripMenuItem";
            this.floatingpointToolStripMenuItem.ShowShortcutKeys = false;
            this.floatingpointToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.floatingpointToolStripMenuItem.Text = "&Floating-point";
            this.floatingpointToolStripMenuItem.Click += new System.EventHandler(this.floatingpointToolStripMenuItem_Click);
            // 
            // doubleToolStripMenuItem
            // 
            this.doubleToolStripMenuItem.CheckOnClick = true;
            this.doubleToolStripMenuItem.Name = "doubleToolStripMenuItem";
            this.doubleToolStripMenuItem.ShowShortcutKeys = false;
            this.doubleToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.doubleToolStripMenuItem.Text = "&Double";
            this.doubleToolStripMenuItem.Click += new System.EventHandler(this.doubleToolStripMenuItem_Click);
            // 
            // singleToolStripMenuItem
            // 
            this.singleToolStripMenuItem.CheckOnClick = true;
            this.singleToolStripMenuItem.Name = "singleToolStripMenuItem";
            this.singleToolStripMenuItem.ShowShortcutKeys = false;
            this.singleToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.singleToolStripMenuItem.Text = "&Single";
            this.singleToolStripMenuItem.Click += new System.EventHandler(this.singleToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(130, 6);
            // 
            // bLOBToolStripMenuItem
            // 
            this.bLOBToolStripMenuItem.CheckOnClick = true;
            this.bLOBToolStripMenuItem.Name = "bLOBToolStripMenuItem";
            this.bLOBToolStripMenuItem.ShowShortcutKeys = false;
            this.bLOBToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.bLOBToolStripMenuItem.Text = "B&LOB";
            this.bLOBToolStripMenuItem.Click += new System.EventHandler(this.bLOBToolStripMenuItem_Click);
            // 
            // booleanToolStripMenuItem
            // 
            this.booleanToolStripMenuItem.CheckOnClick = true;
            this.booleanToolStripMenuItem.Name = "booleanToolStripMenuItem";
            this.booleanToolStripMenuItem.ShowShortcutKeys = false;
            this.booleanToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.booleanToolStripMenuItem.Text = "&Boolean";
            this.booleanToolStripMenuItem.Click += new System.EventHandler(this.booleanToolStripMenuItem_Click);
            // 
            // cLOBToolStripMenuItem
            // 
            this.cLOBToolStripMenuItem.CheckOnClick = true;
            this.cLOBToolStripMenuItem.Name = "cLOBToolStripMenuItem";
            this.cLOBToolStripMenuItem.ShowShortcutKeys = false;
            this.cLOBToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.cLOBToolStripMenuItem.Text = "&CLOB";
            this.cLOBToolStripMenuItem.Click += new System.EventHandler(this.cLOBToolStripMenuItem_Click);
            // 
            // dateTimeToolStripMenuItem
            // 
            this.dateTimeToolStripMenuItem.CheckOnClick = true;
            this.dateTimeToolStripMenuItem.Name = "dateTimeToolStripMenuItem";
            this.dateTimeToolStripMenuItem.ShowShortcutKeys = false;
            this.dateTimeToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.dateTimeToolStripMenuItem.Text = "&DateTime";
            this.dateTimeToolStripMenuItem.Click += new System.EventHandler(this.dateTimeToolStripMenuItem_Click);
            // 
            // rasterToolStripMenuItem
            // 
            this.rasterToolStripMenuItem.CheckOnClick = true;
            this.rasterToolStripMenuItem.Name = "rasterToolStripMenuItem";
            this.rasterToolStripMenuItem.ShowShortcutKeys = false;
            this.rasterToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.rasterToolStripMenuItem.Text = "&Raster";
            this.rasterToolStripMenuItem.Click += new System.EventHandler(this.rasterToolStripMenuItem_Click);
            // 
            // stringToolStripMenuItem
            // 
            this.stringToolStripMenuItem.CheckOnClick = true;
            this.stringToolStripMenuItem.Name = "stringToolStripMenuItem";
            this.stringToolStripMenuItem.ShowShortcutKeys = false;
            this.stringToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.stringToolStripMenuItem.Text = "&String";
            this.stringToolStripMenuItem.Click += new System.EventHandler(this.stringToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(215, 6);
            // 
            // selectNullablePropertiesToolStripMenuItem
            // 
            this.selectNullablePropertiesToolStripMenuItem.Name = "selectNullablePropertiesToolStripMenuItem";
            this.selectNullablePropertiesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.selectNullablePropertiesToolStripMenuItem.Text = "Select &Nullable Properties";
            this.selectNullablePropertiesToolStripMenuItem.Click += new System.EventHandler(this.selectNullablePropertiesToolStripMenuItem_Click);
            // 
            // selectNonnullablePropertiesToolStripMenuItem
            // 
            this.selectNonnullablePropertiesToolStripMenuItem.Name = "selectNonnullablePropertiesToolStripMenuItem";
            this.selectNonnullablePropertiesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.selectNonnullablePropertiesToolStripMenuItem.Text = "Select N&on-Nullable Properties";
            this.selectNonnullablePropertiesToolStripMenuItem.Click += new System.EventHandler(this.selectNonnullablePropertiesToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(214, 6);
            // 
            // TreePanel
            // 
            this.TreePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TreePanel.AutoScroll = true;
            this.TreePanel.Controls.Add(this.TopLevelIcon);
            this.TreePanel.Controls.Add(this.NodesListBox);
            this.TreePanel.Controls.Add(this.PlusMinusButton);
            this.TreePanel.Controls.Add(this.TopLevelLabel);
            this.TreePanel.Location = new System.Drawing.Point(0, 0);
            this.TreePanel.Margin = new System.Windows.Forms.Padding(0);
            this.TreePanel.Name = "TreePanel";
            this.TreePanel.Size = new System.Drawing.Size(220, 99);
            this.TreePanel.TabIndex = 6;
            // 
            // SplitMergeMultiSelectTree
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.TreePanel);
            this.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.Name = "SplitMergeMultiSelectTree";
            this.Size = new System.Drawing.Size(220, 99);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitMergeMultiSelectTree_Paint);
            this.Resize += new System.EventHandler(this.SplitMergeMultiSelectTree_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.TopLevelIcon)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.TreePanel.ResumeLayout(false);
            this.TreePanel.PerformLayout();
            this.ResumeLayout(false);

        }


        /// <summary>used to expand and contract the entire display.</summary>
        private void PlusMinusButton_Click(object sender, EventArgs e)
        {
            // Collapsing only hides the list; its rows and selection are kept and return when it
            // is shown again.
            if (_isExtended)
            {
                NodesListBox.Visible = false;
                PlusMinusButton.Text = "+";
                _isExtended = false;
            }
            else
            {
                NodesListBox.Visible = true;
                PlusMinusButton.Text = "-";
                _isExtended = true;
            }
            PlusMinusButton.Refresh();
        }


        private void SplitMergeMultiSelectTree_Paint(object sender, PaintEventArgs e)
        {
        }


        /// <summary> Raised after each change of the selection.</summary>
        internal event TreeViewEventHandler AfterSelect;


        /// <summary>Hands each selection change on to the dialog.</summary>
        private void NodesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This call passes null event arguments, so handlers must not read e; the sender is
            // this control, and nothing happens when no handler is attached.
            AfterSelect?.Invoke(this, null);
        }


        /// <summary>Draws a node's icon and name, highlighted when the node is selected.</summary>
        private void NodesListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An empty list still draws its focus at index -1.
            if (e.Index < 0)
            { return; }

            // The cast requires every row to be a SplitMergeTreeNode. DrawBackground and
            // e.ForeColor already follow the selected state, and that is what gives the highlight.
            SplitMergeTreeNode item = (SplitMergeTreeNode)NodesListBox.Items[e.Index];
            e.DrawBackground();
            Image icon = item.IconBox.Image;
            // The icon keeps its own size, is shifted by the icon box's Left within the node and
            // is centred vertically: a 24-pixel row with a 16-pixel icon puts it 4 pixels below
            // the top of the row.
            e.Graphics.DrawImage(icon, new Rectangle(e.Bounds.Left + item.IconBox.Left, e.Bounds.Top + (e.Bounds.Height - icon.Height) / 2, icon.Width, icon.Height));
            // The name starts at the label's Left offset at the top of the row and uses the list
            // box's font, not the menu font used for measuring.
            TextRenderer.DrawText(e.Graphics, item.NameLabel.Text, e.Font, new Point(e.Bounds.Left + item.NameLabel.Left, e.Bounds.Top), e.ForeColor);
            e.DrawFocusRectangle();
        }


        /// <summary>Handles dynamic sizing tasks.  Invoked by windowing core as required.</summary>
        private void NodesListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // The null check covers a null row, while a row of another type fails the cast.
            SplitMergeTreeNode item = (SplitMergeTreeNode)NodesListBox.Items[e.Index];
            if (item == null)
            { return; }


            //use MenuFont for a more realistic estimate
            // The width is measured with the menu font, not the label's own font.
            SizeF sizeF = e.Graphics.MeasureString(item.NameLabel.Text, SystemFonts.MenuFont);
            // Only the width is set, so the height stays at the ItemHeight chosen in the
            // constructor. For example, text measuring 100.7 pixels, a label Left of 20 and a list
            // Left of 23 give 100 + 20 + 23 = 143.
            e.ItemWidth = (int)sizeF.Width + item.NameLabel.Left + NodesListBox.Left;
        }


        /// <summary>Paints the square identifier.</summary>
        private void PlusMinusButton_Paint(object sender, PaintEventArgs e)
        {
            Graphics gra = e.Graphics;
            gra.FillRectangle(SystemBrushes.ButtonFace, this.PlusMinusButton.Bounds);

            int right = this.PlusMinusButton.Bounds.Right - 1;
            int centerHeight = (int)((this.PlusMinusButton.Bounds.Bottom + this.PlusMinusButton.Bounds.Top) * 0.5);
            int left = this.PlusMinusButton.Bounds.Left + 1;
            gra.DrawLine(SystemPens.WindowText, left, centerHeight, right, centerHeight);

            if (!_isExtended)
            {
                int centerWidth = (int)((this.PlusMinusButton.Bounds.Right + this.PlusMinusButton.Bounds.Left) * 0.5);
                int top = this.PlusMinusButton.Bounds.Top - 1;
                int bottom = this.PlusMinusButton.Bounds.Bottom + 1;
                gra.DrawLine(SystemPens.WindowText, centerWidth, top, centerWidth, bottom);
            }
        }


        private void selectAllPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byteToolStripMenuItem.Checked = true;
            int16ToolStripMenuItem.Checked = true;
            int32ToolStripMenuItem.Checked = true;
            int64ToolStripMenuItem.Checked = true;
            doubleToolStripMenuItem.Checked = true;
            singleToolStripMenuItem.Checked = true;
            bLOBToolStripMenuItem.Checked = true;
            cLOBToolStripMenuItem.Checked = true;
            booleanToolStripMenuItem.Checked = true;
            dateTimeToolStripMenuItem.Checked = true;
            rasterToolStripMenuItem.Checked = true;
            stringToolStripMenuItem.Checked = true;

            SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag tag;
            SplitMergeTreeNode child;
            int childCount;

            ListBox.ObjectCollection items = this.GetItems();
            childCount = items.Count;

            for (int childIndex = 0; childIndex < childCount; childIndex++)
            {
                child = (SplitMergeTreeNode)items[childIndex];
                if (child != null)
                {
                    tag = (SplitMergeRulesUIDialog.SplitMergeRulesUINodeTag)child.Tag;

                    if (tag != null)
                    {
                        if (tag.PropertyType != (short)DataType.Unknown && tag.ReadOnly == 0 && tag.AutoGenerated == 0)
                        { NodesListBox.SetSelected(childIndex, true); }
                    }
                }
            }
            // Recomputes the two nullability checks and the Integer and Floating-point parents
            // from the new selection; with all four integer checks set above, Integer comes out
            // checked.
            setChecks(true);
        }


        /// <summary>
        /// Clears every type check and every row, including the rows that selectProperties never
        /// touches.
        /// </summary>
        private void unselectAllPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byteToolStripMenuItem.Checked = false;
            int16ToolStripMenuItem.Checked = false;
            int32ToolStripMenuItem.Checked = false;
            int64ToolStripMenuItem.Checked = false;
            doubleToolStripMenuItem.Checked = false;
            singleToolStripMenuItem.Checked = false;
            bLOBToolStripMenuItem.Checked = false;
            cLOBToolStripMenuItem.Checked = false;
            booleanToolStripMenuItem.Checked = false;
            dateTimeToolStripMenuItem.Checked = false;
            rasterToolStripMenuItem.Checked = false;
            stringToolStripMenuItem.Checked = false;

            int childIndex;
            int childCount = GetItems().Count;

            for (childIndex = 0; childIndex < childCount; childIndex++)
            { NodesListBox.SetSelected(childIndex, false); }
            // With nothing selected, Nullable stays checked only if no tagged row is nullable, and
            // Non-Nullable only if no tagged row is non-nullable; both parents come out unchecked.
            setChecks(true);
        }


        private void numericToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = true;

            if (byteToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int8, false, selected);
                byteToolStripMenuItem.Checked = true;
            }

            if (int16ToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int16, false, selected);
                int16ToolStripMenuItem.Checked = true;
            }

            if (int32ToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int32, false, selected);
                int32ToolStripMenuItem.Checked = true;
            }

            if (int64ToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int64, false, selected);
                int64ToolStripMenuItem.Checked = true;
            }

            if (doubleToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Double, false, selected);
                doubleToolStripMenuItem.Checked = true;
            }

            if (singleToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Single, false, selected);
                singleToolStripMenuItem.Checked = true;
            }
            setChecks(true);
        }


        /// <summary>
        /// The parent has no CheckOnClick, so Checked still holds the old state and the click asks
        /// for the opposite. For example, with Byte and Int16 checked and Int32 and Int64 not,
        /// Integer is unchecked and selected is true, so only Int32 and Int64 rows are selected and
        /// those two items checked.
        /// </summary>
        private void integerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //this is a group click on the Integer menu item.
            //use the cleared state of parent
            bool selected = !integerToolStripMenuItem.Checked;

            // A child already in the requested state is skipped, so its rows are not selected or
            // deselected again.
            if (byteToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int8, false, selected);
                byteToolStripMenuItem.Checked = selected;
            }

            if (int16ToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int16, false, selected);
                int16ToolStripMenuItem.Checked = selected;
            }

            if (int32ToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int32, false, selected);
                int32ToolStripMenuItem.Checked = selected;
            }

            if (int64ToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Int64, false, selected);
                int64ToolStripMenuItem.Checked = selected;
            }

            // Integer is recomputed from its four children, so it ends checked only if all four
            // now are.
            setChecks(true);
        }


        /// <summary>
        /// Works like the Integer handler, with Double and Single as the children.
        /// </summary>
        private void floatingpointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //this is a group click on the floatingpoint menu item.
            //use the cleared state of parent
            bool selected = !floatingpointToolStripMenuItem.Checked;

            if (doubleToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Double, false, selected);
                doubleToolStripMenuItem.Checked = selected;
            }

            if (singleToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.Single, false, selected);
                singleToolStripMenuItem.Checked = selected;
            }
            setChecks(true);
        }


        private void lOBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = true;

            if (bLOBToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.BLOB, false, selected);
                bLOBToolStripMenuItem.Checked = true;
            }

            if (cLOBToolStripMenuItem.Checked != selected)
            {
                selectProperties(true, (int)DataType.CLOB, false, selected);
                cLOBToolStripMenuItem.Checked = true;
            }
            setChecks(true);
        }


        /// <summary>
        /// CheckOnClick has already toggled the item when Click fires, so Checked is the new state:
        /// checking it selects every editable BLOB row and unchecking it deselects them.
        /// </summary>
        private void bLOBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = bLOBToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.BLOB, false, selected);
            // This refreshes the nullability checks and the parents; the type check itself stays
            // as the user set it. The handlers below follow the same pattern for their own types.
            setChecks(true);
        }


        private void booleanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = booleanToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Boolean, false, selected);
            setChecks(true);
        }


        /// <summary>
        /// Byte rows carry the Int8 code; the Integer parent is recomputed by setChecks.
        /// </summary>
        private void byteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = byteToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Int8, false, selected);
            setChecks(true);
        }


        private void cLOBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = cLOBToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.CLOB, false, selected);
            setChecks(true);
        }


        private void dateTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = dateTimeToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.DateTime, false, selected);
            setChecks(true);
        }


        private void doubleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = doubleToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Double, false, selected);
            setChecks(true);
        }


        private void int16ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = int16ToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Int16, false, selected);
            setChecks(true);
        }


        private void int32ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = int32ToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Int32, false, selected);
            setChecks(true);
        }


        private void int64ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = int64ToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Int64, false, selected);
            setChecks(true);
        }


        private void rasterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = rasterToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Raster, false, selected);
            setChecks(true);
        }


        private void singleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = singleToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.Single, false, selected);
            setChecks(true);
        }


        private void stringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = stringToolStripMenuItem.Checked;
            selectProperties(true, (int)DataType.String, false, selected);
            setChecks(true);
        }

        /// <summary>
        /// This item has no CheckOnClick, so the handler flips the check itself before it selects
        /// or deselects every editable row whose IsNullable is 1.
        /// </summary>
        private void selectNullablePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = !selectNullablePropertiesToolStripMenuItem.Checked;
            selectNullablePropertiesToolStripMenuItem.Checked = selected;
            selectProperties(false, 0, true, selected);
            // Only the type checks and the parents are recomputed here; the nullability check
            // keeps the value set above.
            setChecks(false);
        }


        /// <summary>
        /// Mirror of the nullable handler for rows whose IsNullable is 0.
        /// </summary>
        private void selectNonnullablePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = !selectNonnullablePropertiesToolStripMenuItem.Checked;
            selectNonnullablePropertiesToolStripMenuItem.Checked = selected;
            selectProperties(false, 0, false, selected);
            setChecks(false);
        }


        private void SplitMergeMultiSelectTree_Resize(object sender, EventArgs e)
        {
            // The panel fills the control and the list fills the panel from its fixed location: a
            // 220 by 99 control with the list at (23, 25) gives a list 197 by 74.
            TreePanel.Height = this.Height;
            TreePanel.Width = this.Width;

            NodesListBox.Width = TreePanel.Width - NodesListBox.Left;
            NodesListBox.Height = TreePanel.Height - NodesListBox.Top;
        }


        /// <summary> Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed inside a try so that base.Dispose still runs if it throws;
            // the finalizer path passes false and leaves managed components alone.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    { components.Dispose(); }
                }
                finally
                { base.Dispose(true); }
            }
            else
            { base.Dispose(false); }
        }
    }
}
