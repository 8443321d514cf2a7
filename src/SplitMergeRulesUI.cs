/*
 * Two WinForms user controls for split/merge rule editing. SplitMergeExpression pairs a text box
 * with a button that opens the host's ExpressionBuilderDialog on the current text.
 * SplitMergeTreeNode shows a name and an icon chosen from an image list, and paints both itself.
 * Each control builds its children in InitializeComponent, loads DPI-scaled bitmaps through HiDpi,
 * and disposes its component container before the base control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Gis.Map.HiPPI;


namespace SplitMergeRulesUI
{
    public partial class SplitMergeExpression : UserControl
    {
        private System.Windows.Forms.TextBox expressionText;
        private System.Windows.Forms.Button expressionButton;
        /// <summary>
        /// Holds eight DPI-scaled icons, indexed 0 to 7 in the order InitializeComponent adds them,
        /// with matching key names.
        /// </summary>
        internal System.Windows.Forms.ImageList imageList;
        private System.ComponentModel.IContainer components;

        public SplitMergeExpression()
        {
            try
            {
                InitializeComponent();
            }
            catch
            {
                // If building the child controls throws, the partly built control is disposed
                // before the exception goes on, so its children are released.
                base.Dispose(true);
                throw;
            }

        }



        /// <summary>
        /// Sets the text in the text control
        /// </summary>
        /// <param name="text">The string containing the new text</param>
        public void SetText(string text)
        {
            expressionText.Text = text;
        }

        /// <summary>
        /// Gets the text in the text control
        /// </summary>
        /// <returns>A string containing the control's text</returns>
        public string GetText()
        {
            return expressionText.Text;
        }

        /// <summary>
        /// Opens the host's expression builder on the text, modal to the dialog, and puts the
        /// edited expression back; a cancelled builder leaves the text as it was.
        /// </summary>
        private void expressionButton_Click(object sender, EventArgs e)
        {
            // The builder starts from the current text and is disposed once it closes. The text
            // changes only when the builder returns OK.
            using (ExpressionBuilderDialog builder = new ExpressionBuilderDialog(GetText()))
            {
                if (builder.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    SetText(builder.Expression);
                }
            }
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the image list, because the list was created with it. The finally
            // block still runs base disposal if releasing the container throws.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Image list entries are 16 pixels times the DPI scaling value, rounded by
        /// Convert.ToInt32. For example, a scaling value of 1.5 gives 24 by 24 icons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitMergeExpression));
            this.expressionText = new System.Windows.Forms.TextBox();
            this.expressionButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // expressionText
            // 
            this.expressionText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expressionText.Location = new System.Drawing.Point(0, 0);
            this.expressionText.Name = "expressionText";
            this.expressionText.Size = new System.Drawing.Size(123, 20);
            this.expressionText.TabIndex = 0;
            // 
            // expressionButton
            // 
            this.expressionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expressionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expressionButton.Image = HiDpi.LoadBitmapResourceDPIAware("expression", resources);
            this.expressionButton.Location = new System.Drawing.Point(125, 0);
            this.expressionButton.Name = "expressionButton";
            this.expressionButton.Size = new System.Drawing.Size(26, 22);
            this.expressionButton.TabIndex = 1;
            this.expressionButton.UseVisualStyleBackColor = true;
            this.expressionButton.Click += new System.EventHandler(this.expressionButton_Click);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(Convert.ToInt32(HiDpi.GetDpiScalingValue() * 16d), Convert.ToInt32(HiDpi.GetDpiScalingValue() * 16d));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("featureclass", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("formtitle", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("geometryproperty", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("rasterproperty", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("dataproperty", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("learnmore", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("expressionbuilder", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("readonlyproperty", resources));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "feature_class");
            this.imageList.Images.SetKeyName(1, "form_title");
            this.imageList.Images.SetKeyName(2, "geometry_property");
            this.imageList.Images.SetKeyName(3, "raster_property");
            this.imageList.Images.SetKeyName(4, "data_property");
            this.imageList.Images.SetKeyName(5, "learn_more.ico");
            this.imageList.Images.SetKeyName(6, "Expression_Builder_16x16.ico");
            this.imageList.Images.SetKeyName(7, "Read_only_property_16x16.ico");
            // 
            // SplitMergeExpression
            // 
            this.Controls.Add(this.expressionButton);
            this.Controls.Add(this.expressionText);
            this.Name = "SplitMergeExpression";
            this.Size = new System.Drawing.Size(154, 22);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// A single row showing an icon box at the left and a name label beside it. The row is sized to
    /// the label's height.
    /// </summary>
    public class SplitMergeTreeNode : UserControl
    {
        internal System.Windows.Forms.PictureBox IconBox;
        internal System.Windows.Forms.Label NameLabel;
        internal System.Windows.Forms.ImageList imageList;
        private System.ComponentModel.IContainer components;

        public SplitMergeTreeNode(string name)
        {
            try
            {
                InitializeComponent();
                this.Text = name;
                this.NameLabel.Text = name;
                // The row is three pixels taller than the font's line height, so a 13-pixel font
                // gives a 16-pixel row.
                this.NameLabel.Height = this.Font.Height + 3;
                this.Height = this.NameLabel.Height;

            }
            catch
            {
                base.Dispose(true);
                throw;
            }
            
        }


        /// <summary>
        /// Sets the icon in the picture box
        /// </summary>
        /// <param name="index">The index of the icon to be set</param>
        public void SetImageIndex(int index)
        {
            // Valid indexes are 0 to 7. Any other value makes the image collection throw
            // ArgumentOutOfRangeException.
            IconBox.Image = imageList.Images[index];
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Scaling is by DPI against a 96 DPI baseline, so the designer sizes below grow on
        /// higher-DPI screens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitMergeTreeNode));
            this.IconBox = new System.Windows.Forms.PictureBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // IconBox
            // 
            this.IconBox.Location = new System.Drawing.Point(0, 0);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new System.Drawing.Size(16, 16);
            this.IconBox.TabIndex = 0;
            this.IconBox.TabStop = false;
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(20, 1);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(61, 13);
            this.NameLabel.TabIndex = 1;
            this.NameLabel.Text = "NameLabel";
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(Convert.ToInt32(HiDpi.GetDpiScalingValue() * 16d), Convert.ToInt32(HiDpi.GetDpiScalingValue() * 16d));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("featureclass", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("formtitle", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("geometryproperty", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("rasterproperty", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("dataproperty", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("learnmore", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("expressionbuilder", resources));
            this.imageList.Images.Add(HiDpi.LoadBitmapResourceDPIAware("readonlyproperty", resources));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "feature_class");
            this.imageList.Images.SetKeyName(1, "form_title");
            this.imageList.Images.SetKeyName(2, "geometry_property");
            this.imageList.Images.SetKeyName(3, "raster_property");
            this.imageList.Images.SetKeyName(4, "data_property");
            this.imageList.Images.SetKeyName(5, "learn_more.ico");
            this.imageList.Images.SetKeyName(6, "expression_builder");
            this.imageList.Images.SetKeyName(7, "read_only_property");
            // 
            // SplitMergeTreeNode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.IconBox);
            this.Name = "SplitMergeTreeNode";
            this.Size = new System.Drawing.Size(150, 16);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitMergeTreeNode_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Draws the node's name and icon
        /// </summary>
        private void SplitMergeTreeNode_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            PointF location = NameLabel.Location;
            // The name is drawn in the inherited font's family at its own size and unit.
            using (Font font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Unit))
            {
                // The name is drawn in black at the label's own location, whatever the system text
                // colour is.
                graphics.DrawString(NameLabel.Text, font, Brushes.Black, location);
            }
            // IconBox.Image stays null until SetImageIndex has been called, and no icon is drawn.
            if (IconBox.Image != null)
                graphics.DrawImage(IconBox.Image, IconBox.Bounds);
        }
    }

}
