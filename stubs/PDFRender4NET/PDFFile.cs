// Stand-in for O2S.Components.PDFRender4NET's PDFFile: only the members the program calls.
// It hands on to poppler-utils: pdfinfo for the page count, pdftoppm for a page.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace O2S.Components.PDFRender4NET
{
    public class PDFFile : IDisposable
    {
        private readonly string path;

        private PDFFile(string path)
        {
            this.path = path;
            var info = System.Text.Encoding.UTF8.GetString(Run("pdfinfo", Quote(path)));
            PageCount = int.Parse(Regex.Match(info, @"^Pages:\s*(\d+)", RegexOptions.Multiline).Groups[1].Value);
        }

        public static PDFFile Open(string path)
        {
            return new PDFFile(path);
        }

        public int PageCount { get; private set; }

        /// <summary>
        /// Renders one page (0-based) at the given resolution into a bitmap held in memory, so no file stays locked.
        /// </summary>
        public Bitmap GetPageImage(int pageIndex, float dpi)
        {
            var page = (pageIndex + 1).ToString(CultureInfo.InvariantCulture);
            var png = Run("pdftoppm", $"-png -singlefile -r {dpi.ToString(CultureInfo.InvariantCulture)} -f {page} -l {page} {Quote(path)}");
            using (var stream = new MemoryStream(png))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        public void Dispose()
        {
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static byte[] Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            using (var output = new MemoryStream())
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                if (process.ExitCode != 0) throw new IOException(program + ": " + error.Result.Trim());
                return output.ToArray();
            }
        }
    }
}
