/*
 * Drives the whole main window through Ui by opening it, dropping files on it, clicking its OCR
 * button and reading its private controls back by name. The tests cover what a dropped PDF or
 * picture shows and that PDF to Word writes one new .docx holding the PDF's text. They also check
 * that the high-precision Excel option follows the licence file in the startup folder, and that
 * IniFiles replaces or adds keys while keeping every other line.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void StartShowsTheWindowAndCreatesTheOcrFolder()
    {
        using (var form = Ui.Open())
        {
            Assert.True(form.Visible);
            Assert.True(Directory.Exists(Application.StartupPath + @"\ocr"));
        }
    }

    [Fact]
    public void DroppedPdfShowsThreeOfItsFivePages()
    {
        using (var form = Ui.Open())
        {
            Ui.Drop(form, Ui.Data("five.pdf"));
            // Five pages still give one list item and one thumbnail.
            Assert.Single(Ui.Get<ListView>(form, "lv_file").Items);
            Assert.Single(Ui.Get<ImageList>(form, "imageList1").Images);
            // A 300x150 pt page at 378 dpi is 1575x788 pixels, drawn at 30%.
            Assert.Equal(new Size(472, 3 * 236), Ui.Get<Image>(form, "image").Size);
            // The status line gives the page total and says only three are shown. For a PDF only
            // the txt and word options are offered.
            Assert.Equal("pdf共有5页，目前只显示3页", Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
            Assert.True(Ui.Get<RadioButton>(form, "rdtxt").Visible);
            Assert.True(Ui.Get<RadioButton>(form, "rdword").Visible);
            Assert.False(Ui.Get<RadioButton>(form, "rdexcel").Visible);
            Assert.False(Ui.Get<RadioButton>(form, "rdvipexcel").Visible);

            // The same PDF under an upper-case name must be taken without any message box, added
            // as a second item and previewed like the first, so the extension match ignores case.
            var upper = Path.GetTempPath() + "FIVE.PDF";
            File.Copy(Ui.Data("five.pdf"), upper, true);
            Assert.Empty(Ui.Messages(() => Ui.Drop(form, upper)));
            Assert.Equal(2, Ui.Get<ListView>(form, "lv_file").Items.Count);
            Assert.Equal(new Size(472, 3 * 236), Ui.Get<Image>(form, "image").Size);
            Assert.True(Ui.Get<RadioButton>(form, "rdword").Visible);
        }
    }

    [Fact]
    public void PdfToWordWritesADocxWithThePdfText()
    {
        using (var form = Ui.Open())
        {
            Ui.Drop(form, Ui.Data("five.pdf"));
            Ui.Get<RadioButton>(form, "rdword").Checked = true;
            // Exactly one new .docx must appear under ocr. Message boxes are closed so that an
            // error box cannot block the click.
            var docx = Ui.NewOutput(".docx", () => Ui.Messages(Ui.Get<Button>(form, "btn_ocr").PerformClick));
            var text = Ui.ZipText(docx, "word/document.xml");
            foreach (var word in new[] { "ALPHA", "BRAVO", "CHARLIE", "DELTA", "ECHO" })
                Assert.Contains(word, text);
        }
    }

    [Fact]
    public void LicenceFileCountShowsOnTheHighPrecisionOption()
    {
        // The licence is app.pap in the startup folder, and it is written only after the window
        // opens, so the option is decided at each drop.
        var licence = Application.StartupPath + @"\app.pap";
        var picture = Ui.Picture(Path.GetTempFileName() + ".png", 200, 100);
        using (var form = Ui.Open())
        {
            File.WriteAllText(licence, "[vip]\ntime=7\n");
            try
            {
                Ui.Drop(form, picture);
                Assert.True(Ui.Get<RadioButton>(form, "rdvipexcel").Visible);
                // The label carries the time value from the [vip] section, here 7.
                Assert.Equal("高精excel剩余7次", Ui.Get<RadioButton>(form, "rdvipexcel").Text);
            }
            finally { File.Delete(licence); }
            // With the licence deleted, the next drop of the same picture must hide the option
            // again.
            Ui.Drop(form, picture);
            Assert.False(Ui.Get<RadioButton>(form, "rdvipexcel").Visible);
        }
    }

    [Fact]
    public void IniWriteReplacesOrAddsTheKeyAndKeepsOtherLines()
    {
        var path = Path.GetTempFileName();
        // The file has a comment line and two sections that both hold time. The first write
        // replaces only vip's time. extra goes after name=a, the last non-empty line of vip. k
        // gets a new [new] section appended at the end.
        File.WriteAllText(path, "; note\n[vip]\ntime=3\nname=a\n[other]\ntime=9\n");
        var ini = new IniFiles(path);
        ini.IniWriteValue("vip", "time", "2");
        ini.IniWriteValue("vip", "extra", "x");
        ini.IniWriteValue("new", "k", "v");
        Assert.Equal(new[] { "; note", "[vip]", "time=2", "name=a", "extra=x", "[other]", "time=9", "[new]", "k=v" }, File.ReadAllLines(path));
        Assert.Equal("9", ini.IniReadValue("other", "time"));
        Assert.Equal("", ini.IniReadValue("vip", "absent"));
        File.Delete(path);
    }
}
