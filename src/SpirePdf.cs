using System;
using System.Windows.Forms;
using Spire.Pdf;

namespace WindowsFormsApplication1
{
	/// <summary>
	/// Converts a PDF to a Word document with Spire.PDF, saved under ocr.
	/// </summary>
	public class SpirePdf
	{
		public void Word(string filename)
		{
			try
			{
				PdfDocument doc = new PdfDocument();
				doc.LoadFromFile(filename);
				var fileName = Application.StartupPath + "\\ocr\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".docx";
				doc.SaveToFile(fileName, FileFormat.DOCX);
				doc.Close();
				System.Diagnostics.Process.Start(fileName);
			} catch (Exception ex) {
				MessageBox.Show(string.Format("识别word出错了,请截图给技术支持{0}",ex.Message));
			}
		}
	}
}
