/*
 * Calls BaiduOcr and AliOcr directly, the way the OCR button does, on a picture drawn into a
 * shared cache file or on a named PDF. Each test then inspects the one new file the call leaves
 * under ocr and the message boxes it raised. The high-precision Excel path must spend exactly one
 * use from an INI licence count. It must spend none when refused or when the network fails.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

/// <summary>
/// The exports behind 一键识别, each through the class btn_ocr_Click calls, against the OCR stand-in.
/// </summary>
public class OcrTests
{
    /// <summary>
    /// The picture tests rely on this fixed file being the OCR input. They draw into it first, and
    /// the service-error test empties it.
    /// </summary>
    static readonly string Cache = Application.StartupPath + "\\tttt.tts";
    static readonly string[] Words = { "QUICK", "BROWN", "FOX" };

    static void DrawWords() => Ui.Picture(Cache, 700, 120, string.Join(" ", Words));

    static void AssertWords(string text)
    {
        foreach (var word in Words) Assert.Contains(word, text);
    }

    [Fact]
    public void PictureToTxtWritesTheDrawnWords()
    {
        DrawWords();
        var txt = Ui.NewOutput(".txt", () => Assert.Empty(Ui.Messages(new BaiduOcr().Text)));
        AssertWords(File.ReadAllText(txt));
    }

    [Fact]
    public void PdfToTxtHoldsEveryPageOnceInOrder()
    {
        var txt = Ui.NewOutput(".txt", () => Assert.Empty(Ui.Messages(() => new BaiduOcr().Pdf(Ui.Data("three.pdf")))));
        var text = File.ReadAllText(txt);
        // Each fruit word must occur exactly once, so no page is repeated or dropped. Its index is
        // kept for the order check below.
        var at = new[] { "APPLE", "GRAPE", "LEMON" }.Select(w => { Assert.Single(Regex.Matches(text, w)); return text.IndexOf(w); }).ToArray();
        Assert.True(at[0] < at[1] && at[1] < at[2], text);
    }

    [Fact]
    public void PictureToExcelWritesASpreadsheetOfTheWords()
    {
        DrawWords();
        var xls = Ui.NewOutput(".xls", () => Ui.Messages(new BaiduOcr().Excel));
        // The .xls output is opened as a zip, so it must be an Office Open XML workbook whose
        // first sheet holds every word.
        AssertWords(Ui.ZipText(xls, "xl/worksheets/sheet1.xml"));
    }

    [Fact]
    public void HighPrecisionExcelSpendsOneLicensedUse()
    {
        var licence = Application.StartupPath + @"\app.pap";
        File.WriteAllText(licence, "[vip]\ntime=3\n");
        try
        {
            var ini = new IniFiles(licence);
            DrawWords();
            // A remaining count of 3 is passed, so one spent use must leave time at 2 once the
            // sheet is written.
            var xls = Ui.NewOutput(".xls", () => Ui.Messages(() => new AliOcr().Excel(3, ini)));
            AssertWords(Ui.ZipText(xls, "xl/worksheets/sheet1.xml"));
            Assert.Equal("2", ini.IniReadValue("vip", "time"));

            var before = Ui.Outputs(".xls");
            // With a count of 0 the call must only show the quota message, and the listings before
            // and after prove no workbook was written.
            Assert.Equal(new[] { "vip使用次数已满，请联系业务洽谈!" }, Ui.Messages(() => new AliOcr().Excel(0, ini)));
            Assert.Equal(before, Ui.Outputs(".xls"));
        }
        finally { File.Delete(licence); }
    }

    [Fact]
    public void AliyunTextWritesTheDrawnWords()
    {
        DrawWords();
        var txt = Ui.NewOutput(".txt", () => Assert.Empty(Ui.Messages(new AliOcr().Text)));
        AssertWords(File.ReadAllText(txt));
    }

    [Fact]
    public void AliyunNetworkFailureIsShownAndSpendsNoUse()
    {
        var ini = new IniFiles(Path.GetTempFileName());
        ini.IniWriteValue("vip", "time", "3");
        DrawWords();
        // The default proxy is process-wide, so it is put back in finally to keep later tests on
        // the network.
        var proxy = WebRequest.DefaultWebProxy;
        // An unreachable local proxy makes each request fail to connect, so each call must show
        // exactly one message naming ConnectFailure.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        try
        {
            Assert.Contains("ConnectFailure", Assert.Single(Ui.Messages(new AliOcr().Text)));
            Assert.Contains("ConnectFailure", Assert.Single(Ui.Messages(() => new AliOcr().Excel(3, ini))));
            // A failed Excel request must not spend a use, so the count stays at 3.
            Assert.Equal("3", ini.IniReadValue("vip", "time"));
        }
        finally { WebRequest.DefaultWebProxy = proxy; }
    }

    [Fact]
    public void ServiceErrorIsShownAndWritesNoFile()
    {
        // An empty cache file must make the service answer with error code 216200. That code shows
        // at the start of one message, and no new .txt appears.
        File.WriteAllBytes(Cache, new byte[0]);
        var before = Ui.Outputs(".txt");
        var shown = Assert.Single(Ui.Messages(new BaiduOcr().Text));
        Assert.StartsWith("文本识别出现问题，代码216200", shown);
        Assert.Equal(before, Ui.Outputs(".txt"));
    }
}
