/*
 * Runs Baidu OCR through the Baidu.Aip SDK on the image kept in tttt.tts under the startup folder.
 * Text recognises that one image. Pdf renders a PDF two pages at a time into the same file before
 * each call. Excel submits a table job and polls until the spreadsheet is ready. Every reply is
 * first checked for an error_code field, and text replies are turned into lines of words by
 * ParseText. Results get timestamped names under ocr and are opened in Notepad or the
 * spreadsheet's associated program, and because Pdf overwrites tttt.tts, any image stored there
 * before is lost.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Baidu.Aip;
using Baidu.Aip.Ocr;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using O2S.Components.PDFRender4NET;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace WindowsFormsApplication1
{
	public class BaiduOcr
	{
		#region 参数
		private String ApiKey = "YOUR_BAIDU_API_KEY";
		  private String SecretKey = "YOUR_BAIDU_SECRET_KEY";
		#endregion
		/// <summary>
		/// Any exception from reading the file, the SDK call or writing the result is caught and
		/// shown. An error_code in the reply stops the method before any file is written.
		/// </summary>
		public void Text()
		{
			
			try
			{
				var client = new Baidu.Aip.Ocr.Ocr(ApiKey,SecretKey);
				var cache = Application.StartupPath + "\\tttt.tts";
				var image = File.ReadAllBytes(cache);
			var result = client.GeneralBasic(image, null);
				JObject a = JObject.Parse(result.ToString());
				if (Convert.ToString(a["error_code"]).Length > 0) {
					MessageBox.Show(string.Format("文本识别出现问题，代码{0}，信息{1}",a["error_code"],a["error_msg"]));
					return;
				}
				var text =ParseText(result.ToString());
				var fileName = Application.StartupPath + "\\ocr\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".txt";
				File.WriteAllText(fileName, text);
				System.Diagnostics.Process.Start("notepad.exe", fileName);
			} catch (Exception ex) {
				MessageBox.Show(string.Format("识别文本出错了,请截图给技术支持{0}",ex.Message));
			}
		}
		
		public void Pdf(string filename)
		{
			try
			{
		 
				var client = new Baidu.Aip.Ocr.Ocr(ApiKey, SecretKey);

				PDFFile pdffile = PDFFile.Open(filename);
				//获取pdf文件的总页数
				double pagecount = pdffile.PageCount;
				//将pdf文件的第一面转换为图像。
				Image image = pdffile.GetPageImage(0, 378);
				pdffile.Dispose();
				// Every page is scaled into a slot half the width and height of page one. Two
				// slots are stacked on one canvas, so each OCR call covers a pair of pages.
				int width = Convert.ToInt16(image.Width * 0.5);
				int height = Convert.ToInt16(image.Height * 0.5);
				image.Dispose();
				Image canvas = new Bitmap(width, height * 2);

				DateTime startTime = DateTime.Now;
				StringBuilder sb = new StringBuilder();

				// Pages are handled in batches of 50, and the PDF is reopened for each batch. For
				// example, 120 pages give Ceiling(2.4) = 3 batches of 50, 50 and 20, and the break
				// below ends the last one. Because 50 is even, pageIndex keeps the same odd and
				// even pairing across batches.
				double batchCount = Math.Ceiling(pagecount / 50);

				int pageIndex = 0;
				for (int batch = 0; batch < batchCount; batch++) {
					PDFFile batchFile = PDFFile.Open(filename);
					for (int s = 0; s < 50; s++) {
						Image pageImage = batchFile.GetPageImage(pageIndex, 378);
						Graphics g = Graphics.FromImage(canvas);
						// Even pages fill the top slot of a cleared canvas. Odd pages fill the bottom
						// slot and trigger the OCR call for the pair.
						if (pageIndex % 2 == 0) {
							g.Clear(Color.White);
							g.DrawImage(pageImage, new System.Drawing.Rectangle(0, 0, width, height), new Rectangle(0, 0, pageImage.Width, pageImage.Height), GraphicsUnit.Pixel);
							// With an odd page count the last page is sent alone, with a white
							// lower half. For example, 5 pages give calls for pages 0-1, 2-3 and
							// 4.
							if (pageIndex == pagecount - 1) {
								// The canvas is saved as JPEG to the shared tts file because
								// PdfOcr reads its image from there.
								canvas.Save(Application.StartupPath + "\\tttt.tts", ImageFormat.Jpeg);
								sb.Append(PdfOcr(client));
							}
						} else {
							g.DrawImage(pageImage, new System.Drawing.Rectangle(0, height, width, height), new Rectangle(0, 0, pageImage.Width, pageImage.Height), GraphicsUnit.Pixel);
							canvas.Save(Application.StartupPath + "\\tttt.tts", ImageFormat.Jpeg);
							sb.Append(PdfOcr(client));
						}
						g.Dispose();
						pageImage.Dispose();
						Console.WriteLine("现在的页数是：" + pageIndex);
						// The inner loop ends at the final page, so pageIndex is never advanced
						// past it.
						if (pageIndex == pagecount - 1) {
							break;
						}
						pageIndex++;

					}
					batchFile.Dispose();
				}


				var fileName = Application.StartupPath + "\\ocr\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".txt";
				File.WriteAllText(fileName, sb.ToString());
				System.Diagnostics.Process.Start("notepad.exe", fileName);
				DateTime endTime = DateTime.Now;
				TimeSpan timespan = endTime.Subtract(startTime);
				Console.WriteLine("时间差是：" + timespan.TotalMilliseconds);

			} catch (Exception ex) {

				MessageBox.Show(string.Format("识别pdf出错了,请截图给技术支持{0}",ex.Message));
			}
		}

		/// <summary>
		/// On an error_code it shows a message and returns an empty string. That pair of pages is
		/// then left out of the output and the page loop goes on.
		/// </summary>
		private string PdfOcr(Ocr client)
		{
			var image = File.ReadAllBytes(Application.StartupPath + "\\tttt.tts");
			var result = client.GeneralBasic(image, null);
			JObject a = JObject.Parse(result.ToString());
			if (Convert.ToString(a["error_code"]).Length > 0) {
				MessageBox.Show(string.Format("PDF识别出现问题，代码{0}，信息{1}",a["error_code"],a["error_msg"]));
				return "";
			}
			return ParseText(result.ToString());
		}

		/// <summary>
		/// Joins the words of every words_result entry, one per line. If parsing fails, the error
		/// is shown and the lines collected so far are returned.
		/// </summary>
		private String ParseText(String str)
		{
			var sb = new StringBuilder();
			try
			{
			JObject a = JObject.Parse(str);
			foreach (JToken item in a["words_result"]) {
				sb.Append(item["words"] + "\r\n");
			}
			} catch (Exception ex) {
				MessageBox.Show("解析json出错，原因："+ex.Message);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The table job is asynchronous: getTableResult polls using the request_id from result[0]
		/// and downloads the workbook to tem.xls. tem.xls is overwritten on each run, and the copy
		/// to a timestamped name keeps each result.
		/// </summary>
		public void Excel()
		{
			try
			{
				var client = new Baidu.Aip.Ocr.Ocr(ApiKey, SecretKey);
				var image = File.ReadAllBytes(Application.StartupPath + "\\tttt.tts");
				var result = client.TableRecognitionRequest(image, null);
				JObject a = JObject.Parse(result.ToString());
				String requestId="";
				if (Convert.ToString(a["error_code"]).Length > 0) {
					MessageBox.Show(string.Format("excel识别出现问题，代码{0}，信息{1}", a["error_code"], a["error_msg"]));
					return;
				}
				requestId =a["result"][0]["request_id"].ToString();
				getTableResult(client, requestId);
				var fileName = Application.StartupPath + "\\ocr\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".xls";
				File.Copy(Application.StartupPath + "\\tem.xls", fileName);
				System.Diagnostics.Process.Start(fileName);
			} catch (Exception ex) {
				MessageBox.Show(string.Format("识别excel出错了,请截图给技术支持{0}",ex.Message));
			}
		}
		// 获取格式化文件的结果
		private void getTableResult(Ocr client, String requestId)
		{
			var result = "";
			JObject retJson;
			// Each pass waits before asking again, and the loop ends only when result_data is
			// non-empty.
			while (result == "") {
				// 等2秒，防止触发频控
				System.Threading.Thread.Sleep(2000);
				var options = new Dictionary<string, object>{
{ "result_type", "excel" }
			};
				retJson = client.TableRecognitionGetResult(requestId, options);
				JObject a = JObject.Parse(retJson.ToString());
				result = a["result"]["result_data"].ToString();
			}

			// 返回的是文件的下载链接
			System.Net.WebClient wb = new System.Net.WebClient();
			wb.Encoding = System.Text.Encoding.UTF8;
			// DownloadFile replaces any tem.xls left from an earlier run.
			wb.DownloadFile(result, Application.StartupPath + "\\tem.xls");
		}
	}
}
