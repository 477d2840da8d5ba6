/*
 * Sends the image stored in tttt.tts under the startup folder to two Alibaba Cloud market OCR
 * endpoints, one for plain text and one for tables, and authenticates with an APPCODE header. Both
 * public methods read the file as base64, POST a JSON body and treat a non-empty httpcode field in
 * the reply as an error shown to the user. Text writes the recognised words to a timestamped file
 * under ocr and opens it in Notepad. Excel decodes the returned base64 workbook through WriteExcel
 * and then lowers the vip use count in the supplied ini file. The caller must have written
 * tttt.tts first, and the ocr folder must already exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Net;
using System.Net.Security;

namespace WindowsFormsApplication1
{
	public class AliOcr
	{
		/// <summary>
		/// Sent as "APPCODE " plus this value in the Authorization header of both requests.
		/// </summary>
		private String appcode = "YOUR_ALIYUN_APPCODE";

		 /// <summary>
		 /// Reads the whole cache file into memory, so its length must fit in an Int32. The JSON
		 /// body is built by plain concatenation, which yields valid JSON only because base64 text
		 /// contains no quotes or backslashes.
		 /// </summary>
		 public  void Text()
		{
		
			string cache = Application.StartupPath + "\\tttt.tts";
			FileStream file = new FileStream(cache, FileMode.Open);
			BinaryReader br = new BinaryReader(file);
			Byte[] content = br.ReadBytes(Convert.ToInt32(file.Length));
			br.Close();
			file.Close();
			string base64 = Convert.ToBase64String(content);

			string query = "";
			string body = "{\"image\":\"" + base64 + "\",\"configure\":{\"min_size\":16,\"output_prob\":true,\"output_keypoints\":false}}";
			string url = "https://tysbgpu.market.alicloudapi.com/api/predict/ocr_general";
			HttpWebRequest httpRequest = null;
			HttpWebResponse httpResponse = null;
	 
			// query is empty, so the URL is used unchanged.
			if (0 < query.Length)
			{
				url = url + "?" + query;
			}
	 
			if (url.Contains("https://"))
			{
		 
				// ServerCertificateValidationCallback is process-wide, so setting it here affects
				// every later HTTPS request in the application. CheckValidationResult accepts a
				// certificate only when there are no SSL policy errors.
				ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
				httpRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
			}
			else
			{
				httpRequest = (HttpWebRequest)WebRequest.Create(url);
			}
			httpRequest.Method = "POST";
		 
			httpRequest.Headers.Add("Authorization", "APPCODE " + appcode);
			//根据API的要求，定义相对应的Content-Type
			httpRequest.ContentType = "application/json; charset=UTF-8";
			try
			{
				if (0 < body.Length)
				{
					byte[] data = Encoding.UTF8.GetBytes(body);
					using (Stream stream = httpRequest.GetRequestStream())
					{
						stream.Write(data, 0, data.Length);
					}
				}
				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			}
			catch (WebException ex)
			{
				// GetResponse throws on an error status; the response attached to the exception is
				// used so its body can still be read. A failure with no response, such as no network, is
				// shown and ends the call.
				httpResponse = (HttpWebResponse)ex.Response;
				if (httpResponse == null) {
					MessageBox.Show(string.Format("PDF识别出现问题，代码{0}，信息{1}", ex.Status, ex.Message));
					return;
				}
			}
			 
			// Status, method and headers are written only to the console and are never shown to
			// the user.
			Console.WriteLine(httpResponse.StatusCode);
			Console.WriteLine(httpResponse.Method);
			Console.WriteLine(httpResponse.Headers);
			Stream st = httpResponse.GetResponseStream();
			StreamReader reader = new StreamReader(st, Encoding.GetEncoding("utf-8"));
			string text = reader.ReadToEnd();
			Console.WriteLine("\n");
			JObject a = JObject.Parse(text);
			// Convert.ToString of a missing token gives an empty string, so this branch runs only
			// when the reply carries an httpcode field, which is treated as a failure.
			if (Convert.ToString(a["httpcode"]).Length > 0) {
				MessageBox.Show(string.Format("PDF识别出现问题，代码{0}，信息{1}", a["httpcode"], a["ErrorCode"]));
				return;
			} else {

				StringBuilder sb = new StringBuilder();
				// Each element of ret adds its word value on its own line, in the order the
				// service returned them.
				foreach (JToken item in a["ret"]) {
					sb.Append(item["word"] + "\r\n");
				}
				// ToFileTimeUtc gives a tick count, so each run gets a new file name. WriteAllText
				// throws if the ocr folder does not exist.
				var fileName = Application.StartupPath + "\\ocr\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".txt";
				File.WriteAllText(fileName, sb.ToString());
				System.Diagnostics.Process.Start("notepad.exe", fileName);
			}
		}

		/// <summary>
		/// Accepts only a remaining count from 1 to 99. A count of 0, a negative count or one of
		/// 100 or more stops before any file or network work. On success the count drops by one, so
		/// a call with time 1 stores 0 and the next call is refused.
		/// </summary>
		public void Excel(int time,IniFiles ini)
		{
			if (time>99||time<=0) {
				MessageBox.Show("vip使用次数已满，请联系业务洽谈!");
				return;
			}
			string cache = Application.StartupPath + "\\tttt.tts";
			string body;
			// A value starting with http would be sent as the image string itself, a URL instead
			// of content. A startup-folder path takes the else branch and its file bytes are sent
			// as base64.
			if (cache.StartsWith("http"))
			{
				body = "{\"image\":\"" + cache + "\",\"configure\":" + "{\"format\": \"xlsx\", \"finance\": false, \"dir_assure\": false}" + "}";
			} else {
				FileStream file = new FileStream(cache, FileMode.Open);
				BinaryReader br = new BinaryReader(file);
				Byte[] content = br.ReadBytes(Convert.ToInt32(file.Length));
				br.Close();
				file.Close();
				string base64 = Convert.ToBase64String(content);
				body = "{\"image\":\"" + base64 + "\",\"configure\":" + "{\"format\": \"xlsx\", \"finance\": false, \"dir_assure\": false}" + "}";
			}

			string url = "https://form.market.alicloudapi.com/api/predict/ocr_table_parse";
			HttpWebRequest httpRequest = null;
			HttpWebResponse httpResponse = null;
	 
		 
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
			httpRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
		 
			httpRequest.Method = "POST";
		 
			httpRequest.Headers.Add("Authorization", "APPCODE " + appcode);
			//根据API的要求，定义相对应的Content-Type
			httpRequest.ContentType = "application/json; charset=UTF-8";
			try
			{
				if (0 < body.Length)
				{
					byte[] data = Encoding.UTF8.GetBytes(body);
					using (Stream stream = httpRequest.GetRequestStream())
					{
						stream.Write(data, 0, data.Length);
					}
				}
				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			}
			catch (WebException ex)
			{
				httpResponse = (HttpWebResponse)ex.Response;
				if (httpResponse == null) {
					MessageBox.Show(string.Format("PDF识别出现问题，代码{0}，信息{1}", ex.Status, ex.Message));
					return;
				}
			}
			// A non-OK status, including an error response taken from the exception, is only
			// logged to the console together with the X-Ca-Error-Message header. The user sees no
			// message in this case.
			if (httpResponse.StatusCode != HttpStatusCode.OK)
			{
				Console.WriteLine("http error code: " + httpResponse.StatusCode);
				Console.WriteLine("error in header: " + httpResponse.GetResponseHeader("X-Ca-Error-Message"));
				Console.WriteLine("error in body: ");
				Stream st = httpResponse.GetResponseStream();
				StreamReader reader = new StreamReader(st, Encoding.GetEncoding("utf-8"));
				Console.WriteLine(reader.ReadToEnd());
				return ;
			}
			else
			{
				Stream st = httpResponse.GetResponseStream();
				StreamReader reader = new StreamReader(st, Encoding.GetEncoding("utf-8"));
				string text = reader.ReadToEnd();
			 

				Console.WriteLine(text);
				JObject a = JObject.Parse(text);
				if (Convert.ToString(a["httpcode"]).Length > 0) {
					MessageBox.Show(string.Format("PDF识别出现问题，代码{0}，信息{1}",a["httpcode"],a["ErrorCode"]));
					return;
				} else {
					string saveFile = Application.StartupPath + "\\ocr\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".xls";
					// tables holds the workbook as a base64 string, and JValue.ToString returns it
					// without JSON quotes.
					text = a["tables"].ToString();
					WriteExcel(text,saveFile);
					// The new count is stored only when the ini file exists, and only after
					// WriteExcel returns. WriteExcel catches its own errors, so a failed save
					// still uses up one count.
					if (ini.ExistINIFile())
					ini.IniWriteValue("vip", "time", Convert.ToString(time=time-1));
				}
			}
		}
		/// <summary>
		/// Installed as the global certificate callback. It returns true only when SslPolicyErrors
		/// is None.
		/// </summary>
		private  bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
		{
			return errors == System.Net.Security.SslPolicyErrors.None;
		}
		/// <summary>
		/// Decodes the base64 text to bytes, writes them to saveFile and opens that file with its
		/// associated program. Any failure, such as bad base64 or a missing ocr folder, is shown in
		/// a message box.
		/// </summary>
		private void WriteExcel(string base64, string saveFile)
		{
		

			try {
				base64 = base64.Replace("\n", "\r\n");
				// OpenOrCreate does not truncate an existing file. The timestamped name built by
				// Excel gives a new file on each run.
				FileStream fs = new FileStream(saveFile, FileMode.OpenOrCreate, FileAccess.Write);
				byte[] bt = Convert.FromBase64String(base64);
				fs.Write(bt, 0, bt.Length);
				fs.Close();
				System.Diagnostics.Process.Start(saveFile);
			}
			catch (Exception ex)
			{
				MessageBox.Show("保存excel出故障了"+ex.Message);
			}
		}
	}
}
