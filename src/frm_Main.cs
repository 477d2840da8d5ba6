/*
 * Main window that gathers images and PDFs into a thumbnail list, shows a preview of the selected
 * one, and hands it to the OCR and export helpers. Files come in from the menu, a screenshot or
 * drag and drop, and each goes through addThumList. That method appends to three collections kept
 * in step by index: files, imageList1 and lv_file.Items. defaultSelected then selects the last
 * item, which raises ItemSelectionChanged. That handler builds the preview bitmap image, its draw
 * rectangle rect and fileName, and pictureBox1_Paint draws them. Toolbar buttons rescale or rotate
 * the preview or delete an entry, and btn_ocr_Click saves the preview and dispatches on the
 * checked export radio button.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using O2S.Components.PDFRender4NET;
using System.IO;
using System.Drawing.Imaging;
using WindowsFormsApplication1.Properties;

namespace WindowsFormsApplication1
{
    public partial class frm_Main : Form
    {
        //文件列表
        ArrayList files = new ArrayList();
        
        /// <summary>
        /// Holds one thumbnail per entry of files, at the same index; its 48 x 48 size and its
        /// binding to lv_file are set in frm_Main_Load.
        /// </summary>
        ImageList imageList1 = new ImageList();
        /// <summary>
        /// Read by SurplusTime for the remaining high-precision count and passed to AliOcr.Excel;
        /// the file sits beside the executable.
        /// </summary>
        IniFiles ini= new IniFiles(Application.StartupPath + @"\app.pap");//授权文件//pap~plat为平台缩写
        
        /// <summary>
        /// For a PDF this ends up as the full page count, not the three-page preview cap, and
        /// btn_ocr_Click uses it for its long-job warning.
        /// </summary>
        int pdfPages;//判断pdf共有多少页
        /// <summary>
        /// Remaining high-precision count, parsed from the ini in SurplusTime and passed to
        /// AliOcr.Excel.
        /// </summary>
        int time = 0;//界面提示次数

        bool isHorizontal = true;//是否是横向,旋转按钮符号改变
        
        /// <summary>
        /// Shared drawing surface: it is assigned while building preview bitmaps and again to the
        /// paint Graphics in pictureBox1_Paint.
        /// </summary>
        Graphics g;//画板
        /// <summary>
        /// Preview bitmap drawn on every paint; zoom leaves it alone, while rotate turns it in
        /// place.
        /// </summary>
        Image image;//图片
        /// <summary>
        /// Target rectangle the preview is stretched into, so zooming changes only this and the
        /// picture box size.
        /// </summary>
        Rectangle rect;//图片框默认矩形

        public frm_Main()
        {
            InitializeComponent();
        }

        #region 菜单栏
        /// <summary>
        /// All top-menu buttons share this handler and are told apart by control name, so renaming
        /// a button in the designer silently drops its case.
        /// </summary>
        private void tool_menu_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button == null) return;
            OpenFileDialog fileDialog = new OpenFileDialog();
            switch (button.Name)
            {
                // Multi-select is allowed, and each chosen file is appended in order; after the
                // loop the last one added becomes the selection.
                case (nameof(openpicture)):
                    fileDialog.Filter = "栅格数据（*.jpg，*.jpeg，*.png，*.bmp，*.tif，*.tiff)|*.tif;*.tiff;*.jpg;*.jpeg;*.png;*.bmp;";
                    fileDialog.Multiselect = true;
                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string[] fileNames = fileDialog.FileNames;
                        for (int i = 0; i < fileNames.Length; i++)
                        {
                            var fileName = fileNames[i];//逐个获取要打开的文件的名称
                            addThumList(fileName);
                        }
                        defaultSelected();
                    }
                    break;
                case (nameof(screenshot)):
                    // The window is hidden and given 50 ms so it is not captured; screen 0 is then
                    // copied from its origin into a bitmap that becomes the capture dialog's
                    // background.
                    this.Hide();
                    Thread.Sleep(50);//等待窗体隐藏
                    Catch catchForm = new Catch();
                    Rectangle screenBounds = Screen.AllScreens[0].Bounds;
                    Bitmap screenImage = new Bitmap(screenBounds.Width, screenBounds.Height);
                    Graphics screenGraphics = Graphics.FromImage(screenImage);
                    screenGraphics.CopyFromScreen(new Point(0, 0), new Point(0, 0), new Size(screenBounds.Width, screenBounds.Height));//全屏截图作为截图窗体背景
                    screenGraphics.Dispose();
                    catchForm.BackgroundImage = screenImage;
                    if (catchForm.ShowDialog() == DialogResult.OK)
                    {
                        // After OK, the clipboard's text is read as the path of the saved capture
                        // and added like any other image; the clipboard is then cleared.
                        IDataObject clipData = Clipboard.GetDataObject();
                        string shotFile = (string)clipData.GetData(DataFormats.Text);//截图保存的文件路径
                        addThumList(shotFile);
                        Clipboard.Clear();
                        this.Show();
                        defaultSelected();
                    }
                    else this.Show();
                    catchForm.Dispose();
                    screenImage.Dispose();
                    break;
                case (nameof(openpdf)):
                    fileDialog.Filter = "PDF（*.pdf)|*.pdf;";
                    fileDialog.Multiselect = false;
                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Only one PDF can be picked here, so FileNames[0] is the single
                        // selection.
                        addThumList(fileDialog.FileNames[0]);
                        defaultSelected();
                    }
                    break;
                case (nameof(support)):
                    // Shows the built-in help image at its natural size; files and the list are
                    // not touched, so fileName still refers to the last selected file.
                    image = Resources.use;
                    rect = new Rectangle(0, 0, image.Width, image.Height);
                    pictureBox1.Size = image.Size;
                    pictureBox1.Invalidate();//picturebox重绘
                    break;
                case (nameof(tieba)):
                    System.Diagnostics.Process.Start("https://tieba.baidu.com/f?kw=小马识图");
                    break;
            }
        }

        #region 软件设计拖动图片到软件视图展示

        /// <summary>
        /// 文件拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frm_Main_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is only offered when the data holds a file list; otherwise the drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;

            //取得文件名：
            string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Nothing else happens when the data carries no file list.
            if (droppedFiles == null || droppedFiles.Length == 0)return;

            //文件拖拽格式处理
            ///-》》》非图片，pdf过滤
            const string fileFormat = ".jpg.jpeg.png.bmp.tif.tiff.pdf";
            // The loop stops at the first entry that is not an existing file, lacks an extension
            // or has one outside fileFormat. Files after it are not added, while earlier ones are
            // kept.
            foreach (var fileName in droppedFiles)
            {
                //-》》》非文件
                if (!File.Exists(fileName)) break;
                //-》》》无扩展名
                if (fileName.LastIndexOf(".", StringComparison.Ordinal) < 0) break;
                // The extension is cut from the last dot and matched case-insensitively against
                // the concatenated list, e.g. "a.PNG" gives ".png", which is found.
                var endName = fileName.Substring(fileName.LastIndexOf(".",StringComparison.Ordinal));

                //-》》》非格式
                if (!fileFormat.Contains(endName.ToLower())) break;
                addThumList(fileName);//画板缩略图
            }
            defaultSelected();
        }
        #endregion
        #region 画板添加缩略图

        /// <summary>
        /// 画板缩略图：添加缩略图
        /// </summary>
        /// <param name="file"></param>
        private void addThumList(string file)
        {
            // Any failure to open or render the file shows a message and returns before the list
            // item is added.
            try
            {
                var fileExt = Path.GetExtension(file);
                Image imgThumb;
                if (fileExt.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    PDFFile pdfFile = PDFFile.Open(file);//导入pdf
                    // Only page 0 of a PDF is rendered for its thumbnail, and the document is
                    // disposed right after.
                    imgThumb = pdfFile.GetPageImage(0, 378f);//默认缩略图获取首页
                    pdfFile.Dispose();
                }
                else imgThumb = Image.FromFile(file);// 含（jpg，jpeg，png，bmp，tif，tiff)
                // The path is stored before the thumbnail so both collections grow together; their
                // shared index is what the delete button and ItemSelectionChanged rely on.
                files.Add(file);//文件集合
                //添加一张缩略图来着文件
                imageList1.Images.Add(imgThumb.GetThumbnailImage(90, 120, new Image.GetThumbnailImageAbort(delegate { return false; }), IntPtr.Zero));
                imgThumb.Dispose();//立即释放临时对象

            }
            catch (Exception ex)
            {
                MessageBox.Show($"打开文件出错了,请截图给技术支持{ex.Message}");
                return;
            }
            // The caption is the text after the last backslash, and the image index is the
            // thumbnail just appended, e.g. the third file gets index 2.
            var listItem = new System.Windows.Forms.ListViewItem(file.Substring(file.LastIndexOf(@"\") + 1), imageList1.Images.Count - 1);
            lv_file.Items.Add(listItem);
        }
        #endregion

        #region 默认选择项
        /// <summary>
        /// 默认选择项
        /// </summary>
        private void defaultSelected()
        {
            // Setting Selected on the last item raises ItemSelectionChanged, which loads fileName
            // and the preview before exportFormat reads fileName.
            if (lv_file.Items.Count > 0)
            {
                lv_file.Items[lv_file.Items.Count - 1].Selected = true;
                lv_file.Select();//设置焦点
                exportFormat();
            }
            else
            {
                //界面默认图片
                image = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                pictureBox1.Invalidate();
                fileName = string.Empty;
            }
        }
        /// <summary>
        /// 导出格式
        /// </summary>
        private void exportFormat()
        {
            // PDFs offer txt and word; images offer txt and both excel options, and SurplusTime
            // may hide the high-precision one again.
            if (fileName.ToLower().Contains(".pdf"))
            {
                //点击的事pdf
                rdexcel.Visible = false;
                rdvipexcel.Visible = false;
                rdword.Visible = true;
            }
            else//不包含
            {
                rdexcel.Visible = true;
                rdvipexcel.Visible = true;
                rdword.Visible = false;
                //时间处理（高精度按钮）
                SurplusTime();
            }
            //显示按钮
            btn_ocr.Visible = true;
        }
        #endregion

        #region 画板转换
        /// <summary>
        /// Path of the selected entry, set in ItemSelectionChanged and cleared when the list
        /// empties.
        /// </summary>
        string fileName;
        /// <summary>
        /// 画板转换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_file_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The event fires for deselection too, so work only happens while something is
            // selected; e.ItemIndex indexes files because the collections share indices.
            if (lv_file.SelectedItems.Count > 0)//有选中项才进入方法
            {
                fileName = files[e.ItemIndex].ToString();//获取点击项的路径

                if (fileName.ToLower().Contains(".pdf"))
                {
                    try
                    {

                        PDFFile pdfFile = PDFFile.Open(fileName);//导入pdf
                        if (pdfFile.PageCount == 0) { pdfFile.Dispose(); return; }
                        //预览图显示
                        Bitmap tmpBitmap = pdfFile.GetPageImage(0, 378f);//默认缩略图获取首页
                        Size imageSize = new Size(tmpBitmap.Width, tmpBitmap.Height);
                        tmpBitmap.Dispose();

                        // Each page is scaled to 30% of the page-0 render, e.g. 1000 x 1400
                        // becomes 300 x 420.
                        int pdfPicWidth = (Convert.ToInt16(imageSize.Width * 0.3));
                        int pdfPicHeight = (Convert.ToInt16(imageSize.Height * 0.3));

                        //精度控制
                        pdfPages = pdfFile.PageCount;
                        // The preview is capped at three pages, with the real count shown in the
                        // status bar.
                        if (pdfPages > 3)
                        {
                            toolStripStatusLabel1.Text = "pdf共有" + pdfPages + "页，目前只显示3页";//提示一下有x页
                            pdfPages = 3;
                        }

                        //拼接位图：pdf预览显示
                        image = new Bitmap(pdfPicWidth, pdfPicHeight * pdfPages);
                        g = Graphics.FromImage(image);

                        Rectangle recDest;
                        int width = 0, height = 0;
                        for (var i = 0; i < pdfPages; i++)
                        {
                            Bitmap pdfImage = pdfFile.GetPageImage(i, 378f);
                            recDest = new Rectangle(width, height, pdfPicWidth, pdfPicHeight);  //拷贝大小
                            g.DrawImage(pdfImage, recDest, new Rectangle(0, 0, pdfImage.Width, pdfImage.Height), GraphicsUnit.Pixel);
                            height += pdfPicHeight;
                            pdfImage.Dispose();
                        }
                        g.Dispose();

                        pictureBox1.Size = new Size(pdfPicWidth, pdfPicHeight * pdfPages);
                        pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
                        rect = new Rectangle(0, 0, pdfPicWidth, pdfPicHeight * pdfPages);

                        // Restored to the full page count after the preview loop, for the warning
                        // in btn_ocr_Click.
                        pdfPages = pdfFile.PageCount; //确定yesorno按钮
                        pdfFile.Dispose();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("打开pdf文件出错了：" + ex.Message);
                    }
                }
                else
                {
                    // The file is copied into a fresh bitmap and the loaded one disposed, so the
                    // preview does not keep the source file open.
                    Bitmap img = new Bitmap(fileName);
                    pictureBox1.Size = img.Size;
                    pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;

                    image = new Bitmap(pictureBox1.Width, pictureBox1.Height);
                    g = Graphics.FromImage(image);
                    //图片：左上处，图片后宽高
                    g.DrawImage(img, 0, 0);//用画笔在Image上画图
                    g.Dispose();
                    img.Dispose();
                    rect = new Rectangle(0, 0, image.Size.Width, image.Size.Height);//图片框大小，切画板足够大
                }

                // Scrolls the panel back to the top-left so a new preview starts at its origin.
                panel2.AutoScrollPosition = new Point(0, 0);
                pictureBox1.Invalidate();//picture 容器内将要绘制的图片刷新

                //导出文件类型
                exportFormat();
            }
        }
        #endregion

        #region 保存到本地
        /// <summary>
        /// //图片转文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ocr_Click(object sender, EventArgs e)
        {

            // An emptied fileName means the list is empty.
            if (fileName == "" || fileName.Equals(null))
            {
                MessageBox.Show("请打开一个文件");
                return;
            }
            // For images, the current preview, including any rotation, is written as JPEG to
            // tttt.tts beside the executable before any export branch runs.
            if (!fileName.ToLower().Contains(".pdf"))
                image.Save(Application.StartupPath + @"\tttt.tts", ImageFormat.Jpeg);//本地生成预览图转换
            

            // Each checked radio button is tested in turn; they share a group box, so at most one
            // branch runs.
            if (rdtxt.Checked)
            {
                BaiduOcr ocr = new BaiduOcr();
                if (!fileName.ToLower().Contains(".pdf"))
                    ocr.Text();
                else
                {
                    // pdfPages holds the full page count here, so the warning reflects the whole
                    // document and not the three-page preview.
                    if (pdfPages > 20)
                        MessageBox.Show("PDF文件有" + pdfPages + "页，计算机可能花费数分钟工作，请耐心等待…");
                    ocr.Pdf(fileName);
                    toolStripStatusLabel1.Text = $"{fileName}，转换完成";//提示一下forpdf
                }
            }
            if (rdword.Checked)
            {
                // The word export acts only for PDFs; for an image this branch does nothing.
                if (fileName.ToLower().Contains(".pdf"))
                {
                    SpirePdf sp = new SpirePdf();
                    sp.Word(fileName);
                    toolStripStatusLabel1.Text = fileName + "，转换完成";
                }
            }
            if (rdexcel.Checked)
            {
                var ocrExcel = new BaiduOcr();
                ocrExcel.Excel();
            }
            if (rdvipexcel.Checked)
            {
                var ocrVipExcel = new AliOcr();
                // Passes the current remaining count and ini, then rereads the count so the radio
                // label shows the new balance.
                ocrVipExcel.Excel(time, ini);
                SurplusTime();
            }
        }

        #endregion

        #region 导出模式
        /// <summary>
        /// 加载配置，加载视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frm_Main_Load(object sender, EventArgs e)
        {
            // A blank preview bitmap is made so the first paint has something to draw before any
            // file is loaded.
            image = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            imageList1.ImageSize = new Size(48, 48);//缩略图大小
            lv_file.LargeImageList = imageList1;//listview添加缩略图

            #region 保险起见，进入程序就创建识别文件夹
            // Creates the ocr folder beside the executable; linkLabel1 opens this same folder.
            if (!Directory.Exists(Application.StartupPath + @"\ocr"))
            {
                Directory.CreateDirectory(Application.StartupPath + @"\ocr");
            }
            #endregion
        }

        /// <summary>
        /// 阿里高精度余额
        /// </summary>
        private void SurplusTime()
        {
            //time字段显示
            if (ini.ExistINIFile())
            {
                // int.Parse throws if the time value is missing or not a number.
                time = int.Parse(ini.IniReadValue("vip", "time"));
                rdvipexcel.Text = $"高精excel剩余{time}次";
            }
            else rdvipexcel.Visible = false;
        }
        #endregion
        #endregion

        #region 工具栏
        /// <summary>
        /// The image toolbar also switches on control name, and zoom and rotate act on rect and
        /// image, not on the source file.
        /// </summary>
        private void tool_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button == null) return;
            switch (button.Name)
            {
                case (nameof(toolZoomIn)):
                    // Zoom changes only the draw rectangle, not the bitmap, e.g. 1000 x 800
                    // becomes 1300 x 1040. Each side is limited to 32767, so a step past it is not taken.
                    if (rect.Width * 1.3 > short.MaxValue || rect.Height * 1.3 > short.MaxValue) break;
                    rect = new Rectangle(0, 0, Convert.ToInt16(rect.Width * 1.3), Convert.ToInt16(rect.Height * 1.3));
                    pictureBox1.Size = new Size(rect.Width, rect.Height);
                    pictureBox1.Invalidate();
                    break;
                case (nameof(toolZoomOut)):
                    // Each zoom-out step takes 70% of both sides, e.g. 1000 x 800 becomes 700 x
                    // 560; with rounding, a side of 1 stays 1.
                    rect = new Rectangle(0, 0, Convert.ToInt16(rect.Width * 0.7), Convert.ToInt16(rect.Height * 0.7));
                    pictureBox1.Size = new Size(rect.Width, rect.Height);
                    pictureBox1.Invalidate();
                    break;
                case (nameof(toolFlip)):
                    // Rotation changes the preview bitmap itself, while the draw rectangle swaps
                    // its sides so the current zoom is kept, e.g. 700 x 560 becomes 560 x 700.
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    //旋转判断：横竖互换，绘制矩形随之转向
                    isHorizontal = !isHorizontal;
                    rect = new Rectangle(0, 0, rect.Height, rect.Width);
                    pictureBox1.Size = new Size(rect.Width, rect.Height);
                    // Writes the rect, image and picture box sizes into the hidden textBox1.
                    textBox1.Text = $"rect 的宽{rect.Width}和高{rect.Height},image的宽{image.Width}高{image.Height},picturebox的宽{pictureBox1.Size.Width}和高{pictureBox1.Height}";

                    pictureBox1.Invalidate();
                    break;
                case (nameof(tooldel)):
                    //什么都不选择，删除就弹出提示框
                    if (lv_file.SelectedItems.Count == 0)
                    {
                        MessageBox.Show("请先选择图片，再按删除");
                        return;
                    }
                    // Only the first selected item is removed, and the same index is removed from
                    // all three collections to keep them aligned.
                    ListViewItem lvi = lv_file.SelectedItems[0];//获取选中项
                    int n = lvi.Index;//选中项索引
                    lv_file.Items.RemoveAt(n);//根据index控制ListView组件对应项目删除
                    imageList1.Images.RemoveAt(n);
                    files.RemoveAt(n);//文件删除：文件名集合移除指定索引文件名
                    // ImageList indices shift down after a removal, so each item is pointed at its
                    // own position again, e.g. the former third item now uses image 1.
                    foreach (ListViewItem item in lv_file.Items) item.ImageIndex = item.Index;//后面的项随缩略图前移
                    defaultSelected();
                    break;
            }
        }
        #endregion

        #region 画板重绘
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Stores the paint Graphics in the shared g and stretches the preview into rect, which
            // is how zoom takes effect.
            g = e.Graphics;
            g.DrawImage(image, rect);//图片：矩形对象
        }
        #endregion


        #region 打开资源目录
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            // Opens the ocr folder beside the executable in Explorer.
            System.Diagnostics.Process.Start("explorer.exe", Application.StartupPath + @"\ocr\");//这种相对路径使得软件能脱离c盘读取文件夹，切生成的文件与软件一致
        }
        #endregion
    }
}
