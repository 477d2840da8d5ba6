/*
 * Exercises the main window's own jobs by calling its private handlers and clicking its buttons
 * through Ui. Covered are listing dropped pictures with thumbnails, previewing the selected one at
 * its own size, zooming and rotating the preview rectangle, and deleting items together with their
 * thumbnails and stored paths. Also covered are capturing a dragged screen rectangle through the
 * Catch form and showing the contact picture.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

/// <summary>
/// The main window's own jobs, through its handlers as its buttons and events call them.
/// </summary>
public class WindowJobsTests
{
    /// <summary>
    /// These blank pictures have different sizes, so the preview size tells which file is current.
    /// Bitmap.Save without a format writes PNG data, so tall.jpg differs only by its name.
    /// </summary>
    static readonly string Wide = Ui.Picture(Path.GetTempPath() + "wide.png", 200, 100);
    static readonly string Tall = Ui.Picture(Path.GetTempPath() + "tall.jpg", 120, 160);

    static ListView List(frm_Main form) => Ui.Get<ListView>(form, "lv_file");
    static Rectangle Rect(frm_Main form) => Ui.Get<Rectangle>(form, "rect");
    static Size Preview(frm_Main form) => Ui.Get<PictureBox>(form, "pictureBox1").Size;

    [Fact]
    public void AddedPicturesAreListedAndTheLastIsPreviewed()
    {
        using (var form = Ui.Open())
        {
            // Files dropped together keep their order, the last one is selected and the preview
            // takes its native 120x160. With no licence file, pictures offer only the txt and
            // excel options.
            Ui.Drop(form, Wide, Tall);
            Assert.Equal(new[] { "wide.png", "tall.jpg" }, List(form).Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text)));
            Assert.Equal(2, Ui.Get<ImageList>(form, "imageList1").Images.Count);
            Assert.True(List(form).Items[1].Selected);
            Assert.Equal(new Size(120, 160), Preview(form));
            Assert.True(Ui.Get<RadioButton>(form, "rdtxt").Visible && Ui.Get<RadioButton>(form, "rdexcel").Visible);
            Assert.False(Ui.Get<RadioButton>(form, "rdvipexcel").Visible || Ui.Get<RadioButton>(form, "rdword").Visible);
            Assert.True(Ui.Get<Button>(form, "btn_ocr").Visible);

            var text = Path.GetTempFileName() + ".txt";
            File.WriteAllText(text, "not a picture");
            Ui.Drop(form, Wide, text, Tall);
            Assert.Equal(3, List(form).Items.Count);

            // An upper-case extension must be taken without a message box and become the previewed
            // picture at 90x60.
            var upper = Ui.Picture(Path.GetTempPath() + "UPPER.PNG", 90, 60);
            Assert.Empty(Ui.Messages(() => Ui.Drop(form, upper)));
            Assert.Equal(new Size(90, 60), Preview(form));
        }
    }

    [Fact]
    public void SelectingAnItemPreviewsItsFile()
    {
        using (var form = Ui.Open())
        {
            Ui.Drop(form, Wide, Tall);
            List(form).Items[0].Selected = true;
            Assert.Equal(new Size(200, 100), Preview(form));
            Assert.Equal(new Size(200, 100), Ui.Get<Image>(form, "image").Size);
        }
    }

    [Fact]
    public void ZoomAndRotateChangeThePreviewRectangle()
    {
        using (var form = Ui.Open())
        {
            Ui.Drop(form, Wide);
            // Zoom in scales by 1.3, turning 200x100 into 260x130. Zoom out scales by 0.7 rather
            // than undoing the 1.3, giving 182x91.
            Ui.Click(form, "toolZoomIn");
            Assert.Equal(new Size(260, 130), Rect(form).Size);
            Ui.Click(form, "toolZoomOut");
            Assert.Equal(new Size(182, 91), Rect(form).Size);

            // Deselecting first makes the next selection a change, which reloads the 200x100
            // picture before the flip.
            List(form).Items[0].Selected = false;
            List(form).Items[0].Selected = true;
            // A flip is a quarter turn that swaps width and height of the image, the rectangle and
            // the preview. A second flip brings the rectangle back to 200x100.
            Ui.Click(form, "toolFlip");
            Assert.Equal(new Size(100, 200), Ui.Get<Image>(form, "image").Size);
            Assert.Equal(new Size(100, 200), Rect(form).Size);
            Assert.Equal(new Size(100, 200), Preview(form));
            Ui.Click(form, "toolFlip");
            Assert.Equal(new Size(200, 100), Rect(form).Size);

            // 200 x 1.3^25 is about 141,000, so the width must be held between short.MaxValue /
            // 1.3 and short.MaxValue.
            for (var i = 0; i < 25; i++) Ui.Click(form, "toolZoomIn");
            Assert.InRange(Rect(form).Width, short.MaxValue / 1.3, short.MaxValue);
        }
    }

    [Fact]
    public void DeleteRemovesTheSelectedItemWithItsThumbnailAndFile()
    {
        using (var form = Ui.Open())
        {
            Assert.Equal(new[] { "请先选择图片，再按删除" }, Ui.Messages(() => Ui.Click(form, "tooldel")));
            Ui.Drop(form, Wide, Tall, Wide);
            List(form).Items[0].Selected = true;
            // Deleting the first of three items must renumber the remaining thumbnails to 0 and 1,
            // drop its path from files and select the new last item.
            Ui.Click(form, "tooldel");
            Assert.Equal(new[] { "tall.jpg", "wide.png" }, List(form).Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text)));
            Assert.Equal(new[] { 0, 1 }, List(form).Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
            Assert.Equal(2, Ui.Get<ImageList>(form, "imageList1").Images.Count);
            Assert.Equal(new[] { Tall, Wide }, Ui.Get<System.Collections.ArrayList>(form, "files").Cast<string>());
            Assert.True(List(form).Items[1].Selected);

            // These clicks run outside Ui.Messages, so each must find an item selected, since a
            // message box here would block the test.
            Ui.Click(form, "tooldel");
            Ui.Click(form, "tooldel");
            Assert.Empty(List(form).Items);
            Assert.Equal(new[] { "请打开一个文件" }, Ui.Messages(Ui.Get<Button>(form, "btn_ocr").PerformClick));
        }
    }

    /// <summary>Clicks 快速截图 and, once the Catch form shows, drags over it from (100,80) and presses the buttons.</summary>
    static void Screenshot(frm_Main form, Point to, params string[] buttons)
    {
        // The timer is disposed once the screenshot click returns, so the test relies on that
        // click pumping messages until Catch closes. The drag and button presses therefore run
        // inside the click.
        System.Exception error = null;
        var timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            var shot = Application.OpenForms.OfType<Catch>().FirstOrDefault();
            if (shot == null || !shot.Visible) return;
            timer.Stop();
            try
            {
                Ui.Call(shot, "Catch_MouseDown", shot, new MouseEventArgs(MouseButtons.Left, 1, 100, 80, 0));
                Ui.Call(shot, "Catch_MouseMove", shot, new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                Ui.Call(shot, "Catch_MouseUp", shot, new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
                foreach (var button in buttons) Ui.Get<Button>(shot, button).PerformClick();
            }
            catch (System.Exception e) { error = e; shot.Close(); }
        };
        timer.Start();
        try { Ui.Click(form, "screenshot"); } finally { timer.Dispose(); }
        // An exception in the tick is kept and Catch is closed so that the click can return. The
        // exception fails the test here.
        Assert.Null(error);
    }

    [Fact]
    public void ScreenshotSavesTheDraggedRectangleAndListsIt()
    {
        using (var form = Ui.Open())
        {
            // A drag from (100,80) to (40,120) spans 60x40 even though it runs left and down.
            // Cancel must add nothing.
            Screenshot(form, new Point(40, 120), "btn_cancel");
            Assert.Empty(List(form).Items);
            // A drag to (40,80) has zero height, so OK must add nothing.
            Screenshot(form, new Point(40, 80), "btn_OK", "btn_cancel");
            Assert.Empty(List(form).Items);

            // The capture is saved as a 60x40 file in the shortcut folder, listed and previewed at
            // that size. The main window must be visible afterwards.
            Screenshot(form, new Point(40, 120), "btn_OK");
            var shot = (string)Assert.Single(Ui.Get<System.Collections.ArrayList>(form, "files"));
            Assert.StartsWith(Application.StartupPath + "\\shortcut\\", shot);
            using (var saved = Image.FromFile(shot))
                Assert.Equal(new Size(60, 40), saved.Size);
            Assert.Equal(new Size(60, 40), Preview(form));
            Assert.True(form.Visible);
        }
    }

    [Fact]
    public void ContactShowsTheContactPictureAtItsSize()
    {
        using (var form = Ui.Open())
        {
            // The support button loads a 400x300 contact picture into the form's image and sizes
            // the preview to match.
            Ui.Click(form, "support");
            Assert.Equal(new Size(400, 300), Ui.Get<Image>(form, "image").Size);
            Assert.Equal(new Size(400, 300), Preview(form));
        }
    }
}
