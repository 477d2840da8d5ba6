// Stand-in for Spire.PDF's PdfDocument and FileFormat: only the members the program calls.
// It hands on to poppler-utils' pdftotext for the text and writes a .docx with one paragraph a line.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;

namespace Spire.Pdf
{
    public enum FileFormat
    {
        DOCX
    }

    public class PdfDocument
    {
        private string text;

        /// <summary>
        /// Only the text layer is read, through pdftotext, whereas Spire.PDF loads the whole
        /// document with its pages and images.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            var start = new ProcessStartInfo("pdftotext", $"-layout \"{filename}\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new IOException("pdftotext: " + error.Result.Trim());
            }
        }

        /// <summary>
        /// The format argument is ignored and each text line becomes a plain paragraph, whereas
        /// Spire.PDF converts to the chosen format and keeps the page layout.
        /// </summary>
        public void SaveToFile(string filename, FileFormat format)
        {
            var body = new StringBuilder();
            foreach (var line in text.Replace("\f", "\n").Split('\n'))
                body.Append("<w:p><w:r><w:t xml:space=\"preserve\">").Append(SecurityElement.Escape(line.TrimEnd('\r'))).Append("</w:t></w:r></w:p>");
            using (var zip = ZipFile.Open(filename, ZipArchiveMode.Create))
            {
                Write(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                Write(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                Write(zip, "word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>");
            }
        }

        public void Close()
        {
            text = null;
        }

        private static void Write(ZipArchive zip, string name, string xml)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
        }
    }
}
