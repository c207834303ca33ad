// Stand-in for the Unity engine: WWW and WWWForm over real HTTP (GET, urlencoded or multipart
// POST); file:// URLs read the file; texture decodes the image (StbImageSharp).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> champs = new List<KeyValuePair<string, string>>();
		readonly List<(string nom, byte[] octets, string fichier, string type)> fichiers = new List<(string, byte[], string, string)>();
		readonly string frontiere = "----unity" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { champs.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			fichiers.Add((fieldName, contents, fileName, mimeType));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = fichiers.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + frontiere + "\"";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				if (fichiers.Count == 0)
				{
					List<string> parties = new List<string>();
					foreach (KeyValuePair<string, string> c in champs) parties.Add(Uri.EscapeDataString(c.Key) + "=" + Uri.EscapeDataString(c.Value));
					return Encoding.UTF8.GetBytes(string.Join("&", parties));
				}
				MemoryStream ms = new MemoryStream();
				void Ecrire(string s) { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
				foreach (KeyValuePair<string, string> c in champs)
				{
					Ecrire("--" + frontiere + "\r\nContent-Disposition: form-data; name=\"" + c.Key + "\"\r\n\r\n" + c.Value + "\r\n");
				}
				foreach (var f in fichiers)
				{
					Ecrire("--" + frontiere + "\r\nContent-Disposition: form-data; name=\"" + f.nom + "\"; filename=\"" + f.fichier + "\"\r\nContent-Type: " + f.type + "\r\n\r\n");
					ms.Write(f.octets, 0, f.octets.Length);
					Ecrire("\r\n");
				}
				Ecrire("--" + frontiere + "--\r\n");
				return ms.ToArray();
			}
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<(byte[] octets, string erreur)> requete;
		Texture2D image;

		public WWW(string url) { requete = Task.Run(() => Envoyer(url, null, null)); }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { requete = Task.Run(() => Envoyer(url, postData, headers)); }

		static async Task<(byte[], string)> Envoyer(string url, byte[] corps, Dictionary<string, string> entetes)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					string chemin = url.Substring("file://".Length);
					if (Path.DirectorySeparatorChar == '/') chemin = "/" + chemin.TrimStart('/');
					else chemin = chemin.TrimStart('/');
					return (File.ReadAllBytes(chemin), null);
				}
				HttpRequestMessage req = new HttpRequestMessage(corps == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (corps != null)
				{
					req.Content = new ByteArrayContent(corps);
					foreach (KeyValuePair<string, string> h in entetes)
					{
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				HttpResponseMessage rep = await client.SendAsync(req);
				byte[] octets = await rep.Content.ReadAsByteArrayAsync();
				return (octets, rep.IsSuccessStatusCode ? null : (int)rep.StatusCode + " " + rep.ReasonPhrase);
			}
			catch (Exception e)
			{
				return (new byte[0], e.Message);
			}
		}

		public bool isDone { get { return requete.IsCompleted; } }
		/// <summary>
		/// bytes, error and text block until the request task ends, whereas Unity returns empty
		/// data while the download is still going.
		/// </summary>
		public byte[] bytes { get { return requete.Result.octets; } }
		public string error { get { return requete.Result.erreur; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				if (image == null && error == null) image = Texture2D.Decoder(bytes);
				return image;
			}
		}
	}
}
