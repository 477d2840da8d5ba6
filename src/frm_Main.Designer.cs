using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    partial class frm_Main : Form
    {

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
            this.panel1 = new System.Windows.Forms.Panel();
            this.Menutool = new System.Windows.Forms.ToolStrip();
            this.openpicture = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.screenshot = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.openpdf = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.support = new System.Windows.Forms.ToolStripButton();
            this.lv_file = new System.Windows.Forms.ListView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolFlip = new System.Windows.Forms.ToolStripButton();
            this.toolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tooldel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btn_ocr = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdword = new System.Windows.Forms.RadioButton();
            this.rdvipexcel = new System.Windows.Forms.RadioButton();
            this.rdexcel = new System.Windows.Forms.RadioButton();
            this.rdtxt = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tieba = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1.SuspendLayout();
            this.Menutool.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Menutool);
            this.panel1.Controls.Add(this.lv_file);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1131, 113);
            this.panel1.TabIndex = 22;
            // 
            // Menutool
            // 
            this.Menutool.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.Menutool.Font = new System.Drawing.Font("Microsoft YaHei UI", 12F, System.Drawing.FontStyle.Bold);
            this.Menutool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Menutool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openpicture,
            this.toolStripSeparator3,
            this.screenshot,
            this.toolStripSeparator2,
            this.openpdf,
            this.toolStripSeparator1,
            this.support,
            this.toolStripSeparator5,
            this.tieba});
            this.Menutool.Location = new System.Drawing.Point(0, 0);
            this.Menutool.Name = "Menutool";
            this.Menutool.Size = new System.Drawing.Size(1131, 31);
            this.Menutool.TabIndex = 30;
            this.Menutool.Text = "toolStrip2";
            // 
            // openpicture
            // 
            this.openpicture.Image = global::WindowsFormsApplication1.Properties.Resources.pic;
            this.openpicture.Name = "openpicture";
            this.openpicture.Size = new System.Drawing.Size(102, 28);
            this.openpicture.Text = "打开图片";
            this.openpicture.Click += new System.EventHandler(this.tool_menu_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
            // 
            // screenshot
            // 
            this.screenshot.Image = global::WindowsFormsApplication1.Properties.Resources.shot;
            this.screenshot.Name = "screenshot";
            this.screenshot.Size = new System.Drawing.Size(102, 28);
            this.screenshot.Text = "快速截图";
            this.screenshot.Click += new System.EventHandler(this.tool_menu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // openpdf
            // 
            this.openpdf.Image = global::WindowsFormsApplication1.Properties.Resources.pdf;
            this.openpdf.Name = "openpdf";
            this.openpdf.Size = new System.Drawing.Size(103, 28);
            this.openpdf.Text = "打开PDF";
            this.openpdf.Click += new System.EventHandler(this.tool_menu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // support
            // 
            this.support.Image = global::WindowsFormsApplication1.Properties.Resources.support;
            this.support.Name = "support";
            this.support.Size = new System.Drawing.Size(102, 28);
            this.support.Text = "联系作者";
            this.support.Click += new System.EventHandler(this.tool_menu_Click);
            // 
            // lv_file
            // 
            this.lv_file.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lv_file.Location = new System.Drawing.Point(0, 32);
            this.lv_file.Margin = new System.Windows.Forms.Padding(5);
            this.lv_file.Name = "lv_file";
            this.lv_file.Size = new System.Drawing.Size(1131, 81);
            this.lv_file.TabIndex = 29;
            this.lv_file.UseCompatibleStateImageBehavior = false;
            this.lv_file.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lv_file_ItemSelectionChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolZoomIn,
            this.toolFlip,
            this.toolZoomOut,
            this.tooldel,
            this.toolStripSeparator4});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(162, 39);
            this.toolStrip1.TabIndex = 27;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolZoomIn
            // 
            this.toolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolZoomIn.Image = global::WindowsFormsApplication1.Properties.Resources.zoomin;
            this.toolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolZoomIn.Name = "toolZoomIn";
            this.toolZoomIn.Size = new System.Drawing.Size(36, 36);
            this.toolZoomIn.Text = "放大";
            this.toolZoomIn.Click += new System.EventHandler(this.tool_Click);
            // 
            // toolFlip
            // 
            this.toolFlip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolFlip.Image = global::WindowsFormsApplication1.Properties.Resources.flip;
            this.toolFlip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFlip.Name = "toolFlip";
            this.toolFlip.Size = new System.Drawing.Size(36, 36);
            this.toolFlip.Text = "旋转";
            this.toolFlip.Click += new System.EventHandler(this.tool_Click);
            // 
            // toolZoomOut
            // 
            this.toolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolZoomOut.Image = global::WindowsFormsApplication1.Properties.Resources.zoomout;
            this.toolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolZoomOut.Name = "toolZoomOut";
            this.toolZoomOut.Size = new System.Drawing.Size(36, 36);
            this.toolZoomOut.Text = "缩小";
            this.toolZoomOut.Click += new System.EventHandler(this.tool_Click);
            // 
            // tooldel
            // 
            this.tooldel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tooldel.Image = global::WindowsFormsApplication1.Properties.Resources.del;
            this.tooldel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tooldel.Name = "tooldel";
            this.tooldel.Size = new System.Drawing.Size(36, 36);
            this.tooldel.Text = "删除";
            this.tooldel.Click += new System.EventHandler(this.tool_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(963, 803);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(0, 33);
            this.textBox1.TabIndex = 30;
            this.textBox1.Visible = false;
            // 
            // btn_ocr
            // 
            this.btn_ocr.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_ocr.Location = new System.Drawing.Point(688, 6);
            this.btn_ocr.Name = "btn_ocr";
            this.btn_ocr.Size = new System.Drawing.Size(144, 33);
            this.btn_ocr.TabIndex = 32;
            this.btn_ocr.Text = "一键识别";
            this.btn_ocr.UseVisualStyleBackColor = true;
            this.btn_ocr.Visible = false;
            this.btn_ocr.Click += new System.EventHandler(this.btn_ocr_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 616);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1131, 22);
            this.statusStrip1.TabIndex = 24;
            this.statusStrip1.Text = "dzdfsddsfsadasdasdsadads";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.panel2.Controls.Add(this.linkLabel1);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Controls.Add(this.btn_ocr);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 113);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1131, 503);
            this.panel2.TabIndex = 25;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(871, 19);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(53, 12);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "导出目录";
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdword);
            this.groupBox1.Controls.Add(this.rdvipexcel);
            this.groupBox1.Controls.Add(this.rdexcel);
            this.groupBox1.Controls.Add(this.rdtxt);
            this.groupBox1.Location = new System.Drawing.Point(273, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(373, 39);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "导出文档";
            // 
            // rdword
            // 
            this.rdword.AutoSize = true;
            this.rdword.Location = new System.Drawing.Point(71, 17);
            this.rdword.Name = "rdword";
            this.rdword.Size = new System.Drawing.Size(47, 16);
            this.rdword.TabIndex = 3;
            this.rdword.TabStop = true;
            this.rdword.Text = "word";
            this.rdword.UseVisualStyleBackColor = true;
            // 
            // rdvipexcel
            // 
            this.rdvipexcel.AutoSize = true;
            this.rdvipexcel.Location = new System.Drawing.Point(213, 17);
            this.rdvipexcel.Name = "rdvipexcel";
            this.rdvipexcel.Size = new System.Drawing.Size(77, 16);
            this.rdvipexcel.TabIndex = 2;
            this.rdvipexcel.Text = "高精excel";
            this.rdvipexcel.UseVisualStyleBackColor = true;
            // 
            // rdexcel
            // 
            this.rdexcel.AutoSize = true;
            this.rdexcel.Location = new System.Drawing.Point(130, 17);
            this.rdexcel.Name = "rdexcel";
            this.rdexcel.Size = new System.Drawing.Size(77, 16);
            this.rdexcel.TabIndex = 1;
            this.rdexcel.Text = "普通excel";
            this.rdexcel.UseVisualStyleBackColor = true;
            // 
            // rdtxt
            // 
            this.rdtxt.AutoSize = true;
            this.rdtxt.Checked = true;
            this.rdtxt.Location = new System.Drawing.Point(21, 17);
            this.rdtxt.Name = "rdtxt";
            this.rdtxt.Size = new System.Drawing.Size(41, 16);
            this.rdtxt.TabIndex = 0;
            this.rdtxt.TabStop = true;
            this.rdtxt.Text = "txt";
            this.rdtxt.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(601, 930);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 36;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // tieba
            // 
            this.tieba.Image = global::WindowsFormsApplication1.Properties.Resources.goutong;
            this.tieba.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tieba.Name = "tieba";
            this.tieba.Size = new System.Drawing.Size(102, 28);
            this.tieba.Text = "技术论坛";
            this.tieba.Click += new System.EventHandler(this.tool_menu_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 31);
            // 
            // frm_Main
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1131, 638);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frm_Main";
            this.Text = "小马识图V1.2      猜猜：又想马儿跑，又想马儿不吃草";
            this.Load += new System.EventHandler(this.frm_Main_Load);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frm_Main_DragEnter);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.Menutool.ResumeLayout(false);
            this.Menutool.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ListView lv_file;

        private Panel panel2;
        private TextBox textBox1;

        private ToolStrip toolStrip1;
        private ToolStripButton toolZoomIn;
        private ToolStripButton toolFlip;
        private ToolStripButton toolZoomOut;
        private ToolStripButton tooldel;

        private Button btn_ocr;
        private ToolStrip Menutool;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton openpicture;
        private ToolStripButton screenshot;
        private ToolStripButton openpdf;
        private ToolStripButton support;
        private ToolStripSeparator toolStripSeparator4;
        private PictureBox pictureBox1;
        private GroupBox groupBox1;
        private RadioButton rdvipexcel;
        private RadioButton rdexcel;
        private RadioButton rdtxt;
        private LinkLabel linkLabel1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private RadioButton rdword;
        private ToolStripButton tieba;
        private ToolStripSeparator toolStripSeparator5;
    }
}
